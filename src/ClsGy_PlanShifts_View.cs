/*
 * Reads shift plans and HWorkTimes values for sources. GetInfoByDate and GetInfoByDate_Line look
 * up the row for a source and date and pass it to GetInfo, which fills a new omodel from the first
 * row. GetInfoBySource and GetInfoBySource_Line return a float instead. It comes from the source's
 * work center or from the source itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
	public class ClsGy_PlanShifts_View
	{
		private ClsCN oCn=new ClsCN();
		public Model.ClsGy_PlanShifts_Model omodel=new Model.ClsGy_PlanShifts_Model();
		public string MvarItemKey;
		public string MvarReportTitle;
		public string SQLName;
		public ClsGy_PlanShifts_View()
		{
			this.MvarReportTitle="资源能力设置";
			this.MvarItemKey="Gy_PlanShifts";
            this.SQLName = "Select HItemID,HNumber 资源能力代码,HName 资源能力 from Gy_PlanShifts where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 查询班别
        /// </summary>
        public bool GetInfoByDate(long sSourceID, string sDate)
        {
            try
            {
                // sDate is compared as text, so it must be in the same form the row was stored
                // with. When several rows match, GetInfo keeps only the first.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HDate='" + ("" + sDate).Replace("'", "''") +"' and HSourceID="+sSourceID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                { return false; }
                else
                {
                    return GetInfo(Ds);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //查询产线班别
        public bool GetInfoByDate_Line(long sSourceID, string sDate)
        {
            try
            {
                // This runs the same query as GetInfoByDate.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HDate='" + ("" + sDate).Replace("'", "''") +"' and HSourceID="+sSourceID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                { return false; }
                else
                {
                    return GetInfo(Ds);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public float GetInfoBySource(long sSourceID)
        {
            try
            {
                // This follows the source's HCenterID to Gy_WorkCenter and returns that center's
                // HWorkTimes.
                DataSet Ds = oCn.RunProcReturn(" select b.HWorkTimes from Gy_Source a inner join Gy_WorkCenter b on a.HCenterID=b.HItemID  where a.HitemID=" + sSourceID.ToString(), "Gy_Source", ref ClsPub.sExeReturnInfo);
                if (Ds == null || Ds.Tables[0].Rows.Count == 0)
                {
                    // Zero is returned for a missing source, a null DataSet or, in the catch, any
                    // exception. Callers cannot tell these cases apart from a stored value of
                    // zero.
                    return 0;
                }
                else
                {
                    return ClsPub.isSingle(Ds.Tables[0].Rows[0]["HWorkTimes"]);
                }
            }
            catch (Exception )
            {
                return 0;
            }
        }
        //产线看板工时的定义是每个产线 在该工站工人操作（正常工作时间即有效工时）的全部时间
        public float GetInfoBySource_Line(long sSourceID)
        {
            try
            {
                // This multiplies the source's own HWorkTimes by its HClassCount, so 8 and 2 give
                // 16. The work center is not consulted.
                DataSet Ds = oCn.RunProcReturn(" select HWorkTimes=a.HWorkTimes*a.HClassCount from Gy_Source a  where a.HitemID=" + sSourceID.ToString(), "Gy_Source", ref ClsPub.sExeReturnInfo);
                if (Ds == null || Ds.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                else
                {
                    return ClsPub.isSingle(Ds.Tables[0].Rows[0]["HWorkTimes"]);
                }
            }
            catch(Exception)
            {
                return 0;
            }
        }
		public bool GetInfo(DataSet DS)
		{
			try
			{
				omodel=new Model.ClsGy_PlanShifts_Model();
                    // HItemID uses Convert.ToInt64, so a NULL there throws, while the other fields
                    // go through the ClsPub helpers.
                    omodel.HItemID=Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HOverTimes = ClsPub.isSingle(DS.Tables[0].Rows[0]["HOverTimes"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HShiftsID = ClsPub.isLong(DS.Tables[0].Rows[0]["HShiftsID"]);
                omodel.HSourceID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSourceID"]);
                return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

	}
}

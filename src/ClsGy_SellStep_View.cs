/*
 * Loads one row of Gy_SellStep into the public omodel field, by ID or by number, for callers to
 * read after a true result. Both lookups run Select *. They return false when nothing matches,
 * which leaves omodel as it was; otherwise they pass the DataSet to GetInfo. The constructor also
 * sets SQLName: a list of rows with HStopflag 0, ordered by HItemID, with display aliases on the
 * number and name columns.
 */
using Model;
using Pub_Class;
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using SQLHelper;

namespace DAL
{
	public class ClsGy_SellStep_View:ClsGy_Base_View
	{
        #region 自定义字段
        ClsCN oCn = new ClsCN();
        public Model.ClsGy_SellStep_Model omodel = new Model.ClsGy_SellStep_Model();
        #endregion

        #region 自定义函数

       
        /// <summary>
        /// 构造函数
        /// </summary>
		public ClsGy_SellStep_View()
		{
            MvarReportTitle = "销售阶段设置";
            MvarItemKey = "Gy_SellStep";
            SQLName = "Select HItemID,HNumber 销售阶段代码,HName 销售阶段 from Gy_SellStep where HStopflag=0 Order by HItemID ";
		}
        public void Dispose()
        {
            // Only suppresses finalization; oCn is not touched here.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 通过ID得到数据
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            // The ID is written as a quoted literal, e.g. HItemID='42'.
            try
            {
                //执行调取语句
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 通过编号得到数据
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            // Unlike SQLName, this lookup does not filter on HStopflag, so stopped rows are found
            // too. A null number becomes HNumber='', and when several rows match, only the first
            // row returned is used.
            try
            {
                //执行调取语句
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 通过DataSet得到数据
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is built so that no field from an earlier row survives. Rows[0] is
                // read without a check, so an empty table makes this throw; both lookups test
                // Rows.Count before calling it.
                omodel = new Model.ClsGy_SellStep_Model();
                omodel.HItemID= ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
omodel.HNumber= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
omodel.HName= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
omodel.HShortNumber= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
omodel.HParentID= ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
omodel.HLevel= ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
omodel.HEndFlag= ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
omodel.HStopflag= ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
omodel.HRemark= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
omodel.HHelpCode= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

	}
}

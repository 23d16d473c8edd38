/*
 * Loads unit of measure records from the h_v_IF_Unit view into omodel, a ClsGy_Unit_Model.
 * GetInfoByID and GetInfoByNumber each run one select through oCn and return false when the first
 * table has no rows. Otherwise they pass the DataSet to GetInfo, which copies the first row into a
 * new model.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;
using SQLHelper;
namespace DAL
{

	/// <summary>
	/// 数据访问类:ClsIF_Unit_View
	/// </summary>
	public class ClsIF_Unit_View : ClsGy_Base_View
	{
		
		#region  BasicMethod
		public ClsGy_Unit_Model omodel = new ClsGy_Unit_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		
		public ClsIF_Unit_View()
		{	
			MvarReportTitle = "计量单位设置";
			MvarItemKey = "h_v_IF_Unit";
			// Lists only rows with HStopflag=0, ordered by id. SQLList is not assigned here, so
			// the base class's value stays in effect.
			SQLName = "Select HItemID,HNumber 计量单位代码,HName 计量单位 from h_v_IF_Unit where HStopflag=0 Order by HItemID ";
 
			SQLNameForDown = " Select top 30 HItemID,HNumber 计量单位代码,HName 计量单位 from h_v_IF_Unit ";
            SQLOrderForDown = "  Order by HNumber ";
			SQLWhereForDown = "  where HStopflag=0  ";
		}
		
		public void Dispose()
		{
            System.GC.SuppressFinalize(this);
		}


		/// <summary>
		/// 根据ID获取单据信息
		/// </summary>
		/// <param name="sItemID"></param>
		/// <returns></returns>
		public override bool GetInfoByID(long sItemID)
		{
            try
            {
                // The long id is written inside quotes, for example Where HItemID='7'. An id with
                // no matching row yields false, not an exception.
                string sql = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'";
                DataSet DS = oCn.RunProcReturn(sql, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception er)
            {
               throw er;
            }
		}


        /// <summary>
        /// 根据编号获取单据信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Null input is treated as an empty number, which matches only rows whose HNumber
                // is empty.
                string sql = "Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'";
                DataSet DS = oCn.RunProcReturn(sql, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception er)
            {
                throw er;
            }
        }




		/// <summary>
		/// 根据数据集获取单据信息
		/// </summary>
		/// <param name="DS"></param>
		/// <returns></returns>
		public override bool GetInfo (DataSet DS )
		{    		
				try
				{
					// Each call replaces omodel, so a reference taken before this call still
					// points to the earlier record.
					omodel=new ClsGy_Unit_Model();

					omodel.HItemID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
 					// HNumber, HName and HBarCode use ToString, which turns a database null into
 					// an empty string before Trim.
 					omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
 					omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
 					omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
 					omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
 					omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
 					omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
 					omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
 					omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
 					omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
					
					return true;
				}
                catch (Exception e)
                {
                    throw e;
                }
		}
	
		#endregion  BasicMethod
	}
}

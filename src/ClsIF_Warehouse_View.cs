/*
 * Loads warehouse records from the h_v_IF_Warehouse view into omodel, a ClsGy_Warehouse_Model.
 * Lookups by id, by number, or by id together with a using-organization id each run one select
 * through oCn, passing the shared ClsPub.sExeReturnInfo by reference. An empty first table returns
 * false. Otherwise GetInfo copies the first row, including HIsStockMgr and HSPGroupID, into a new
 * model.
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
	/// 数据访问类:ClsIF_Warehouse_View
	/// </summary>
	public class ClsIF_Warehouse_View : ClsGy_Base_View
	{
		
		#region  BasicMethod
		public ClsGy_Warehouse_Model omodel = new ClsGy_Warehouse_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		
		public ClsIF_Warehouse_View()
		{	
			MvarReportTitle = "仓库设置";
			MvarItemKey = "h_v_IF_Warehouse";		
			// The list query is split into select, filter and order parts. The drop-down query
			// below has its own top 30 select and orders by number instead of by id.
			SQLName = "Select HItemID,HNumber 仓库代码,HName 仓库 from h_v_IF_Warehouse ";
			SQLWhere = " where HStopflag=0 ";
			SQLOrder = " Order by HItemID";

			SQLList = "Select * from " + MvarItemKey + " ";
 
			SQLNameForDown = " Select top 30 HItemID,HNumber 仓库代码,HName 仓库 from h_v_IF_Warehouse ";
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
                // Example: id 3 gives Where HItemID='3'. If the view holds more than one row for
                // that id, GetInfo reads only the first.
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
        /// 根据ID和OrgID获取信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <param name="HOrgID"></param>
        /// <returns></returns>
        public bool GetInfoByIDandOrgID(long sItemID,long HOrgID)
        {
            try
            {
                // The organization condition narrows the id lookup, so a warehouse id that exists
                // only under a different HUSEORGID returns false. Both values are longs written
                // without quotes.
                string sql = "Select * from " + MvarItemKey + " Where HItemID=" + sItemID + " and HUSEORGID = " + HOrgID + "";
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
					// A fresh model is created per call. If any column named below is absent from
					// the view, the DataRow indexer throws and the exception is rethrown to the
					// caller.
					omodel=new ClsGy_Warehouse_Model();

					omodel.HItemID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
 					omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
 					omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
 					omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
 					omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
 					omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
 					omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
 					omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
 					omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
 					omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
 					// HIsStockMgr goes through ClsPub.isBool and HSPGroupID through ClsPub.isLong,
 					// like the other flag and id columns.
 					omodel.HIsStockMgr = ClsPub.isBool(DS.Tables[0].Rows[0]["HIsStockMgr"]);
 					omodel.HSPGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSPGroupID"]);
					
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

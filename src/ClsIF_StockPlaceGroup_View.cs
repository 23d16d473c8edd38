/*
 * Loads stock place group records from the h_v_IF_StockPlaceGroup view into omodel, a
 * ClsGy_StockPlaceGroup_Model. Both lookups query the view named by MvarItemKey through oCn and
 * pass the shared ClsPub.sExeReturnInfo by reference. They return false on an empty result and
 * otherwise call GetInfo, which maps the first row, including the HWHID warehouse id, into a fresh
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
	/// 数据访问类:ClsIF_StockPlaceGroup_View
	/// </summary>
	public class ClsIF_StockPlaceGroup_View : ClsGy_Base_View
	{
		
		#region  BasicMethod
		public ClsGy_StockPlaceGroup_Model omodel = new ClsGy_StockPlaceGroup_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		
		public ClsIF_StockPlaceGroup_View()
		{	
			MvarReportTitle = "仓位组设置";
			MvarItemKey = "h_v_IF_StockPlaceGroup";
			// This constructor does not set SQLList, so whatever value the base class gives it is
			// kept.
			SQLName = "Select HItemID,HNumber 仓位组代码,HName 仓位组 from h_v_IF_StockPlaceGroup where HStopflag=0 Order by HItemID ";
 
			SQLNameForDown = " Select top 30 HItemID,HNumber 仓位组代码,HName 仓位组 from h_v_IF_StockPlaceGroup ";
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
                string sql = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'";
                DataSet DS = oCn.RunProcReturn(sql, MvarItemKey, ref ClsPub.sExeReturnInfo);
                // The code expects RunProcReturn to return a DataSet with at least one table; an
                // empty first table is the only case that returns false.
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
                // Null input becomes an empty string, and each single quote is doubled before the
                // value goes between quotes; for example AB'1 is sent as 'AB''1'.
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
					// Starting from a fresh model means values from an earlier record never carry
					// over. If a column read throws, the exception is rethrown and omodel holds a
					// partly filled instance.
					omodel=new ClsGy_StockPlaceGroup_Model();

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
 					// HWHID is read in addition to the common fields. A view without that column
 					// makes the DataRow indexer throw after all the fields above have already been
 					// set.
 					omodel.HWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWHID"]);
					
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

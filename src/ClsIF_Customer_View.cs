/*
 * Loads customer master records from the h_v_IF_Customer view into omodel, a ClsGy_Customer_Model.
 * The constructor fills the base class's title, key and query strings. GetInfoByID and
 * GetInfoByNumber each build one select and run it through oCn, passing the shared
 * ClsPub.sExeReturnInfo by reference. Each returns false when the first table has no rows, and
 * otherwise hands the DataSet to GetInfo. GetInfo copies the first row into a fresh model, so
 * omodel only holds a record after a lookup has returned true.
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
	/// 数据访问类:ClsIF_Customer_View
	/// </summary>
	public class ClsIF_Customer_View : ClsGy_Base_View
	{
		
		#region  BasicMethod
		/// <summary>
		/// GetInfo replaces this on each call, so it holds the last record loaded; read it only
		/// after a lookup has returned true.
		/// </summary>
		public ClsGy_Customer_Model omodel = new ClsGy_Customer_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		
		public ClsIF_Customer_View()
		{	
			MvarReportTitle = "客户设置";
			MvarItemKey = "h_v_IF_Customer";
			SQLName = "Select HItemID,HNumber 客户代码,HName 职员 from h_v_IF_Customer where HStopflag=0 Order by HItemID ";
			SQLList = "Select * from " + MvarItemKey + " ";
 
			// The drop-down query is kept as three separate fields: a top 30 select, the
			// HStopflag=0 filter and ordering by HNumber instead of by id.
			SQLNameForDown = " Select top 30 HItemID,HNumber 客户代码,HName 职员 from h_v_IF_Customer ";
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
                // Example: id 42 produces Where HItemID='42'. The value is a long, so the quoted
                // text holds only digits and an optional minus sign.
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
		/// 根据数据集获取单据信息
		/// </summary>
		/// <param name="DS"></param>
		/// <returns></returns>
		public override bool GetInfo (DataSet DS )
		{    		
				try
				{
					// A new model is created before any column is read. If a column is missing or
					// HItemID is null, Convert.ToInt64 or the row indexer throws and the exception
					// goes to the caller, leaving omodel with only the fields set before that
					// point.
					omodel=new ClsGy_Customer_Model();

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

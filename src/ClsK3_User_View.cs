/*
 * Loads K3 user records from the h_v_K3_User view into omodel, a ClsK3_User_Model that is filled
 * with only id, number and name. Lookups by id or by number run one select through oCn. When a row
 * comes back, GetInfo copies the first row into a new model.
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
	/// 数据访问类:ClsK3_User_View
	/// </summary>
	public class ClsK3_User_View : ClsGy_Base_View
	{
		#region  BasicMethod
		public ClsK3_User_Model omodel = new ClsK3_User_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		
		public ClsK3_User_View()
		{	
			MvarReportTitle = "K3用户设置";
			MvarItemKey = "h_v_K3_User";
			// Lists all users ordered by HNumber with no stopped-flag filter. This constructor
			// sets none of the drop-down query fields.
			SQLName = "Select HItemID,HNumber 职位,HName K3用户 from h_v_K3_User  Order by HNumber ";
			SQLList = "Select * from " + MvarItemKey + " ";
 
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
                // Null becomes an empty string and single quotes are doubled, so a'b is sent as
                // 'a''b'.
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
					// Only three columns are read, so this mapping needs nothing else from the
					// view. HItemID must not be null, because Convert.ToInt64 rejects a database
					// null.
					omodel=new ClsK3_User_Model();

					omodel.HItemID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
 					omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
 					omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
					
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

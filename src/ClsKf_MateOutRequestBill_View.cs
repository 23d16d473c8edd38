/*
 * Looks up material out request bills in the h_v_Kf_MateOutRequestBillList view and records the
 * bill's internal id and bill number in omodel. Lookups by hmainid or by 单据号 each run one select
 * through oCn. A non-empty result goes to GetInfo, which reads only the first row.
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
	/// 数据访问类:ClsKf_MateOutRequestBill_View
	/// </summary>
	public class ClsKf_MateOutRequestBill_View : ClsGy_Base_View
	{
		
		#region  BasicMethod
		public ClsKf_MateOutRequestBill_Model omodel = new ClsKf_MateOutRequestBill_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		
		public ClsKf_MateOutRequestBill_View()
		{	
			MvarReportTitle = "领料申请单设置";
			MvarItemKey = "h_v_Kf_MateOutRequestBillList";
			// Grouping by hmainid, 单据号 and HBillType collapses the view's rows to one per bill,
			// and the list is filtered on 关闭人.
			SQLName = "Select hmainid,单据号,HBillType from h_v_Kf_MateOutRequestBillList where 关闭人='' group by hmainid,单据号,HBillType Order by 单据号 ";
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
                // A bill can match several rows here. GetInfo takes the first, and both fields it
                // reads come from that row.
                string sql = "Select * from " + MvarItemKey + " Where hmainid='" + sItemID + "'";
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
        /// 根据单据号获取单据信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                string sql = "Select * from " + MvarItemKey + " Where 单据号='" + (sNumber ?? "").Replace("'", "''") + "'";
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
					omodel=new ClsKf_MateOutRequestBill_Model();

					// hmainid maps to HInterID and 单据号 to HBillNo; no other column of the view is
					// read.
					omodel.HInterID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["hmainid"]);
 					omodel.HBillNo = DS.Tables[0].Rows[0]["单据号"].ToString().Trim();
					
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

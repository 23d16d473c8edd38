/*
 * Writes one work-in-progress opening-balance row per call into Kf_WIPBal, storing cost center,
 * workshop and cost object alongside the quantity and amount columns. It also tests whether a row
 * exists for a year, period and material. ShowBill and ModifyBill build no SQL and just report
 * success.
 */
namespace DAL{
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;

	/// <summary>
	/// ClsKf_WIPBal
	/// </summary>
	public class ClsKf_WIPBal:ClsXt_BaseBill
	{
		/// <summary>
		/// Row to insert; AddBill reads every one of its fields, including the _Rel quantity and
		/// balance columns.
		/// </summary>
		public Model.ClsKf_WIPBal omodel=new Model.ClsKf_WIPBal();


		public ClsKf_WIPBal()
		{
			MvarItemKey="Kf_WIPBal"; 

			MvarReportTitle="在产品期初结存";


		}


		~ClsKf_WIPBal()
		{
		}


		public override bool ModifyBill(long lngBillKey,ref  string sReturn)
		{
			try
			{

				sReturn="修改单据成功！";

				oCn.Commit();

				return true;

			}
			catch (Exception exp)
			{
				sReturn=exp.Message;

				oCn.RollBack();

				throw(exp);
			}

		} 


		public override bool AddBill(ref string sReturn)
		{
			try
			{

				oCn.BeginTran();				
				// The maker is the current user and the make date comes from the database's
				// getdate(); a null HBatchNo is stored as an empty string, with quotes doubled.
				oCn.RunProc("Insert Into " + MvarItemKey + " (HMaker,HMakeDate,HYear,HPeriod,HCostCenterID,HWorkShopID,HCostObjID,HMaterID,HBatchNo,HBeginQty,HReceive,HSend,HYtdReceive,HYtdSend,HEndQty,HEndQty_Rel,HBeginBal,HDebit,HCredit,HEndBal,HEndBal_Rel,HYtdDebit,HYtdCredit,HBeginDiff,HReceiveDiff,HSendDiff,HEndDiff,HYtdReceiveDiff,HYtdSendDiff)  values('" + ClsPub.CurUserName + "',getdate(), " + omodel.HYear + "," + omodel.HPeriod + "," + omodel.HCostCenterID + "," + omodel.HWorkShopID + "," + omodel.HCostObjID + ", " + omodel.HMaterID + ",'" + (omodel.HBatchNo ?? "").Replace("'", "''") + "'," + omodel.HBeginQty + "," + omodel.HReceive + "," + omodel.HSend + ", " + omodel.HYtdReceive + "," + omodel.HYtdSend + "," + omodel.HEndQty + "," + omodel.HEndQty_Rel + "," + omodel.HBeginBal + ", " + omodel.HDebit + "," + omodel.HCredit + "," + omodel.HEndBal + "," + omodel.HEndBal_Rel + "," + omodel.HYtdDebit + ", " + omodel.HYtdCredit + "," + omodel.HBeginDiff + "," + omodel.HReceiveDiff + "," + omodel.HSendDiff + "," + omodel.HEndDiff + ", " + omodel.HYtdReceiveDiff + "," + omodel.HYtdSendDiff + ") ");

				sReturn="新增单据成功！";

				oCn.Commit();

				return true;

			}
			catch (Exception exp)
			{
				sReturn=exp.Message;

				oCn.RollBack();

				throw(exp);
			}

		} 


		/// <summary>
		/// Reads nothing: it only sets the success message and returns true.
		/// </summary>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
			try
			{


				sReturn="显示单据成功！";

				return true;

			}
			catch (Exception exp)
			{
				sReturn=exp.Message;
				throw(exp);
			}

		}

		//判断当期是否已存在
		public bool HavBillCode(long sHYear,long sHPeriod,long sHMater)
		{
            // True when one or more rows match year, period and material; cost center, workshop,
            // cost object and batch are ignored, so a row with any of them counts.
            try
            {
                DataSet ods = new DataSet();
                ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " where HYear='" + sHYear + "'and HPeriod='" + sHPeriod + "'and HMaterID='" + sHMater + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (ods.Tables[0].Rows.Count == 0) return false;
                else return true;
            }
            catch (Exception exp)
            {
                throw (exp);
            }
		}

	}
}

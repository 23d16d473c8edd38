/*
 * Writes one opening-balance row per call into the Kf_ICBal table and tests whether a row already
 * exists for a given year, period and material. ShowBill and ModifyBill build no SQL and just
 * report success.
 */
namespace DAL{
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;

	/// <summary>
	/// ClsKf_ICBal
	/// </summary>
	public class ClsKf_ICBal:ClsXt_BaseBill
	{
		/// <summary>
		/// Balance row to insert; AddBill reads every one of its fields.
		/// </summary>
		public Model.ClsKf_ICBal omodel=new Model.ClsKf_ICBal();


		public ClsKf_ICBal()
		{
			MvarItemKey="Kf_ICBal"; 

			MvarReportTitle="期初结存";


		}


		~ClsKf_ICBal()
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
				oCn.RunProc("Insert Into " + MvarItemKey + " (HMaker,HMakeDate,HYear,HPeriod,HMaterID,HBatchNo,HBeginQty,HReceive,HSend,HYtdReceive,HYtdSend,HEndQty,HBeginBal,HDebit,HCredit,HEndBal,HYtdDebit,HYtdCredit,HBeginDiff,HReceiveDiff,HSendDiff,HEndDiff,HYtdReceiveDiff,HYtdSendDiff)  values('" + ClsPub.CurUserName + "',getdate(), " + omodel.HYear + "," + omodel.HPeriod + "," + omodel.HMaterID + ",'" + (omodel.HBatchNo ?? "").Replace("'", "''") + "'," + omodel.HBeginQty + ", " + omodel.HReceive + "," + omodel.HSend + "," + omodel.HYtdReceive + "," + omodel.HYtdSend + "," + omodel.HEndQty + ", " + omodel.HBeginBal + "," + omodel.HDebit + "," + omodel.HCredit + "," + omodel.HEndBal + "," + omodel.HYtdDebit + ", " + omodel.HYtdCredit + "," + omodel.HBeginDiff + "," + omodel.HReceiveDiff + "," + omodel.HSendDiff + "," + omodel.HEndDiff + ", " + omodel.HYtdReceiveDiff + "," + omodel.HYtdSendDiff + ") ");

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
            // True when one or more rows match; the batch number is not part of the match, so any
            // batch of the material in that period counts.
            try
            {
                DataSet ods = new DataSet();
                ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " where HYear='"+sHYear+"'and HPeriod='"+sHPeriod+"'and HMaterID='"+sHMater+"'", MvarItemKey,ref ClsPub.sExeReturnInfo);
               
                if (ods.Tables[0].Rows.Count== 0 ) return false;
                else return true; 
            }
            catch (Exception exp)
            {
                throw (exp);
            }
		}

	}
}

/*
 * Loads one company-file bill from the database into memory. ShowBill first reads the
 * OA_ComFileBillMain header row whose HInterID matches the key into omodel, then reads every
 * OA_ComFileBillSub row with that HInterID, ordered by HEntryID, into DetailColl. Callers read the
 * result from these two public members after a successful ShowBill. Both objects are reused across
 * calls, so each call overwrites the header fields in place and replaces the entry list. The
 * constructor fills inherited fields with the table names, the report title and the bill-type
 * code.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Model;
using Pub_Class;
using DBUtility;//Please add references
namespace DAL
{
	/// <summary>
	/// 公司文件数据类
	/// </summary>
	public  class ClsOA_ComFileBill : ClsXt_BaseBill
	{
		/// <summary>
		/// Header of the bill last shown. ShowBill assigns its fields rather than creating a new
		/// object, so any reference a caller already holds sees the new values.
		/// </summary>
		public Model.ClsOA_ComFileBillMain omodel=new Model.ClsOA_ComFileBillMain();
		/// <summary>
		/// Entry rows of the bill last shown, in HEntryID order.
		/// </summary>
		public List<Model.ClsOA_ComFileBillSub> DetailColl=new List<Model.ClsOA_ComFileBillSub>();
		public ClsOA_ComFileBill()
		{
            // Only one sub table is named; the second to fourth slots stay empty because this bill
            // has a single entry table.
            MvarItemKeySub = "OA_ComFileBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

			MvarItemKey="OA_ComFileBillMain";
            MvarReportTitle = "公司文件";
            // The same code is used for both BillType and HBillSubType.
            BillType = "4507";
            HBillSubType = "4507";
            
		}
		~ClsOA_ComFileBill()
		{
			//释放大数据的明细
			DetailColl=null;
		}

		/// <summary>
		/// 显示单据
		/// </summary>
		/// <param name="lngBillKey">单据的内码</param>
		/// <param name="sReturn">返回</param>
		/// <returns>成功否</returns>
		public override bool ShowBill(long lngBillKey, ref  string sReturn)
		{
			
			try
			{
				// Only the first returned row is read, so the key is expected to match at most one
				// header.
				DataSet ods = oCn.RunProcReturn("Select * from OA_ComFileBillMain Where HInterID="+lngBillKey.ToString(), "OA_ComFileBillMain");
				// A missing header returns false with a message instead of throwing. Both omodel
				// and DetailColl keep whatever an earlier call loaded.
				if (ods.Tables[0].Rows.Count ==0)
				{
					sReturn="单据未找到！";
					return false;
				}
				//读取单据头			
				omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
				omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
				omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
				omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
				// Audit columns such as the bill number, maker, checker, close and delete fields
				// are kept as trimmed strings. Any date values there therefore take DataRow
				// ToString formatting, which follows the current culture.
				omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();            			
				omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
				omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
				omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
				omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
				omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
				omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
				// HSendMan and HDeptID are read as numbers, but the header's HReceiveMan is kept
				// as a string.
				omodel.HSendMan=ClsPub.isLong(ods.Tables[0].Rows[0]["HSendMan"]);
				omodel.HDeptID=ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
				omodel.HWord=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HWord"]);
				omodel.HMark=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMark"]);
				omodel.HContext=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HContext"]);
				omodel.HReceiveMan=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HReceiveMan"]);
				omodel.HLevel=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLevel"]);
				omodel.HDescription=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDescription"]);
				//读取分录
				ods = oCn.RunProcReturn("Select * from OA_ComFileBillSub Where HInterID="+ lngBillKey.ToString() +" order by HEntryID ","OA_ComFileBillSub");
				// The list is cleared before filling so that entries from a previously shown bill
				// do not remain. An empty list after a true result means the bill has no entries.
				DetailColl.Clear();
				for (int iRow = 0; iRow < ods.Tables[0].Rows.Count; iRow++)
				{
					// A new object is made for each row, so list items never share state.
					Model.ClsOA_ComFileBillSub sub=new ClsOA_ComFileBillSub();
					sub.HInterID = ClsPub.isLong(ods.Tables[0].Rows[iRow]["HInterID"]);
					sub.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[iRow]["HEntryID"]);
					sub.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[iRow]["HSourceInterID"]);
                    sub.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[iRow]["HSourceEntryID"]);
					sub.HSourceBillType = ods.Tables[0].Rows[iRow]["HSourceBillType"].ToString().Trim();
					sub.HSourceBillNo = ods.Tables[0].Rows[iRow]["HSourceBillNo"].ToString().Trim();
					sub.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[iRow]["HRelationQty"]);
					sub.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[iRow]["HRelationMoney"]);
					sub.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[iRow]["HCloseMan"]);
					sub.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[iRow]["HCloseType"]);
					sub.HEntryCloseDate = ClsPub.isDate(ods.Tables[0].Rows[iRow]["HEntryCloseDate"]);
					sub.HRemark = ods.Tables[0].Rows[iRow]["HRemark"].ToString().Trim();
                    // Each entry pairs one numeric receiver id with its own read flag.
                    sub.HReceiveMan = ClsPub.isLong(ods.Tables[0].Rows[iRow]["HReceiveMan"]);
                    sub.HReadFlag = ClsPub.isBool(ods.Tables[0].Rows[iRow]["HReadFlag"]);
					DetailColl.Add(sub);
				}
			
				sReturn="显示单据成功！";
				return true;
			}
			catch(Exception ex)
			{
				// The message is stored in the ref parameter before rethrowing, so a caller that
				// catches the exception can still read it from sReturn.
				sReturn=ex.Message;
				throw ex;
			}
		}
	}
}

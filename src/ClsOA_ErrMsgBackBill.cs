/*
 * Loads one exception feedback bill, which has two entry lists. ShowBill reads the
 * OA_ErrMsgBackBillMain header whose HInterID matches the key into omodel, then the
 * OA_ErrMsgBackBillSub rows into DetailColl, then the OA_ErrMsgBackBillSub2 rows into DetailColl2,
 * each list ordered by HEntryID. The three queries run in that order and reuse one DataSet
 * variable, each query replacing the last. The first list holds dated records with a sender, a
 * send status and a description; the second pairs each receiver with a read flag. The constructor
 * fills inherited fields with the main and first sub table names, the report title and the
 * bill-type code.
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
	/// 异常反馈单数据类
	/// </summary>
	public  class ClsOA_ErrMsgBackBill : ClsXt_BaseBill
	{
		/// <summary>
		/// Header of the bill last shown. ShowBill assigns its fields in place, so a second call
		/// overwrites the first bill's values.
		/// </summary>
		public Model.ClsOA_ErrMsgBackBillMain omodel=new Model.ClsOA_ErrMsgBackBillMain();
        /// <summary>
        /// Entry rows from OA_ErrMsgBackBillSub, in HEntryID order.
        /// </summary>
        public List<Model.ClsOA_ErrMsgBackBillSub> DetailColl = new List<Model.ClsOA_ErrMsgBackBillSub>();
        /// <summary>
        /// Receiver rows from OA_ErrMsgBackBillSub2, in HEntryID order.
        /// </summary>
        public List<Model.ClsOA_ErrMsgBackBillSub2> DetailColl2 = new List<Model.ClsOA_ErrMsgBackBillSub2>();
		public ClsOA_ErrMsgBackBill()
		{
            // Only the first sub table is named here, although ShowBill also reads
            // OA_ErrMsgBackBillSub2 directly by name.
            MvarItemKeySub = "OA_ErrMsgBackBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

			MvarItemKey="OA_ErrMsgBackBillMain";
            MvarReportTitle = "异常反馈单";
            // The same code is used for both BillType and HBillSubType.
            BillType = "4502";
            HBillSubType = "4502";
            
		}
		~ClsOA_ErrMsgBackBill()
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
				// Only the first returned row is read, so the key is expected to identify a single
				// header.
				DataSet ods = oCn.RunProcReturn("Select * from OA_ErrMsgBackBillMain Where HInterID="+lngBillKey.ToString(), "OA_ErrMsgBackBillMain");
				// A missing header returns false without touching either entry list, so both keep
				// whatever an earlier call loaded.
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
				// Audit columns from here on are kept as trimmed strings. Any date values take
				// DataRow ToString formatting, which depends on the current culture.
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
				
				omodel.HDeptID=ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
				
				omodel.HContext=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HContext"]);
				omodel.HDescription=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDescription"]);
				// The header keeps sender, receivers, copy recipients and retransmit people as
				// strings.
				omodel.HSendMan=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSendMan"]);
				omodel.HReceiveMan=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HReceiveMan"]);
				omodel.HCopyMan=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCopyMan"]);
				omodel.HLevel=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLevel"]);
				omodel.HReTransmitMan=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HReTransmitMan"]);
				omodel.HBillTypeName=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillTypeName"]);
				omodel.HPlanBillNo=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HPlanBillNo"]);
				omodel.HMaterName=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMaterName"]);
				omodel.HMaterModel=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMaterModel"]);
				omodel.HSendType=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSendType"]);
				// The urge count and quantity are both read as whole numbers through isLong.
				omodel.HHasten=ClsPub.isLong(ods.Tables[0].Rows[0]["HHasten"]);
                omodel.HQty = ClsPub.isLong(ods.Tables[0].Rows[0]["HQty"]);
				//读取分录
				ods = oCn.RunProcReturn("Select * from OA_ErrMsgBackBillSub Where HInterID="+ lngBillKey.ToString() +" order by HEntryID ","OA_ErrMsgBackBillSub");
				// Cleared before filling so that entries from a previously shown bill do not
				// remain.
				DetailColl.Clear();
				for (int iRow = 0; iRow < ods.Tables[0].Rows.Count; iRow++)
				{
					Model.ClsOA_ErrMsgBackBillSub sub=new ClsOA_ErrMsgBackBillSub();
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
					// Each entry carries its own date, send status, sender and description,
					// separate from the header's values.
					sub.HDate=ClsPub.isDate(ods.Tables[0].Rows[iRow]["HDate"]);
					sub.HSendStatus=ClsPub.isLong(ods.Tables[0].Rows[iRow]["HSendStatus"]);
					sub.HSendMan=ClsPub.isStrNull(ods.Tables[0].Rows[iRow]["HSendMan"]);
					sub.HDescription=ClsPub.isStrNull(ods.Tables[0].Rows[iRow]["HDescription"]);
					DetailColl.Add(sub);
				}
				//读取分录2
				ods = oCn.RunProcReturn("Select * from OA_ErrMsgBackBillSub2 Where HInterID="+ lngBillKey.ToString() +" order by HEntryID ","OA_ErrMsgBackBillSub2");
				// Cleared before filling, so an empty DetailColl2 after a true result means the
				// bill has no receiver rows.
				DetailColl2.Clear();
				for (int iRow = 0; iRow < ods.Tables[0].Rows.Count; iRow++)
				{
					Model.ClsOA_ErrMsgBackBillSub2 sub=new ClsOA_ErrMsgBackBillSub2();
					sub.HInterID = ClsPub.isLong( ods.Tables[0].Rows[iRow]["HInterID"]);
					sub.HEntryID = ClsPub.isLong( ods.Tables[0].Rows[iRow]["HEntryID"]);
					// Here the receiver is kept as a string, while OA_ComFileBillSub entries hold
					// a numeric receiver id.
					sub.HReceiveMan = ClsPub.isStrNull(ods.Tables[0].Rows[iRow]["HReceiveMan"]);
					// The read flag is tracked per receiver row, not on the header.
					sub.HReadFlag = ClsPub.isBool(ods.Tables[0].Rows[iRow]["HReadFlag"]);
					DetailColl2.Add(sub);
				}
			
				sReturn="显示单据成功！";
				return true;
			}
			catch(Exception ex)
			{
				// sReturn is set before rethrowing, so a caller that catches the exception can
				// still read the message.
				sReturn=ex.Message;
				throw ex;
			}
		}
	}
}

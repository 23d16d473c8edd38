/*
 * Reads one bill of this type from the database. The header row of Pay_DuSubsidyItemBillMain goes
 * into omodel, and its line rows from Pay_DuSubsidyItemBillSub go into DetailColl; both are
 * matched on HInterID. The constructor fills the inherited table keys, the report title and the
 * bill type codes. ShowBill is the only operation overridden in this class, and callers read
 * omodel and DetailColl after it returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Timers;
using Pub_Class;
using DBUtility;
using Model;
using System.Drawing.Imaging;

namespace  DAL{

	public class ClsPay_DuSubsidyItemBill : DBUtility.ClsXt_BaseBill
	{
		/// <summary>
		/// Header of the bill currently loaded. ShowBill overwrites its fields in place instead of
		/// replacing the object, so any caller holding this reference sees the new values.
		/// </summary>
		public Model.ClsPay_DuSubsidyItemBillMain omodel = new Model.ClsPay_DuSubsidyItemBillMain();
		/// <summary>
		/// Lines of the loaded bill in HEntryID order, rebuilt by ShowBill on each successful load.
		/// </summary>
		public List<Model.ClsPay_DuSubsidyItemBillSub> DetailColl = new List<Model.ClsPay_DuSubsidyItemBillSub>();

		public ClsPay_DuSubsidyItemBill()
		{//构造函数
			// MvarItemKey and MvarItemKeySub name the header and line tables that ShowBill
			// queries. The three further line keys are left blank because this bill uses a single
			// line table.
			MvarItemKeySub = "Pay_DuSubsidyItemBillSub";
			MvarItemKeySub2 = "";
			MvarItemKeySub3 = "";
			MvarItemKeySub4 = "";
			MvarItemKey = "Pay_DuSubsidyItemBillMain";
			MvarReportTitle = "扣补项目费用单";
			// BillType and HBillSubType carry the same code for this bill.
			BillType = "2233";
			HBillSubType = "2233";
		}
		~ClsPay_DuSubsidyItemBill()
		{//析构函数 
			DetailColl = null;
		}
		/// <summary>
		/// Returns false with a message when no header row has HInterID equal to lngBillKey. In
		/// that case it returns before DetailColl is cleared, so the list keeps whatever an earlier
		/// call loaded. On success, omodel and DetailColl describe the same bill. Any exception
		/// puts its message into sReturn and is then rethrown, so the caller gets both.
		/// </summary>
		public override  bool ShowBill(long lngBillKey,ref string sReturn)
		{
			try{
				DataSet rstData = oCn.RunProcReturn("Select * from Pay_DuSubsidyItemBillMain Where HInterID=" + lngBillKey.ToString(),"Pay_DuSubsidyItemBillMain");
				if(rstData.Tables[0].Rows.Count == 0)
				{
					sReturn = "单据未找到！";
					return false;
				}
				// Typed columns go through the ClsPub converters, while several date and user
				// columns are kept as trimmed text. For example, omodel.HCheckDate holds the
				// string form of the stored value.
				omodel.HYear = ClsPub.isLong(rstData.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod = ClsPub.isLong(rstData.Tables[0].Rows[0]["HPeriod"]);
				omodel.HBillType = ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HBillType"]);
				omodel.HBillSubType = ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HBillSubType"]);
				omodel.HInterID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HInterID"]);
				omodel.HDate = ClsPub.isDate(rstData.Tables[0].Rows[0]["HDate"]);
				omodel.HBillNo = rstData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				omodel.HBillStatus = ClsPub.isInt(rstData.Tables[0].Rows[0]["HBillStatus"]);
				omodel.HCheckItemNowID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HCheckItemNowID"]);
				omodel.HCheckItemNextID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HCheckItemNextID"]);
				omodel.HCheckFlowID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HCheckFlowID"]);
				omodel.HRemark = rstData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel.HBackDate = rstData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker = rstData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate = rstData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker = rstData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HMaker = rstData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate = rstData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate = rstData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater = rstData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HCloseDate = rstData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan = rstData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HCloseType = ClsPub.isBool(rstData.Tables[0].Rows[0]["HCloseType"]);
				omodel.HDeleteDate = rstData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan = rstData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
				omodel.HGroupID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HGroupID"]);
				omodel.HDeptID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HDeptID"]);
				omodel.HDuSubsidyItemID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HDuSubsidyItemID"]);
				omodel.HExplanation = ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HExplanation"]);
				omodel.HInnerBillNo = ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HInnerBillNo"]);
				omodel.HAutoSaveFlag = ClsPub.isBool(rstData.Tables[0].Rows[0]["HAutoSaveFlag"]);
				// Line rows are sorted by HEntryID so DetailColl keeps the entry order. A bill
				// with no lines yields an empty list.
				DataSet rstDataSub = oCn.RunProcReturn("Select * from Pay_DuSubsidyItemBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID " ,"Pay_DuSubsidyItemBillSub");
				// Cleared before filling, so calling ShowBill again for another bill does not
				// append to the previous bill's lines.
				DetailColl.Clear();
				for(int i=0;i<rstDataSub.Tables[0].Rows.Count;i++)
				{
					Model.ClsPay_DuSubsidyItemBillSub o = new Model.ClsPay_DuSubsidyItemBillSub();
					o.HInterID = ClsPub.isLong(rstDataSub.Tables[0].Rows[i]["HInterID"]);
					o.HEntryID = ClsPub.isLong(rstDataSub.Tables[0].Rows[i]["HEntryID"]);
					o.HSourceInterID = ClsPub.isLong(rstDataSub.Tables[0].Rows[i]["HSourceInterID"]);
					o.HSourceEntryID = ClsPub.isLong(rstDataSub.Tables[0].Rows[i]["HSourceEntryID"]);
					o.HSourceBillType = rstDataSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
					o.HSourceBillNo = rstDataSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
					o.HRelationQty = ClsPub.isDoule(rstDataSub.Tables[0].Rows[i]["HRelationQty"]);
					o.HRelationMoney = ClsPub.isDoule(rstDataSub.Tables[0].Rows[i]["HRelationMoney"]);
					o.HCloseMan = ClsPub.isStrNull(rstDataSub.Tables[0].Rows[i]["HCloseMan"]);
					o.HCloseType = ClsPub.isBool(rstDataSub.Tables[0].Rows[i]["HCloseType"]);
					o.HEntryCloseDate = ClsPub.isDate(rstDataSub.Tables[0].Rows[i]["HEntryCloseDate"]);
					o.HRemark = rstDataSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
					o.HEmpID = ClsPub.isLong(rstDataSub.Tables[0].Rows[i]["HEmpID"]);
					o.HDuSubsidyItemID = ClsPub.isLong(rstDataSub.Tables[0].Rows[i]["HDuSubsidyItemID"]);
					o.HQty = ClsPub.isDoule(rstDataSub.Tables[0].Rows[i]["HQty"]);
					o.HPrice = ClsPub.isDoule(rstDataSub.Tables[0].Rows[i]["HPrice"]);
					o.HMoney = ClsPub.isDoule(rstDataSub.Tables[0].Rows[i]["HMoney"]);
					DetailColl.Add(o);
				}
				sReturn = "显示单据成功！";
				return true;
			}catch (Exception ex){
				sReturn = ex.Message;
				throw ex;
			}
		}
	}
}

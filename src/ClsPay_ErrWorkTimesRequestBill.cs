/*
 * Adds, updates and loads one bill of this type, kept as a single header row of
 * Pay_ErrWorkTimesRequestBillMain. The fields travel through omodel, which callers fill before
 * AddBill or ModifyBill and read after ShowBill. The writes build SQL text by concatenation:
 * string fields from omodel and the current user name pass through SqlText and are wrapped in
 * quotes, while IDs and amounts go in bare. AddBill and ModifyBill each run inside a transaction
 * that is committed on success, or rolled back before the exception is rethrown.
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

	public class ClsPay_ErrWorkTimesRequestBill : DBUtility.ClsXt_BaseBill
	{
		/// <summary>
		/// Header of the bill being added, modified or loaded. AddBill also writes the newly
		/// created HInterID back into it.
		/// </summary>
		public Model.ClsPay_ErrWorkTimesRequestBillMain omodel = new Model.ClsPay_ErrWorkTimesRequestBillMain();
		public List<Model.ClsPay_ErrWorkTimesRequestBillSub> DetailColl = new List<Model.ClsPay_ErrWorkTimesRequestBillSub>();

		public ClsPay_ErrWorkTimesRequestBill()
		{//构造函数
			MvarItemKeySub = "Pay_ErrWorkTimesRequestBillSub";
			MvarItemKeySub2 = "";
			MvarItemKeySub3 = "";
			MvarItemKeySub4 = "";
			MvarItemKey = "Pay_ErrWorkTimesRequestBillMain";
			MvarReportTitle = "异常工时申请单";
			// BillType is written as HBillType in AddBill and is also the key passed to
			// ClsPub.CreateBillID for a new HInterID.
			BillType = "2231";
			HBillSubType = "2231";
		}
		~ClsPay_ErrWorkTimesRequestBill()
		{//析构函数 
			DetailColl = null;
		}
		/// <summary>
		/// Makes a value usable inside a single-quoted SQL literal by doubling each quote, so it's
		/// becomes it''s. Null gives an empty string, which is stored as '' and not as NULL.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}
		/// <summary>
		/// Updates the header row whose HInterID is lngBillKey with the current omodel values. It
		/// stamps HUpDater with the current user and HUpDateDate with the server time, then calls
		/// DeleteRelation before committing. HMaker, HMakeDate, HBillType and HBillSubType are not
		/// in the SET list, so the values written at creation stay as they were.
		/// </summary>
		public override  bool ModifyBill(long lngBillKey,ref string sReturn)
		{
			try{
				oCn.BeginTran();
				// HDate, HBTimes and HETimes are quoted as text for the server to convert, while
				// IDs, quantities and HTimes are written as bare numbers.
				oCn.RunProc("UpDate Pay_ErrWorkTimesRequestBillMain set  " +
				" HBillNo='" + SqlText(omodel.HBillNo) + "'," +
				" HDate='" + omodel.HDate.ToString() + "'," +
				" HYear='" + omodel.HYear.ToString() + "'," +
				" HPeriod='" + omodel.HPeriod.ToString() + "'," +
				" HRemark='" + SqlText(omodel.HRemark) + "'," +
				" HUpDater='" + SqlText(ClsPub.CurUserName) + "'," +
				" HUpDateDate=getdate()," +
				" HCheckFlowID=" + omodel.HCheckFlowID.ToString() + "," +
				" HEmpID=" + omodel.HEmpID.ToString() + "," +
				" HWorkTypeID=" + omodel.HWorkTypeID.ToString() + "," +
				" HDeptID=" + omodel.HDeptID.ToString() + "," +
				" HGroupID=" + omodel.HGroupID.ToString() + "," +
				" HMangerID=" + omodel.HMangerID.ToString() + "," +
				" HMaterID=" + omodel.HMaterID.ToString() + "," +
				" HUnitID=" + omodel.HUnitID.ToString() + "," +
				" HPlanQty=" + omodel.HPlanQty.ToString() + "," +
				" HTimes=" + omodel.HTimes.ToString() + "," +
				" HETimes='" + omodel.HETimes.ToString() + "'," +
				" HBTimes='" + omodel.HBTimes.ToString() + "'," +
				" HPlanMan='" + SqlText(omodel.HPlanMan) + "'," +
				" HExplanation='" + SqlText(omodel.HExplanation) + "'," +
				" HInnerBillNo='" + SqlText(omodel.HInnerBillNo) + "'," +
				" HSourceInterID=" + omodel.HSourceInterID.ToString() + "," +
				" HSourceEntryID=" + omodel.HSourceEntryID.ToString() + "," +
				" HSourceBillNo='" + SqlText(omodel.HSourceBillNo) + "'," +
				" HSourceBillType='" + SqlText(omodel.HSourceBillType) + "'," +
				" HRelationQty=" + omodel.HRelationQty.ToString() + "," +
				" HRelationMoney=" + omodel.HRelationMoney.ToString() + "" +
	                           " where HInterID=" + lngBillKey.ToString());
				// Runs between BeginTran and Commit, so an exception from it also triggers the
				// rollback below. Any message it leaves in sReturn is replaced by the success text
				// on the next line.
				DeleteRelation(ref sReturn,lngBillKey);
				sReturn = "修改单据成功！";
				oCn.Commit();
				return true;
			}catch (Exception ex){
				sReturn = ex.Message;
				oCn.RollBack();
				throw ex;
			}
		}
		/// <summary>
		/// Inserts one header row from omodel and writes no line rows. HBillType and HBillSubType
		/// come from the class fields instead of omodel. HMaker is the current user and HMakeDate
		/// is the server time.
		/// </summary>
		public override  bool AddBill(ref string sReturn)
		{
			try{
			// The new HInterID is requested before BeginTran and stored in omodel, so after
			// success the caller can pass omodel.HInterID to ShowBill or ModifyBill. A failed
			// insert still leaves omodel holding that ID.
			omodel.HInterID = ClsPub.CreateBillID(BillType,ref ClsPub.sExeReturnInfo);	
			oCn.BeginTran();
				// The column list and the values list must stay in the same order. For example,
				// HBTimes, HETimes and HTimes appear in that order in both lists, with the two
				// times quoted and HTimes bare.
				oCn.RunProc("Insert Into Pay_ErrWorkTimesRequestBillMain " + 
				"(HBillType,HBillSubType," +
				"HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HCheckFlowID," + 
				"HDeptID,HGroupID,HMangerID,HExplanation,HInnerBillNo,HEmpID,HWorkTypeID,HPayMoney,HRelPay,HMaterID,HUnitID,HPlanQty,HBTimes,HETimes,HTimes,HPlanMan,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationQty,HRelationMoney) " +
				" values('" + BillType + "','" + HBillSubType + "'," +
				"" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString() + "', " +
				"" + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "'," +
	                    "'" + SqlText(ClsPub.CurUserName) + "',getdate()," + omodel.HCheckFlowID.ToString() + ", " +
				"" + omodel.HDeptID.ToString() + "," + omodel.HGroupID.ToString() + "," + omodel.HMangerID.ToString() + "," +
				"'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + omodel.HEmpID.ToString() + "," +
				"" + omodel.HWorkTypeID.ToString() + "," + omodel.HPayMoney.ToString() + "," + omodel.HRelPay.ToString() + "," +
				" "+omodel.HMaterID.ToString()+","+omodel.HUnitID.ToString()+","+omodel.HPlanQty.ToString()+",'"+omodel.HBTimes.ToString()+"','"+omodel.HETimes.ToString()+"',"+omodel.HTimes.ToString()+",'"+SqlText(omodel.HPlanMan)+"',"+omodel.HSourceInterID.ToString()+","+omodel.HSourceEntryID.ToString()+",'"+SqlText(omodel.HSourceBillNo)+"','"+SqlText(omodel.HSourceBillType)+"',"+omodel.HRelationQty.ToString()+","+omodel.HRelationMoney.ToString()+") ");
				sReturn = "新增单据成功！";
				oCn.Commit(); 
				return true;
			}catch (Exception ex){
				sReturn = ex.Message;
				oCn.RollBack();
				throw ex;
			}
		}
		/// <summary>
		/// Fills omodel from the header row whose HInterID is lngBillKey, or returns false with a
		/// message when no such row exists. No line table is read here. Exceptions set sReturn and
		/// are then rethrown.
		/// </summary>
		public override  bool ShowBill(long lngBillKey,ref string sReturn)
		{
			try{
				DataSet rstData = oCn.RunProcReturn("Select * from Pay_ErrWorkTimesRequestBillMain Where HInterID=" + lngBillKey.ToString(),"Pay_ErrWorkTimesRequestBillMain");
				if(rstData.Tables[0].Rows.Count == 0)
				{
					sReturn = "单据未找到！";
					return false;
				}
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
				omodel.HDeptID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HDeptID"]);
				omodel.HGroupID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HGroupID"]);
				omodel.HMangerID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HMangerID"]);
				omodel.HMaterID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HMaterID"]);
				omodel.HUnitID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HUnitID"]);
				omodel.HExplanation = ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HExplanation"]);
				omodel.HInnerBillNo = ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HInnerBillNo"]);
				omodel.HSourceBillType = ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HSourceBillType"]);
				omodel.HEmpID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HEmpID"]);
				omodel.HWorkTypeID = ClsPub.isLong(rstData.Tables[0].Rows[0]["HWorkTypeID"]);
				// HPayMoney and HRelPay are read as single precision, while the quantity and hour
				// fields use double.
				omodel.HPayMoney = ClsPub.isSingle(rstData.Tables[0].Rows[0]["HPayMoney"]);
				omodel.HRelPay = ClsPub.isSingle(rstData.Tables[0].Rows[0]["HRelPay"]);
				omodel.HPlanQty = ClsPub.isDoule(rstData.Tables[0].Rows[0]["HPlanQty"]);
				// HBTimes and HETimes are converted back to dates, matching the quoted form that
				// AddBill and ModifyBill write.
				omodel.HBTimes = ClsPub.isDate(rstData.Tables[0].Rows[0]["HBTimes"]);
				omodel.HETimes = ClsPub.isDate(rstData.Tables[0].Rows[0]["HETimes"]);
				omodel.HTimes = ClsPub.isDoule(rstData.Tables[0].Rows[0]["HTimes"]);
				omodel.HPlanMan =  ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HPlanMan"]);
				omodel.HSourceInterID =  ClsPub.isLong(rstData.Tables[0].Rows[0]["HSourceInterID"]);
				omodel.HSourceEntryID =  ClsPub.isLong(rstData.Tables[0].Rows[0]["HSourceEntryID"]);
				omodel.HSourceBillNo =  ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HSourceBillNo"]);
				omodel.HSourceBillType =  ClsPub.isStrNull(rstData.Tables[0].Rows[0]["HSourceBillType"]);
				omodel.HRelationQty =  ClsPub.isDoule(rstData.Tables[0].Rows[0]["HRelationQty"]);
				omodel.HRelationMoney =  ClsPub.isDoule(rstData.Tables[0].Rows[0]["HRelationMoney"]);
				sReturn = "显示单据成功！";
				return true;
			}catch (Exception ex){
				sReturn = ex.Message;
				throw ex;
			}
		}
	}
}

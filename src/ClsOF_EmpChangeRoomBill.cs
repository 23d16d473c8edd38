/*
 * Loads one employee dormitory-transfer bill into memory by its internal ID. The constructor sets
 * the inherited base-bill keys to the main and detail table names and the bill type. ShowBill then
 * copies the single header row into omodel and every matching detail row, in entry order, into
 * DetailColl. Both are shared instance state that each successful call overwrites, so callers read
 * them only after ShowBill returns true.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Pub_Class;
using DBUtility;
namespace DAL
{
	/// <summary>
	/// 数据访问:员工调寝单
	/// </summary>
	public class ClsOF_EmpChangeRoomBill : ClsXt_BaseBill
	{
        /// <summary>
        /// Header of the loaded bill. ShowBill assigns its properties in place and never replaces
        /// the object, so a reference taken earlier sees the newly loaded values.
        /// </summary>
        public Model.ClsOF_EmpChangeRoomBillMain omodel = new Model.ClsOF_EmpChangeRoomBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, one per OF_EmpChangeRoomBillSub row with the same
        /// HInterID, kept in ascending HEntryID order.
        /// </summary>
        public List<Model.ClsOF_EmpChangeRoomBillSub> DetailColl = new List<Model.ClsOF_EmpChangeRoomBillSub>();
        /// <summary>
        /// The main and detail keys are the same table names that ShowBill queries, and one code
        /// serves as both bill type and subtype.
        /// </summary>
        public ClsOF_EmpChangeRoomBill()
        {
            MvarItemKeySub = "OF_EmpChangeRoomBillSub";
            // This bill reads only one detail table, so the second to fourth detail keys stay
            // empty strings.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_EmpChangeRoomBillMain";
            MvarReportTitle = "员工调寝单";
            BillType = "7818";
            HBillSubType = "7818";
        }
        ~ClsOF_EmpChangeRoomBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with the not-found text when no header row matches, and true with the
        /// success text once the header and details are loaded. On any exception, sReturn receives
        /// the message and the exception is thrown again.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is appended to the query as text. For example, lngBillKey 1005 gives
                // Select * from OF_EmpChangeRoomBillMain Where HInterID=1005, and the rows are
                // read from the first table of the returned set.
                DataSet ds = oCn.RunProcReturn("Select * from OF_EmpChangeRoomBillMain Where HInterID=" + lngBillKey.ToString(), "OF_EmpChangeRoomBillMain");
                // On no match, omodel and DetailColl are left as an earlier call loaded them.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first matching row is read. Columns are looked up by name, so a missing
                // column makes the indexer throw, which lands in the catch block.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim(); ;
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim(); ;
                // The back, check, make, update, close and delete dates are kept as trimmed text,
                // and a database null becomes an empty string because DBNull converts to one.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim(); ;
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim(); ;
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim(); ;
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim(); ;
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim(); ;
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim(); ;
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim(); ;
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim(); ;
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim(); ;
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim(); ;
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HKeepID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeepID"]);
                omodel.HRequestNote = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRequestNote"]);
                omodel.HMainSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillNo"]);
                // Same key as the header query, sorted by HEntryID so the list keeps the bill's
                // entry order.
                DataSet BillDetailDs = oCn.RunProcReturn("Select * from OF_EmpChangeRoomBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_EmpChangeRoomBillSub");
                // Clearing first makes a reload replace the lines rather than append to them. The
                // header is already overwritten at this point, so a failure inside the loop leaves
                // the new header beside a partial list.
                DetailColl.Clear();
                for (int iDetailRow = 0; iDetailRow < BillDetailDs.Tables[0].Rows.Count; iDetailRow++)
                {
                	Model.ClsOF_EmpChangeRoomBillSub temp = new Model.ClsOF_EmpChangeRoomBillSub();
                	temp.HInterID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HInterID"]);
                	temp.HEntryID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HEntryID"]);
                	temp.HSourceInterID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HSourceInterID"]);
                	temp.HSourceEntryID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HSourceEntryID"]);
                	temp.HSourceBillType = BillDetailDs.Tables[0].Rows[iDetailRow]["HSourceBillType"].ToString().Trim();
                	temp.HSourceBillNo = BillDetailDs.Tables[0].Rows[iDetailRow]["HSourceBillNo"].ToString().Trim();
                	temp.HRelationQty = ClsPub.isDoule(BillDetailDs.Tables[0].Rows[iDetailRow]["HRelationQty"]);
                	temp.HRelationMoney = ClsPub.isDoule(BillDetailDs.Tables[0].Rows[iDetailRow]["HRelationMoney"]);
                	temp.HCloseMan = ClsPub.isStrNull(BillDetailDs.Tables[0].Rows[iDetailRow]["HCloseMan"]);
                	temp.HCloseType = ClsPub.isBool(BillDetailDs.Tables[0].Rows[iDetailRow]["HCloseType"]);
                	temp.HEntryCloseDate = ClsPub.isDate(BillDetailDs.Tables[0].Rows[iDetailRow]["HEntryCloseDate"]);
                	temp.HRemark = BillDetailDs.Tables[0].Rows[iDetailRow]["HRemark"].ToString().Trim();
                	temp.HEmpID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HEmpID"]);
					temp.HDeptID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HDeptID"]);
					// Each line holds two sets of building, house type and dorm IDs, the HOld
					// columns and the unprefixed ones, both converted the same way.
					temp.HOldBuildingID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HOldBuildingID"]);
					temp.HOldHouseTypeID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HOldHouseTypeID"]);
					temp.HOldDormID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HOldDormID"]);
					temp.HBuildingID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HBuildingID"]);
					temp.HHouseTypeID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HHouseTypeID"]);
					temp.HDormID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HDormID"]);
                    DetailColl.Add(temp);
                }
                // Also reached when no detail rows exist, in which case DetailColl is empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // Because sReturn is passed by ref, the caller's variable already holds this
                // message when the exception propagates.
                sReturn = exp.Message;
                throw exp;
            }
        }
	}
}

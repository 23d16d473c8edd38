/*
 * Loads one dormitory check-out bill by its internal ID for display. The constructor names the
 * main and detail tables on the inherited base-bill keys and uses 7817 as both type and subtype.
 * ShowBill fills the header model from the single main-table row, then rebuilds the detail list
 * from the sub-table in entry order. omodel and DetailColl persist between calls and are valid
 * only after a call that returned true.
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
	/// 数据访问:退房表
	/// </summary>
	public class ClsOF_EmpRoomQuitBill : ClsXt_BaseBill
	{
        /// <summary>
        /// Header model that ShowBill overwrites property by property on each successful load.
        /// </summary>
        public Model.ClsOF_EmpRoomQuitBillMain omodel = new Model.ClsOF_EmpRoomQuitBillMain();
        /// <summary>
        /// Detail lines for the loaded bill; ShowBill empties and refills this list on every load
        /// that finds a header.
        /// </summary>
        public List<Model.ClsOF_EmpRoomQuitBillSub> DetailColl = new List<Model.ClsOF_EmpRoomQuitBillSub>();
        public ClsOF_EmpRoomQuitBill()
        {
            // These keys repeat the table names that ShowBill queries, and only the first detail
            // key is used.
            MvarItemKeySub = "OF_EmpRoomQuitBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_EmpRoomQuitBillMain";
            MvarReportTitle = "退房表";
            BillType = "7817";
            HBillSubType = "7817";
        }
        /// <summary>
        /// The finalizer releases the detail list reference.
        /// </summary>
        ~ClsOF_EmpRoomQuitBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Uses a bool return plus sReturn for the found and not-found outcomes. Exceptions are not
        /// swallowed: their message is stored in sReturn, and then they are rethrown to the caller.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // HInterID is matched by appending lngBillKey as text; a key of 42 produces Where
                // HInterID=42.
                DataSet ds = oCn.RunProcReturn("Select * from OF_EmpRoomQuitBillMain Where HInterID=" + lngBillKey.ToString(), "OF_EmpRoomQuitBillMain");
                // When nothing matches, the method exits before touching omodel or DetailColl, so
                // they keep any earlier bill's data.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only Rows[0] is mapped; any further rows returned for the same key are ignored.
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
                // Unlike the helper-converted text fields nearby, HRequestNote goes through
                // ToString().Trim(), so a database null becomes an empty string here.
                omodel.HRequestNote = ds.Tables[0].Rows[0]["HRequestNote"].ToString().Trim(); ;
                omodel.HMainSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillNo"]);
                // The detail rows share the header's HInterID and are sorted by HEntryID, so
                // DetailColl follows the bill's line order.
                DataSet BillDetailDs = oCn.RunProcReturn("Select * from OF_EmpRoomQuitBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_EmpRoomQuitBillSub");
                // Clearing happens after the header is written. An exception in the loop therefore
                // leaves the new header with only the lines added so far.
                DetailColl.Clear();
                for (int iDetailRow = 0; iDetailRow < BillDetailDs.Tables[0].Rows.Count; iDetailRow++)
                {
                	Model.ClsOF_EmpRoomQuitBillSub temp = new Model.ClsOF_EmpRoomQuitBillSub();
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
					// Each line has a single dorm, building and house type; HLinkPhone is stored
					// as trimmed text, with null becoming an empty string.
					temp.HDormID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HDormID"]);
					temp.HDeptID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HDeptID"]);
					temp.HBuildingID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HBuildingID"]);
					temp.HHouseTypeID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HHouseTypeID"]);
					temp.HLinkPhone = BillDetailDs.Tables[0].Rows[iDetailRow]["HLinkPhone"].ToString().Trim();
                    DetailColl.Add(temp);
                }
                // A header with no detail rows still succeeds, with an empty DetailColl.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // sReturn is a ref parameter, so the caller's variable holds the message even
                // though the exception continues upward.
                sReturn = exp.Message;
                throw exp;
            }
        }
	}
}

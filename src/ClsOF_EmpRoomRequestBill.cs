/*
 * Reads one employee move-in application by its internal ID into the header model and detail list.
 * The constructor names the main and detail tables for the inherited base bill and sets 7814 as
 * both type and subtype. ShowBill queries the header first and stops there if none is found.
 * Otherwise it maps that row and then replaces DetailColl with the sub-table rows in HEntryID
 * order.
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
	/// 数据访问:员工入住申请表
	/// </summary>
	public class ClsOF_EmpRoomRequestBill : ClsXt_BaseBill
	{
        /// <summary>
        /// Header of the loaded application; each successful ShowBill call reassigns its properties
        /// without creating a new instance.
        /// </summary>
        public Model.ClsOF_EmpRoomRequestBillMain omodel = new Model.ClsOF_EmpRoomRequestBillMain();
        /// <summary>
        /// Lines of the loaded application, rebuilt from scratch by every ShowBill call that finds
        /// a header.
        /// </summary>
        public List<Model.ClsOF_EmpRoomRequestBillSub> DetailColl = new List<Model.ClsOF_EmpRoomRequestBillSub>();
        /// <summary>
        /// The first detail key and the main key match the tables queried in ShowBill; the three
        /// extra detail keys are set to empty strings.
        /// </summary>
        public ClsOF_EmpRoomRequestBill()
        {
            MvarItemKeySub = "OF_EmpRoomRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_EmpRoomRequestBillMain";
            MvarReportTitle = "员工入住申请表";
            BillType = "7814";
            HBillSubType = "7814";
        }
        /// <summary>
        /// The finalizer only nulls the detail list.
        /// </summary>
        ~ClsOF_EmpRoomRequestBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Outcome: true with the success text after a full load, false with the not-found text
        /// when the key matches no header, and a rethrown exception, with its message left in
        /// sReturn, on any failure.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is converted to text and concatenated into the filter; for example, 7
                // yields Where HInterID=7.
                DataSet ds = oCn.RunProcReturn("Select * from OF_EmpRoomRequestBillMain Where HInterID=" + lngBillKey.ToString(), "OF_EmpRoomRequestBillMain");
                // Early exit on no match, before any state is changed; a previously loaded bill
                // stays in omodel and DetailColl.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Values come from the first returned row only, and each column is fetched by
                // name.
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
                // Remark and the audit-trail date and person fields are trimmed strings; a
                // database null becomes an empty string through DBNull's conversion.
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
                omodel.HRequestNote = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRequestNote"]);
                omodel.HMainSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillNo"]);
                // The detail query uses the same key and is ordered by HEntryID, which fixes the
                // order of DetailColl.
                DataSet BillDetailDs = oCn.RunProcReturn("Select * from OF_EmpRoomRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_EmpRoomRequestBillSub");
                // This must run before the loop or a second load would append to the first bill's
                // lines. The header is already replaced by now, so a failure during the loop
                // leaves the header and the lines out of step.
                DetailColl.Clear();
                for (int iDetailRow = 0; iDetailRow < BillDetailDs.Tables[0].Rows.Count; iDetailRow++)
                {
                	Model.ClsOF_EmpRoomRequestBillSub temp = new Model.ClsOF_EmpRoomRequestBillSub();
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
					// HLinkPhone and HOldAddr are kept as trimmed text; the department, building,
					// house type and dorm are read as IDs.
					temp.HLinkPhone = BillDetailDs.Tables[0].Rows[iDetailRow]["HLinkPhone"].ToString().Trim();
					temp.HOldAddr = BillDetailDs.Tables[0].Rows[iDetailRow]["HOldAddr"].ToString().Trim();
					temp.HDeptID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HDeptID"]);
					temp.HBuildingID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HBuildingID"]);
					temp.HHouseTypeID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HHouseTypeID"]);
					temp.HDormID = ClsPub.isLong(BillDetailDs.Tables[0].Rows[iDetailRow]["HDormID"]);
                    DetailColl.Add(temp);
                }
                // An application with no detail rows still returns true, with DetailColl empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // The message is written to the caller's ref variable before the exception
                // propagates.
                sReturn = exp.Message;
                throw exp;
            }
        }
	}
}

/*
 * Loads one notification bill (type 4506) for display. The constructor registers the header and
 * detail table names and the bill type on the base bill class. ShowBill then reads the header row
 * from OA_InformBillMain into omodel and the entry rows from OA_InformBillSub into DetailColl.
 * Both tables are filtered on HInterID, so one key selects a header and all of its lines. Callers
 * should read omodel and DetailColl only after ShowBill returns true, because the same two objects
 * are reused and overwritten on every call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using System.Windows.Forms;
using Pub_Class;
using System.Data.SqlClient;

namespace DAL
{
    public class ClsOA_InformBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently shown bill. ShowBill assigns its fields in place rather than
        /// creating a new object, so any reference a caller already holds sees the new values.
        /// </summary>
        public ClsOA_InformBillMain omodel = new ClsOA_InformBillMain();
        /// <summary>
        /// Entry lines of the shown bill, in HEntryID order. ShowBill clears and refills this same
        /// list instead of replacing it.
        /// </summary>
        public List<ClsOA_InformBillSub> DetailColl = new List<ClsOA_InformBillSub>();
        public ClsOA_InformBill()
        {
            // These names match the tables queried in ShowBill. The three extra sub keys stay
            // empty, so only one detail table is registered.
            MvarItemKeySub = "OA_InformBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OA_InformBillMain";
           MvarReportTitle = "通知文件";

            // BillType must be assigned first, because the next line copies it. After this, the
            // bill type and the subtype hold the same code.
            base.BillType = "4506";
            base.HBillSubType = BillType;
        }

        ~ClsOA_InformBill()
        {
            DetailColl = null;

        }

        #region 显示单据

        /// <summary>
        /// Returns false with a not-found message when no header row matches. In that case neither
        /// omodel nor DetailColl is touched, and both still hold whatever an earlier call loaded.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The key is appended to the SQL text as a number. Only the first returned row is
                // read below.
                DataSet ds = oCn.RunProcReturn("Select * from OA_InformBillMain Where HInterID=" + lngBillKey, "OA_InformBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() lose surrounding spaces. A database NULL
                // becomes an empty string, because DBNull.ToString returns one.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSendMan = ClsPub.isLong(ds.Tables[0].Rows[0]["HSendMan"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HContext = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HContext"]);
                omodel.HReceiveMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReceiveMan"]);
                omodel.HLevel = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HDescription = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDescription"]);


                // The detail query runs only after the header has been filled. If it throws,
                // omodel already describes the new bill while DetailColl still holds the previous
                // bill's lines.
                DataSet dsDetail = oCn.RunProcReturn("Select * from OA_InformBillSub Where HInterID=" + lngBillKey + " order by HEntryID ", "OA_InformBillSub");
                // Clearing before the loop keeps an earlier bill's lines out of the list. With no
                // detail rows, the list ends empty and the call still succeeds.
                DetailColl.Clear();

                for (int i = 0; i < dsDetail.Tables[0].Rows.Count; i++)
                {
                    ClsOA_InformBillSub omodelDetail = new ClsOA_InformBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = dsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = dsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(dsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(dsDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(dsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = dsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Each line holds a receiver read through isLong together with a read flag.
                    // The header's HReceiveMan is read through isStrNull instead.
                    omodelDetail.HReceiveMan = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HReceiveMan"]);
                    omodelDetail.HReadFlag = ClsPub.isBool(dsDetail.Tables[0].Rows[i]["HReadFlag"]);


                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is recorded and the exception is rethrown, so a failure reaches the
                // caller as an exception, not as a false return. The caller sees sReturn only if
                // it catches that exception.
                sReturn = ex.Message;
                throw ex;
            }

        }

        #endregion
    }
}

/*
 * Loads one express-send request bill (main record plus its ordered detail lines) from the
 * database into in-memory objects for display. The constructor sets the main and detail table
 * keys, the report title and the bill type codes. ShowBill reads the main row by HInterID into
 * omodel, then rebuilds DetailColl from the detail table's rows for the same HInterID. Both
 * objects are reused across calls, so each call replaces what an earlier call loaded.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using Model;

namespace DAL
{
    public class ClsOF_SendExpressRequestBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header fields of the bill most recently loaded by ShowBill; the same instance is
        /// overwritten on every successful call.
        /// </summary>
        public ClsOF_SendExpressRequestBillMain omodel = new ClsOF_SendExpressRequestBillMain();
        /// <summary>
        /// One entry per detail row of the loaded bill, cleared and refilled by ShowBill in
        /// HEntryID order.
        /// </summary>
        public List<ClsOF_SendExpressRequestBillSub> DetailColl = new List<ClsOF_SendExpressRequestBillSub>();
        public ClsOF_SendExpressRequestBill()
            : base()
        {


            // These keys match the table names hard-coded in ShowBill's queries; the unused extra
            // detail-table slots are set to empty strings.
            MvarItemKeySub = "OF_SendExpressRequestBillSub"; ;
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_SendExpressRequestBillMain";
            MvarReportTitle = "发件申请单";
            // BillType and HBillSubType are both given the same code.
            BillType = "7808";
            HBillSubType = "7808";
        }

        ~ClsOF_SendExpressRequestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true with a success message when the main row exists, false with a not-found
        /// message when it does not, and rethrows any database or mapping error.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {

                DataSet myDs;
                myDs = oCn.RunProcReturn("Select * from OF_SendExpressRequestBillMain Where HInterID=" + lngBillKey.ToString(), "OF_SendExpressRequestBillMain");
                // Returning here happens before omodel or DetailColl is touched, so both still
                // hold the previously loaded bill.
                if (myDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Typed columns go through the ClsPub converters, while plain text columns use
                // ToString().Trim(); DBNull.ToString() yields an empty string, so null text
                // columns come back as "".
                omodel.HYear = ClsPub.isLong(myDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(myDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = (ClsPub.isLong(myDs.Tables[0].Rows[0]["HInterID"]));
                omodel.HDate = ClsPub.isDate(myDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = (myDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim());
                omodel.HBillStatus = (ClsPub.isInt(myDs.Tables[0].Rows[0]["HBillStatus"]));
                omodel.HCheckItemNowID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = (myDs.Tables[0].Rows[0]["HRemark"].ToString().Trim());
                // Audit dates such as back, check, make, update, close and delete dates are kept
                // as trimmed text, not as DateTime values.
                omodel.HBackDate = (myDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim());
                omodel.HBacker = (myDs.Tables[0].Rows[0]["HBacker"].ToString().Trim());
                omodel.HCheckDate = (myDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim());
                omodel.HChecker = (myDs.Tables[0].Rows[0]["HChecker"].ToString().Trim());
                omodel.HMaker = (myDs.Tables[0].Rows[0]["HMaker"].ToString().Trim());
                omodel.HMakeDate = (myDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim());
                omodel.HUpDateDate = (myDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim());
                omodel.HUpDater = (myDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim());
                omodel.HCloseDate = (myDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim());
                omodel.HCloseMan = (myDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim());
                omodel.HCloseType = (ClsPub.isBool(myDs.Tables[0].Rows[0]["HCloseType"]));
                omodel.HDeleteDate = (myDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim());
                omodel.HDeleteMan = (myDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim());




                omodel.HCompID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HCompID"]);
                omodel.HReceiveTypeID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HReceiveTypeID"]);
                omodel.HSenderID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HSenderID"]);
                omodel.HSendAddr = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HSendAddr"]);
                omodel.HSenderLinkPhone = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HSenderLinkPhone"]);
                omodel.HSenderMobPhone = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HSenderMobPhone"]);
                omodel.HDeptID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSendRemark = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HSendRemark"]);
                omodel.HRecAddr = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HRecAddr"]);
                omodel.HRecerName = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HRecerName"]);
                omodel.HRecerLinkPhone = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HRecerLinkPhone"]);
                omodel.HRecerMobPhone = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HRecerMobPhone"]);
                // Bag weight, bag count and piece count are all read as single-precision numbers.
                omodel.HBagWeight = ClsPub.isSingle(myDs.Tables[0].Rows[0]["HBagWeight"]);
                omodel.HBag = ClsPub.isSingle(myDs.Tables[0].Rows[0]["HBag"]);
                omodel.HBagPiece = ClsPub.isSingle(myDs.Tables[0].Rows[0]["HBagPiece"]);
                omodel.HBagRemark = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HBagRemark"]);


                // The second query reuses myDs; ordering by HEntryID makes DetailColl's list order
                // follow the entry numbers, for example rows with entries 3, 1, 2 load as 1, 2, 3.
                myDs = oCn.RunProcReturn("Select * from OF_SendExpressRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_SendExpressRequestBillSub");
                // Clearing first keeps a repeated call from appending to the previous bill's
                // lines; a bill with no detail rows ends with an empty list and still returns
                // true.
                DetailColl.Clear();
                for (int i = 0; i < myDs.Tables[0].Rows.Count; i++)
                {
                    ClsOF_SendExpressRequestBillSub mysub = new ClsOF_SendExpressRequestBillSub();
                    mysub.HInterID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HInterID"]);
                    mysub.HEntryID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HEntryID"]);
                    mysub.HSourceInterID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSourceInterID"]);
                    mysub.HSourceEntryID = ClsPub.isLong(myDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    mysub.HSourceBillType = (myDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim());
                    mysub.HSourceBillNo = (myDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim());
                    // Relation quantity and money are read as double, while the line's own
                    // quantity, price and money below are read as single.
                    mysub.HRelationQty = ClsPub.isDoule(myDs.Tables[0].Rows[i]["HRelationQty"]);
                    mysub.HRelationMoney = ClsPub.isDoule(myDs.Tables[0].Rows[i]["HRelationMoney"]);
                    mysub.HCloseMan = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HCloseMan"]);
                    mysub.HCloseType = ClsPub.isBool(myDs.Tables[0].Rows[i]["HCloseType"]);
                    mysub.HEntryCloseDate = ClsPub.isDate(myDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    mysub.HRemark = (myDs.Tables[0].Rows[i]["HRemark"].ToString().Trim());
                    mysub.HItemName = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HItemName"]);
                    mysub.HItemDesc = ClsPub.isStrNull(myDs.Tables[0].Rows[i]["HItemDesc"]);
                    mysub.HQty = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HQty"]);
                    mysub.HPrice = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HPrice"]);
                    // HMoney is taken as stored and is not recomputed from HQty and HPrice.
                    mysub.HMoney = ClsPub.isSingle(myDs.Tables[0].Rows[i]["HMoney"]);

                    DetailColl.Add(mysub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // The caller receives the error text in sReturn and must still handle the rethrown
                // exception; a missing column name also ends up here, because the DataRow indexer
                // throws for it.
                sReturn = er.Message;
                throw er;
            }
        }
    }
}

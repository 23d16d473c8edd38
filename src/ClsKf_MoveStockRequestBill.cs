/*
 * Loads one transfer request bill (bill type 1243) from the database into this object. ShowBill
 * first reads the header row from Kf_MoveStockRequestBillMain by HInterID and copies its columns
 * into omodel. It then reads every row of Kf_MoveStockRequestBillSub with the same HInterID and
 * rebuilds DetailColl from them. The constructor sets the table keys, report title and type codes
 * on the inherited base bill, and the connection oCn also comes from that base. omodel and
 * DetailColl are public state that ShowBill overwrites, so they describe the requested bill only
 * after a call that returned true.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;



namespace DAL
{
    public class ClsKf_MoveStockRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded; the same instance is reused, so each successful load
        /// overwrites its fields instead of creating a new object.
        /// </summary>
        public ClsKf_MoveStockRequestBillMain omodel = new ClsKf_MoveStockRequestBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, one element per sub-table row; after a successful
        /// ShowBill its count equals the number of rows found, which may be zero.
        /// </summary>
        public List<ClsKf_MoveStockRequestBillSub> DetailColl = new List<ClsKf_MoveStockRequestBillSub>();

        public ClsKf_MoveStockRequestBill()
        {
            // Only one detail table is named; the second to fourth sub keys are set to empty
            // strings.
            this.MvarItemKeySub = "Kf_MoveStockRequestBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            base.MvarItemKey = "Kf_MoveStockRequestBillMain";
            base.MvarReportTitle = "调拨申请单";
            // BillType and HBillSubType both get 1243, the code for this bill kind; the stock-out
            // request bill uses 1242.
            base.BillType = "1243";
            base.HBillSubType = "1243";
        }

        /// <summary>
        /// Drops the reference to the detail list when the garbage collector finalizes the object.
        /// </summary>
        ~ClsKf_MoveStockRequestBill()
        {
            DetailColl = null;
        }

        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // lngBillKey is the bill's HInterID, and its number is concatenated into both queries
            // as text.
            try
            {
                DataSet dataSet = oCn.RunProcReturn("Select * from Kf_MoveStockRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_MoveStockRequestBillMain");
                // A missing header returns false before any state changes, so omodel and
                // DetailColl keep whatever an earlier load left in them.
                if (dataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // Only the first result row is read, because one HInterID is expected to match
                    // a single header.
                    this.omodel.HYear = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HYear"]);
                    this.omodel.HPeriod = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HPeriod"]);
                    this.omodel.HBillType = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HBillType"]);
                    this.omodel.HBillSubType = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HBillSubType"]);
                    this.omodel.HInterID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HInterID"]);
                    // HDate is converted with isDate, while the back, check, make, update, close
                    // and delete dates below use isStrNull and stay strings.
                    this.omodel.HDate = ClsPub.isDate(dataSet.Tables[0].Rows[0]["HDate"]);
                    this.omodel.HBillNo = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HBillNo"]);
                    this.omodel.HBillStatus = ClsPub.isInt(dataSet.Tables[0].Rows[0]["HBillStatus"]);
                    this.omodel.HCheckItemNowID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                    this.omodel.HCheckItemNextID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                    this.omodel.HCheckFlowID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                    this.omodel.HRemark = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HRemark"]);
                    this.omodel.HBackDate = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HBackDate"]);
                    this.omodel.HBacker = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HBacker"]);
                    this.omodel.HCheckDate = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HCheckDate"]);
                    this.omodel.HChecker = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HChecker"]);
                    this.omodel.HMaker = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HMaker"]);
                    this.omodel.HMakeDate = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HMakeDate"]);
                    this.omodel.HUpDateDate = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HUpDateDate"]);
                    this.omodel.HUpDater = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HUpDater"]);
                    this.omodel.HCloseDate = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HCloseDate"]);
                    this.omodel.HCloseMan = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HCloseMan"]);
                    // HCloseType is the only header field read as a bool.
                    this.omodel.HCloseType = ClsPub.isBool(dataSet.Tables[0].Rows[0]["HCloseType"]);
                    this.omodel.HDeleteDate = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HDeleteDate"]);
                    this.omodel.HDeleteMan = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HDeleteMan"]);
                    this.omodel.HSupID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HSupID"]);
                    this.omodel.HEmpID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HEmpID"]);
                    this.omodel.HWHID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HWHID"]);
                    // HSCWHID is a second warehouse id kept next to HWHID; the header and every
                    // line carry both, which the stock-out request bill does not.
                    this.omodel.HSCWHID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HSCWHID"]);
                    this.omodel.HMangerID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HMangerID"]);
                    this.omodel.HSecManagerID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HSecManagerID"]);
                    this.omodel.HKeeperID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HKeeperID"]);
                    this.omodel.HDeptID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HDeptID"]);
                    this.omodel.HExplanation = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HExplanation"]);
                    this.omodel.HInnerBillNo = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HInnerBillNo"]);

                    // Details are read after the header is copied, so if this query throws, omodel
                    // already holds the new bill while DetailColl still holds the old lines.
                    DataSet dataSet2 = oCn.RunProcReturn("Select * from Kf_MoveStockRequestBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_MoveStockRequestBillSub");
                    // Clearing only after the query has returned keeps lines of an earlier bill
                    // out of the list when this object is reused.
                    this.DetailColl.Clear();

                    int i;
                    // Runs from index 0 to Count - 1, so with 3 rows i takes 0, 1 and 2; with no
                    // rows the bound is -1, the body never runs, and DetailColl stays empty.
                    for (i = 0; i <= dataSet2.Tables[0].Rows.Count - 1; i++)
                    {
                        ClsKf_MoveStockRequestBillSub clsKf_MoveStockRequestBillSub = new ClsKf_MoveStockRequestBillSub();

                        //基表
                        clsKf_MoveStockRequestBillSub.HInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HInterID"]);
                        clsKf_MoveStockRequestBillSub.HEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HEntryID"]);
                        clsKf_MoveStockRequestBillSub.HSourceInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                        clsKf_MoveStockRequestBillSub.HSourceEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                        clsKf_MoveStockRequestBillSub.HSourceBillType = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HSourceBillType"]);
                        clsKf_MoveStockRequestBillSub.HSourceBillNo = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HSourceBillNo"]);
                        clsKf_MoveStockRequestBillSub.HRelationQty = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HRelationQty"]);
                        clsKf_MoveStockRequestBillSub.HRelationMoney = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                        clsKf_MoveStockRequestBillSub.HCloseMan = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HCloseMan"]);
                        clsKf_MoveStockRequestBillSub.HCloseType = ClsPub.isBool(dataSet2.Tables[0].Rows[i]["HCloseType"]);
                        // Unlike the header's close date, which stays a string, the line close
                        // date is converted with isDate.
                        clsKf_MoveStockRequestBillSub.HEntryCloseDate = ClsPub.isDate(dataSet2.Tables[0].Rows[i]["HEntryCloseDate"]);
                        clsKf_MoveStockRequestBillSub.HRemark = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HRemark"]);

                        //扩展表
                        clsKf_MoveStockRequestBillSub.HMaterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HMaterID"]);
                        clsKf_MoveStockRequestBillSub.HPropertyID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HPropertyID"]);                        
                        clsKf_MoveStockRequestBillSub.HSecUnitID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSecUnitID"]);
                        // Only the second-unit rate goes through isSingle and is held with float
                        // precision; quantities, prices and money use isDoule.
                        clsKf_MoveStockRequestBillSub.HSecUnitRate = ClsPub.isSingle(dataSet2.Tables[0].Rows[i]["HSecUnitRate"]);
                        clsKf_MoveStockRequestBillSub.HUnitID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HUnitID"]);
                        clsKf_MoveStockRequestBillSub.HQtyMust = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HQtyMust"]);
                        clsKf_MoveStockRequestBillSub.HQty = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HQty"]);
                        clsKf_MoveStockRequestBillSub.HPrice = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HPrice"]);
                        clsKf_MoveStockRequestBillSub.HMoney = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HMoney"]);
                        // HOutPrice and HOutMoney are a second price and amount stored on each
                        // line beside HPrice and HMoney.
                        clsKf_MoveStockRequestBillSub.HOutPrice = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HOutPrice"]);
                        clsKf_MoveStockRequestBillSub.HOutMoney = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HOutMoney"]);
                        clsKf_MoveStockRequestBillSub.HWHID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HWHID"]);
                        clsKf_MoveStockRequestBillSub.HSCWHID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSCWHID"]);
                        // Each of the three linked documents is stored as an inter id, an entry id
                        // and a bill number.
                        clsKf_MoveStockRequestBillSub.HPOOrderInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HPOOrderInterID"]);
                        clsKf_MoveStockRequestBillSub.HPOOrderEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HPOOrderEntryID"]);
                        clsKf_MoveStockRequestBillSub.HPOOrderBillNo = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HPOOrderBillNo"]);
                        clsKf_MoveStockRequestBillSub.HSeOrderInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSeOrderInterID"]);
                        clsKf_MoveStockRequestBillSub.HSeOrderEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                        clsKf_MoveStockRequestBillSub.HSeOrderBillNo = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HSeOrderBillNo"]);
                        clsKf_MoveStockRequestBillSub.HICMOInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HICMOInterID"]);
                        clsKf_MoveStockRequestBillSub.HICMOEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HICMOEntryID"]);
                        clsKf_MoveStockRequestBillSub.HICMOBillNo = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HICMOBillNo"]);
                        // Lines are appended in the order the query returns the rows.
                        this.DetailColl.Add(clsKf_MoveStockRequestBillSub);
                    }
                    // The success message and true are set only after every line has been added.
                    sReturn = "显示单据成功！";
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Because sReturn is a ref parameter, the caller's variable already holds the
                // exception text when the rethrown exception reaches it.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

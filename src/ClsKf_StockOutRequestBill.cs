/*
 * Loads one stock-out request bill (bill type 1242) into memory. ShowBill reads the header from
 * Kf_StockOutRequestBillMain by HInterID into omodel, then reads the lines of
 * Kf_StockOutRequestBillSub with the same HInterID into DetailColl. The constructor fills the
 * inherited table keys, report title and type codes, and the queries run through the inherited
 * connection oCn. Its fields match the transfer request bill, except that there is no second
 * warehouse id and no out price or out money.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;



namespace DAL
{
    public class ClsKf_StockOutRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Reused header model whose fields are overwritten in place by each successful ShowBill.
        /// </summary>
        public ClsKf_StockOutRequestBillMain omodel = new ClsKf_StockOutRequestBillMain();
        /// <summary>
        /// Lines of the current bill, rebuilt on each successful load; an empty list means the bill
        /// was found but had no detail rows.
        /// </summary>
        public List<ClsKf_StockOutRequestBillSub> DetailColl = new List<ClsKf_StockOutRequestBillSub>();

        public ClsKf_StockOutRequestBill()
        {
            // The main and sub keys name the two tables ShowBill queries; the three extra sub keys
            // are left empty.
            this.MvarItemKeySub = "Kf_StockOutRequestBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            base.MvarItemKey = "Kf_StockOutRequestBillMain";
            base.MvarReportTitle = "出库申请单";
            // The same code, 1242, is used as both the bill type and the subtype.
            base.BillType = "1242";
            base.HBillSubType = "1242";
        }

        /// <summary>
        /// Sets the detail list reference to null during finalization.
        /// </summary>
        ~ClsKf_StockOutRequestBill()
        {
            DetailColl = null;
        }

        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The header is read before the lines, and the lines are read only if a header exists.
            try
            {
                // The key is appended to the SQL text as a number, and the second argument names
                // the returned table after the main table.
                DataSet dataSet = oCn.RunProcReturn("Select * from Kf_StockOutRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_StockOutRequestBillMain");
                // With no matching header, the method reports "not found" and returns false, and
                // the fields loaded by the previous call are left unchanged.
                if (dataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // Each header value comes from row 0 and goes through a ClsPub converter that
                    // matches the model field's type.
                    this.omodel.HYear = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HYear"]);
                    this.omodel.HPeriod = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HPeriod"]);
                    this.omodel.HBillType = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HBillType"]);
                    this.omodel.HBillSubType = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HBillSubType"]);
                    this.omodel.HInterID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HInterID"]);
                    // Only HDate becomes a date here; the later audit dates, such as back, check
                    // and make, are copied as strings.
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
                    // The close flag is converted with isBool.
                    this.omodel.HCloseType = ClsPub.isBool(dataSet.Tables[0].Rows[0]["HCloseType"]);
                    this.omodel.HDeleteDate = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HDeleteDate"]);
                    this.omodel.HDeleteMan = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HDeleteMan"]);
                    this.omodel.HSupID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HSupID"]);
                    this.omodel.HEmpID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HEmpID"]);
                    // The header stores a single warehouse id, HWHID, with no second one.
                    this.omodel.HWHID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HWHID"]);                    
                    this.omodel.HMangerID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HMangerID"]);
                    this.omodel.HSecManagerID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HSecManagerID"]);
                    this.omodel.HKeeperID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HKeeperID"]);
                    this.omodel.HDeptID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HDeptID"]);
                    this.omodel.HExplanation = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HExplanation"]);
                    this.omodel.HInnerBillNo = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HInnerBillNo"]);

                    // The lines share the header's HInterID. If this query fails, omodel already
                    // holds the new bill while DetailColl still has the previous lines.
                    DataSet dataSet2 = oCn.RunProcReturn("Select * from Kf_StockOutRequestBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_StockOutRequestBillSub");
                    // Emptying the list just before the loop means a reload replaces the old lines
                    // instead of adding to them.
                    this.DetailColl.Clear();

                    int i;
                    // For 2 rows the loop runs with i = 0 and 1, because the bound is Count - 1;
                    // for 0 rows the bound is -1 and nothing is added.
                    for (i = 0; i <= dataSet2.Tables[0].Rows.Count - 1; i++)
                    {
                        ClsKf_StockOutRequestBillSub clsKf_StockOutRequestBillSub = new ClsKf_StockOutRequestBillSub();

                        //基表
                        clsKf_StockOutRequestBillSub.HInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HInterID"]);
                        clsKf_StockOutRequestBillSub.HEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HEntryID"]);
                        clsKf_StockOutRequestBillSub.HSourceInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                        clsKf_StockOutRequestBillSub.HSourceEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                        clsKf_StockOutRequestBillSub.HSourceBillType = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HSourceBillType"]);
                        clsKf_StockOutRequestBillSub.HSourceBillNo = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HSourceBillNo"]);
                        // The relation quantity and money use isDoule, like the line's other
                        // amounts.
                        clsKf_StockOutRequestBillSub.HRelationQty = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HRelationQty"]);
                        clsKf_StockOutRequestBillSub.HRelationMoney = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                        clsKf_StockOutRequestBillSub.HCloseMan = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HCloseMan"]);
                        clsKf_StockOutRequestBillSub.HCloseType = ClsPub.isBool(dataSet2.Tables[0].Rows[i]["HCloseType"]);
                        // The entry close date is converted with isDate, whereas the header keeps
                        // its close date as a string.
                        clsKf_StockOutRequestBillSub.HEntryCloseDate = ClsPub.isDate(dataSet2.Tables[0].Rows[i]["HEntryCloseDate"]);
                        clsKf_StockOutRequestBillSub.HRemark = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HRemark"]);

                        //扩展表
                        clsKf_StockOutRequestBillSub.HMaterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HMaterID"]);
                        clsKf_StockOutRequestBillSub.HPropertyID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HPropertyID"]);
                        clsKf_StockOutRequestBillSub.HSecUnitID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSecUnitID"]);
                        // The rate is read with isSingle, while the unit ids next to it are read
                        // as longs.
                        clsKf_StockOutRequestBillSub.HSecUnitRate = ClsPub.isSingle(dataSet2.Tables[0].Rows[i]["HSecUnitRate"]);
                        clsKf_StockOutRequestBillSub.HUnitID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HUnitID"]);
                        clsKf_StockOutRequestBillSub.HQtyMust = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HQtyMust"]);
                        clsKf_StockOutRequestBillSub.HQty = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HQty"]);
                        // Only one price and one amount are kept per line here, with no separate
                        // out values.
                        clsKf_StockOutRequestBillSub.HPrice = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HPrice"]);
                        clsKf_StockOutRequestBillSub.HMoney = ClsPub.isDoule(dataSet2.Tables[0].Rows[i]["HMoney"]);
                        // Each line keeps its own warehouse id as well as the header's.
                        clsKf_StockOutRequestBillSub.HWHID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HWHID"]);
                        // The purchase, sales and HICMO links are each stored as an inter id, an
                        // entry id and a bill number.
                        clsKf_StockOutRequestBillSub.HPOOrderInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HPOOrderInterID"]);
                        clsKf_StockOutRequestBillSub.HPOOrderEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HPOOrderEntryID"]);
                        clsKf_StockOutRequestBillSub.HPOOrderBillNo = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HPOOrderBillNo"]);
                        clsKf_StockOutRequestBillSub.HSeOrderInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSeOrderInterID"]);
                        clsKf_StockOutRequestBillSub.HSeOrderEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                        clsKf_StockOutRequestBillSub.HSeOrderBillNo = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HSeOrderBillNo"]);
                        clsKf_StockOutRequestBillSub.HICMOInterID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HICMOInterID"]);
                        clsKf_StockOutRequestBillSub.HICMOEntryID = ClsPub.isLong(dataSet2.Tables[0].Rows[i]["HICMOEntryID"]);
                        clsKf_StockOutRequestBillSub.HICMOBillNo = ClsPub.isStrNull(dataSet2.Tables[0].Rows[i]["HICMOBillNo"]);
                        // Lines are added in the order in which the query returns the rows.
                        this.DetailColl.Add(clsKf_StockOutRequestBillSub);
                    }
                    // Success is reported only after the header and all lines have been loaded.
                    sReturn = "显示单据成功！";
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The message is written to the caller's ref variable before the exception is
                // rethrown, so the caller can read it in its own catch block.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

/*
 * Reads one quota request bill into omodel and DetailColl. Each detail line carries a material, a
 * process, old and new prices and fixed prices, and a begin and end date. CheckBill approves a
 * bill by first stamping the checker and date on its header, then running the stored procedure
 * h_p_Gy_ProcPrice_Update with the bill key to write the requested prices and quotas. The two
 * steps are issued as separate RunProc calls, one after the other.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using Pub_Class;


namespace DAL
{
    /// <summary>
    /// 定额申请表
    /// </summary>
    public class ClsPay_ProcPriceRequestBill :ClsXt_BaseBill
    {
        //单据体数据集
        public ClsPay_ProcPriceRequestBillMain omodel = new ClsPay_ProcPriceRequestBillMain();
        /// <summary>
        /// Detail lines of the most recently shown bill. ShowBill clears and refills this list on
        /// each call.
        /// </summary>
        public List<ClsPay_ProcPriceRequestBillSub> DetailColl = new List<ClsPay_ProcPriceRequestBillSub>();
        /// <summary>
        /// Unlike the pay bill, this constructor loads no custom column definitions, so creating an
        /// instance runs no query of its own.
        /// </summary>
        public ClsPay_ProcPriceRequestBill()
        {
            //设置表头表体单据类型
            MvarItemKeySub = "Pay_ProcPriceRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_ProcPriceRequestBillMain";
            MvarReportTitle = "定额申请表";
            BillType = "2219";
            HBillSubType ="2219";
        }
        ~ClsPay_ProcPriceRequestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Follows the same contract as the pay bill's ShowBill. It returns false with a not-found
        /// message when no header matches lngBillKey, and otherwise returns true after loading.
        /// Exceptions are copied into sReturn and then rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //赋值单据头
                System.Data.DataSet ds = oCn.RunProcReturn("Select * from Pay_ProcPriceRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_ProcPriceRequestBillMain");
                // When the header is missing, DetailColl is not touched, so it still holds the
                // lines of any bill shown earlier.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first matching header row is read.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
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
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                // This header has no group ID or name, and no department name, unlike the pay bill
                // header.
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                //赋值单据体
                System.Data.DataSet ds1 = oCn.RunProcReturn("Select * from Pay_ProcPriceRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Pay_ProcPriceRequestBillSub");
                // Cleared so a bill with zero detail rows ends with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    ClsPay_ProcPriceRequestBillSub omodelRow = new ClsPay_ProcPriceRequestBillSub();
                    omodelRow.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    omodelRow.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    omodelRow.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelRow.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelRow.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelRow.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelRow.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    omodelRow.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelRow.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    omodelRow.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    omodelRow.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelRow.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                // Each line pairs the old price and old fixed price with the new ones and adds a
                // begin and end date. It carries no custom column values.
                omodelRow.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"])     ;
                omodelRow.HProcID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HProcID"])     ;
                omodelRow.HOldPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HOldPrice"]) ;
                omodelRow.HOldFixPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HOldFixPrice"])  ;
                omodelRow.HPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPrice"])      ;
                omodelRow.HFixPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HFixPrice"])    ;
                omodelRow.HBeginDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HBeginDate"])    ;
                omodelRow.HEndDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEndDate"])      ;
                omodelRow.HCostFlag = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCostFlag"])     ;
                omodelRow.HSourceID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceID"])     ;

                    // Lines are added in HEntryID order, as returned by the query.
                    DetailColl.Add(omodelRow);
                   
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The message is stored in sReturn before the exception propagates.
                throw ex;
            }
        }

        /// <summary>
        /// 审核
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Approves the bill and returns true. A database failure is copied into sReturn and
            // rethrown rather than returned as false.
            try
            {
                string userName = ClsPub.CurUserName;
                string Hdate = ClsPub.GetServerDate(-1);
                // The header is stamped with the current user and the date from GetServerDate
                // before the stored procedure runs. Quotes in the user name are doubled, and a
                // null name is stored as empty. If the procedure call then fails, the header
                // update has already been sent.
                oCn.RunProc(" Update Pay_ProcPriceRequestBillMain set HChecker='" + (userName ?? "").Replace("'", "''") + "',HCheckDate='" + Hdate  + "' Where HInterID=" + lngBillKey.ToString());
                //定额写入 单价，定额
                oCn.RunProc("exec h_p_Gy_ProcPrice_Update " +lngBillKey.ToString());
                // On success sReturn is set to empty rather than to a message.
                sReturn = "";
                return true;
            }
            catch (Exception em)
            {
                sReturn = em.Message;
                // The rethrow means callers of CheckBill must catch exceptions; checking the
                // return value alone does not reveal a failure.
                throw em;
            }
        }
    }
}

/*
 * Loads one repair-cost bill into memory by its internal key. The header row of
 * Crm_ProductCostRepairBillMain is copied into omodel. The rows of two detail tables, materials
 * and pay, are copied into DetailColl_Mater and DetailColl_Pay in HEntryID order. The constructor
 * sets the table names, report title and bill type code on the inherited base-bill fields, and
 * ShowBill reads through the inherited connection oCn. Each list is cleared before it is filled,
 * while omodel fields are overwritten one by one, so a later ShowBill call replaces the state of
 * the earlier one.
 */
using System;
using System.Collections.Generic;    //添加List动态数组
using System.Data;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// One instance holds one bill at a time in public fields, and each successful ShowBill call
    /// overwrites what an earlier call left there.
    /// </summary>
    public class ClsCrm_ProductCostRepairBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header values of the loaded bill. The same object is reused across ShowBill calls, so
        /// any model field that ShowBill does not assign keeps whatever value it had before.
        /// </summary>
        public Model.ClsCrm_ProductCostRepairBillMain omodel = new Model.ClsCrm_ProductCostRepairBillMain();
        /// <summary>
        /// After ShowBill this holds one object per row of Crm_ProductCostRepairBillSub_Mater for
        /// the bill, in HEntryID order.
        /// </summary>
        public List<Model.ClsCrm_ProductCostRepairBillSub_Mater> DetailColl_Mater = new List<Model.ClsCrm_ProductCostRepairBillSub_Mater>(); //定义主表对象实体明细对象集合
        /// <summary>
        /// After ShowBill this holds one object per row of Crm_ProductCostRepairBillSub_Pay for the
        /// bill, in HEntryID order.
        /// </summary>
        public List<Model.ClsCrm_ProductCostRepairBillSub_Pay> DetailColl_Pay = new List<Model.ClsCrm_ProductCostRepairBillSub_Pay>(); //定义主表对象实体明细对象集合
        public  ClsCrm_ProductCostRepairBill()
        {
            // Keys 1 and 2 name the two detail tables that ShowBill reads, keys 3 and 4 are set
            // empty, and MvarItemKey names the header table.
            MvarItemKeySub = "Crm_ProductCostRepairBillSub_Mater";
            MvarItemKeySub2 = "Crm_ProductCostRepairBillSub_Pay";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_ProductCostRepairBillMain";
            MvarReportTitle = "维修项目";
            BillType = "3813";
        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and only drops the two list
        /// references held by this instance.
        /// </summary>
        ~ClsCrm_ProductCostRepairBill()
        {
            DetailColl_Mater = null;
            DetailColl_Pay = null;
        }
        
        //显示单据
        public override Boolean ShowBill(long lngBillKey, ref string sReturn)
        {
            // Reads the bill with three queries on lngBillKey: the header first, then the material
            // lines, then the pay lines. It returns false with a not-found message only when the
            // header query gives no rows. Detail tables with no rows leave the matching list
            // empty, and the method still returns true. On any exception sReturn receives the
            // message and the exception is rethrown, so callers get both.
            try
            {
                DataSet oDataSet;
                DataSet oDataSet_sub = new DataSet();
                long lngCount;

                // lngBillKey is a long, so its text is plain digits and the query matches headers
                // with that HInterID. Only row 0 is read below, so any further matching rows would
                // be ignored.
                oDataSet = oCn.RunProcReturn("Select * from Crm_ProductCostRepairBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_ProductCostRepairBillMain");
                // Returning here happens before omodel or either list is touched, so they keep the
                // data of the previously shown bill.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //显示单据单头
                this.omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();


                // The audit fields for back, check, make, update, close and delete are copied as
                // trimmed strings rather than dates. A database null therefore becomes an empty
                // string, because DBNull.ToString() returns "".
                this.omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HUnitID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HUnitID"]);
                this.omodel.HBatchNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBatchNo"]);
                this.omodel.HSourceInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSourceInterID"]);
                this.omodel.HSourceEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSourceEntryID"]);
                this.omodel.HSourceBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSourceBillNo"]);
                this.omodel.HSourceBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSourceBillType"]);
                // The three money totals are read as stored and are not recomputed from the lines.
                // HMaterMoney and HPayMoney can therefore differ from the sums over
                // DetailColl_Mater and DetailColl_Pay if the stored values disagree.
                this.omodel.HStdMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HStdMoney"]);
                this.omodel.HMaterMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HMaterMoney"]);
                this.omodel.HPayMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPayMoney"]);
                this.omodel.HExplanation = oDataSet.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                this.omodel.HInnerBillNo = oDataSet.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
    
        
                //子表内容
                oDataSet = oCn.RunProcReturn("Select * from Crm_ProductCostRepairBillSub_Mater Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_ProductCostRepairBillSub_Mater");
       
                // oDataSet now holds the material query result and the header data set is no
                // longer used. The list is cleared first so lines from an earlier bill cannot
                // remain mixed with the new ones.
                DetailColl_Mater.Clear();
                // lngCount is a long but the DataRowCollection indexer takes an int, hence the
                // cast on every row access. Row order follows ORDER BY HEntryID: entries stored as
                // 3, 1, 2 load as 1, 2, 3.
                for (lngCount = 0; lngCount < oDataSet.Tables[0].Rows.Count; lngCount++)
                {
                    // A fresh model object per row keeps list items independent of each other.
                    Model.ClsCrm_ProductCostRepairBillSub_Mater itemDetail_Mater = new Model.ClsCrm_ProductCostRepairBillSub_Mater();
                    itemDetail_Mater.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[(int)lngCount]["HInterID"]);
                    itemDetail_Mater.HEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[(int)lngCount]["HEntryID"]);
                    itemDetail_Mater.HSourceInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[(int)lngCount]["HSourceInterID"]);
                    itemDetail_Mater.HSourceEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[(int)lngCount]["HSourceEntryID"]);
                    itemDetail_Mater.HSourceBillType = oDataSet.Tables[0].Rows[(int)lngCount]["HSourceBillType"].ToString().Trim();
                    itemDetail_Mater.HSourceBillNo = oDataSet.Tables[0].Rows[(int)lngCount]["HSourceBillNo"].ToString().Trim();
                    itemDetail_Mater.HRelationQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[(int)lngCount]["HRelationQty"]);
                    itemDetail_Mater.HRelationMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[(int)lngCount]["HRelationMoney"]);
                    itemDetail_Mater.HCloseMan = ClsPub.isStrNull(oDataSet.Tables[0].Rows[(int)lngCount]["HCloseMan"]);
                    itemDetail_Mater.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[(int)lngCount]["HCloseType"]);
                    itemDetail_Mater.HEntryCloseDate = ClsPub.isDate(oDataSet.Tables[0].Rows[(int)lngCount]["HEntryCloseDate"]);
                    itemDetail_Mater.HRemark = oDataSet.Tables[0].Rows[(int)lngCount]["HRemark"].ToString().Trim();
        
                    itemDetail_Mater.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[(int)lngCount]["HMaterID"]);
                    itemDetail_Mater.HUnitID = ClsPub.isLong(oDataSet.Tables[0].Rows[(int)lngCount]["HUnitID"]);
                    itemDetail_Mater.HQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[(int)lngCount]["HQty"]);
                    itemDetail_Mater.HPrice = ClsPub.isDoule(oDataSet.Tables[0].Rows[(int)lngCount]["HPrice"]);
                    itemDetail_Mater.HMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[(int)lngCount]["HMoney"]);      
                    DetailColl_Mater.Add(itemDetail_Mater);
                }

                // The pay query goes into oDataSet_sub, replacing the empty DataSet created at its
                // declaration.
                oDataSet_sub = oCn.RunProcReturn("Select * from Crm_ProductCostRepairBillSub_Pay Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_ProductCostRepairBillSub_Pay");

                // Cleared for the same reason as the material list. Both lists are filled
                // independently, so one can be empty while the other has lines.
                DetailColl_Pay.Clear();
                for (lngCount = 0; lngCount < oDataSet_sub.Tables[0].Rows.Count; lngCount++)
                {
                    Model.ClsCrm_ProductCostRepairBillSub_Pay itemDetail_Pay = new Model.ClsCrm_ProductCostRepairBillSub_Pay();
                    itemDetail_Pay.HInterID = ClsPub.isLong(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HInterID"]);
                    itemDetail_Pay.HEntryID = ClsPub.isLong(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HEntryID"]);
                    itemDetail_Pay.HSourceInterID = ClsPub.isLong(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HSourceInterID"]);
                    itemDetail_Pay.HSourceEntryID = ClsPub.isLong(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HSourceEntryID"]);
                    itemDetail_Pay.HSourceBillType = oDataSet_sub.Tables[0].Rows[(int)lngCount]["HSourceBillType"].ToString().Trim();
                    itemDetail_Pay.HSourceBillNo = oDataSet_sub.Tables[0].Rows[(int)lngCount]["HSourceBillNo"].ToString().Trim();
                    itemDetail_Pay.HRelationQty = ClsPub.isDoule(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HRelationQty"]);
                    itemDetail_Pay.HRelationMoney = ClsPub.isDoule(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HRelationMoney"]);
                    itemDetail_Pay.HCloseMan = ClsPub.isStrNull(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HCloseMan"]);
                    itemDetail_Pay.HCloseType = ClsPub.isBool(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HCloseType"]);
                    itemDetail_Pay.HEntryCloseDate = ClsPub.isDate(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HEntryCloseDate"]);
                    itemDetail_Pay.HRemark = oDataSet_sub.Tables[0].Rows[(int)lngCount]["HRemark"].ToString().Trim();

                    // Pay lines carry their own employee, work type, start and end times, and time
                    // and pay amounts. HTimes, HRelTimes, HPayMoney and HRelPay are each read as
                    // stored, and none is derived from the others here.
                    itemDetail_Pay.HEmpID = ClsPub.isLong(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HEmpID"]);
                    itemDetail_Pay.HWorkTypeID = ClsPub.isLong(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HWorkTypeID"]);
                    itemDetail_Pay.HPayMoney = ClsPub.isDoule(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HPayMoney"]);
                    itemDetail_Pay.HBTimes = ClsPub.isDate(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HBTimes"]);
                    itemDetail_Pay.HETimes = ClsPub.isDate(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HETimes"]);
                    itemDetail_Pay.HTimes = ClsPub.isDoule(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HTimes"]);
                    itemDetail_Pay.HRelTimes = ClsPub.isDoule(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HRelTimes"]);
                    itemDetail_Pay.HRelPay = ClsPub.isDoule(oDataSet_sub.Tables[0].Rows[(int)lngCount]["HRelPay"]);       
                    DetailColl_Pay.Add(itemDetail_Pay);
                }

                // Success is reported only after the header and both detail lists have been
                // filled.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception err)
            {
                // sReturn is a ref parameter, so a caller that catches the rethrown exception
                // still finds the message in it.
                sReturn = err.Message;
                throw (err);
            }
        }
    }
}

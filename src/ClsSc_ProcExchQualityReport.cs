/*
 * Loads one process-exchange quality report from the database into memory: a header row from
 * Sc_ProcExchQualityReportMain and its lines from Sc_ProcExchQualityReportSub, both matched on
 * HInterID. ShowBill fills the public omodel and DetailColl fields in place, so any caller that
 * reads them must call ShowBill first and must call it again after another load. Every value
 * passes through the Pub_Class.ClsPub converters or ToString().Trim() before it lands in the
 * model. The base class ClsXt_BaseBill supplies the oCn connection and the table-name and
 * bill-type fields that the constructor sets.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Bill class for the quality report; one instance holds one loaded bill at a time in omodel
    /// and DetailColl.
    /// </summary>
    public class ClsSc_ProcExchQualityReport : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill. The same object is overwritten on
        /// each load, so references to it see later loads as well.
        /// </summary>
        public Model.ClsSc_ProcExchQualityReportMain omodel = new Model.ClsSc_ProcExchQualityReportMain();
        /// <summary>
        /// Lines of the loaded bill, in HEntryID order. ShowBill clears and refills the list rather
        /// than replacing it.
        /// </summary>
        public List<Model.ClsSc_ProcExchQualityReportSub> DetailColl = new List<Model.ClsSc_ProcExchQualityReportSub>();
        public ClsSc_ProcExchQualityReport()
        {
            // These names match the detail and main tables that ShowBill queries; the three extra
            // detail slots stay empty because this bill has only one line table.
            this.MvarItemKeySub = "Sc_ProcExchQualityReportSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_ProcExchQualityReportMain";
            this.MvarReportTitle = "工序流转卡质量汇报单";
            // BillType and HBillSubType get the same code here.
            this.BillType = "3774";
            this.HBillSubType = "3774";
        }
        /// <summary>
        /// Drops the line list reference when the garbage collector finalizes the object.
        /// </summary>
        ~ClsSc_ProcExchQualityReport()
        {
            this.DetailColl = null;
        }
         //显示单个单据，包括重新加载在增加、修改、关闭等单据操作一定先要刷新
        public override Boolean ShowBill(long lngBillKey, ref string sReturn)
        {
            // Any exception puts its message into sReturn and is then rethrown. A caller therefore
            // gets false only when the header is missing, and otherwise gets either true or an
            // exception.
            try
            {
                // With lngBillKey = 1001 the query becomes "Select * from
                // Sc_ProcExchQualityReportMain Where HInterID=1001", and its result table is named
                // after the main table.
                System.Data.DataSet MyDataSet = oCn.RunProcReturn("Select * from Sc_ProcExchQualityReportMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcExchQualityReportMain");
                // This return comes before DetailColl.Clear, so after a false result DetailColl
                // still holds the lines of the previously loaded bill.
                if (MyDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first matching row is read. Any further rows with the same HInterID are
                // ignored.
                omodel.HInterID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = MyDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = Pub_Class.ClsPub.isDate(MyDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MyDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(MyDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = MyDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // The audit fields, from HMakeDate through HDeleteMan, are kept as trimmed text,
                // whereas HDate goes through the date converter.
                omodel.HMakeDate = MyDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MyDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MyDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = MyDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MyDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MyDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MyDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = MyDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MyDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = MyDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MyDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // These header fields link the report to its ICMO, process-exchange and
                // process-exchange-report documents by internal ID, entry ID and bill number.
                omodel.HICMOInterID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = MyDataSet.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HProcExchInterID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchEntryID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HProcExchEntryID"]);
                omodel.HProcExchBillNo = MyDataSet.Tables[0].Rows[0]["HProcExchBillNo"].ToString().Trim();
                omodel.HProcExchReportInterID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HProcExchReportInterID"]);
                omodel.HProcExchReportEntryID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HProcExchReportEntryID"]);
                omodel.HProcExchReportBillNo = MyDataSet.Tables[0].Rows[0]["HProcExchReportBillNo"].ToString().Trim();
                omodel.HDeptID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = MyDataSet.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                omodel.HMaterID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = MyDataSet.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HBatchNo = MyDataSet.Tables[0].Rows[0]["HBatchNo"].ToString().Trim();
                omodel.HUnitID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = MyDataSet.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                // Quantities are read as double, while HSumTimes just below is read as single.
                omodel.HPlanQty = Pub_Class.ClsPub.isDoule(MyDataSet.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HInStockQty = Pub_Class.ClsPub.isDoule(MyDataSet.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HBadCount = Pub_Class.ClsPub.isDoule(MyDataSet.Tables[0].Rows[0]["HBadCount"]);
                omodel.HSumTimes = Pub_Class.ClsPub.isSingle(MyDataSet.Tables[0].Rows[0]["HSumTimes"]);
                omodel.HExplanation = MyDataSet.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = MyDataSet.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
           
                // Fetches the lines with the same key. The "order by HEntryID" clause sets the
                // order in which lines are added to DetailColl.
                System.Data.DataSet MyDataSetDetail = oCn.RunProcReturn("Select * from Sc_ProcExchQualityReportSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcExchQualityReportSub");
                // Clearing here, after the header has loaded, makes the list hold only this bill's
                // lines even when it was filled by an earlier call.
                DetailColl.Clear();
                // A bill with no lines leaves DetailColl empty and still returns true.
                for (int i = 0; i < MyDataSetDetail.Tables[0].Rows.Count; i++)
                {
                    // A new model object is created for each row so that the list entries do not
                    // share state.
                    Model.ClsSc_ProcExchQualityReportSub omodeldetail = new Model.ClsSc_ProcExchQualityReportSub();
                    omodeldetail.HInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HInterID"]);
                    // The line's bill number is read from the HBillNo_bak column.
                    omodeldetail.HBillNo_bak = MyDataSetDetail.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    omodeldetail.HEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HEntryID"]);
                    // Source fields record the document this line was drawn from, together with
                    // the quantity and money tied to that source.
                    omodeldetail.HSourceInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodeldetail.HSourceEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodeldetail.HSourceBillType = MyDataSetDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodeldetail.HSourceBillNo = MyDataSetDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodeldetail.HRelationQty = Pub_Class.ClsPub.isDoule(MyDataSetDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodeldetail.HRelationMoney = Pub_Class.ClsPub.isDoule(MyDataSetDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    omodeldetail.HCloseMan = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HCloseMan"]);
                    // Line close state is converted to a bool, and the close date is converted to
                    // a date.
                    omodeldetail.HCloseType = Pub_Class.ClsPub.isBool(MyDataSetDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodeldetail.HEntryCloseDate = Pub_Class.ClsPub.isDate(MyDataSetDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodeldetail.HRemark = MyDataSetDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodeldetail.HProcID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HProcID"]);
                    omodeldetail.HProcNumber = MyDataSetDetail.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    omodeldetail.HMaterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HMaterID"]);
                    omodeldetail.HMaterNumber = MyDataSetDetail.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    omodeldetail.HEmpID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HEmpID"]);
                    omodeldetail.HEmpNumber = MyDataSetDetail.Tables[0].Rows[i]["HEmpNumber"].ToString().Trim();
                    omodeldetail.HGroupID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HGroupID"]);
                    omodeldetail.HGroupNumber = MyDataSetDetail.Tables[0].Rows[i]["HGroupNumber"].ToString().Trim();
                    omodeldetail.HSourceID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSourceID"]);
                    // Defect data for the line: barcode, reason ID, then count, price and money,
                    // all three read as single.
                    omodeldetail.HBadBarCode = MyDataSetDetail.Tables[0].Rows[i]["HBadBarCode"].ToString().Trim();
                    omodeldetail.HBadReasonID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HBadReasonID"]);
                    omodeldetail.HBadCount = Pub_Class.ClsPub.isSingle(MyDataSetDetail.Tables[0].Rows[i]["HBadCount"]);
                    omodeldetail.HBadPrirce = Pub_Class.ClsPub.isSingle(MyDataSetDetail.Tables[0].Rows[i]["HBadPrirce"]);
                    omodeldetail.HBadMoney = Pub_Class.ClsPub.isSingle(MyDataSetDetail.Tables[0].Rows[i]["HBadMoney"]);
                    omodeldetail.HCheckEmpID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HCheckEmpID"]);
                    
                    // Each line carries its own process-exchange-report link, separate from the
                    // one on the header.
                    omodeldetail.HProcExchReportInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HProcExchReportInterID"]);
                    omodeldetail.HProcExchReportEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HProcExchReportEntryID"]);
                    omodeldetail.HProcExchReportBillNo = MyDataSetDetail.Tables[0].Rows[i]["HProcExchReportBillNo"].ToString().Trim();

                    // The ICMO and HWWOrder links for the line follow, then the sales-order link,
                    // then the process-exchange link.
                    omodeldetail.HICMOInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HICMOInterID"]);
                    omodeldetail.HICMOBillNo = MyDataSetDetail.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    omodeldetail.HWWOrderInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HWWOrderInterID"]);
                    omodeldetail.HWWOrderEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    omodeldetail.HWWOrderBillNo = MyDataSetDetail.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    //销售订单
                    omodeldetail.HSeOrderInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodeldetail.HSeOrderEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodeldetail.HSeOrderBillNo = MyDataSetDetail.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    omodeldetail.HProcExchInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HProcExchInterID"]);
                    omodeldetail.HProcExchEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HProcExchEntryID"]);
                    omodeldetail.HProcExchBillNo = MyDataSetDetail.Tables[0].Rows[i]["HProcExchBillNo"].ToString().Trim();
                    // The line is added only after all its fields are set.
                    DetailColl.Add(omodeldetail);
                }
                // The success message is set only after the header and every line have loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before the rethrow so that callers catching the exception
                // can still read it from sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}

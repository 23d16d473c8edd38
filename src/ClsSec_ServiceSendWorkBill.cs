/*
 * Loads one service dispatch bill (type 3003) for display. ShowBill runs three queries filtered by
 * the same HInterID: the header goes into omodel, the material detail rows into DetailColl, and
 * the assigned staff rows into DetailEmpColl. The detail and staff rows are both read in HEntryID
 * order. If no header row exists, ShowBill returns false before either list is touched. Any
 * exception puts its message in sReturn and is then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using DBUtility;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// 服务派工单
    /// </summary>
    public class ClsSec_ServiceSendWorkBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Reused across calls and overwritten field by field; properties not assigned below keep
        /// their earlier values.
        /// </summary>
        public ClsSec_ServiceSendWorkBillMain omodel = new Model.ClsSec_ServiceSendWorkBillMain();
        /// <summary>
        /// Material detail rows, cleared and refilled on each ShowBill call that finds a header
        /// row.
        /// </summary>
        public List<ClsSec_ServiceSendWorkBillSub> DetailColl = new List<Model.ClsSec_ServiceSendWorkBillSub>();
        //派工人员
        public List<ClsSec_ServiceSendWorkBillEmp> DetailEmpColl = new List<Model.ClsSec_ServiceSendWorkBillEmp>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSec_ServiceSendWorkBill()
            : base()
        {
            MvarItemKeySub = "Sec_ServiceSendWorkBillSub";
            // The extra detail keys are empty; the staff table is queried directly in ShowBill
            // rather than named here.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sec_ServiceSendWorkBillMain";
            MvarReportTitle = "服务派工单";
            // The bill type and subtype share the same code, 3003.
            BillType = "3003";
            HBillSubType = "3003";
        }

        ~ClsSec_ServiceSendWorkBill()
        {
            // Only DetailColl is released here; DetailEmpColl is left as it is.
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so it is added to the query as plain digits.
                DataSet dsMain = oCn.RunProcReturn("Select * from Sec_ServiceSendWorkBillMain Where HInterID=" +
                    lngBillKey.ToString(), "Sec_ServiceSendWorkBillMain");

                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    // Returns before omodel, DetailColl or DetailEmpColl is touched, so all three
                    // still hold the previously shown bill.
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsMain.Tables[0].Rows[0]["HBillStatus"]);

                omodel.HCheckItemNowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates are kept as trimmed strings; a DBNull column becomes "".
                omodel.HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Unlike the billing bill, this header carries its own material, unit, service
                // type, employee and manager IDs, along with contact fields.
                omodel.HCusID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCusID"]);
                omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                
                omodel.HMaterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HUnitID"]);
                omodel.HSecTypeID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HSecTypeID"]);
                omodel.HEmpID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HMangerID"]);
                // The text fields from here on use ClsPub.isStrNull, while the audit fields above
                // use ToString().Trim().
                omodel.HExplanation = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HExplanation"]);
                
                omodel.HInnerBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBarCode = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBarCode"]);
                omodel.HFileCardNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HFileCardNo"]);

                // Address, phone and fax are copied from the header row as stored.
                omodel.HAddress = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HAddress"]);
                omodel.HLinkPhone = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HFax = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HFax"]);



                // Ordering by HEntryID makes the position of each item in DetailColl follow the
                // entry sequence.
                DataSet dsSub = oCn.RunProcReturn("Select * from Sec_ServiceSendWorkBillSub Where HInterID=" +
                    lngBillKey.ToString() + " order by HEntryID ", "Sec_ServiceSendWorkBillSub");

                // Clearing first stops detail rows from a previously shown bill from piling up;
                // zero rows leave an empty list.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    ClsSec_ServiceSendWorkBillSub oDetail = new ClsSec_ServiceSendWorkBillSub();

                    oDetail.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    // The source fields link each detail row back to the row of the upstream bill
                    // it came from.
                    oDetail.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    oDetail.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                    // HWHID and HStockQty exist only on dispatch detail rows; HStockQty is the
                    // stored value and is not computed here.
                    oDetail.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HWHID"]);
                    oDetail.HQtyMust = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQtyMust"]);
                    oDetail.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPrice"]);
                    // HMoney is read as stored, not derived from HQty × HPrice.
                    oDetail.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HStockQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HStockQty"]);
                    oDetail.HBatchNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HBatchNo"]);

                    DetailColl.Add(oDetail);
                }
                
                // This empty DataSet is replaced straight away by the query result on the next
                // line.
                DataSet dsEmp = new DataSet();
                // Staff rows for the same HInterID, ordered by HEntryID; only Tables[0] of the
                // result is read.
                dsEmp = oCn.RunProcReturn("Select * from Sec_ServiceSendWorkBillEmp Where HInterID=" +
                    lngBillKey.ToString() + " order by HEntryID ", "Sec_ServiceSendWorkBillMain");

                // Cleared separately from DetailColl, so a bill with no staff rows ends up with an
                // empty staff list.
                DetailEmpColl.Clear();
                for (int i = 0; i < dsEmp.Tables[0].Rows.Count; i++)
                {
                    ClsSec_ServiceSendWorkBillEmp oDetail = new ClsSec_ServiceSendWorkBillEmp();

                    oDetail.HInterID = ClsPub.isLong(dsEmp.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(dsEmp.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(dsEmp.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(dsEmp.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = dsEmp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = dsEmp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(dsEmp.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(dsEmp.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(dsEmp.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(dsEmp.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(dsEmp.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = dsEmp.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // HEmpID is the employee assigned on this row; HManagerFlag is kept as a
                    // string, not turned into a bool.
                    oDetail.HEmpID = ClsPub.isLong(dsEmp.Tables[0].Rows[i]["HEmpID"]);
                    oDetail.HManagerFlag = ClsPub.isStrNull(dsEmp.Tables[0].Rows[i]["HManagerFlag"]);
                    oDetail.HArea = ClsPub.isStrNull(dsEmp.Tables[0].Rows[i]["HArea"]);

                    DetailEmpColl.Add(oDetail);
                }
                


                // Reached only after the header and both row sets have loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller's variable holds the message even
                // though the exception is rethrown.
                sReturn = ex.Message;
                throw (ex);
            }
        }
    }
}

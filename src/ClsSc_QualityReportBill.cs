/*
 * Loads one quality report bill from the database into memory, with its header row and its detail
 * rows. ShowBill reads the Sc_QualityReportBillMain row whose HInterID matches the key into
 * omodel. It then reads every matching Sc_QualityReportBillSub row, ordered by HEntryID, into
 * DetailColl. The constructor sets the table keys, the report title and the bill type codes that
 * ClsXt_BaseBill works with. Only the read path is overridden here, so callers read both omodel
 * and DetailColl after a successful ShowBill call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using System.Collections.Generic;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 质量汇报单
    /// </summary>
    public class ClsSc_QualityReportBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header fields of the loaded bill; ShowBill overwrites them on each successful load.
        /// </summary>
        public ClsSc_QualityReportBillMain omodel = new ClsSc_QualityReportBillMain();
        public ClsSc_QualityReportBillSub oSub = new ClsSc_QualityReportBillSub();
        /// <summary>
        /// One entry per detail row of the loaded bill, in HEntryID order; ShowBill rebuilds it on
        /// every successful load.
        /// </summary>
        public List<ClsSc_QualityReportBillSub> DetailColl = new List<ClsSc_QualityReportBillSub>();

        public ClsSc_QualityReportBill()
            : base()
        {
            // Main and sub table names for the base class; the unused extra sub-table keys stay
            // empty.
            MvarItemKeySub = "Sc_QualityReportBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_QualityReportBillMain";
            MvarReportTitle = "质量汇报单";

            // BillType and HBillSubType carry the same code for this bill.
            BillType = "3717";
            HBillSubType = "3717";
        }

        ~ClsSc_QualityReportBill()
        {
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
        }

        /// <summary>
        /// Returns true and fills omodel and DetailColl when the header row exists. Returns false
        /// with a not-found message when it does not. Rethrows any database or conversion error.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from Sc_QualityReportBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_QualityReportBillMain");
                // With zero header rows it returns before touching omodel or DetailColl, so both
                // keep whatever an earlier call loaded.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // ClsPub.isLong, isInt, isDate, isBool and isStrNull convert each column value to
                // the model's field type.
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                // A DBNull value's ToString() is an empty string, so null text columns become ""
                // here.
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // These audit dates are kept as trimmed text, unlike HDate, which goes through
                // isDate.
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);


                // Sorting by HEntryID makes the position of each row in DetailColl follow its
                // entry number.
                DataSet DSSub = oCn.RunProcReturn("Select * from Sc_QualityReportBillSub Where HInterID=" + lngBillKey.ToString() +
                    " order by HEntryID ", "Sc_QualityReportBillSub");
                // Clearing first makes a second ShowBill replace the earlier detail rows instead
                // of adding to them.
                DetailColl.Clear();
                for (int i = 0; i < DSSub.Tables[0].Rows.Count; i++)
                {
                    // Each row gets a new object, so DetailColl entries never share state.
                    ClsSc_QualityReportBillSub o = new ClsSc_QualityReportBillSub();
                    o.HInterID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HInterID"]);
                    o.HEntryID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HEntryID"]);
                    o.HSourceInterID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HSourceInterID"]);
                    o.HSourceEntryID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    o.HSourceBillType = DSSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    o.HSourceBillNo = DSSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    o.HRelationQty = ClsPub.isDoule(DSSub.Tables[0].Rows[i]["HRelationQty"]);
                    o.HRelationMoney = ClsPub.isDoule(DSSub.Tables[0].Rows[i]["HRelationMoney"]);
                    o.HCloseMan = ClsPub.isStrNull(DSSub.Tables[0].Rows[i]["HCloseMan"]);
                    o.HCloseType = ClsPub.isBool(DSSub.Tables[0].Rows[i]["HCloseType"]);
                    o.HEntryCloseDate = ClsPub.isDate(DSSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    o.HRemark = DSSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    o.HMaterID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HMaterID"]);
                    o.HUnitID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HUnitID"]);
                    o.HEmpID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HEmpID"]);
                    o.HSourceID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HSourceID"]);
                    o.HQty = ClsPub.isDoule(DSSub.Tables[0].Rows[i]["HQty"]);
                    o.HBarCode = ClsPub.isStrNull(DSSub.Tables[0].Rows[i]["HBarCode"]);
                    o.HBadReasonID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HBadReasonID"]);
                    o.HICMOInterID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HICMOInterID"]);
                    o.HICMOEntryID = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HICMOEntryID"]);
                    o.HICMOBillNo = ClsPub.isStrNull(DSSub.Tables[0].Rows[i]["HICMOBillNo"]); 
                    o.HReportType = ClsPub.isLong(DSSub.Tables[0].Rows[i]["HReportType"]);
                    o.HAddr = ClsPub.isStrNull(DSSub.Tables[0].Rows[i]["HAddr"]);
                    o.HMaker = ClsPub.isStrNull(DSSub.Tables[0].Rows[i]["HMaker"]);
                    o.HMakeDate = ClsPub.isDate(DSSub.Tables[0].Rows[i]["HMakeDate"]); 
                    DetailColl.Add(o);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Because sReturn is passed by ref, the caller's variable holds the error text
                // even though the exception still propagates.
                sReturn = ex.Message;
                throw ex;
            }
        }





    }
}

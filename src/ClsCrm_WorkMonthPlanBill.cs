/*
 * Loads one monthly work-plan bill by its internal key. ShowBill reads the header row from
 * Crm_WorkMonthPlanBillMain into omodel, then reads every detail row with the same HInterID into
 * DetailColl, ordered by HEntryID. Callers should read both objects only after ShowBill returns
 * true. The constructor sets the table names, view names and bill type that the inherited base
 * class works with.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Model;

namespace DAL
{
    /// <summary>
    ///ClsCrm_WorkMonthPlanBill 的摘要说明。
    /// </summary>
    public class ClsCrm_WorkMonthPlanBill : DBUtility.ClsXt_BaseBill
    {
        //单据主表
        public ClsCrm_WorkMonthPlanBillMain omodel = new ClsCrm_WorkMonthPlanBillMain();
        //单据明细表
        public System.Collections.Generic.List< ClsCrm_WorkMonthPlanBillSub> DetailColl = new System.Collections.Generic.List<ClsCrm_WorkMonthPlanBillSub>();

        /// <summary>
        /// The ForWeb keys name the h_v_ views rather than the tables. BillType and HBillSubType
        /// are both set to "4018".
        /// </summary>
        public ClsCrm_WorkMonthPlanBill()
        {
            MvarItemKeySub = "Crm_WorkMonthPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_WorkMonthPlanBillMain";
            MvarItemKeySubForWeb = "h_v_Crm_WorkMonthPlanBillSub";
            MvarItemKeyForWeb = "h_v_Crm_WorkMonthPlanBillMain";
            MvarReportTitle = "月度任务单";
            BillType = "4018";
            HBillSubType = "4018";
        }

        ~ClsCrm_WorkMonthPlanBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                System.Data.DataSet ods;

                // The header is read first. If no row has this HInterID, the method returns false
                // before DetailColl is touched, so omodel and any earlier detail rows stay exactly
                // as they were.
                ods = oCn.RunProcReturn("Select * from Crm_WorkMonthPlanBillMain Where HInterID=" + lngBillKey, "Crm_WorkMonthPlanBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                // HBillNo, HRemark and the audit fields are copied as trimmed text, so a DBNull
                // becomes an empty string. All other header fields go through the Pub_Class
                // converter that matches the model type; for example, HBillStatus is read as an
                // int and the check-flow IDs as longs.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HEmpNumber"]);
                // The details use the same key and are sorted by HEntryID, so list order follows
                // entry order. The list is cleared only after both queries have succeeded, so a
                // query error leaves the old details in place, while a repeated successful call
                // replaces them instead of appending.
                System.Data.DataSet Ads = oCn.RunProcReturn("Select * from Crm_WorkMonthPlanBillSub Where HInterID=" + lngBillKey + " order by HEntryID ", "Crm_WorkMonthPlanBillSub");
                DetailColl.Clear();
                // A bill with zero detail rows is valid and leaves DetailColl empty.
                for (int i = 0; i < Ads.Tables[0].Rows.Count; i++)
                {
                    // Each row becomes a new item. HEntryCloseDate, HBeginDate and HEndDate are
                    // converted with isDate and stored as short-date strings in the current
                    // culture's format. HRelationQty and HRelationMoney become doubles through
                    // isDoule, and HCloseType becomes a bool.
                    Model.ClsCrm_WorkMonthPlanBillSub ldItem = new Model.ClsCrm_WorkMonthPlanBillSub();
                    ldItem.HInterID = Pub_Class.ClsPub.isLong(Ads.Tables[0].Rows[i]["HInterID"]);
                    ldItem.HEntryID = Pub_Class.ClsPub.isLong(Ads.Tables[0].Rows[i]["HEntryID"]);
                    ldItem.HSourceInterID = Pub_Class.ClsPub.isLong(Ads.Tables[0].Rows[i]["HSourceInterID"]);
                    ldItem.HSourceEntryID = Pub_Class.ClsPub.isLong(Ads.Tables[0].Rows[i]["HSourceEntryID"]);
                    ldItem.HSourceBillType = Ads.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    ldItem.HSourceBillNo = Ads.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    ldItem.HRelationQty = Pub_Class.ClsPub.isDoule(Ads.Tables[0].Rows[i]["HRelationQty"]);
                    ldItem.HRelationMoney = Pub_Class.ClsPub.isDoule(Ads.Tables[0].Rows[i]["HRelationMoney"]);
                    ldItem.HCloseMan = Pub_Class.ClsPub.isStrNull(Ads.Tables[0].Rows[i]["HCloseMan"]);
                    ldItem.HCloseType = Pub_Class.ClsPub.isBool(Ads.Tables[0].Rows[i]["HCloseType"]);
                    ldItem.HEntryCloseDate = Pub_Class.ClsPub.isDate(Ads.Tables[0].Rows[i]["HEntryCloseDate"]).ToShortDateString();
                    ldItem.HRemark = Ads.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    ldItem.HWorkItemID = Pub_Class.ClsPub.isLong(Ads.Tables[0].Rows[i]["HWorkItemID"]);
                    ldItem.HItemNote = Ads.Tables[0].Rows[i]["HItemNote"].ToString().Trim();
                    ldItem.HBeginDate = Pub_Class.ClsPub.isDate(Ads.Tables[0].Rows[i]["HBeginDate"]).ToShortDateString();
                    ldItem.HEndDate = Pub_Class.ClsPub.isDate(Ads.Tables[0].Rows[i]["HEndDate"]).ToShortDateString();
                    ldItem.HLev = Ads.Tables[0].Rows[i]["HLev"].ToString().Trim();
                    ldItem.HAddr = Ads.Tables[0].Rows[i]["HAddr"].ToString().Trim();
                    ldItem.HCusID = Pub_Class.ClsPub.isLong(Ads.Tables[0].Rows[i]["HCusID"]);
                    ldItem.HLinkManID = Pub_Class.ClsPub.isLong(Ads.Tables[0].Rows[i]["HLinkManID"]);
                    DetailColl.Add(ldItem);
                }


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // This method only reads, so the failure path has no rollback. It records the
                // message in sReturn and rethrows.
                sReturn = Err.Message;
                throw Err;
            }
        }

    }
}

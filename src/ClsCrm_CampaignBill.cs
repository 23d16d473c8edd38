/*
 * Saves, loads and changes the status of campaign bills held in the Crm_CampaignBillMain table,
 * moving values between the public omodel object and the database through the oCn connection from
 * ClsXt_BaseBill. AddBill takes a new internal ID and inserts a row. ModifyBill rewrites the row
 * with a given HInterID and then calls DeleteRelation. ShowBill copies a row back into omodel, and
 * CheckBill_Status changes only the status column. Callers fill omodel before AddBill or
 * ModifyBill, and ShowBill overwrites it; every statement is built as SQL text, with text values
 * passed through SqlText.
 */
using System;
using System.Data;
//引用自定义类
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace DAL
{
    public class ClsCrm_CampaignBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Shared state of the instance: AddBill and ModifyBill read every field they write from
        /// here, AddBill also stores the new HInterID in it, and ShowBill replaces its fields with
        /// the loaded row.
        /// </summary>
        public Model.ClsCrm_CampaignBillMain omodel = new Model.ClsCrm_CampaignBillMain();
        public List<ClsCrm_CampaignBillSub> DetailColl = new List<ClsCrm_CampaignBillSub>();
        /// <summary>
        /// Sets the table and view names and the report title the base class works with; BillType
        /// "4006" is also the type AddBill passes to CreateBillID and writes into HBillType.
        /// </summary>
        public ClsCrm_CampaignBill()
        {
            MvarItemKeySub = "Crm_CampaignBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CampaignBillMain";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_CampaignBillMain";
            MvarReportTitle = "市场活动";
            BillType = "4006";
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and just drops the reference
        /// to the detail list.
        /// </summary>
        ~ClsCrm_CampaignBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Turns a value into text for use inside a quoted SQL literal: Convert.ToString gives an
        /// empty string for null, and each single quote is doubled, so it's becomes it''s. The
        /// caller still writes the surrounding quotes.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Writes the fields of omodel over the row whose HInterID equals lngBillKey and runs
        /// DeleteRelation for it, both in one transaction, returning true after Commit. HBillNo,
        /// HMaker, HExplanation and HInnerBillNo are not in the SET list, so they keep their stored
        /// values.
        /// </summary>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The transaction is opened first so that the update and the DeleteRelation work
                // are committed or rolled back together.
                oCn.BeginTran();
                // HDate and every number go in through ToString in the current culture, and the
                // number columns are written without quotes, so the SQL text depends on the thread
                // culture giving forms the server accepts. HUpDater comes from ClsPub.CurUserName
                // and HUpDateDate from the server clock via getdate().
                oCn.RunProc("UpDate Crm_CampaignBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "',"
                    + "HCampaignName = '" + SqlText(omodel.HCampaignName) + "',"
                    + "HCampaignStatus ='" + SqlText(omodel.HCampaignStatus) + "',"
                    + "HManager ='" + SqlText(omodel.HManager) + "',"
                    + "HProduct ='" + SqlText(omodel.HProduct) + "',"
                    + "HCampaignType ='" + SqlText(omodel.HCampaignType) + "',"
                    + "HBeginDate ='" + SqlText(omodel.HBeginDate) + "',"
                    + "HEndDate ='" + SqlText(omodel.HEndDate) + "',"
                    + "HRelBeginDate ='" + SqlText(omodel.HRelBeginDate) + "',"
                    + "HRelEndDate ='" + SqlText(omodel.HRelEndDate) + "',"
                    + "HCampaignContext ='" + SqlText(omodel.HCampaignContext) + "',"
                    + "HCampaignTag ='" + SqlText(omodel.HCampaignTag) + "',"
                    + "HCampaignProc ='" + SqlText(omodel.HCampaignProc) + "',"
                    + "HTarget ='" + SqlText(omodel.HTarget) + "',"
                    + "HTargetArea ='" + SqlText(omodel.HTargetArea) + "',"
                    + "HSponsor ='" + SqlText(omodel.HSponsor) + "',"
                    + "HSponsorQty ='" + SqlText(omodel.HSponsorQty) + "',"
                    + "HPlanCost =" + omodel.HPlanCost.ToString() + ","
                    + "HRelCost =" + omodel.HRelCost.ToString() + ","
                    + "HPlanResult ='" + SqlText(omodel.HPlanResult) + "',"
                    + "HPlanEarning =" + omodel.HPlanEarning.ToString() + ","
                    + "HPlanSellQty =" + omodel.HPlanSellQty.ToString() + ","
                    + "HRelSellQty =" + omodel.HRelSellQty.ToString() + ","
                    + "HPlanResponseQty =" + omodel.HPlanResponseQty.ToString() + ","
                    + "HRelResponseQty =" + omodel.HRelResponseQty.ToString() + ","
                    + "HPlanBackRate =" + omodel.HPlanBackRate.ToString() + ","
                    + "HRelBackRate =" + omodel.HRelBackRate.ToString() + ","
                    + "HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString());
                // Runs after the update inside the same transaction; whatever it puts in sReturn
                // is replaced on the next line.
                DeleteRelation(ref sReturn, lngBillKey);
                // The message is set before Commit, so if Commit throws, the catch block replaces
                // it with the exception text.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // On any failure the exception text goes into sReturn, the open transaction is
                // rolled back, and the exception is thrown on, so the caller gets both the message
                // and the exception.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// Inserts omodel as a new row stamped with BillType, the current user as HMaker and the
        /// server time as HMakeDate, returning true after Commit; HBillNo and the other fields must
        /// already be set on omodel.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new ID is fetched before BeginTran, so that call is outside the transaction
                // opened here, and omodel keeps the ID even if the insert later fails.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // Values follow the column list one for one, so a column added or moved must be
                // changed at the same position in both lists. Numbers are unquoted and in
                // current-culture text, as in ModifyBill.
                oCn.RunProc("Insert Into Crm_CampaignBillMain "
                                    + "  (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HCampaignName,HCampaignStatus,HManager,HProduct,HCampaignType,HBeginDate,HEndDate,HRelBeginDate,HRelEndDate,HCampaignContext,HCampaignTag,HCampaignProc,HTarget,HTargetArea,HSponsor,HSponsorQty,HPlanCost,HRelCost,HPlanResult,HPlanEarning,HPlanSellQty,HRelSellQty,HPlanResponseQty,HRelResponseQty,HPlanBackRate,HRelBackRate,HExplanation,HInnerBillNo,HRemark)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate(),'" + SqlText(omodel.HCampaignName) + "','"
                                    + SqlText(omodel.HCampaignStatus) + "','"
                                    + SqlText(omodel.HManager) + "','"
                                    + SqlText(omodel.HProduct) + "','"
                                    + SqlText(omodel.HCampaignType) + "','"
                                    + SqlText(omodel.HBeginDate) + "','"
                                    + SqlText(omodel.HEndDate) + "','"
                                    + SqlText(omodel.HRelBeginDate) + "','"
                                    + SqlText(omodel.HRelEndDate) + "','"
                                    + SqlText(omodel.HCampaignContext) + "','"
                                    + SqlText(omodel.HCampaignTag) + "','"
                                    + SqlText(omodel.HCampaignProc) + "','"
                                    + SqlText(omodel.HTarget) + "','"
                                    + SqlText(omodel.HTargetArea) + "','"
                                    + SqlText(omodel.HSponsor) + "','"
                                    + SqlText(omodel.HSponsorQty) + "',"
                                    + omodel.HPlanCost.ToString() + ","
                                    + omodel.HRelCost.ToString() + ",'"
                                    + SqlText(omodel.HPlanResult) + "',"
                                    + omodel.HPlanEarning.ToString() + ","
                                    + omodel.HPlanSellQty.ToString() + ","
                                    + omodel.HRelSellQty.ToString() + ","
                                    + omodel.HPlanResponseQty.ToString() + ","
                                    + omodel.HRelResponseQty.ToString() + ","
                                    + omodel.HPlanBackRate.ToString() + ","
                                    + omodel.HRelBackRate.ToString() + ",'"
                                    + SqlText(omodel.HExplanation) + "','"
                                    + SqlText(omodel.HInnerBillNo) + "','"
                                    + SqlText(omodel.HRemark) + "') ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// Reads the row with HInterID equal to lngBillKey without a transaction. With no row it
        /// sets a not-found message, returns false and leaves omodel as it was; otherwise it copies
        /// the first row into omodel and returns true.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ODs = oCn.RunProcReturn("Select * from Crm_CampaignBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CampaignBillMain");
                if (ODs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(ODs.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(ODs.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ODs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ODs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCampaignName = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HCampaignName"]);
                omodel.HCampaignStatus = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HCampaignStatus"]);
                omodel.HManager = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HManager"]);
                omodel.HProduct = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HProduct"]);
                omodel.HCampaignType = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HCampaignType"]);
                // The dates are parsed and turned back into short date strings in the current culture.
                omodel.HBeginDate = ClsPub.isDate(ODs.Tables[0].Rows[0]["HBeginDate"]).ToShortDateString();
                omodel.HEndDate = ClsPub.isDate(ODs.Tables[0].Rows[0]["HEndDate"]).ToShortDateString();
                omodel.HRelBeginDate = ClsPub.isDate(ODs.Tables[0].Rows[0]["HRelBeginDate"]).ToShortDateString();
                omodel.HRelEndDate = ClsPub.isDate(ODs.Tables[0].Rows[0]["HRelEndDate"]).ToShortDateString();
                omodel.HCampaignContext = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HCampaignContext"]);
                omodel.HCampaignTag = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HCampaignTag"]);
                omodel.HCampaignProc = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HCampaignProc"]);
                omodel.HTarget = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HTarget"]);
                omodel.HTargetArea = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HTargetArea"]);
                omodel.HSponsor = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HSponsor"]);
                omodel.HSponsorQty = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HSponsorQty"]);
                omodel.HPlanCost = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HPlanCost"]);
                omodel.HRelCost = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HRelCost"]);
                omodel.HPlanResult = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HPlanResult"]);
                omodel.HPlanEarning = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HPlanEarning"]);
                omodel.HPlanSellQty = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HPlanSellQty"]);
                omodel.HRelSellQty = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HRelSellQty"]);
                omodel.HPlanResponseQty = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HPlanResponseQty"]);
                omodel.HRelResponseQty = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HRelResponseQty"]);
                omodel.HPlanBackRate = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HPlanBackRate"]);
                omodel.HRelBackRate = ClsPub.isDoule(ODs.Tables[0].Rows[0]["HRelBackRate"]);
                omodel.HRemark = ClsPub.isStrNull(ODs.Tables[0].Rows[0]["HRemark"]);
                // ToString on a DBNull cell gives an empty string, so null audit columns come back
                // as empty text, and datetime columns come back as text in the current culture.
                omodel.HMaker = ODs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ODs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ODs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ODs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ODs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ODs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ODs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ODs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ODs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ODs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ODs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ODs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // No transaction is open here, so the error only goes into sReturn before the
                // exception is thrown on.
                sReturn = e.Message;
                throw e;
            }
        }

        /// <summary>
        /// Sets HCampaignStatus to HStatus for the bill with HInterID equal to lngBillKey, outside
        /// any transaction and without touching HUpDater or HUpDateDate. It returns true whenever
        /// RunProc returns without throwing; the number of rows changed is not looked at, and
        /// sReturn is cleared on success.
        /// </summary>
        public bool CheckBill_Status(Int64 lngBillKey, string HStatus, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update Crm_CampaignBillMain set HCampaignStatus='" + SqlText(HStatus) + "' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }
    }
}

/*
 * Reads, inserts and updates the header of a service record bill in Crm_CusServiceBillMain, with
 * every value passing through the public omodel. AddBill gets a new HInterID from
 * ClsPub.CreateBillID and inserts the row; ModifyBill rewrites the row with a given key and then
 * calls the inherited DeleteRelation; ShowBill copies a row back into omodel. Writes run in a
 * transaction on the inherited oCn, committed on success and rolled back and rethrown on failure.
 * Text values pass through SqlText before they are concatenated into SQL, and the model property
 * HConText maps to the column HContext.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DAL
{
    public class ClsCrm_CusServiceBill : ClsXt_BaseBill
    {

        public Model.ClsCrm_CusServiceBillMain omodel = new ClsCrm_CusServiceBillMain();

        public List<ClsCrm_CusServiceBillSub> DetailColl = new List<ClsCrm_CusServiceBillSub>();

        public ClsCrm_CusServiceBill()
        {

            MvarItemKeySub = "Crm_CusServiceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // MvarItemKey and MvarItemKeySub name the header and detail tables for the base class;
            // only the header table is queried in this class.
            MvarItemKey = "Crm_CusServiceBillMain";
            MvarReportTitle = "服务记录单";
            // BillType goes to CreateBillID and is written into HBillType of every row AddBill
            // inserts.
            BillType = "3031";
        }

        ~ClsCrm_CusServiceBill()
        {
            DetailColl = null;

        }

        /// <summary>
        /// Doubles each apostrophe so the value stays inside its quotes, e.g. it's becomes it''s;
        /// null is written as an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


        /// <summary>
        /// Rewrites the editable header columns for lngBillKey from omodel; HBillNo, HExplanation
        /// and HInnerBillNo are set only by AddBill, and HMaker and HMakeDate stay as first
        /// written.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Opening the transaction first lets the catch roll back the update when
                // DeleteRelation throws.
                oCn.BeginTran();

                // HManager, HCusID, HLinkManID, HUseTime, HYear and HPeriod are numbers and go in
                // unquoted, so HManager here is numeric, unlike the text HManager of the
                // commemoration bill. HDate uses ToShortDateString and loses its time of day,
                // while HBeginDate and HEndDate use the full ToString and keep theirs. HUseTime is
                // taken from omodel as stored, not worked out from the two dates.
                oCn.RunProc("UpDate Crm_CusServiceBillMain set " +
                          "   HDate = '" + omodel.HDate.ToShortDateString() + "'" +
                          ",HContext = '" + SqlText(omodel.HConText) + "'" +
                          ",HManager =" + omodel.HManager.ToString() + "" +
                          ",HManagerNumber ='" + SqlText(omodel.HManagerNumber) + "'" +
                          ",HCusID =" + omodel.HCusID.ToString() + "" +
                          ",HCusNumber ='" + SqlText(omodel.HCusNumber) + "'" +
                          ",HLinkManID =" + omodel.HLinkManID.ToString() + "" +
                          ",HServiceType ='" + SqlText(omodel.HServiceType) + "'" +
                          ",HServiceWay ='" + SqlText(omodel.HServiceWay) + "'" +
                          ",HBeginDate ='" + omodel.HBeginDate.ToString() + "'" +
                          ",HEndDate ='" + omodel.HEndDate.ToString() + "'" +
                          ",HUseTime =" + omodel.HUseTime.ToString() + "" +
                          ",HServiceStatus ='" + SqlText(omodel.HServiceStatus) + "'" +
                          ",HServiceContent ='" + SqlText(omodel.HServiceContent) + "'" +
                          ",HCusFeedback ='" + SqlText(omodel.HCusFeedback) + "'" +
                          ",HYear=" + omodel.HYear.ToString() + "" +
                          ",HPeriod=" + omodel.HPeriod.ToString() +
                          ",HRemark='" + SqlText(omodel.HRemark) + "'" +
                          ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'" +
                          ",HUpDateDate=getdate()" +
                          "  where HInterID=" + lngBillKey.ToString());

                // The success text overwrites whatever DeleteRelation put into sReturn, so its
                // outcome reaches the caller only through an exception.
                DeleteRelation(ref sReturn, lngBillKey); sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Any error sets sReturn, rolls back everything done since BeginTran and rethrows,
                // so this method returns false in no case.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }

        }

        /// <summary>
        /// Inserts a new header row, filling HMaker with the current user and HMakeDate with the
        /// server time; HUpDater and HUpDateDate are not set here and are filled only by a later
        /// ModifyBill.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {

                // The new ID is stored in omodel before the transaction opens and stays there even
                // when the insert fails; messages from ID creation go to ClsPub.sExeReturnInfo,
                // not to sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);

                oCn.BeginTran();
                // Twenty-five columns are listed and the values follow in the same order, so
                // adding a column means editing both lists at the same position; HConText on the
                // model supplies the HContext column.
                oCn.RunProc("Insert Into Crm_CusServiceBillMain" +
                               "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HContext,HManager,HManagerNumber,HCusID,HCusNumber,HLinkManID,HServiceType,HServiceWay,HBeginDate,HEndDate,HUseTime,HServiceStatus,HServiceContent,HCusFeedback,HExplanation,HInnerBillNo,HRemark) " +
                               " values('" + BillType + "'," + omodel.HInterID.ToString() +
                               ",'" + SqlText(omodel.HBillNo) + "'" +
                               ",'" + omodel.HDate.ToShortDateString() + "'" +
                               "," + omodel.HYear.ToString() + "" +
                               "," + omodel.HPeriod.ToString() + "" +
                               ",'" + SqlText(ClsPub.CurUserName) + "'" +
                               ",getdate()" +
                               ",'" + SqlText(omodel.HConText) + "'" +
                               "," + omodel.HManager.ToString() + "" +
                               ",'" + SqlText(omodel.HManagerNumber) + "'" +
                               "," + omodel.HCusID.ToString() + "" +
                               ",'" + SqlText(omodel.HCusNumber) + "'" +
                               "," + omodel.HLinkManID.ToString() + "" +
                               ",'" + SqlText(omodel.HServiceType) + "'" +
                               ",'" + SqlText(omodel.HServiceWay) + "'" +
                               ",'" + omodel.HBeginDate.ToString() + "'" +
                               ",'" + omodel.HEndDate.ToString() + "'" +
                               "," + omodel.HUseTime.ToString() + "" +
                               ",'" + SqlText(omodel.HServiceStatus) + "'" + 
                               ",'" + SqlText(omodel.HServiceContent) + "'" +
                               ",'" + SqlText(omodel.HCusFeedback) + "'" +
                               ",'" + SqlText(omodel.HExplanation) + "'" +
                               ",'" + SqlText(omodel.HInnerBillNo) + "'" +
                               ",'" + SqlText(omodel.HRemark) + "') ");


                // The success message is set before Commit; if Commit throws, the catch replaces
                // it with the error text.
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
        /// Copies one header row into omodel; when no row has this HInterID it returns false with a
        /// not-found message and leaves omodel as it was.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet oDs = oCn.RunProcReturn("Select * from Crm_CusServiceBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusServiceBillMain");

                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Values read through ClsPub helpers take the model's types, e.g. HManager as a
                // long to match its unquoted numeric write, and HUseTime as a double.
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HConText = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HContext"]);
                omodel.HManager = ClsPub.isLong(oDs.Tables[0].Rows[0]["HManager"]);
                omodel.HManagerNumber = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HManagerNumber"]);
                omodel.HCusID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HLinkManID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HServiceType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HServiceType"]);
                omodel.HServiceWay = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HServiceWay"]);
                omodel.HBeginDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HEndDate"]);
                omodel.HUseTime = ClsPub.isDoule(oDs.Tables[0].Rows[0]["HUseTime"]);
                omodel.HServiceStatus = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HServiceStatus"]);
                omodel.HServiceContent = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HServiceContent"]);
                omodel.HCusFeedback = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HCusFeedback"]);
                omodel.HRemark = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HRemark"]);
                // Audit fields are kept as trimmed text, so a NULL HCheckDate or HCloseDate reads
                // back as an empty string rather than a date.
                omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                sReturn = "显示单据成功！";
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

/*
 * Reads, inserts and updates the header of a customer commemoration bill in
 * Crm_CusCommemorateBillMain, with omodel as the exchange point: callers fill it before AddBill or
 * ModifyBill and read it after ShowBill. Writes build SQL text by concatenation, pass each
 * free-text value through SqlText, and run inside a transaction on the inherited oCn connection.
 * The transaction is committed on success; on any exception the message goes to sReturn, the
 * transaction is rolled back and the exception is rethrown.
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
    public class ClsCrm_CusCommemorateBill : ClsXt_BaseBill
    {

        public Model.ClsCrm_CusCommemorateBillMain omodel = new ClsCrm_CusCommemorateBillMain();

        public List<ClsCrm_CusCommemorateBillSub> DetailColl = new List<ClsCrm_CusCommemorateBillSub>();

        public ClsCrm_CusCommemorateBill()
        {

            MvarItemKeySub = "Crm_CusCommemorateBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CusCommemorateBillMain";
            // Unlike the customer-care bill, this class also sets the ForWeb keys for the base
            // class, with an empty detail key.
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_CusCommemorateBillMain";
            MvarReportTitle = "客户纪念日";
            // BillType is passed to ClsPub.CreateBillID and also written into the HBillType column
            // of each new row.
            BillType = "4003";
        }

        ~ClsCrm_CusCommemorateBill()
        {
            DetailColl = null;

        }

        /// <summary>
        /// Fits a value inside a single-quoted SQL literal by doubling each apostrophe, e.g. it's
        /// becomes it''s; null becomes an empty string, so a missing field is stored as '' rather
        /// than NULL.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


        /// <summary>
        /// Rewrites the header row whose HInterID is lngBillKey from omodel; HMaker and HMakeDate
        /// are left as they are, while HUpDater and HUpDateDate record the current user and the
        /// server time.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The update and the DeleteRelation call share one transaction, so if
                // DeleteRelation throws, the catch rolls back the header change too.
                oCn.BeginTran();

                // HDate is written with ToShortDateString in the current culture, which drops the
                // time of day; HCusID, HLinkManID, HYear and HPeriod are numbers and go in without
                // quotes, and the rest are quoted SqlText literals.
                oCn.RunProc("UpDate Crm_CusCommemorateBillMain set " +
                          "   HDate = '" + omodel.HDate.ToShortDateString() + "'" +
                          ",HContext = '" + SqlText(omodel.HContext) + "'" +
                          ",HManager ='" + SqlText(omodel.HManager) + "'" +
                          ",HCusID = " + omodel.HCusID.ToString() + "" +
                          ",HLinkManID = " + omodel.HLinkManID.ToString() + "" +
                          ",HCommemorateType ='" + SqlText(omodel.HCommemorateType) + "'" +
                          ",HDateType ='" + SqlText(omodel.HDateType) + "'" +
                          ",HCommemorateDate = '" + SqlText(omodel.HCommemorateDate) + "'" +
                          ",HYear=" + omodel.HYear.ToString() + "" +
                          ",HPeriod=" + omodel.HPeriod.ToString() +
                          ",HRemark='" + SqlText(omodel.HRemark) + "'" +
                          ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'" +
                          ",HUpDateDate=getdate()" +
                          "  where HInterID=" + lngBillKey.ToString());

                // Whatever DeleteRelation writes into sReturn is replaced by the success message
                // on the same line, so a caller learns of a DeleteRelation failure only through
                // the exception.
                DeleteRelation(ref sReturn, lngBillKey); sReturn = "修改单据成功！";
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
        /// Creates a new header row: a fresh HInterID is stored in omodel first, then inserted with
        /// BillType, the current user as HMaker and the server time as HMakeDate.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {

                // The ID is requested before BeginTran and stays in omodel.HInterID even if the
                // insert then fails; messages from ID creation go to the shared
                // ClsPub.sExeReturnInfo, not to sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);

                oCn.BeginTran();
                // The column list and the values list must stay in the same order; HBillNo,
                // HExplanation and HInnerBillNo are written here, and ModifyBill does not change
                // them afterwards.
                oCn.RunProc("Insert Into Crm_CusCommemorateBillMain" +
                               "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HContext,HManager,HCusID,HLinkManID,HCommemorateType,HDateType,HCommemorateDate,HExplanation,HInnerBillNo,HRemark) " +
                               " values('" + BillType + "'," + omodel.HInterID.ToString() +
                               ",'" + SqlText(omodel.HBillNo) + "'" +
                               ",'" + omodel.HDate.ToShortDateString() + "'" +
                               "," + omodel.HYear.ToString() + "" +
                               "," + omodel.HPeriod.ToString() + "" +
                               ",'" + SqlText(ClsPub.CurUserName) + "'" +
                               ",getdate()" +
                               ",'" + SqlText(omodel.HContext) + "'" +
                               ",'" + SqlText(omodel.HManager) + "'" +
                               "," + omodel.HCusID.ToString() + "" +
                               "," + omodel.HLinkManID.ToString() + "" +
                               ",'" + SqlText(omodel.HCommemorateType) + "'" +
                               ",'" + SqlText(omodel.HDateType) + "'" +
                               ",'" + SqlText(omodel.HCommemorateDate) + "'" +
                               ",'" + SqlText(omodel.HExplanation) + "'" +
                               ",'" + SqlText(omodel.HInnerBillNo) + "'" +
                               ",'" + SqlText(omodel.HRemark) + "') ");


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
        /// Loads only the header into omodel; when no row matches it returns false with a not-found
        /// message and leaves omodel unchanged, while errors are rethrown after sReturn is set.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet oDs = oCn.RunProcReturn("Select * from Crm_CusCommemorateBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusCommemorateBillMain");

                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HRemark"]);
                omodel.HContext = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HContext"]);
                omodel.HManager = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HManager"]);
                omodel.HCusID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkManID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HCommemorateType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HCommemorateType"]);
                omodel.HDateType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HDateType"]);
                omodel.HCommemorateDate = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HCommemorateDate"]);
                // Audit columns such as HMaker and HMakeDate are kept as trimmed text, so a NULL
                // date turns into an empty string rather than a date value.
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

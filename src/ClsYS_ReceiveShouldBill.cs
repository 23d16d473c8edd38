/*
 * Loads one receivable note bill from YS_ReceiveShouldBillMain and YS_ReceiveShouldBillSub into
 * the public omodel header and DetailColl entry list, keyed by HInterID. The constructor sets the
 * inherited table keys and report title, and sets BillType and HBillSubType to the same code.
 * ShowBill queries the header and returns false if it is absent. Otherwise it copies status,
 * check, audit, money, date and party columns into omodel, then queries the entries in HEntryID
 * order and rebuilds DetailColl from them. omodel is reused across calls, and HExType is set to
 * zero rather than read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;


namespace DAL
{
    /// <summary>
    /// 应收票据制单；
    /// </summary>
    public  class ClsYS_ReceiveShouldBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Assigned in place by each ShowBill call; fields that ShowBill does not set keep their
        /// earlier values.
        /// </summary>
        public ClsYS_ReceiveShouldBillMain omodel = new ClsYS_ReceiveShouldBillMain();
        /// <summary>
        /// Entries of the bill last shown, ordered by HEntryID.
        /// </summary>
        public List<ClsYS_ReceiveShouldBillSub> DetailColl = new List<ClsYS_ReceiveShouldBillSub>();
        /// <summary>
        /// The table names set here repeat the literals that ShowBill queries, so renaming a table
        /// means changing both places.
        /// </summary>
        public ClsYS_ReceiveShouldBill()
        {
            this.MvarItemKeySub = "YS_ReceiveShouldBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "YS_ReceiveShouldBillMain";
            this.MvarReportTitle = "应收票据";
            this.BillType = "2001";
            this.HBillSubType = "2001";            
        }
        /// <summary>
        /// The finalizer only drops the entry list reference.
        /// </summary>
        ~ClsYS_ReceiveShouldBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Same contract as the BOM loader: false plus a message when the header is missing, and
        /// true after both tables load. On any exception the message goes to sReturn before the
        /// exception is rethrown.
        /// </summary>
        public override bool   ShowBill  (long lngBillKey, ref string sReturn  )
        {
            try
            {                
                // Only the first row of the first table is used.
                DataSet oData = oCn.RunProcReturn("Select * from YS_ReceiveShouldBillMain Where HInterID=" + lngBillKey.ToString(), "YS_ReceiveShouldBillMain");
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false ;                    
                }
                // Most columns go through ClsPub converters; the few read with ToString().Trim()
                // turn a null column into an empty string and lose surrounding spaces.
                omodel.HYear = ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oData.Tables[0].Rows[0]["HRemark"].ToString().Trim();                
                omodel.HBackDate = oData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HBillStyle = ClsPub.isStrNull  (oData.Tables[0].Rows[0]["HBillStyle"]);
                // Sign, accounting and maturity dates go through ClsPub.isDate like HDate, unlike
                // the audit dates above, which stay text.
                omodel.HSignDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HSignDate"]);
                omodel.HAccDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HAccDate"]);
                omodel.HMatureDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HMatureDate"]);
                omodel.HCurID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCurID"]);
                // The header rate and money fields use ClsPub.isSingle, while the entry
                // HRelationQty and HRelationMoney below use isDoule; keep to the converter already
                // used for the same kind of field when adding a column.
                omodel.HExRate = ClsPub.isSingle(oData.Tables[0].Rows[0]["HExRate"]);
                // HExType is not read from the row; every successful load sets it to 0 whatever
                // the table holds.
                omodel.HExType = 0;
                omodel.HPayDays = ClsPub.isLong(oData.Tables[0].Rows[0]["HPayDays"]);
                omodel.HBillMoney = ClsPub.isSingle(oData.Tables[0].Rows[0]["HBillMoney"]);
                omodel.HBillMoneyStd = ClsPub.isSingle(oData.Tables[0].Rows[0]["HBillMoneyStd"]);
                omodel.HBillRate = ClsPub.isSingle(oData.Tables[0].Rows[0]["HBillRate"]);
                omodel.HFinishMoney = ClsPub.isSingle(oData.Tables[0].Rows[0]["HFinishMoney"]);
                omodel.HFinishMoneyStd = ClsPub.isSingle(oData.Tables[0].Rows[0]["HFinishMoneyStd"]);
                omodel.HFinishRate = ClsPub.isSingle(oData.Tables[0].Rows[0]["HFinishRate"]);
                omodel.HAcceptor  = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HAcceptor"]);
                omodel.HCusID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCusID"]);
                omodel.HPayer = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HPayer"]);
                omodel.HPayAddr = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HPayAddr"]);
                omodel.HContractNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HContractNo"]);
                omodel.HDeptID = ClsPub.isLong(oData.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(oData.Tables[0].Rows[0]["HEmpID"]);
                omodel.HBankID = ClsPub.isLong(oData.Tables[0].Rows[0]["HBankID"]);
                omodel.HBankNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBankNo"]);
                omodel.HQuashFlag = ClsPub.isBool(oData.Tables[0].Rows[0]["HQuashFlag"]);
                omodel.HRecourseFlag = ClsPub.isBool(oData.Tables[0].Rows[0]["HRecourseFlag"]);
                omodel.HExplanation = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HExplanation"]);
                omodel.HMadeBillAddr = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HMadeBillAddr"]);
                omodel.HMadeBillMan = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HMadeBillMan"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HInnerBillNo"]);

                // Entries are fetched after the header is fully copied, so a failure here leaves
                // omodel updated but DetailColl still holding the previous bill's entries.
                DataSet oData2 = oCn.RunProcReturn("Select * from YS_ReceiveShouldBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "YS_ReceiveShouldBillSub");
                // The list is cleared only after the entry query returns, then refilled row by
                // row; a bill with no entries ends with an empty list and still returns true.
                DetailColl.Clear();                
                for (int i = 0; i < oData2.Tables[0].Rows.Count; i++)
                {
                    // One new entry object per row; HInterID, HEntryID and the source-bill link
                    // fields are copied alongside the endorsement data.
                    ClsYS_ReceiveShouldBillSub  odetail = new ClsYS_ReceiveShouldBillSub();
                    odetail.HInterID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HInterID"]);
                    odetail.HEntryID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HEntryID"]);
                    odetail.HSourceInterID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HSourceInterID"]);
                    odetail.HSourceEntryID = ClsPub.isLong(oData2.Tables[0].Rows[i]["HSourceEntryID"]);
                    odetail.HSourceBillType = oData2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    odetail.HSourceBillNo = oData2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    odetail.HRelationQty = ClsPub.isDoule(oData2.Tables[0].Rows[i]["HRelationQty"]);
                    odetail.HRelationMoney = ClsPub.isDoule(oData2.Tables[0].Rows[i]["HRelationMoney"]);
                    odetail.HCloseMan = ClsPub.isStrNull(oData2.Tables[0].Rows[i]["HCloseMan"]);
                    odetail.HCloseType = ClsPub.isBool(oData2.Tables[0].Rows[i]["HCloseType"]);
                    // Entry dates go through isDate, as on the header.
                    odetail.HEntryCloseDate = ClsPub.isDate(oData2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    odetail.HRemark = oData2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    odetail.HEndorseDate = ClsPub.isDate(oData2.Tables[0].Rows[i]["HEndorseDate"]);
                    odetail.HEndorser = ClsPub.isStrNull(oData2.Tables[0].Rows[i]["HEndorser"]);
                    DetailColl.Add(odetail);
                }
                sReturn = "显示单据成功！";                
                return true;
            }
            catch(Exception  ex)
            {
                // The message is set before rethrowing, so a caller that catches the exception can
                // still read sReturn.
                sReturn = ex.Message;
            
                 throw ex ;
            }
        }
    }
}

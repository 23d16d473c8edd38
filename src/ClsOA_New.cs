/*
 * Loads one company news bill for display. ShowBill reads the header row from OA_NewMain by
 * HInterID into omodel, including the employee, context and description fields, then fills
 * DetailColl from OA_NewSub in HEntryID order. The constructor sets the table names and the bill
 * type 4514 on the base bill. sReturn carries a not-found message with false, a success message
 * with true, or the exception text before the rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsOA_New : ClsXt_BaseBill
    {
        /// <summary>
        /// The header object is updated field by field, not replaced, on each successful ShowBill.
        /// </summary>
        public ClsOA_NewMain omodel = new ClsOA_NewMain();
        /// <summary>
        /// Detail lines of the last bill shown, rebuilt from scratch after the header is found.
        /// </summary>
        public List<ClsOA_NewSub> DetailColl = new List<ClsOA_NewSub>();
        #region 构造函数
        public ClsOA_New()
        {
            MvarItemKeySub = "OA_NewSub";
            // The extra detail table names stay blank; only OA_NewSub is used.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OA_NewMain";
            MvarReportTitle = "企业新闻";
            BillType = "4514";
            HBillSubType = "4514";
        }
        /// <summary>
        /// The finalizer only drops the list reference.
        /// </summary>
        ~ClsOA_New()
        {
            DetailColl = null;
        }
        #endregion
        #region 显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The numeric key is concatenated directly; an unknown key yields an empty table
                // rather than an error.
                DataSet ds = oCn.RunProcReturn("Select * from OA_NewMain Where HInterID=" + lngBillKey.ToString(), "OA_NewMain");
                // On a miss, nothing in omodel or DetailColl is changed.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                this.omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                // Audit and status text fields are taken through ToString and trimmed, so a
                // database null becomes an empty string instead of failing.
                this.omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // These three columns are specific to the news header.
                this.omodel.HEmpID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HContext = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HContext"]);
                this.omodel.HDescription = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDescription"]);
                // Ordering by HEntryID keeps DetailColl in entry order; zero detail rows still
                // counts as success.
                DataSet ds1 = oCn.RunProcReturn("Select * from OA_NewSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OA_NewSub");
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    // The loop's omodel hides the header field; the header is this.omodel.
                    ClsOA_NewSub omodel = new ClsOA_NewSub();
                    omodel.HInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    omodel.HEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    omodel.HSourceInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantity and money go through isDoule, as the helper is spelled.
                    omodel.HRelationQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    omodel.HRelationMoney = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel.HCloseMan = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    omodel.HCloseType = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    omodel.HEntryCloseDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Unlike the meeting notice lines, these lines carry no receiver or read flag.
                    this.DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // Because sReturn is passed by ref, the message is visible to the caller even
                // though the exception is rethrown.
                sReturn = er.Message;
                throw er;
            }
        }
        #endregion
    }
}

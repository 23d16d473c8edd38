/*
 * Saves and loads the header row of a plan-price bill in table Sc_PlanPriceBillMain through the
 * oCn connection inherited from ClsXt_BaseBill. All three bill methods share the omodel object:
 * callers fill it before AddBill or ModifyBill, and ShowBill overwrites it from the row with the
 * given HInterID. SQL is built by string concatenation, with text values passed through SqlText
 * and numbers appended through ToString. Both writes run between BeginTran and Commit. On any
 * exception they roll back, copy the message into sReturn and rethrow.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using System.Collections.Generic;


namespace DAL
{
    /// <summary>
    /// 数据访问类:计划单价单
    /// </summary>
    /// 

    public class ClsSc_PlanPriceBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header values shared by AddBill, ModifyBill and ShowBill. AddBill writes the new
        /// HInterID back into this object, so after a successful add it holds the key that
        /// ModifyBill and ShowBill take as lngBillKey.
        /// </summary>
        public Model.ClsSc_PlanPriceBillMain omodel = new Model.ClsSc_PlanPriceBillMain();
        public List<Model.ClsSc_PlanPriceBillSub> DetailColl = new List<Model.ClsSc_PlanPriceBillSub>();
        

        /// <summary>
        /// 构造函数
        /// </summary>

        public ClsSc_PlanPriceBill()
        {

            // Main and detail table names and the report title used by the base class. The Sub2 to
            // Sub4 keys are set empty, so only one detail table name is given.
            MvarItemKeySub = "Sc_PlanPriceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_PlanPriceBillMain";
            MvarReportTitle = "计划单价单";
            // BillType is used twice in AddBill: it is passed to ClsPub.CreateBillID, and it is
            // written into the HBillType column of the inserted row.
            BillType = "3710";

        }

        ~ClsSc_PlanPriceBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Escapes text for a quoted SQL literal by doubling single quotes, so it's becomes it''s.
        /// A null value maps to an empty string instead of throwing on Replace.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


        /// <summary>
        /// 修改一张单据(主表、从表)
        /// </summary>

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The transaction opens before the update, so an exception from the update or from
                // DeleteRelation reaches RollBack before anything is committed.
                oCn.BeginTran();

                // Rewrites the editable header columns of the row keyed by lngBillKey and stamps
                // HUpDater and HUpDateDate from omodel. HBillNo, HYear, HPeriod and the maker
                // columns are not in this statement, so they keep the values written by AddBill.
                // Numeric fields are appended unquoted, so their ToString text goes straight into
                // the SQL.
                oCn.RunProc("UpDate Sc_PlanPriceBillMain set " +
                              "   HUser='" + SqlText(omodel.HUser) + "'" +
                              "  ,HPicNo='" + SqlText(omodel.HPicNo) + "'" +
                              "  ,HProductID=" + omodel.HProductID.ToString() +
                              "  ,HMaterID=" + omodel.HMaterID.ToString() +
                              "  ,HMaterID_PO=" + omodel.HMaterID_PO.ToString() +
                              "  ,HQty_M=" + omodel.HQty_M.ToString() +
                              "  ,HQty_J=" + omodel.HQty_J.ToString() +
                              "  ,HPicNo_PO='" + SqlText(omodel.HPicNo_PO) + "'" +
                              "  ,HPrice_PO='" + omodel.HPrice_PO.ToString() + "'" +
                              "  ,HGongyi='" + SqlText(omodel.HGongyi) + "'" +
                              "  ,HPrice=" + omodel.HPrice.ToString() +
                              "  ,HLvyz=" + omodel.HLvyz.ToString() +
                              "  ,HXinyz=" + omodel.HXinyz.ToString() +
                              "  ,HZhus=" + omodel.HZhus.ToString() +
                              "  ,HChongc=" + omodel.HChongc.ToString() +
                              "  ,HJijg=" + omodel.HJijg.ToString() +
                              "  ,HLag=" + omodel.HLag.ToString() +
                              "  ,HYangh=" + omodel.HYangh.ToString() +
                              "  ,HPenq=" + omodel.HPenq.ToString() +
                              "  ,HPens=" + omodel.HPens.ToString() +
                              "  ,HQit=" + omodel.HQit.ToString() +
                              "  ,HDate='" + omodel.HDate.ToString() + "'" +
                              "  ,HRemark='" + SqlText(omodel.HRemark) + "'" +
                              "  ,HUpDater='" + SqlText(omodel.HUpDater) + "'" +
                              "  ,HUpDateDate='" + SqlText(omodel.HUpDateDate) + "' where HInterID=" + lngBillKey.ToString());

                // Runs with the same key after the header update and before Commit, so an
                // exception raised here still rolls the update back.
                DeleteRelation(ref sReturn, lngBillKey);

                // Set after DeleteRelation returns, replacing any text that call put into sReturn.
                sReturn = "修改单据成功！";
                oCn.Commit();

                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                // Rethrown after the rollback, so the caller gets both the message in sReturn and
                // the exception. This method never returns false.
                throw ex;
            }
        }





        /// <summary>
        /// 新增一张单据(主表、从表)
        /// </summary>

        public override bool AddBill(ref string sReturn)
        {

            try
            {
                // The key is assigned before BeginTran. If the insert later fails, omodel.HInterID
                // still holds this newly generated key.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();

                // Inserts one header row. HMaker comes from ClsPub.CurUserName and HMakeDate from
                // the server's getdate(), not from omodel, and HDate is written with
                // ToShortDateString.
                oCn.RunProc("Insert Into Sc_PlanPriceBillMain " +
                            "   (HBillType,HInterID,HBillNo,HDate,HPicNo,HYear,HPeriod,HMaker,HMakeDate,HRemark,HProductID,HMaterID,HMaterID_PO,HQty_M,HQty_J,HPicNo_PO,HPrice_PO," +
                            "    HGongyi,HPrice,HLvyz,HXinyz,HZhus,HChongc,HJijg,HLag,HYangh,HPenq,HPens,HQit,HUser)" +
                           "  values('" + BillType + "'" + 
                           "," + omodel.HInterID.ToString() + "," +                           
                           "'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "','" + SqlText(omodel.HPicNo) + "'," +
                           "" + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate()" +
                           ",'" + SqlText(omodel.HRemark) + "'" + "," + omodel.HProductID.ToString() + "," + omodel.HMaterID.ToString() +
                           "," + omodel.HMaterID_PO.ToString() + "," + omodel.HQty_M.ToString() + "," + omodel.HQty_J.ToString() +
                           ",'" + SqlText(omodel.HPicNo_PO) + "'," + omodel.HPrice_PO.ToString() + "," +
                           "'" + SqlText(omodel.HGongyi) + "'," + omodel.HPrice.ToString() + "," + omodel.HLvyz.ToString() + "," + omodel.HXinyz.ToString() +
                           "," + omodel.HZhus.ToString() + "," + omodel.HChongc.ToString() + "," + omodel.HJijg.ToString() + ",'" + omodel.HLag.ToString() + "'" +
                           "," + omodel.HYangh.ToString() + "," + omodel.HPenq.ToString() + "," + omodel.HPens.ToString() + "," + omodel.HQit.ToString() +
                           ",'" + SqlText(omodel.HUser) + "') ");

                sReturn = "新增单据成功！";
                oCn.Commit();

                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }

        }

        /// <summary>
        /// 显示一张单据(主表、指定行的从表)
        /// </summary>

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Reads the header by key. Only the first table and its first row are used.
                DataSet dataS = oCn.RunProcReturn("Select * from Sc_PlanPriceBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_PlanPriceBillMain");

                // A missing bill is reported through sReturn and a false result rather than an
                // exception. In that case omodel keeps its previous values.
                if (dataS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Keys, year and period go through ClsPub.isLong, the date through isDate, and
                // text columns are stored as trimmed strings.
                omodel.HInterID = ClsPub.isLong(dataS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = dataS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();

                omodel.HDate = ClsPub.isDate(dataS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dataS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dataS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = dataS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HPicNo = dataS.Tables[0].Rows[0]["HPicNo"].ToString().Trim();
                omodel.HPicNo_PO = dataS.Tables[0].Rows[0]["HPicNo_PO"].ToString().Trim();
                omodel.HGongyi = dataS.Tables[0].Rows[0]["HGongyi"].ToString().Trim();
                omodel.HUser = dataS.Tables[0].Rows[0]["HUser"].ToString().Trim();               

                omodel.HProductID = ClsPub.isLong(dataS.Tables[0].Rows[0]["HProductID"]);
                omodel.HMaterID = ClsPub.isLong(dataS.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterID_PO= ClsPub.isLong(dataS.Tables[0].Rows[0]["HMaterID_PO"]);
                // Quantities and all price and cost columns are converted with ClsPub.isDoule.
                omodel.HQty_M = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HQty_M"]);
                omodel.HQty_J = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HQty_J"]);
                omodel.HPrice_PO = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HPrice_PO"]);

                omodel.HPrice = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HPrice"]);
                omodel.HLvyz = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HLvyz"]);
                omodel.HXinyz = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HXinyz"]);
                omodel.HZhus = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HZhus"]);
                omodel.HChongc = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HChongc"]);
                omodel.HJijg = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HJijg"]);
                omodel.HLag = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HLag"]);
                omodel.HYangh = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HYangh"]);
                omodel.HPenq = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HPenq"]);
                omodel.HPens = ClsPub.isDoule(dataS.Tables[0].Rows[0]["HPens"]);
                omodel.HQit= ClsPub.isDoule(dataS.Tables[0].Rows[0]["HQit"]);
            

                // The audit columns (maker, updater, backer, checker, closer, deleter and their
                // dates) are copied as trimmed text, dates included. A database null therefore
                // becomes an empty string, because DBNull.ToString returns one.
                omodel.HMaker = dataS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dataS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dataS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dataS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dataS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dataS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dataS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dataS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dataS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dataS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dataS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dataS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

              

                sReturn = "显示单据成功！";

                return true;
            }
            catch (System.Exception ex)
            {
                // This is a read-only path, so there is no transaction to roll back. The message
                // is stored and the exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}

/*
 * Loads and audits one work-in-process adjustment bill, a header row from
 * Sc_WIPStockChangeBillMain plus its detail rows from Sc_WIPStockChangeBillSub. ShowBill reads the
 * header into omodel and the lines into DetailColl, and both stay on the instance for the caller
 * to read afterwards. CheckBill writes the current user and a server date into the header table
 * named by MvarItemKey, which the constructor sets. SqlText doubles single quotes in text that is
 * placed inside SQL literals. Both public methods report through sReturn and rethrow database
 * errors instead of returning false.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    /// <summary>
    /// 在制品调整单
    /// </summary>
    public class ClsSc_WIPStockChangeBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the last bill that ShowBill loaded. The same object is reused and never reset,
        /// so a lookup that finds no row leaves the previous bill's values in place.
        /// </summary>
        public Model.ClsSc_WIPStockChangeBillMain omodel = new Model.ClsSc_WIPStockChangeBillMain();
        /// <summary>
        /// Detail lines of the last loaded bill, held in HEntryID order, with one entry per row of
        /// the sub table.
        /// </summary>
        public List<Model.ClsSc_WIPStockChangeBillSub> DetailColl = new List<Model.ClsSc_WIPStockChangeBillSub>();

        #region  构造函数
        /// <summary>
        /// Sets the names the base bill class works with. MvarItemKey is also the table that
        /// CheckBill updates, and the unused extra detail-table keys are left empty.
        /// </summary>
        public ClsSc_WIPStockChangeBill()
        {
            MvarItemKeySub = "Sc_WIPStockChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_WIPStockChangeBillMain";
            MvarReportTitle = "在制品调整单";

            // Type and subtype carry the same code; this code is what identifies the adjustment
            // bill in the shared base class.
            this.BillType = "3795";
            this.HBillSubType = "3795";
        }
        #endregion

        #region 析构函数
        /// <summary>
        /// Only drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSc_WIPStockChangeBill()
        {
            DetailColl = null;
        }
        #endregion

        #region// 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回结果</param>
        /// <returns>成功/失败</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so it goes into the query as plain digits. Because of Select
                // *, every column named below must exist, or the DataRow indexer throws.
                DataSet ousers = oCn.RunProcReturn("Select * from Sc_WIPStockChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_WIPStockChangeBillMain");
                // A missing bill returns false with a message and does not touch omodel or
                // DetailColl.
                if (ousers.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric and date columns go through the shared isLong/isInt/isDate helpers. Text
                // columns use ToString().Trim(), so a database NULL becomes an empty string, since
                // DBNull.ToString() returns "".
                omodel.HInterID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ousers.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = Pub_Class.ClsPub.isDate(ousers.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ousers.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ousers.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ousers.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ousers.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ousers.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ousers.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ousers.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ousers.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ousers.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ousers.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ousers.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ousers.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ousers.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ousers.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ousers.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ousers.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                omodel.HICMOInterID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = Pub_Class.ClsPub.isStrNull(ousers.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HProcPlanInterID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HProcPlanInterID"]);
                omodel.HProcPlanEntryID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HProcPlanEntryID"]);
                omodel.HProcPlanBillNo = Pub_Class.ClsPub.isStrNull(ousers.Tables[0].Rows[0]["HProcPlanBillNo"]);
                omodel.HProcExchInterID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchBillNo = Pub_Class.ClsPub.isStrNull(ousers.Tables[0].Rows[0]["HProcExchBillNo"]);
                omodel.HMaterID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HMaterID"]);

                // Both quantities are read as decimal values here, so any fraction stored in the
                // database is kept.
                omodel.HICMOQty = Pub_Class.ClsPub.isDoule(ousers.Tables[0].Rows[0]["HICMOQty"]);

                omodel.HPlanQty = Pub_Class.ClsPub.isDoule(ousers.Tables[0].Rows[0]["HPlanQty"]);

                // Lines are fetched only after the header is found, sorted by HEntryID, so list
                // position follows the entry number. For example, entries 3, 1, 2 end up in the
                // order 1, 2, 3.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_WIPStockChangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_WIPStockChangeBillSub");

                // Clearing first keeps a reload from appending to the lines of an earlier bill.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WIPStockChangeBillSub m = new Model.ClsSc_WIPStockChangeBillSub();

                    m.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);

                    m.HBillNo_bak = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillNo_bak"]);
                    m.HEntryID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    m.HCloseMan = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    m.HEntryCloseDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    m.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    m.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    m.HSourceInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    m.HSourceEntryID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    m.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    m.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    m.HRelationQty = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    m.HRelationMoney = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    m.HProcExchEntryID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HProcExchEntryID"]);
                    m.HProcID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);

                    // Line quantities are also read as decimal values.
                    m.HMustQty = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HMustQty"]);

                    m.HQty = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);


                    DetailColl.Add(m);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is copied to sReturn and the exception is still thrown, so false
                // only ever means "not found".
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
        #region// 审核
        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回结果</param>
        /// <returns>成功/失败</returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Stamps the checker and check date directly on the header; there is no status or flow
            // check.
            try
            {
                string strUserName = Pub_Class.ClsPub.CurUserName;
                string strCheckDate = Pub_Class.ClsPub.GetServerDate(-1);
                // The statement's result is not inspected. The method returns true even when no
                // header has this HInterID; true only means the update ran without an exception.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + SqlText(strUserName) + "',HCheckDate='" + SqlText(strCheckDate) + "' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// SQL 字符串转义（单引号加倍）
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Makes a value fit inside a single-quoted SQL literal. For example, it's becomes
            // it''s, and null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

    }
}

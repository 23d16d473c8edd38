/*
 * Loads and saves work-in-process stock-count bills kept in Sc_WIPStockCheckBillMain and
 * Sc_WIPStockCheckBillSub. ShowBill fills omodel and DetailColl from the database. AddBill_PDA
 * goes the other way: it writes the header from omodel inside a transaction and calls a stored
 * procedure for the lines. Add1 is separate from the loaded bill; it totals HUseLIfe for one
 * material across all count lines. SqlText escapes text values, and errors go to sReturn and are
 * rethrown, except in Add1, which returns -1.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    /// <summary>
    /// 在制品盘点单
    /// </summary>
    public class ClsSc_WIPStockCheckBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Shared header state. ShowBill fills it, and AddBill_PDA reads it, so a caller must set
        /// its fields before saving.
        /// </summary>
        public Model.ClsSc_WIPStockCheckBillMain omodel = new Model.ClsSc_WIPStockCheckBillMain();
        /// <summary>
        /// Lines of the last loaded bill in HEntryID order. AddBill_PDA does not read this list.
        /// </summary>
        public List<Model.ClsSc_WIPStockCheckBillSub> DetailColl = new List<Model.ClsSc_WIPStockCheckBillSub>();


        #region  构造函数
        /// <summary>
        /// Sets the table names and report title for the base class. BillType and HBillSubType set
        /// here are written into every header that AddBill_PDA inserts.
        /// </summary>
        public ClsSc_WIPStockCheckBill()
        {
            MvarItemKeySub = "Sc_WIPStockCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_WIPStockCheckBillMain";
            MvarReportTitle = "在制品盘点单";

            this.BillType = "3775";
            this.HBillSubType = "3775";
        }
        #endregion

        #region 析构函数
        /// <summary>
        /// Only releases the detail list reference during finalization.
        /// </summary>
        ~ClsSc_WIPStockCheckBill()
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
                // The numeric key is concatenated as digits. With Select *, any missing column
                // makes the indexer below throw.
                DataSet ousers = oCn.RunProcReturn("Select * from Sc_WIPStockCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_WIPStockCheckBillMain");
                // No header row means false with a message, and the previous omodel and DetailColl
                // are left as they were.
                if (ousers.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Helpers convert typed columns, and ToString().Trim() turns NULL text into "".
                omodel.HYear = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ousers.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ousers.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(ousers.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ousers.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ousers.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ousers.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ousers.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ousers.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ousers.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ousers.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ousers.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ousers.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ousers.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ousers.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ousers.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ousers.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ousers.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // The close flag is read at header level here and again on each line below.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ousers.Tables[0].Rows[0]["HCloseType"]);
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

                omodel.HICMOQty = Pub_Class.ClsPub.isDoule(ousers.Tables[0].Rows[0]["HICMOQty"]);

                omodel.HPlanQty = Pub_Class.ClsPub.isDoule(ousers.Tables[0].Rows[0]["HPlanQty"]);

                // Lines are loaded only for a found header, ordered by HEntryID.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_WIPStockCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_WIPStockCheckBillSub");

                // Clearing prevents lines from a previous ShowBill call from piling up.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WIPStockCheckBillSub m = new Model.ClsSc_WIPStockCheckBillSub();

                    m.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);

                    m.HEntryID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);

                    m.HProcID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    m.HSourceID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                    m.HSourceInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    m.HSourceEntryID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    m.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    m.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    m.HQty = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);

                    m.HRelationQty = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    m.HRelationMoney = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);

                    m.HRelQty = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelQty"]);
                    m.HCloseMan = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    m.HEntryCloseDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    m.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    m.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    m.HProcExchEntryID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HProcExchEntryID"]);


                    // Each row becomes a new model object, so entries in the list are not shared
                    // between loads.
                    DetailColl.Add(m);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The caller gets the message in sReturn and also receives the rethrown exception.
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion



        #region// 汇总使用寿命
        /// <summary>
        /// 按物料汇总使用寿命
        /// </summary>
        /// <param name="HMould">物料内码</param>
        /// <returns>合计值，出错返回-1</returns>
        public long Add1(long HMould)
        {
            // The argument filters on HMaterID, and the sum covers every count line of that
            // material in every bill, not just the loaded one.
            try
            {
                DataSet user = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_WIPStockCheckBillSub Where HMaterID=" + HMould.ToString(), "Sc_WIPStockCheckBillSub");
                // Returns 0 when the query gives back no row.
                if (user.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return Pub_Class.ClsPub.isLong(user.Tables[0].Rows[0]["sHUseLife"]);

            }
            catch (Exception)
            {
                // Any error is swallowed and becomes -1, so callers must tell -1 apart from a real
                // total.
                return -1;
            }
        }
        #endregion
        #region// 新增单据(PDA)
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn">返回结果</param>
        /// <returns>成功/失败</returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try   //开始新增单据
            {

                // The delete, the procedure call and the insert run in one transaction, so they
                // either all commit or all roll back.
                oCn.BeginTran();

                // Removing any header with the same HInterID first means saving a bill again
                // replaces its header instead of adding a second row.
                oCn.RunProc("Delete From Sc_WIPStockCheckBillMain  where HInterID=" + omodel.HInterID.ToString());
                //保存 工序盘点单明细(保存 Sc_WIPStockCheckBillSub)
                oCn.RunProc("EXEC h_p_Sc_WIPStockCheckBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                //保存单据（保存 Sc_WIPStockCheckBillMain）
                oCn.RunProc("Insert Into Sc_WIPStockCheckBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HICMOInterID,HICMOBillNo,HProcPlanInterID,HProcPlanEntryID,HProcPlanBillNo,HProcExchInterID,HProcExchBillNo,HMaterID,HICMOQty,HPlanQty)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(Pub_Class.ClsPub.CurUserName) + "',getdate(), " + omodel.HICMOInterID.ToString() + ",'" + SqlText(omodel.HICMOBillNo) + "', " + omodel.HProcPlanInterID.ToString() + ", " + omodel.HProcPlanEntryID.ToString() + ",'" + SqlText(omodel.HProcPlanBillNo) + "', " + omodel.HProcExchInterID.ToString() + ",'" + SqlText(omodel.HProcExchBillNo) + "', " + omodel.HMaterID.ToString() + ", " + omodel.HICMOQty.ToString() + ", " + omodel.HPlanQty.ToString() + ") ");



                // The message is set before Commit; if Commit throws, the catch replaces it with
                // the error and rolls back.
                sReturn = "新增单据成功！";
                oCn.Commit();

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The rollback undoes the delete and the procedure's work before the exception is
                // rethrown.
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// SQL 字符串转义（单引号加倍）
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Escapes text for single-quoted SQL. For example, a'b becomes a''b, and null becomes
            // "".
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


    }

}

/*
 * Maintains rows of Gy_SalePresentRate, with DetailColl holding either the rows to write or the
 * rows last read. AddNew inserts every DetailColl entry in one transaction; ModifyByID calls the
 * inherited DeleteByID for a key and then inserts DetailColl again in the same way; ShowBill
 * reloads DetailColl by HItemID. CheckBill and AbandonCheck set or clear the checker fields of
 * every row with a given HItemID. All SQL is built as text, with string values passed through
 * SqlText.
 */
using System.Data;
using Pub_Class;
using System;
using SQLHelper;
using System.Collections.Generic;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_SalePresentRate_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection used for every statement in this class, including the transactions begun in
        /// AddNew and ModifyByID.
        /// </summary>
        ClsCN oCn = new ClsCN();
        public string HOldNumber;
        /// <summary>
        /// Filled by the caller before AddNew or ModifyByID, and refilled by ShowBill.
        /// </summary>
        public List<ClsGy_SalePresentRate_Model> DetailColl = new List<ClsGy_SalePresentRate_Model>();

        public ClsGy_SalePresentRate_Ctl()
        {
            MvarItemKey = "Gy_SalePresentRate";
            MvarReportTitle = "销售赠送比率设置";
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Clears HChecker and sets HCheckDate to null on every row with this HItemID. Errors are
        /// not rethrown: the method returns false with the message in sReturn.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update " + "Gy_SalePresentRate" + " set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Stamps the current user and server date on every row with this HItemID and, in the same
        /// statement, resets HUsed to 0; failures return false instead of throwing.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update " + "Gy_SalePresentRate" + " set HUsed=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// All inserts share one transaction: if any insert throws, the rollback discards the rows
        /// already written and the exception is rethrown. An empty DetailColl commits nothing and
        /// returns true.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                for (int i = 0; i < DetailColl.Count; i++)
                {
                    // Booleans are written as 1 or 0 (HUsed true gives 1), numbers and dates
                    // through ToString, dates and text inside quotes; HItemID, HChecker and
                    // HCheckDate are not among the inserted columns.
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HPresentQty,HType,HPresentRate,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" + DetailColl[i].HInterID.ToString() + "," + DetailColl[i].HEntryID.ToString() + "," + DetailColl[i].HMaterID.ToString() + "," + DetailColl[i].HRelationID.ToString() + "," + DetailColl[i].HUnitID.ToString() + "," + DetailColl[i].HBeginQty.ToString() + "," + DetailColl[i].HEndQty.ToString() + "," + DetailColl[i].HPresentQty.ToString() + ",'" + SqlText(DetailColl[i].HType) + "'," + DetailColl[i].HPresentRate.ToString() + ",'" + DetailColl[i].HBeginDate.ToString() + "','" + DetailColl[i].HEndDate.ToString() + "'," + Convert.ToString(DetailColl[i].HUsed ? 1 : 0) + ",'" + SqlText(DetailColl[i].HRemark) + "','" + SqlText(DetailColl[i].HMaker) + "','" + DetailColl[i].HMakeDate.ToString() + "') ");

                }

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        /// <summary>
        /// Calls the inherited DeleteByID with sItemID, then inserts each DetailColl entry; with an
        /// empty DetailColl nothing is inserted back. Errors roll back and are rethrown.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The delete comes before the inserts so the old rows are not kept beside the new
                // ones.
                base.DeleteByID(sItemID);
                for (int i = 0; i < DetailColl.Count; i++)
                {
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HPresentQty,HType,HPresentRate,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" + DetailColl[i].HInterID.ToString() + "," + DetailColl[i].HEntryID.ToString() + "," + DetailColl[i].HMaterID.ToString() + "," + DetailColl[i].HRelationID.ToString() + "," + DetailColl[i].HUnitID.ToString() + "," + DetailColl[i].HBeginQty.ToString() + "," + DetailColl[i].HEndQty.ToString() + "," + DetailColl[i].HPresentQty.ToString() + ",'" + SqlText(DetailColl[i].HType) + "'," + DetailColl[i].HPresentRate.ToString() + ",'" + DetailColl[i].HBeginDate.ToString() + "','" + DetailColl[i].HEndDate.ToString() + "'," + Convert.ToString(DetailColl[i].HUsed ? 1 : 0) + ",'" + SqlText(DetailColl[i].HRemark) + "','" + SqlText(DetailColl[i].HMaker) + "','" + DetailColl[i].HMakeDate.ToString() + "') ");

                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        /// <summary>
        /// Reads every row whose HItemID equals lngBillKey into a cleared DetailColl; no match
        /// gives an empty list and still returns true. Errors return false with the message instead
        /// of being rethrown, unlike AddNew and ModifyByID.
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = new DataSet();
                ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HitemID=" + lngBillKey.ToString(), MvarItemKey);
                DetailColl.Clear();
                for (int n = 0; n < ods.Tables[0].Rows.Count; n++)
                {
                    ClsGy_SalePresentRate_Model omodel = new ClsGy_SalePresentRate_Model();
                    // Each column is converted from its string form; only the columns listed here
                    // are copied into the model.
                    omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[n]["HInterID"].ToString());
                    omodel.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[n]["HEntryID"].ToString());
                    omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[n]["HMaterID"].ToString());
                    omodel.HRelationID = ClsPub.isLong(ods.Tables[0].Rows[n]["HRelationID"].ToString());
                    omodel.HRemark = ods.Tables[0].Rows[n]["HRemark"].ToString().Trim();
                    omodel.HBeginQty = ClsPub.isSingle(ods.Tables[0].Rows[n]["HBeginQty"].ToString());
                    omodel.HEndQty = ClsPub.isSingle(ods.Tables[0].Rows[n]["HEndQty"].ToString());
                    omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[n]["HUnitID"].ToString());
                    omodel.HPresentRate = ClsPub.isSingle(ods.Tables[0].Rows[n]["HPresentRate"].ToString());
                    omodel.HPresentQty = ClsPub.isSingle(ods.Tables[0].Rows[n]["HPresentQty"].ToString());
                    omodel.HType = ods.Tables[0].Rows[n]["HType"].ToString();
                    omodel.HMaker = ods.Tables[0].Rows[n]["HMaker"].ToString();
                    omodel.HMakeDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HMakeDate"]);
                    omodel.HBeginDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HEndDate"]);
                    omodel.HChecker = ods.Tables[0].Rows[n]["HChecker"].ToString().Trim();
                    omodel.HCheckDate = ClsPub.isDate(ods.Tables[0].Rows[n]["HCheckDate"]);
                    DetailColl.Add(omodel);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
    }
}

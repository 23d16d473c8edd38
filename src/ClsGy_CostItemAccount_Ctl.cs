/*
 * Stores and reads the cost-item-to-account rows of table Gy_CostItemAccount through the ClsCN
 * helper oCn, using DetailColl as the in-memory set of rows for one record. ShowBill clears
 * DetailColl and refills it from the rows whose HItemID matches the key. AddNew and ModifyByID
 * write whatever the caller has put into DetailColl, so the caller fills the list first.
 * ModifyByID calls the base class's DeleteByID before re-inserting. CheckBill and AbandonCheck set
 * or clear the checker fields, BatchModifyBill sets HPrice on a record, and LoadProcPrice reads a
 * single price for a material and process pair.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using System.Data;
using Model;
using Pub_Class;
namespace DAL
{
    public class ClsGy_CostItemAccount_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection helper used by every method here; BeginTran, Commit and RollBack are called
        /// on this same instance, so the inserts of one AddNew or ModifyByID call run under that
        /// call's transaction.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Rows of the current record: ShowBill replaces its contents, and AddNew and ModifyByID
        /// insert one table row per entry.
        /// </summary>
        public List<ClsGy_CostItemAccount_Model> DetailColl = new List<ClsGy_CostItemAccount_Model>();
        public string HOldNumber;
        public ClsGy_CostItemAccount_Ctl()
            : base()
        {
            // Table name given to the base class; the report title is set on the next line.
            this.MvarItemKey = "Gy_CostItemAccount";
            this.MvarReportTitle = "成本项目对应科目";
        }
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, for example
        /// a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        //放弃审核
        public Boolean AbandonCheck(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                // Clears the checker and check date on every row with this HItemID. On any
                // exception the message goes to sReturn and the method returns false instead of
                // throwing.
                oCn.RunProc(" Update Gy_CostItemAccount set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
        //审核单据
        public Boolean CheckBill(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                // Sets HStopflag to 0 and stamps the current user and the server date, then runs
                // the stored procedure with the same key; the update runs before the procedure.
                oCn.RunProc(" Update Gy_CostItemAccount set HStopflag=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                oCn.RunProc(" exec h_p_Gy_CostItemAccountStopflag   " + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
        //新增
        public override Boolean AddNew()
        {
            try
            {
                oCn.BeginTran();
                foreach (ClsGy_CostItemAccount_Model detail in DetailColl)
                {
                    // HInterID, HEntryID and HUsed are written as 0 and HRemark as empty; only the
                    // cost item, account and debit/credit values come from the entry. An empty
                    // DetailColl commits no rows and still returns true.
                    oCn.RunProc("Insert into Gy_CostItemAccount  (HInterID,HEntryID,HUsed,HRemark,HCostItemID,HAccountID,HDebitOrCredit) values(0,0,0,''," + detail.HCostItemID + "," + detail.HAccountID + ",'" + SqlText(detail.HDebitOrCredit) + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Rolls back every insert from this call, then rethrows, so the caller gets the
                // exception rather than false.
                oCn.RollBack();
                throw Err;
            }
        }
        //修改
        public override Boolean ModifyByID(Int64 sItemID)
        {
            try
            {
                // An empty list returns false before the transaction opens and before anything is
                // deleted, so the stored record stays as it was.
                if (DetailColl.Count == 0) return false;
                oCn.BeginTran();
                // The existing rows of the record are removed first and then rebuilt from
                // DetailColl. This insert sets only three columns, whereas AddNew also writes
                // zeros and an empty remark.
                base.DeleteByID(sItemID);
                foreach (ClsGy_CostItemAccount_Model detail in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_CostItemAccount  (HCostItemID,HAccountID,HDebitOrCredit) values(" + detail.HCostItemID + "," + detail.HAccountID + ",'" + SqlText(detail.HDebitOrCredit) + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw Err;
            }
        }
        //显示单据
        public Boolean ShowBill(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                DataSet Ds = new DataSet();
                Ds = oCn.RunProcReturn("Select * from Gy_CostItemAccount Where HitemID=" + lngBillKey.ToString(), "Gy_CostItemAccount");
                // Cleared before the loop so rows of a previously shown record are not left in the
                // list. If the query throws, the list is already empty when false is returned.
                DetailColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    ClsGy_CostItemAccount_Model omodel = new ClsGy_CostItemAccount_Model();
                    // Only the cost item, account and debit/credit columns are copied into each
                    // entry; other columns of the row are ignored.
                    omodel.HCostItemID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HCostItemID"]);
                    omodel.HAccountID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HAccountID"]);
                    omodel.HDebitOrCredit = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HDebitOrCredit"]);
                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }
        public Boolean BatchModifyBill(Int64 lngBillKey, Double sPrice, ref String sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Sets the same HPrice on every row of the record. A failure rolls back, puts the
                // message in sReturn and returns false.
                oCn.RunProc(" Update Gy_CostItemAccount set HPrice=" + sPrice + "  Where HItemID=" + lngBillKey.ToString());

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                return false;
            }
        }
        //添加得到工序加工价格
        public Double LoadProcPrice(Int64 sMaterID, Int64 sProcID)
        {
            // Returned as is when no row matches.
            Double Price = 0.0000;
            try
            {
                DataSet Ds = new DataSet();
                // A row qualifies only if it is not stopped, has an HEndDate no earlier than
                // today's date (convert style 120 gives yyyy-mm-dd), has a non-empty checker, and
                // matches both the material and the process.
                Ds = oCn.RunProcReturn("Select * from Gy_CostItemAccount Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_CostItemAccount");
                if (Ds == null)
                {
                    return 0;
                }
                // Each pass overwrites Price, so the last returned row wins. For example, rows
                // priced 5 then 7 give 7. The query has no ORDER BY, so which row comes last is up
                // to the database.
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    Price = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HPrice"]);
                }
                return Price;
            }
            catch (Exception)
            {
                // Any exception yields 0, the same value as finding no match.
                return 0;
            }
        }

    }
}

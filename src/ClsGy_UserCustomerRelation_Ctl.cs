/*
 * Stores user-to-customer pairs in Gy_UserCustomerRelation through one ClsCN object held by each
 * instance. AddNew and ModifyByID write every entry of DetailColl as a row of HCusID and HUserID
 * inside one transaction. ShowBill refills DetailColl from the rows of one HItemID. CheckBill
 * stamps the checker and check date and then runs a stored procedure on the same key, and
 * AbandonCheck clears both stamps again. LoadProcPrice only reads rows with HStopflag 0, a
 * non-empty HChecker and an HEndDate not before today, so the check state set by the other methods
 * decides what it finds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using SQLHelper;
using Model;

namespace DAL
{
    /// <summary>
    /// 用户客户权限表 控制入口。
    /// </summary>
    public class ClsGy_UserCustomerRelation_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        /// <summary>
        /// Each instance has its own connection object, and every method here goes through it, so
        /// the BeginTran, RunProc, Commit and RollBack calls of one method all act on the same
        /// object.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// 明细集合
        /// </summary>
        public List<ClsGy_UserCustomerRelation_Model> DetailColl = new List<ClsGy_UserCustomerRelation_Model>();
        /// <summary>
        /// 初始化
        /// </summary>
        public ClsGy_UserCustomerRelation_Ctl()
            : base()
        {
            // MvarItemKey is set to the same name as the table that every statement in this class
            // reads or writes.
            MvarItemKey = "Gy_UserCustomerRelation";                             //单据Key
            MvarReportTitle = "用户客户权限表";                         //报表标题
        }
        /// <summary>
        /// (审核)弃审 某一单据。
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Empties HChecker and nulls HCheckDate for every row of this HItemID, so those
                // rows stop passing the HChecker<>'' filter in LoadProcPrice.
                oCn.RunProc(" Update Gy_UserCustomerRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                // Errors are not rethrown here. The caller gets false and the exception text,
                // unlike AddNew and ModifyByID, which rethrow.
                sReturn = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// 审核 某一单据。
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Sets HStopflag to 0 and writes the current user name and ClsPub.GetServerDate(-1) as
            // checker and check date. A null CurUserName becomes an empty string through the "" +
            // prefix, and quotes are doubled (a'b becomes a''b) so the name stays inside the SQL
            // literal. The stored procedure then runs with the same key. No transaction is opened,
            // so the update stays in place even if the exec throws.
            try
            {
                //审核
                oCn.RunProc(" Update Gy_UserCustomerRelation set HStopflag=0,HChecker='" + ("" + ClsPub.CurUserName).Replace("'", "''") + @"',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                //执行自动停用
                oCn.RunProc(" exec h_p_Gy_UserCustomerRelationStopflag   " + lngBillKey.ToString());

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
        /// 增加。
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            // All inserts share one transaction; any exception calls RollBack and is rethrown. An
            // empty DetailColl still begins, commits and returns true without writing anything.
            try
            {
                oCn.BeginTran();
                foreach (ClsGy_UserCustomerRelation_Model DModel in DetailColl)
                {
                    // Each row gets only HCusID as a bare number and HUserID as a quoted string
                    // with single quotes doubled. This statement supplies no HItemID.
                    oCn.RunProc(@"Insert into Gy_UserCustomerRelation  (HCusID,HUserID) values(" + DModel.HCusID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
                }                
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 用ID修改。
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // An empty DetailColl returns false before BeginTran, so DeleteByID is not called
                // and the rows of sItemID are left as they are.
                if (DetailColl.Count == 0)
                    return false;

                oCn.BeginTran();
                // DeleteByID is inherited and is called after BeginTran and before the loop. The
                // new rows are then written from DetailColl exactly as in AddNew.
                DeleteByID(sItemID);

                foreach (ClsGy_UserCustomerRelation_Model DModel in DetailColl)
                {
                    oCn.RunProc(@"Insert into Gy_UserCustomerRelation  (HCusID,HUserID) values(" + DModel.HCusID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Once the transaction has started, the method either returns true or rolls back
                // and rethrows, so callers must catch exceptions rather than test for false.
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 根据单据ID显示 某一单据。
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDS = new DataSet();
                //1，显示单据列表
                oDS = oCn.RunProcReturn("Select * from Gy_UserCustomerRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserCustomerRelation");

                // Clearing first makes DetailColl reflect only this HItemID, so repeated calls do
                // not pile up entries. Zero matching rows leave it empty and still return true.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserCustomerRelation_Model tmpModel = new ClsGy_UserCustomerRelation_Model();
                    // Only HCusID and HUserID are copied into the model; other columns of the
                    // selected rows are not read.
                    tmpModel.HCusID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HCusID"]);
                    tmpModel.HUserID = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HUserID"]);
                    DetailColl.Add(tmpModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // If a row conversion throws, the entries added before it stay in DetailColl while
                // false is returned.
                sReturn = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// 批量调价。
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sPrice"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                // Writes sPrice into HPrice on every row of this HItemID in one transaction; for
                // example, 12.5 sets HPrice=12.5 on all of them.
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_UserCustomerRelation set HPrice=" + sPrice.ToString() + @"  Where HItemID=" + lngBillKey.ToString());
                // sReturn is filled before Commit. If Commit throws, the catch replaces it with
                // the exception text, rolls back and returns false.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }

        }

        /// <summary>
        /// 加载单据特殊工序价格。
        /// </summary>
        /// <param name="sMaterID"></param>
        /// <param name="sProcID"></param>
        /// <returns></returns>
        public double LoadProcPrice(long sMaterID, long sProcID)
        {

            // Stays 0 when no row matches, so callers cannot tell "no price" apart from a stored
            // price of 0.
            double Price = 0;

            try
            {
                //查询单价
                DataSet oDs = new DataSet();
                // HEndDate is compared with today's date cut to ten characters of style 120
                // (yyyy-mm-dd), so a row ending today still qualifies.
                oDs = oCn.RunProcReturn("Select * from Gy_UserCustomerRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_UserCustomerRelation");
                if (oDs == null)
                {
                    return 0;
                }

                // Each matching row overwrites Price, so the last row returned wins: rows priced 5
                // and then 7 give 7. No ORDER BY is given, so the row order is the database's.
                for (int j = 0; j < oDs.Tables[0].Rows.Count; j++)
                {
                    Price = ClsPub.isDoule(oDs.Tables[0].Rows[j]["HPrice"]);
                }
                return Price;

            }
            catch (Exception)
            {
                // Any exception is swallowed and reported only as a price of 0.
                return 0;
            }

        }

    }
}

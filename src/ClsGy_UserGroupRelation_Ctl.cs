/*
 * Stores user-to-team pairs in Gy_UserGroupRelation through one ClsCN object kept per instance.
 * AddNew and ModifyByID write every DetailColl entry as an HGroupID and HUserID row within one
 * transaction, and ShowBill repopulates DetailColl from a single HItemID. CheckBill sets HStopflag
 * to 0, records the checker and date, and runs a stored procedure on the key, and AbandonCheck
 * blanks those stamps. LoadProcPrice reads only rows that are checked, have HStopflag 0 and have
 * an HEndDate not before today, so it sees only what CheckBill and AbandonCheck have left
 * eligible.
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
    /// 用户班组权限表 控制入口。
    /// </summary>
    public class ClsGy_UserGroupRelation_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        /// <summary>
        /// The instance's only connection object, shared by all methods, so each method's
        /// BeginTran, statements and Commit or RollBack use it together.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// 明细集合
        /// </summary>
        public List<ClsGy_UserGroupRelation_Model> DetailColl = new List<ClsGy_UserGroupRelation_Model>();
        /// <summary>
        /// 初始化
        /// </summary>
        public ClsGy_UserGroupRelation_Ctl()
            : base()
        {
            // The key is identical to the table name used throughout this class's SQL.
            MvarItemKey = "Gy_UserGroupRelation";                             //单据Key
            MvarReportTitle = "用户班组权限表";                         //报表标题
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
                // Blanks HChecker and nulls HCheckDate on each row of this HItemID; those rows
                // then drop out of LoadProcPrice, which requires HChecker<>''.
                oCn.RunProc(" Update Gy_UserGroupRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions end here as a false result with the message in sReturn.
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
            // Quotes in the user name are doubled (a'b becomes a''b), and a null CurUserName
            // becomes an empty string via "" +. The date is taken from ClsPub.GetServerDate(-1),
            // and HStopflag is set to 0 before the stored procedure runs with the same key.
            // Neither statement is inside a transaction, so a failure in the exec leaves the
            // update committed.
            try
            {
                //审核
                oCn.RunProc(" Update Gy_UserGroupRelation set HStopflag=0,HChecker='" + ("" + ClsPub.CurUserName).Replace("'", "''") + @"',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                //执行自动停用
                oCn.RunProc(" exec h_p_Gy_UserGroupRelationStopflag   " + lngBillKey.ToString());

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
            try
            {
                // Inserts for all entries share one transaction, and any exception triggers
                // RollBack and a rethrow. With an empty DetailColl nothing is written and the
                // method returns true.
                oCn.BeginTran();
                foreach (ClsGy_UserGroupRelation_Model DModel in DetailColl)
                {
                    // The row is built from HGroupID, unquoted, and HUserID, quoted with single
                    // quotes doubled; HItemID is not part of the insert.
                    oCn.RunProc(@"Insert into Gy_UserGroupRelation  (HGroupID,HUserID) values(" + DModel.HGroupID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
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
                // Returning here precedes BeginTran, so an empty list neither deletes nor inserts
                // anything and yields false.
                if (DetailColl.Count == 0)
                    return false;

                oCn.BeginTran();
                // The inherited DeleteByID is invoked after BeginTran and ahead of the inserts,
                // which then write DetailColl the same way as AddNew.
                DeleteByID(sItemID);

                foreach (ClsGy_UserGroupRelation_Model DModel in DetailColl)
                {
                    oCn.RunProc(@"Insert into Gy_UserGroupRelation  (HGroupID,HUserID) values(" + DModel.HGroupID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // After the transaction begins, the method ends in true or a rethrown exception,
                // never false.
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
                oDS = oCn.RunProcReturn("Select * from Gy_UserGroupRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserGroupRelation");

                // Earlier contents are dropped so only this HItemID's rows remain. When there are
                // no matches, the list is empty and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserGroupRelation_Model tmpModel = new ClsGy_UserGroupRelation_Model();
                    // The model keeps only HGroupID and HUserID from each row.
                    tmpModel.HGroupID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HGroupID"]);
                    tmpModel.HUserID = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HUserID"]);
                    DetailColl.Add(tmpModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // A conversion error mid-loop returns false while the entries added before it stay
                // in the list.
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
                // Sets one HPrice on all rows of this HItemID; for example, sPrice 15.5 writes
                // 15.5 to each of them.
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_UserGroupRelation set HPrice=" + sPrice.ToString() + @"  Where HItemID=" + lngBillKey.ToString());
                // Assigned before Commit, so a Commit exception replaces this text with ex.Message
                // after the catch rolls back, and false is returned.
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

            // 0 is returned for a null DataSet, an empty result or any exception, so a missing
            // price looks the same as a price of zero.
            double Price = 0;

            try
            {
                //查询单价
                DataSet oDs = new DataSet();
                // Today is formatted with style 120 and cut to ten characters (yyyy-mm-dd), so a
                // row whose HEndDate is today is still included.
                oDs = oCn.RunProcReturn("Select * from Gy_UserGroupRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_UserGroupRelation");
                if (oDs == null)
                {
                    return 0;
                }

                // Each row replaces Price, so the value from the last row read is returned: 2 then
                // 5 gives 5. The query has no ORDER BY, so the database sets that order.
                for (int j = 0; j < oDs.Tables[0].Rows.Count; j++)
                {
                    Price = ClsPub.isDoule(oDs.Tables[0].Rows[j]["HPrice"]);
                }
                return Price;

            }
            catch (Exception)
            {
                // Exceptions are swallowed, and the caller just receives 0.
                return 0;
            }

        }

    }
}

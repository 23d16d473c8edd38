/*
 * Stores user-to-department pairs in Gy_UserDeptRelation through a ClsCN object owned by each
 * instance. DetailColl is the shared working list: AddNew and ModifyByID insert each entry as an
 * HDeptID and HUserID row in one transaction, and ShowBill rebuilds it from one HItemID. CheckBill
 * sets HStopflag to 0, stamps the checker and date, and then calls a stored procedure with the
 * key, while AbandonCheck removes the stamps. LoadProcPrice only reads rows that are checked, have
 * HStopflag 0 and have an HEndDate from today on, so it depends on the state left by CheckBill and
 * AbandonCheck.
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
    /// 用户部门权限表 控制入口。
    /// </summary>
    public class ClsGy_UserDeptRelation_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        /// <summary>
        /// The single connection object of this instance; the transaction calls in AddNew,
        /// ModifyByID and BatchModifyBill all go through it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// 明细集合
        /// </summary>
        public List<ClsGy_UserDeptRelation_Model> DetailColl = new List<ClsGy_UserDeptRelation_Model>();
        /// <summary>
        /// 初始化
        /// </summary>
        public ClsGy_UserDeptRelation_Ctl()
            : base()
        {
            // The key equals the table name used by every SQL statement in this class.
            MvarItemKey = "Gy_UserDeptRelation";                             //单据Key
            MvarReportTitle = "用户部门权限表";                         //报表标题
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
                // Clears the checker and nulls the check date on all rows of this HItemID; such
                // rows then fail the HChecker<>'' test in LoadProcPrice.
                oCn.RunProc(" Update Gy_UserDeptRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                // Failure is reported through the false return and ex.Message instead of an
                // exception.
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
            // The update sets HStopflag=0 and records CurUserName with single quotes doubled (a'b
            // becomes a''b), or an empty string when it is null, and ClsPub.GetServerDate(-1) as
            // the check date. The stored procedure then receives the same key. The two statements
            // run without BeginTran, so the first one stays in place if the second throws.
            try
            {
                //审核
                oCn.RunProc(" Update Gy_UserDeptRelation set HStopflag=0,HChecker='" + ("" + ClsPub.CurUserName).Replace("'", "''") + @"',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                //执行自动停用
                oCn.RunProc(" exec h_p_Gy_UserDeptRelationStopflag   " + lngBillKey.ToString());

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
                // One transaction wraps every insert of DetailColl. On any exception the catch
                // rolls back and rethrows. With an empty list the method commits nothing and
                // returns true.
                oCn.BeginTran();
                foreach (ClsGy_UserDeptRelation_Model DModel in DetailColl)
                {
                    // Only HDeptID, unquoted, and HUserID, quoted with single quotes doubled, are
                    // given; no HItemID appears in the column list.
                    oCn.RunProc(@"Insert into Gy_UserDeptRelation  (HDeptID,HUserID) values(" + DModel.HDeptID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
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
                // With no entries the method returns false before any transaction or delete,
                // leaving the existing rows of sItemID untouched.
                if (DetailColl.Count == 0)
                    return false;

                oCn.BeginTran();
                // The inherited DeleteByID runs after BeginTran and before the inserts, and the
                // list is then written out the same way as in AddNew.
                DeleteByID(sItemID);

                foreach (ClsGy_UserDeptRelation_Model DModel in DetailColl)
                {
                    oCn.RunProc(@"Insert into Gy_UserDeptRelation  (HDeptID,HUserID) values(" + DModel.HDeptID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // After BeginTran the only outcomes are true or a rethrown exception, so a false
                // return only ever means DetailColl was empty.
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
                oDS = oCn.RunProcReturn("Select * from Gy_UserDeptRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserDeptRelation");

                // Clearing first keeps entries from earlier calls out of the list. When no row
                // matches, the list ends up empty and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserDeptRelation_Model tmpModel = new ClsGy_UserDeptRelation_Model();
                    // Only HDeptID and HUserID are taken from each row into the model.
                    tmpModel.HDeptID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HDeptID"]);
                    tmpModel.HUserID = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HUserID"]);
                    DetailColl.Add(tmpModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // An exception during the row loop returns false but leaves the already-added
                // entries in DetailColl.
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
                // Every row of this HItemID gets the same HPrice; for example, sPrice 8 sets
                // HPrice=8 on each.
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_UserDeptRelation set HPrice=" + sPrice.ToString() + @"  Where HItemID=" + lngBillKey.ToString());
                // The success text is set before Commit, and a Commit failure overwrites it in the
                // catch with the exception message after RollBack.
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

            // The result stays 0 for a null DataSet, no matching row or any exception, so 0 also
            // means that nothing was found.
            double Price = 0;

            try
            {
                //查询单价
                DataSet oDs = new DataSet();
                // Style 120 cut to varchar(10) gives yyyy-mm-dd, so HEndDate values equal to today
                // still match; HStopflag and HChecker tie this query to CheckBill and
                // AbandonCheck.
                oDs = oCn.RunProcReturn("Select * from Gy_UserDeptRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_UserDeptRelation");
                if (oDs == null)
                {
                    return 0;
                }

                // Later rows overwrite earlier ones, so the last row read decides the result:
                // prices 3, 4, 6 in that order return 6. The query has no ORDER BY, so the
                // database decides that order.
                for (int j = 0; j < oDs.Tables[0].Rows.Count; j++)
                {
                    Price = ClsPub.isDoule(oDs.Tables[0].Rows[j]["HPrice"]);
                }
                return Price;

            }
            catch (Exception)
            {
                // Exceptions are swallowed, and the caller only sees 0.
                return 0;
            }

        }

    }
}

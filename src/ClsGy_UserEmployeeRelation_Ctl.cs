/*
 * Stores user-to-employee pairs in Gy_UserEmployeeRelation using one ClsCN object per instance.
 * DetailColl carries the pairs: AddNew and ModifyByID insert each one as an HEmpID and HUserID row
 * inside a transaction, and ShowBill reloads the list from one HItemID. CheckBill marks rows of a
 * key with the current user and date, sets HStopflag to 0 and runs a stored procedure on that key,
 * while AbandonCheck empties the checker and date. LoadProcPrice looks only at checked rows with
 * HStopflag 0 and an HEndDate not yet past, so its results follow the check state that the other
 * methods set.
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
    /// 用户职员权限表 控制入口。
    /// </summary>
    public class ClsGy_UserEmployeeRelation_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        /// <summary>
        /// Holds the connection used by every method of this instance, so BeginTran, the RunProc
        /// calls and Commit or RollBack within a method all use one object.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// 明细集合
        /// </summary>
        public List<ClsGy_UserEmployeeRelation_Model> DetailColl = new List<ClsGy_UserEmployeeRelation_Model>();
        /// <summary>
        /// 初始化
        /// </summary>
        public ClsGy_UserEmployeeRelation_Ctl()
            : base()
        {
            // MvarItemKey matches the table name that all of this class's SQL uses.
            MvarItemKey = "Gy_UserEmployeeRelation";                             //单据Key
            MvarReportTitle = "用户职员权限表";                         //报表标题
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
                // Every row with this HItemID loses its checker and check date, which also removes
                // it from LoadProcPrice's results because of the HChecker<>'' condition.
                oCn.RunProc(" Update Gy_UserEmployeeRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                // The exception is converted into a false return with its message instead of being
                // rethrown.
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
            // The name written to HChecker has single quotes doubled (a'b becomes a''b) and is
            // empty when CurUserName is null, thanks to the "" + prefix. HCheckDate comes from
            // ClsPub.GetServerDate(-1), and HStopflag is reset to 0. The exec follows with the
            // same key, and since no transaction is open, a failing exec does not undo the update.
            try
            {
                //审核
                oCn.RunProc(" Update Gy_UserEmployeeRelation set HStopflag=0,HChecker='" + ("" + ClsPub.CurUserName).Replace("'", "''") + @"',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                //执行自动停用
                oCn.RunProc(" exec h_p_Gy_UserEmployeeRelationStopflag   " + lngBillKey.ToString());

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
                // The inserts are committed together, and on any exception the catch rolls back
                // and rethrows. An empty DetailColl commits an empty transaction and returns true.
                oCn.BeginTran();
                foreach (ClsGy_UserEmployeeRelation_Model DModel in DetailColl)
                {
                    // HEmpID is written unquoted and HUserID quoted with single quotes doubled;
                    // the statement sets no HItemID.
                    oCn.RunProc(@"Insert into Gy_UserEmployeeRelation  (HEmpID,HUserID) values(" + DModel.HEmpID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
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
                // The empty check comes before BeginTran and DeleteByID, so an empty list changes
                // nothing in the table and returns false.
                if (DetailColl.Count == 0)
                    return false;

                oCn.BeginTran();
                // The base class DeleteByID is called after BeginTran and before the inserts,
                // which then write the list as AddNew does.
                DeleteByID(sItemID);

                foreach (ClsGy_UserEmployeeRelation_Model DModel in DetailColl)
                {
                    oCn.RunProc(@"Insert into Gy_UserEmployeeRelation  (HEmpID,HUserID) values(" + DModel.HEmpID.ToString() + ",'" + DModel.HUserID.ToString().Replace("'", "''") + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception after BeginTran rolls back and propagates, so false is returned
                // only for an empty DetailColl.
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
                oDS = oCn.RunProcReturn("Select * from Gy_UserEmployeeRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserEmployeeRelation");

                // Clearing prevents duplicates across repeated calls. With no rows found,
                // DetailColl stays empty and true is still returned.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserEmployeeRelation_Model tmpModel = new ClsGy_UserEmployeeRelation_Model();
                    // Each model receives only HEmpID and HUserID from its row.
                    tmpModel.HEmpID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HEmpID"]);
                    tmpModel.HUserID = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HUserID"]);
                    DetailColl.Add(tmpModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // If a conversion inside the loop throws, the entries already added remain in
                // DetailColl while false is returned.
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
                // One update gives every row of this HItemID the same HPrice; for example, 20 sets
                // HPrice=20 on all rows of that key.
                oCn.BeginTran();
                oCn.RunProc(" Update Gy_UserEmployeeRelation set HPrice=" + sPrice.ToString() + @"  Where HItemID=" + lngBillKey.ToString());
                // This message is written before Commit; if Commit throws, the catch replaces it
                // with the exception text, rolls back and returns false.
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

            // Remains 0 when the DataSet is null, no row matches or an exception occurs, so
            // callers get 0 for a missing price.
            double Price = 0;

            try
            {
                //查询单价
                DataSet oDs = new DataSet();
                // HEndDate is compared with today as a ten-character yyyy-mm-dd string from style
                // 120, so an end date of today still counts.
                oDs = oCn.RunProcReturn("Select * from Gy_UserEmployeeRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_UserEmployeeRelation");
                if (oDs == null)
                {
                    return 0;
                }

                // Price is overwritten on each pass, so the final row's HPrice is returned: 10
                // then 9 gives 9. The query has no ORDER BY, so the database decides which row is
                // last.
                for (int j = 0; j < oDs.Tables[0].Rows.Count; j++)
                {
                    Price = ClsPub.isDoule(oDs.Tables[0].Rows[j]["HPrice"]);
                }
                return Price;

            }
            catch (Exception)
            {
                // Errors are silently turned into 0.
                return 0;
            }

        }

    }
}

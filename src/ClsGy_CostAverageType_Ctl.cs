/*
 * Stores cost-allocation-type master records in Gy_CostAverageType, using SQL text built from the
 * public oModel, with strings escaped by ClsSqlText.Quote. The caller fills oModel, and sets
 * HOldNumber before ModifyByID, then calls AddNew, ModifyByID or HavParentCode. The write methods
 * wrap their statements in oCn.BeginTran and Commit, call RollBack on any exception and rethrow
 * it, so they either return true or throw. It matches the transport-mode controller apart from the
 * extra HAverageRemark column.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    public class ClsGy_CostAverageType_Ctl : ClsGy_Base_Ctl
    {
        #region 变量
        /// <summary>
        /// Every statement in this class goes through this one connection, so the transaction calls
        /// in each method all act on it.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsGy_CostAverageType_Model oModel = new ClsGy_CostAverageType_Model();
        /// <summary>
        /// Set this to the number from before the edit. If it is null, the old-number argument to
        /// h_p_Gy_UpdateNumber becomes just '.'.
        /// </summary>
        public string HOldNumber;
        #endregion

        public ClsGy_CostAverageType_Ctl()
        {
            // This table name is concatenated unquoted into each statement.
            MvarItemKey = "Gy_CostAverageType";
            MvarReportTitle = "成本分配类型设置";
            oModel =new ClsGy_CostAverageType_Model();
        }
        //新增
        public override bool AddNew()
        {
            try
            {
                //开启事务
                oCn.BeginTran();
                // The booleans are written as 1 or 0, and HAverageRemark is stored next to
                // HRemark. Neither HMakeTime nor HItemID is named in this insert, so those columns
                // take whatever the table supplies.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel," +
                    "HEndFlag,HStopflag,HRemark,HAverageRemark)  Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) +
                    "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + System.Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    System.Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "','"+ClsSqlText.Quote(oModel.HAverageRemark)+"')", ref ClsPub.sExeReturnInfo);
                // This runs in the same transaction as the insert and sets HEndflag to 0 on the
                // row whose HItemID equals HParentID. If no row has that ID, nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // RollBack comes before the rethrow, so the insert is not left behind when the
                // parent update fails.
                oCn.RollBack();
                throw e;
            }
        }
        //修改
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                //开启事务
                oCn.BeginTran();
                // HAverageRemark is rewritten together with the other fields. HMakeTime is left
                // untouched.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" +
                    ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + System.Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                    ",HStopflag=" + System.Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HAverageRemark='"+ClsSqlText.Quote(oModel.HAverageRemark)+"',HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // The new and old numbers each get a trailing period. For example, new 02 and old
                // 03 give exec h_p_Gy_UpdateNumber 'Gy_CostAverageType','02.','03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // This runs after the number update and sets HEndflag to 0 on the row given as the
                // new parent.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                //保存修改
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }
        //检查父类编号是否存在
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only rows with HStopflag=0 count, and the record itself (sItemID) is excluded
                // from the search.
                DataSet oTs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oTs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // This has a side effect. The first match's HItemID is written to
                    // oModel.HItemID, so callers can read the found parent's ID from there.
                    oModel.HItemID = System.Convert.ToInt64(oTs.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

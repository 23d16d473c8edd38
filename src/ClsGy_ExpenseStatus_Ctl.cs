/*
 * Applies the same insert, update and lookup pattern to the Gy_ExpenseStatus table. The caller
 * fills oModel, and HOldNumber before ModifyByID. AddNew and ModifyByID each write the row and
 * then set HEndflag=0 on the row named by HParentID. ModifyByID also runs h_p_Gy_UpdateNumber
 * between those steps. Everything runs inside one transaction that is rolled back and rethrown on
 * error. HavParentCode reports whether a number is used by another active row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsGy_ExpenseStatus_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Every statement and transaction call in this class uses this per-instance object.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Source of the written values. HavParentCode overwrites its HItemID.
        /// </summary>
        public Model.ClsGy_ExpenseStatus_Model oModel = new Model.ClsGy_ExpenseStatus_Model();
        /// <summary>
        /// Old number sent to the procedure. Set it before ModifyByID. Null becomes "" and is sent
        /// as ".".
        /// </summary>
        public string HOldNumber;
        public ClsGy_ExpenseStatus_Ctl()
        {
            MvarItemKey = "Gy_ExpenseStatus";
            MvarReportTitle = "费用情况设置";
            oModel = new Model.ClsGy_ExpenseStatus_Model();
        }
        /// <summary>
        /// Example: HParentID 0 inserts the row. The follow-up update then changes a row only if
        /// one has HItemID 0. The method returns true or throws.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey +
                  "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
                  " Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," +
                  Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark)  + "')",ref ClsPub.sExeReturnInfo);
                // The parent is no longer an end node once it has a child.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
                // Both writes commit together or not at all.
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                // Undoes the insert and any flag change, then rethrows.
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Writes the row given by sItemID, renumbers, and then flags the parent, in that order and
        /// in one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "'," +
                    "HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(),ref ClsPub.sExeReturnInfo);

                // Numbers are passed with a dot appended. For example, "03.01" and "03.02" become
                // '03.01.' and '03.02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'",ref ClsPub.sExeReturnInfo);
                // Updates only the current parent, not any former one.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Excludes sItemID so a record being edited does not match its own number. On a match, the
        /// found row's ID goes into oModel.HItemID.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey,ref ClsPub.sExeReturnInfo);
                // Returns false with oModel unchanged.
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                // Takes the first returned row. No ORDER BY decides which one that is.
                oModel.HItemID= Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

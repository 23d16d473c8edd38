/*
 * Builds SQL text for rows in the Gy_EquipMent table and runs it through its own SQLHelper
 * connection. Callers fill the public oModel first, and also HOldNumber before ModifyByID. AddNew
 * inserts a row and then clears the end flag of the row named by HParentID. ModifyByID updates the
 * row, runs h_p_Gy_UpdateNumber with the new and old numbers, and then clears the parent's end
 * flag the same way. Both wrap their statements between BeginTran and Commit, roll back on any
 * exception and rethrow it. HavParentCode looks for another active row with a given number and
 * stores that row's ID in oModel.HItemID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsGy_EquipMent_Ctl: DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance creates its own connection object, and every statement in this class runs
        /// on it, so the BeginTran, Commit and RollBack calls of a method all act on the same
        /// object.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Holds the values that AddNew and ModifyByID write. HavParentCode overwrites HItemID here
        /// when it finds a match. The constructor replaces the instance made by this initializer.
        /// </summary>
        public Model.ClsGy_EquipMent_Model oModel = new Model.ClsGy_EquipMent_Model();
        /// <summary>
        /// The number the record had before it was edited. ModifyByID passes it to the procedure,
        /// so set it before that call. If it is null, Quote turns it into "" and only "." is
        /// passed.
        /// </summary>
        public string HOldNumber;
        public ClsGy_EquipMent_Ctl()
        {
            // Used as the table name in every statement and as the first argument of the
            // procedure.
            MvarItemKey = "Gy_EquipMent";
            MvarReportTitle = "设备设置";
            oModel = new Model.ClsGy_EquipMent_Model();
        }
        /// <summary>
        /// Returns true on success and otherwise throws, so it never returns false. Booleans are
        /// written as 1 or 0, and the text fields go through Quote. Example: HParentID 5 inserts
        /// the new row and then runs "set HEndflag=0 where HItemID=5".
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey +
                  "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMadeMoney,HStdPay) " +
                  " Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," +
                  Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark)  + "'," + oModel.HMadeMoney.ToString() + "," + oModel.HStdPay.ToString() + ")",ref ClsPub.sExeReturnInfo);
                // A parent that now has a child is marked as not being an end node. This update
                // changes nothing unless some row has HItemID equal to HParentID.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // Commits only after both statements have run, so the new row and the parent's
                // flag change are saved together.
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                // Undoes whichever statements already ran, then rethrows so the caller sees the
                // failure.
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// sItemID picks the row to change and oModel supplies every new value. Steps run in this
        /// order: row update, number procedure, then the parent flag.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "'," +
                    "HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HMadeMoney=" + oModel.HMadeMoney.ToString() + ",HStdPay=" + oModel.HStdPay.ToString() + ",HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(),ref ClsPub.sExeReturnInfo);

                // Appends a dot to both numbers. For example, new number "01.03" and old number
                // "01.02" are passed as '01.03.' and '01.02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'",ref ClsPub.sExeReturnInfo);
                // Marks the current parent as not an end node. The end flag of any former parent
                // is left as it is.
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
        /// Returns true when a row other than sItemID has HStopflag=0 and number sCode. Leaving out
        /// sItemID keeps the record being edited from matching itself. Example: sCode "01", sItemID
        /// 7, and row 3 holds "01", so the method returns true and oModel.HItemID becomes 3.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey,ref ClsPub.sExeReturnInfo);
                // No match leaves oModel unchanged.
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                // If several rows match, the first one returned is used. The query has no ORDER
                // BY.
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

/*
 * Same write pattern as for equipment, applied to the Gy_EvaluateStatus table without the two
 * amount columns. The caller sets oModel, and HOldNumber before ModifyByID. AddNew inserts a row,
 * and ModifyByID updates one and then runs h_p_Gy_UpdateNumber with both numbers. Each of them
 * then sets HEndflag=0 on the row named by HParentID, inside one transaction that is rolled back
 * and rethrown on error. HavParentCode checks whether another active row already uses a number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsGy_EvaluateStatus_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Private to this instance. All statements and the transaction calls below go through this
        /// one object.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Input for AddNew and ModifyByID. HavParentCode writes a found ID into its HItemID.
        /// </summary>
        public Model.ClsGy_EvaluateStatus_Model oModel = new Model.ClsGy_EvaluateStatus_Model();
        /// <summary>
        /// The previous number. Assign it before ModifyByID, which sends it with a trailing dot.
        /// </summary>
        public string HOldNumber;
        public ClsGy_EvaluateStatus_Ctl()
        {
            MvarItemKey = "Gy_EvaluateStatus";
            MvarReportTitle = "评价情况设置";
            oModel = new Model.ClsGy_EvaluateStatus_Model();
        }
        /// <summary>
        /// Example: HNumber "02" under HParentID 4 inserts the row, then clears HEndflag on row 4.
        /// It returns true or throws.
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
                // Once the parent has a child it stops being an end node. The update matches
                // nothing if no row has that ID.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
                // Committing after both statements keeps the insert and the parent flag change
                // together.
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                // Any partial work is undone before the exception goes back to the caller.
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Updates the row sItemID from oModel, then renumbers, then sets the parent flag, all in
        /// one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "'," +
                    "HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(),ref ClsPub.sExeReturnInfo);

                // Both numbers get a dot appended. For example, "02" and "01" become '02.' and
                // '01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'",ref ClsPub.sExeReturnInfo);
                // Only the current parent is updated. A former parent keeps its HEndflag.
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
        /// True if an active row other than sItemID has number sCode. That row's ID then goes into
        /// oModel.HItemID. Excluding sItemID stops an edited record from counting as its own
        /// duplicate.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey,ref ClsPub.sExeReturnInfo);
                // Returns false without touching oModel.
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                // With several matches, whichever row comes first wins, because the query has no
                // ordering.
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

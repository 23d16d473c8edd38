/*
 * Writes shift records to the Gy_Shifts table by building SQL text from the public oModel fields
 * and running it through one shared connection. A caller fills oModel, and also HOldNumber before
 * editing, then calls AddNew or ModifyByID. Each of these runs its statements in one transaction,
 * which commits only if every statement succeeds and otherwise rolls back and rethrows.
 * HavParentCode looks for an active record with a given number and reports its ID through
 * oModel.HItemID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using System.Windows.Forms;
using DBUtility;

namespace DAL
{
    public class ClsGy_Shifts_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Every method here uses this one connection, and BeginTran, RunProc, Commit and RollBack
        /// all act on it, so all statements of a transaction must go through this instance.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Shifts_Model oModel = new Model.ClsGy_Shifts_Model();
        /// <summary>
        /// Number the record had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Shifts_Ctl()
        {
            MvarItemKey = "Gy_Shifts";
            MvarReportTitle = "班次设置";
            oModel = new Model.ClsGy_Shifts_Model();
        }

        /// <summary>
        /// Doubles each single quote so a value placed in a quoted SQL literal cannot close it
        /// early: O'Neil becomes O''Neil. Null is returned unchanged and concatenates as an empty
        /// string, giving ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        override public bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HDeptID,HBeginTimes,HEndTimes,HWorkTimes,HLevel,HEndFlag,HStopflag,HRemark) "
                               + " Values('" + SqlText(oModel.HNumber) + "','"
                               + SqlText(oModel.HName) + "','"
                               + SqlText(oModel.HHelpCode) + "','"
                               + SqlText(oModel.HShortNumber) + "',"
                               + oModel.HParentID .ToString()+ ","
                               + oModel.HDeptID .ToString()+ ",'"
                               + SqlText(oModel.HBeginTimes) + "','"
                               + SqlText(oModel.HEndTimes) + "',"
                               + oModel.HWorkTimes .ToString()+ ","
                               + oModel.HLevel .ToString()+ ","
                               + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                               + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                               + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Runs in the same transaction as the insert: the parent now has a child, so its
                // HEndflag is cleared. When HParentID matches no row, nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Exp)
            {
                oCn.RollBack();
                throw Exp;
            }
        }

        override public bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='"
                    + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString()
                    + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag="
                    + Convert.ToString(oModel.HStopflag ? 1 : 0)
                    + ",HDeptID=" + oModel.HDeptID .ToString()+ ",HBeginTimes='" + SqlText(oModel.HBeginTimes) + "',HEndTimes='"
                    + SqlText(oModel.HEndTimes) + "',HWorkTimes=" + oModel.HWorkTimes.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // Passes the table name, the new number and HOldNumber, each followed by a period,
                // to a stored procedure before the commit, so its work rolls back with the update
                // if a later step fails.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Exp)
            {
                oCn.RollBack();
                throw Exp;
            }
        }
        override public bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet oDS;
                // Excluding sItemID stops a record from matching itself. With sCode 01 and sItemID
                // 5, row 5 and stopped rows are ignored, but an active row 7 numbered 01 returns
                // true and sets oModel.HItemID to 7.
                oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID .ToString()+ "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                oModel.HItemID = Convert.ToInt64(oDS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }
    }
}

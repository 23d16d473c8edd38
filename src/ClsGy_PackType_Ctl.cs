/*
 * Saves packaging-method records to the Gy_PackType table, whose rows form a tree through
 * HParentID and HLevel, with HEndFlag marking leaves. A caller fills the public oModel, and before
 * a modify also HOldNumber or HItemID, then calls AddNew or ModifyByID. Each of these builds SQL
 * text by concatenation and runs its statements in one oCn transaction, which either commits as a
 * whole or rolls back and rethrows. Both writes end by clearing HEndflag on the parent row, so a
 * node that gains a child stops counting as a leaf. HavParentCode checks whether another active
 * row already uses a number.
 */
using SQLHelper;
using System;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 数据更新
    /// </summary>
    public class ClsGy_PackType_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection helper shared by every method here; the transaction opened in AddNew or
        /// ModifyByID lives on this one object.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsGy_PackType_Model oModel = new ClsGy_PackType_Model();
        /// <summary>
        /// Used only by ModifyByID, as the old number when HOldNumber is null; it is a string, not
        /// the numeric row ID.
        /// </summary>
        public string HItemID;
        /// <summary>
        /// The number the record had before editing; set it before ModifyByID so descendants can be
        /// renumbered from it.
        /// </summary>
        public string HOldNumber;
        public ClsGy_PackType_Ctl()
        {
            // MvarItemKey is used as the table name in every SQL statement below.
            MvarItemKey = "Gy_PackType";
            MvarReportTitle = "包装方式";
            oModel = new ClsGy_PackType_Model();
        }
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the text can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null stays null, and concatenating null adds nothing, so the
            // column receives ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            string sField;
            string sSQL;
            try
            {
                // The order of this column list must match the order in which the values are
                // appended below.
                sField = " (HNumber,HName,HShortNumber,HParentID,HLevel, HEndFlag,HStopflag,HRemark, HHelpCode,HUseFlag,HMakeTime, HMakeEmp,HPackMaterial,HLenhth,HWidth,HHeight) ";
                sSQL = "Insert into " + MvarItemKey + sField + " Values(";
                sSQL = sSQL + "'" + SqlText(oModel.HNumber) + "',";
                sSQL = sSQL + "'" + SqlText(oModel.HName) + "',";
                sSQL = sSQL + "'" + SqlText(oModel.HShortNumber) + "',";
                // Numeric and date values are also wrapped in quotes, but they are not passed
                // through SqlText.
                sSQL = sSQL + "'" + oModel.HParentID + "',";
                sSQL = sSQL + "'" + oModel.HLevel + "',";
                // Booleans are written as 1 or 0.
                sSQL = sSQL + "'" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "',";
                sSQL = sSQL + "'" + Convert.ToString(oModel.HStopflag ? 1 : 0) + "',";
                sSQL = sSQL + "'" + SqlText(oModel.HRemark) + "',";
                sSQL = sSQL + "'" + SqlText(oModel.HHelpCode) + "',";
                sSQL = sSQL + "'" + SqlText(oModel.HUseFlag) + "',";
                sSQL = sSQL + "'" + oModel.HMakeTime + "',";
                sSQL = sSQL + "'" + SqlText(oModel.HMakeEmp) + "',";
                sSQL = sSQL + "'" + SqlText(oModel.HPackMaterial) + "',";
                sSQL = sSQL + "'" + oModel.HLenhth + "',";
                sSQL = sSQL + "'" + oModel.HWidth + "',";
                sSQL = sSQL + "'" + oModel.HHeight +"')";

                // The insert and the parent update share one transaction, so a new child never
                // exists while its parent is still flagged as a leaf.
                oCn.BeginTran();
                oCn.RunProc(sSQL, ref ClsPub.sExeReturnInfo);
                // Setting the parent's HEndflag to 0 marks it as having children.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Undoes both statements, then passes the exception to the caller; this method
                // never returns false.
                oCn.RollBack();
                throw e;
            }
        }
        public override bool ModifyByID(Int64 sItemID)
        {
            string sSQL;
            try
            {
                // The WHERE clause is left open and the ID is appended when the statement runs.
                // HEndFlag and HStopflag are written as the bool's text, True or False, whereas
                // AddNew writes 1 or 0.
                sSQL = "Update " + MvarItemKey + " set " +
                    "HNumber='" + SqlText(oModel.HNumber) + "'," +
                    "HName='" + SqlText(oModel.HName) + "'," +
                    "HShortNumber='" + SqlText(oModel.HShortNumber) + "'," +
                    "HParentID= '" + oModel.HParentID + "'," +
                    "HLevel='" + oModel.HLevel + "'," +
                    "HEndFlag='" + oModel.HEndFlag + "'," +
                    "HStopflag='" + oModel.HStopflag + "'," +
                    "HRemark='" + SqlText(oModel.HRemark) + "'," +
                    "HHelpCode='" + SqlText(oModel.HHelpCode) + "'," +
                    "HUseFlag='" + SqlText(oModel.HUseFlag) + "'," +
                    "HMakeTime='" + oModel.HMakeTime + "'," +
                    "HMakeEmp='" + SqlText(oModel.HMakeEmp) + "'," +
                    "HPackMaterial='" + SqlText(oModel.HPackMaterial) + "'," +
                    "HLenhth='" + oModel.HLenhth + "'," +
                    "HWidth='" + oModel.HWidth + "'," +
                    "HHeight='" + oModel.HHeight +"'" +
                    " Where  HItemID = ";
                // The row update, the renumbering and the parent-flag update all run in one
                // transaction.
                oCn.BeginTran();
                oCn.RunProc(sSQL + sItemID, ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot, so descendants are matched by prefix: old "01."
                // becoming "02." would carry "01.03" to "02.03". The old value comes from HOldNumber,
                // falling back to HItemID when HOldNumber is not set.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber ?? HItemID) + ".'", ref ClsPub.sExeReturnInfo);
                // Marks the parent now held in oModel as non-leaf, in case the edit moved the
                // record under a new parent.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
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
        /// Returns true when another active row (HStopflag=0) already has the number sCode. The row
        /// sItemID is excluded, so a record being edited does not clash with itself. On a hit, the
        /// first match's HItemID is written into oModel.HItemID, replacing its previous value.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                sSQL = "Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID;
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oTb.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(oTb.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

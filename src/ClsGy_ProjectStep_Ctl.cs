/*
 * Saves project-stage records to Gy_ProjectStep, whose rows form a tree through HParentID and
 * HLevel, with HEndFlag marking leaves. A caller fills oModel, and HOldNumber before a modify,
 * then calls AddNew or ModifyByID. Each wraps its statements in one oCn transaction that commits
 * together or rolls back and rethrows. Both finish by setting HEndflag to 0 on the parent.
 * HavParentCode finds another active row with the same number and records its ID in
 * oModel.HItemID.
 */
using SQLHelper;
using System;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;


namespace DAL
{
    public class ClsGy_ProjectStep_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_ProjectStep_Model oModel = new ClsGy_ProjectStep_Model();
        /// <summary>
        /// Set this to the number held before editing; ModifyByID uses it as the prefix to replace
        /// in descendants. If it is null, the argument sent becomes just '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_ProjectStep_Ctl()
        {
            MvarItemKey = "Gy_ProjectStep";
            MvarReportTitle = "项目阶段";
            oModel = new ClsGy_ProjectStep_Model();
        }

        /// <summary>
        /// Doubles single quotes so text fits inside a quoted SQL literal; a null value stays null.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            string sField;
            string sSQL;
            try
            {
                // The values appended below must follow this column order exactly.
                sField = " (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEnglishName) ";
                sSQL = "Insert into " + MvarItemKey + sField + " Values('" +
                    SqlText(oModel.HNumber) + "','" +
                    SqlText(oModel.HName) + "','" +
                    SqlText(oModel.HHelpCode) + "','" +
                    SqlText(oModel.HShortNumber) + "'," +
                    oModel.HParentID + "," +
                    oModel.HLevel + "," +
                    Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" +
                    SqlText(oModel.HRemark) + "','" +
                    SqlText(oModel.HEnglishName) + "')";
                oCn.BeginTran();
                oCn.RunProc(sSQL, ref ClsPub.sExeReturnInfo);
                // Marks the parent row as no longer a leaf.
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
        /// Updates the row, renumbers rows whose numbers start with the old number followed by a
        /// dot, then clears the parent's leaf flag, all in one transaction.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HEnglishName='" + SqlText(oModel.HEnglishName) + "',HRemark= '" + SqlText(oModel.HRemark) +
                    "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Example: with HOldNumber 01 and new number 02, the procedure receives '02.' and
                // '01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Any failure undoes every statement in the transaction before the exception
                // reaches the caller.
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// True if an active row other than sItemID already uses sCode.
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
                // A match overwrites whatever oModel.HItemID held.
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

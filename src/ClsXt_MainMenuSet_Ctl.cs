/*
 * Writes one Xt_MainMenuSet menu node from oModel and marks its parent as a non-leaf. AddNew
 * inserts the node and ModifyByID updates it by ID. Each then sets HEndflag=0 on the row whose
 * HItemID equals oModel.HParentID, all inside one transaction that rolls back and rethrows on
 * failure. ModifyByID also passes the new and old numbers to h_p_Gy_UpdateNumber, so HOldNumber
 * must be set before it runs. HavParentCode finds another active node by number and leaves that
 * node's ID in oModel.HItemID.
 */
using System;
using System.Data;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsXt_MainMenuSet_Ctl:ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsXt_MainMenuSet_Model oModel = new ClsXt_MainMenuSet_Model();
        /// <summary>
        /// Number held before editing; ModifyByID passes it to h_p_Gy_UpdateNumber, and a null
        /// value goes in as an empty string.
        /// </summary>
        public string HOldNumber;
        public ClsXt_MainMenuSet_Ctl()
        {
            MvarItemKey = "Xt_MainMenuSet";
            MvarReportTitle = "主菜单设置";
            oModel = new ClsXt_MainMenuSet_Model();
        }
        /// <summary>
        /// Doubles single quotes and turns null into an empty string before a value is placed
        /// inside quotes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HItemID is not in the column list; flags are written through ClsPub.BoolToString
                // or as 1/0.
                oCn.RunProc("Insert into " + MvarItemKey +
                    "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HShowFlag,HSelFlag)  Values('" +
                     SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," +
                    oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag == true ? 1 : 0)) + "," + Convert.ToString((oModel.HStopflag == true ? 1 : 0)) +
                    ",'" + SqlText(oModel.HRemark) + "'," + ClsPub.BoolToString(oModel.HShowFlag) + "," + ClsPub.BoolToString(oModel.HSelFlag) + ")");
                // The parent's HEndflag is cleared after the insert, inside the same transaction;
                // with HParentID 0 the update targets HItemID=0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey +
                  " set  HNumber='" + SqlText(oModel.HNumber) +
                  "',HName='" + SqlText(oModel.HName) +
                  "',HShortNumber='" + SqlText(oModel.HShortNumber) +
                  "',HShowFlag=" + ClsPub.BoolToString(oModel.HShowFlag) +
                  ",HSelFlag=" + ClsPub.BoolToString(oModel.HSelFlag) +
                  ",HHelpCode='" + SqlText(oModel.HHelpCode) +
                  "',HLevel=" + oModel.HLevel.ToString() +
                  ",HParentID=" + oModel.HParentID.ToString() +
                  ",HEndflag=" + Convert.ToString((oModel.HEndFlag == true ? 1 : 0)) +
                  ",HStopflag=" + Convert.ToString((oModel.HStopflag == true ? 1 : 0)) +
                  ",HRemark= '" + SqlText(oModel.HRemark) +
                  "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot, e.g. new 01.02 and old 01.03 are passed as
                // '01.02.' and '01.03.'; this runs after the row update and before the parent
                // update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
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
        /// Excludes sItemID so that a node being edited does not match its own number, and ignores
        /// stopped rows.
        /// </summary>
        public override Boolean HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(),
                MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // Side effect: the found ID overwrites oModel.HItemID, so oModel no longer holds
                // the ID it had before the call.
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

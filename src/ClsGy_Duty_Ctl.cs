/*
 * Writes job-title records to Gy_Duty from oModel, including the HUserGroupID link. AddNew inserts
 * a row and ModifyByID rewrites one by id. Both run on oCn inside one transaction, committing at
 * the end or rolling back and rethrowing on any exception. Both then clear HEndflag on the row
 * named by HParentID. HavParentCode reports whether another active row already uses a number.
 * Callers set oModel, and HOldNumber before a modify, before calling.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    public class ClsGy_Duty_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the number before editing; ModifyByID sends it with the new number to
        /// h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber = "";
        public ClsGy_Duty_Model oModel = new ClsGy_Duty_Model();

        public ClsGy_Duty_Ctl()
            : base()
        {
            MvarItemKey = "Gy_Duty";
            MvarReportTitle = "职务设置";

            oModel = new ClsGy_Duty_Model();
        }

        private static string SqlText(string sValue)
        {
            // Null becomes an empty string and single quotes are doubled, e.g. O'Hara becomes
            // O''Hara, so the text stays inside its quoted literal.
            return (sValue ?? "").Replace("'", "''");
        }

        public override bool AddNew()  //单据内容写入库
        {
            try
            {
                oCn.BeginTran();
                // HParentID, HUserGroupID and HLevel are appended as unquoted numbers, and the two
                // flags are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HUserGroupID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HUserGroupID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Affects only the row whose HItemID equals HParentID; if none exists, the update
                // changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Reverts both the insert and the parent update, then rethrows.
                oCn.RollBack();
                throw err;
            }
        }
        public override bool ModifyByID(Int64 sItemID)  //按ID修改单据内容
        {
            try
            {
                oCn.BeginTran();

                // Every editable column, HUserGroupID included, is overwritten from oModel, so
                // unset fields are written as whatever oModel currently holds.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HUserGroupID=" + oModel.HUserGroupID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Both numbers gain a trailing period, so new 03 and old 04 arrive as 03. and 04.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }
        public override bool HavParentCode(string sCode, Int64 sItemID)   //判定编号是否存在
        {
            DataSet Ds = new DataSet();

            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // A match overwrites oModel.HItemID with the first matching row's id. Passing the
                // record's own id as sItemID keeps it from matching itself.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

    }
}

/*
 * Stores and edits rows of the Gy_BusinessUnit code tree. Each row has a code, a name, a parent
 * id, a level, and leaf and stop flags. Callers fill oModel, and set HOldNumber before ModifyByID,
 * then call AddNew or ModifyByID. Each of those runs its statements in one transaction on the
 * instance's own ClsCN and marks the parent row as a non-leaf. HavParentCode looks up a parent by
 * its code and leaves the parent's id in oModel.HItemID.
 */
using System;
using System.Data;
using SQLHelper;
using Microsoft.Win32;
using Pub_Class;
using Pub_Control;

using Model;


namespace DAL {
    /// <summary>
    /// 事业部设置数据操作类
    /// </summary>
    public class ClsGy_BusinessUnit_Ctl : DBUtility.ClsGy_Base_Ctl {
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// ModifyByID passes this old code to h_p_Gy_UpdateNumber, but nothing in this class
        /// assigns it, so the caller must set it first.
        /// </summary>
        public string HOldNumber;
        public ClsGy_BusinessUnit_Model oModel = new ClsGy_BusinessUnit_Model();
        public ClsGy_BusinessUnit_Ctl() {

            MvarItemKey = "Gy_BusinessUnit";
            MvarReportTitle = "事业部设置";
            oModel = new ClsGy_BusinessUnit_Model();
        }
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; it's becomes it''s.
        /// </summary>
        private static string SqlStr(string sValue) {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <returns>成功返回true</returns>
        public override Boolean AddNew() {
            try {
                oCn.BeginTran();
                // Booleans are written as 1 or 0 and numeric fields go in unquoted; only the text
                // fields pass through SqlStr.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Clears the leaf flag on the parent so it no longer counts as an end node; with
                // HParentID 0, only a row whose HItemID is 0 would change.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            } catch (Exception e) {
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 根据ItemID修改一条数据
        /// </summary>
        /// <param name="sItemID">数据库内码</param>
        /// <returns></returns>
        public override Boolean ModifyByID(Int64 sItemID) {
            try {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString() + "", ref ClsPub.sExeReturnInfo);
                // Both codes get a trailing dot before the call, so new 01.02 and old 01.01 are
                // sent as '01.02.' and '01.01.'; a null HOldNumber arrives as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            } catch (Exception e) {
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 根据传入的代码判断父代码是否存在,并返回ItemID
        /// </summary>
        /// <param name="sCode">代码</param>
        /// <param name="sItemID">自编码</param>
        /// <returns></returns>
        public override bool HavParentCode(String sCode, Int64 sItemID) {
            try {
                DataSet sDs;
                // Skips stopped rows and excludes the record itself through HItemID<>sItemID; if
                // several rows match, only the first row's HItemID is kept.
                sDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (sDs.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(sDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            } catch (Exception e) {
                throw e;
            }
        }
    }
}

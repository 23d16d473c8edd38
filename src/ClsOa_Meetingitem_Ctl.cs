/*
 * Saves meeting item records in Oa_Meetingitem. AddNew inserts the values held in oModel, and
 * ModifyByID updates one row by ID and then calls h_p_Gy_UpdateNumber with the new and old codes;
 * both run in a transaction that also marks the parent row as not an end node. HavParentCode
 * reports whether another active row already uses a code. Every text value goes through SqlText
 * before it is concatenated into SQL, and callers must fill oModel, plus HOldNumber for a
 * modification, beforehand.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class ClsOa_Meetingitem_Ctl:ClsGy_Base_Ctl
    {
        /// <summary>
        /// Code the item had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set first.
        /// </summary>
        public string HOldNumber;
        private ClsCN oCn = new ClsCN();
        public ClsOa_Meetingitem_Model oModel = new ClsOa_Meetingitem_Model();
        #region 构造函数
        public ClsOa_Meetingitem_Ctl()
        {
            MvarItemKey = "Oa_Meetingitem";
            MvarReportTitle = "项目设置";
            oModel = new ClsOa_Meetingitem_Model();
        }
        #endregion

        /// <summary>
        /// Doubles single quotes, e.g. O'Brien becomes O''Brien; null stays null and concatenates
        /// as empty, so a null field is saved as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region AddNew 保存新建的项目代码
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update commit together or not at all.
                oCn.BeginTran();
                // Booleans are written as 1 or 0 and numeric fields are unquoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
                    " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(this.oModel.HName) + "','" + SqlText(this.oModel.HHelpCode) + "','" + SqlText(this.oModel.HShortNumber) + "'," +
                    oModel.HParentID.ToString() + "," + this.oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // The parent now has a child, so its end flag is cleared; if no row has that
                // parent ID, nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                // Undoes whatever already ran in this transaction, then rethrows.
                oCn.RollBack();
                throw er;
            }
        }
        #endregion


        #region ModifyByID 保存修改的数据
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(this.oModel.HNumber) + "',HName='" + SqlText(this.oModel.HName) + "'," +
                    "HShortNumber='" + SqlText(this.oModel.HShortNumber) + "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HLevel=" +
                    this.oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" +
                    Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                    ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // A trailing dot is appended to both codes, e.g. new 01 and old 02 are passed as
                // '01.' and '02.'; this runs after the row update in the same transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber)+ ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                oCn.RollBack();
                throw er;
            }
        }
        #endregion

        #region HavParentCode 判断项目代码是否使用
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only active rows count, and the row being edited is excluded by ID, so keeping
                // its own code is no clash; a new record can pass an ID that no row has.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(),
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // On a clash the other row's ID is written into oModel.HItemID, overwriting
                    // what the caller had there.
                    oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #endregion


    }
}

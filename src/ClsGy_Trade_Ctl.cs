/*
 * Writes industry records to the Gy_Trade table, which forms a tree through HParentID, HLevel and
 * the HEndFlag leaf marker. Callers set the public oModel, and HOldNumber for edits, before
 * calling AddNew or ModifyByID. Each method runs its statements in one ClsCN transaction and rolls
 * back and rethrows on error. HavParentCode finds another active row holding a given number.
 * SqlStr escapes every text value placed in the concatenated SQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using DBUtility;
using Pub_Class;
using SQLHelper;
using Model;


namespace DAL
{
    #region ClsGy_Trade_Ctl
    public class ClsGy_Trade_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        public ClsGy_Trade_Model oModel = new ClsGy_Trade_Model();
        /// <summary>
        /// This carries the number the record had before editing, for the h_p_Gy_UpdateNumber call.
        /// It has to be assigned by the caller ahead of ModifyByID.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Trade_Ctl()
        {
            this.MvarItemKey = "Gy_Trade";
            this.MvarReportTitle = "所属行业设置";
            this.oModel = new ClsGy_Trade_Model();
        }
        #region AddNew
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // The values follow the column order. Text is quoted after SqlStr, the parent id
                // and level are plain numbers, and the flags are written as 1 or 0.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark" + ")  Values(" +
                                                "'" + SqlStr(oModel.HNumber) + "'," +
                                                "'" + SqlStr(oModel.HName) + "'," +
                                                "'" + SqlStr(oModel.HHelpCode) + "'," +
                                                "'" + SqlStr(oModel.HShortNumber) + "'," +
                                                oModel.HParentID.ToString() + "," +
                                                oModel.HLevel.ToString() + "," +
                                                Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                                                Convert.ToString(oModel.HStopflag ? 1 : 0) + "," +
                                                "'" + SqlStr(oModel.HRemark) + "'" + ")", ref ClsPub.sExeReturnInfo);
                // The parent of the new row stops being a leaf, so its HEndflag is set to 0. A
                // HParentID that matches no HItemID leaves every row unchanged.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception exp)
            {
                oCn.RollBack();
                throw exp;
            }
        }
        #endregion

        //ItemID
        #region ModifyByID
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "'" +
                                                                ",HName='" + SqlStr(oModel.HName) + "'" +
                                                                ",HShortNumber='" + SqlStr(oModel.HShortNumber) + "'" +
                                                                ",HHelpCode='" + SqlStr(oModel.HHelpCode) + "'" +
                                                                ",HLevel=" + oModel.HLevel.ToString() +
                                                                ",HParentID=" + oModel.HParentID.ToString() +
                                                                ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                                                                ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                                                                ",HRemark= '" + SqlStr(oModel.HRemark) + "'" +
                                                                " Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // This runs after the update and before commit. Both numbers get a '.' appended;
                // for example, new "05" and old "04" become '05.' and '04.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception exp)
            {
                oCn.RollBack();
                throw exp;
            }
        }
        #endregion

        //hParentNumber 父代码
        #region HavParentCode
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // The row itself (sItemID) and stopped rows are left out. For example, with sCode
                // "09" held by active row 12 and sItemID 3, the result is true and oModel.HItemID
                // is set to 12.
                DataSet oDs = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(),
                                        this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        /// <summary>
        /// Single quotes are doubled so the text stays inside its SQL literal. Null turns into an
        /// empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

    }
    #endregion

}

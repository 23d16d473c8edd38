/*
 * Keeps supplier-indicator records in the Gy_SupTarget table, with the same parent/level/leaf-flag
 * tree as the other Gy tables plus an HType text column. The Ctl class writes the contents of its
 * public oModel with AddNew or ModifyByID. Each runs its statements in one ClsCN transaction, and
 * the catch block rolls back and rethrows. HavParentCode searches for another active row carrying
 * a given number. The View class fills a new omodel from one row found by id or by number, and
 * exposes SQLName as the list query. Every text value is escaped by SqlStr before being placed in
 * concatenated SQL.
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
    #region ClsGy_SupTarget_Ctl
    public class ClsGy_SupTarget_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        public ClsGy_SupTarget_Model oModel = new ClsGy_SupTarget_Model();
        /// <summary>
        /// This holds the number before editing. ModifyByID sends it as the old number, and only
        /// the caller sets it, so it must be assigned before ModifyByID runs.
        /// </summary>
        public string HOldNumber;
        public ClsGy_SupTarget_Ctl()
        {
            this.MvarItemKey = "Gy_SupTarget";
            this.MvarReportTitle = "供应商指标设置";
            this.oModel = new ClsGy_SupTarget_Model();
        }
        #region AddNew
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HType is the last column and is quoted as text. The numeric fields go in
                // unquoted, and the booleans are written as 1 or 0, in the same order as the
                // column list.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HType" + ")  Values(" +
                                                "'" + SqlStr(oModel.HNumber) + "'," +
                                                "'" + SqlStr(oModel.HName) + "'," +
                                                "'" + SqlStr(oModel.HHelpCode) + "'," +
                                                "'" + SqlStr(oModel.HShortNumber) + "'," +
                                                oModel.HParentID.ToString() + "," +
                                                oModel.HLevel.ToString() + "," +
                                                Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                                                Convert.ToString(oModel.HStopflag ? 1 : 0) + "," +
                                                "'" + SqlStr(oModel.HRemark) + "'," +
                                                "'" + SqlStr(oModel.HType) + "'" + ")", ref ClsPub.sExeReturnInfo);
                // Adding a child clears HEndflag on the row whose HItemID is the new record's
                // HParentID. A parent id that matches no row updates nothing.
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
                                                                ",HType='" + SqlStr(oModel.HType) + "'" +
                                                                ",HRemark= '" + SqlStr(oModel.HRemark) + "'" +
                                                                " Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // This runs after the field update and before commit. Both arguments get a '.'
                // suffix; for example, new "A1" and old "A0" are passed as 'A1.' and 'A0.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Only the current parent, taken from oModel.HParentID, is marked non-leaf. A
                // parent the record was moved away from keeps its flag.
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
                // This excludes sItemID so an edited record is not reported against its own
                // number, and excludes stopped rows. For example, sCode "02" held by active row 8
                // with sItemID 4 gives true and sets oModel.HItemID to 8.
                DataSet oDs = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(),
                                        this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // Only the first row's id is kept, and it overwrites whatever HItemID oModel
                    // held.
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
        /// Single quotes are doubled so the text stays inside its '...' literal; for example, it's
        /// becomes it''s. Null becomes an empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

    }
    #endregion


    #region ClsGy_SupTarget_View
    public class ClsGy_SupTarget_View : ClsGy_Base_View
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_SupTarget_Model omodel = new Model.ClsGy_SupTarget_Model();
        public ClsGy_SupTarget_View()
        {
            this.MvarReportTitle = "供应商指标设置";
            this.MvarItemKey = "Gy_SupTarget";
            // This list query shows non-stopped indicators in HItemID order, with the number and
            // name columns under display aliases.
            this.SQLName = "Select HItemID,HNumber 供应商指标代码,HName 供应商指标 "
                            + " from Gy_SupTarget where HStopflag=0 Order by HItemID ";
        }
        #region Dispose
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion


        #region GetInfoByID
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                // Only row 0 of table 0 is read, so any extra matching rows are ignored.
                return GetInfo(oDs);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion


        #region GetInfoByNumber
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // No HStopflag condition is applied here, so a stopped indicator is still loaded
                // by its number.
                DataSet oDs = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDs);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region GetInfo
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is built on every call, so every field comes from this row,
                // including HType. Earlier references to omodel keep the old values.
                omodel = new ClsGy_SupTarget_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HType"]);
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }
    #endregion

}

/*
 * Keeps supplier-level records in the Gy_SupStatus table, a tree linked by HParentID and HLevel,
 * with HEndFlag marking leaf rows. To write, callers fill the Ctl class's public oModel, and
 * HOldNumber before an edit, then call AddNew or ModifyByID. Each of these runs its statements
 * between BeginTran and Commit on the class's own ClsCN, and on error rolls back and rethrows. The
 * View class loads one row, by id or by number, into a fresh omodel through GetInfo, and holds
 * SQLName, the list query. Both classes build SQL by concatenation and pass every text value
 * through SqlStr.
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
    #region ClsGy_SupStatus_Ctl
    public class ClsGy_SupStatus_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        public ClsGy_SupStatus_Model oModel = new ClsGy_SupStatus_Model();
        /// <summary>
        /// This is the number the record had before editing. ModifyByID hands it to
        /// h_p_Gy_UpdateNumber as the old value. Nothing in this class assigns it, so the caller
        /// must set it before calling ModifyByID.
        /// </summary>
        public string HOldNumber;
        public ClsGy_SupStatus_Ctl()
        {
            this.MvarItemKey = "Gy_SupStatus";
            this.MvarReportTitle = "供应商等级设置";
            this.oModel = new ClsGy_SupStatus_Model();
        }
        #region AddNew
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text fields are wrapped in quotes after SqlStr. HParentID and HLevel go in as
                // bare numbers, and the two flags as 1 or 0. The column list and the value list
                // must stay in the same order.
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
                // A row that now has a child is no longer a leaf, so the row whose HItemID equals
                // the new HParentID gets HEndflag cleared. If no row matches, this statement
                // changes nothing.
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
                // This runs after the row update, inside the same transaction. A trailing '.' is
                // added to both numbers, so HNumber "0102" and HOldNumber "0101" are passed as
                // '0102.' and '0101.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // The parent named by the possibly changed HParentID is marked non-leaf, as in
                // AddNew. The flag on any former parent is left as it was.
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
                // This looks for an active row (HStopflag=0) numbered sCode, other than sItemID
                // itself, so a record under edit never matches its own number. For example, with
                // sCode "01" and sItemID 5, an active row 3 numbered "01" gives true and sets
                // oModel.HItemID to 3. A match on row 5 alone gives false.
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
        /// Each single quote is doubled so the value can sit inside a '...' SQL literal; for
        /// example, O'Brien becomes O''Brien. Null becomes an empty string, so null and empty
        /// fields are stored the same way.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

    }
    #endregion


    #region ClsGy_SupStatus_View
    public class ClsGy_SupStatus_View : ClsGy_Base_View
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_SupStatus_Model omodel = new Model.ClsGy_SupStatus_Model();
        public ClsGy_SupStatus_View()
        {
            this.MvarReportTitle = "供应商等级设置";
            this.MvarItemKey = "Gy_SupStatus";
            // This is the list query: active rows only, ordered by HItemID, with the number and
            // name columns given display aliases.
            this.SQLName = "Select HItemID,HNumber 供应商等级代码,HName 供应商等级 "
                            + " from Gy_SupStatus where HStopflag=0 Order by HItemID ";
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
                // GetInfo reads only the first row of table 0, so when several rows match, the
                // first one returned wins.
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
                // This lookup has no HStopflag filter, unlike HavParentCode and SQLName, so
                // stopped records are found as well.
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
                // Each call replaces omodel with a new object, so a reference taken earlier still
                // holds the previous record's values.
                omodel = new ClsGy_SupStatus_Model();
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

/*
 * Keeps supplier-category records in the Gy_SupType table, a tree built from HParentID, HLevel and
 * the HEndFlag leaf marker. Ctl.AddNew and Ctl.ModifyByID write the fields of the public oModel
 * inside a ClsCN transaction, and roll back and rethrow on any exception. HavParentCode reports
 * whether another active row already uses a number. On the read side, View.GetInfoByID and
 * View.GetInfoByNumber fetch rows and hand them to GetInfo, which copies the first row into a new
 * omodel. SQLName supplies the list of active categories. String values pass through SqlStr before
 * concatenation into SQL.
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
    #region ClsGy_SupType_Ctl
    public class ClsGy_SupType_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        public ClsGy_SupType_Model oModel = new ClsGy_SupType_Model();
        /// <summary>
        /// This is the pre-edit number, passed to h_p_Gy_UpdateNumber as the old value. The caller
        /// must fill it before calling ModifyByID, because this class never sets it.
        /// </summary>
        public string HOldNumber;
        public ClsGy_SupType_Ctl()
        {
            this.MvarItemKey = "Gy_SupType";
            this.MvarReportTitle = "供应商分类设置";
            this.oModel = new ClsGy_SupType_Model();
        }
        #region AddNew
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // The value order mirrors the column list. Strings are quoted after escaping, ids
                // and level are unquoted numbers, and flags become 1 or 0.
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
                // Giving a row a child makes it a non-leaf, so HEndflag is cleared on the row with
                // HItemID equal to HParentID. If there is no such row, no row changes.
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
                // This is called with the table key and the new and old numbers, each followed by
                // '.'; for example, "10" and "11" become '10.' and '11.'. It shares the
                // transaction with the update above.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // This marks only the parent now recorded in oModel as non-leaf. A previous
                // parent's HEndflag is not touched.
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
                // Stopped rows and the row sItemID are excluded. For example, if active row 2
                // holds number "03" and sItemID is 7, the call returns true and oModel.HItemID
                // becomes 2. If no other active row holds "03", it returns false.
                DataSet oDs = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(),
                                        this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // This stores the matched row's id in oModel.HItemID, replacing the value that
                    // was there. Only the first row is used.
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
        /// Doubling each single quote keeps the value within its SQL quotes; for example, a'b
        /// becomes a''b. A null input gives an empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

    }
    #endregion


    #region ClsGy_SupType_View
    public class ClsGy_SupType_View : ClsGy_Base_View
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_SupType_Model omodel = new Model.ClsGy_SupType_Model();
        public ClsGy_SupType_View()
        {
            this.MvarReportTitle = "供应商分类设置";
            this.MvarItemKey = "Gy_SupType";
            // This list query shows only non-stopped categories, ordered by HItemID, with the
            // number and name under display aliases.
            this.SQLName = "Select HItemID,HNumber 供应商分类代码,HName 供应商分类 "
                            + " from Gy_SupType where HStopflag=0 Order by HItemID ";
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
                // The row count is checked first because GetInfo reads Rows[0] without checking,
                // and an empty result would fail there.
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
                // Stopped categories are returned too, since this query does not filter on
                // HStopflag.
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
                // Replacing omodel with a new object means no field from a previously loaded
                // record carries over.
                omodel = new ClsGy_SupType_Model();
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

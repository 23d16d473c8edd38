/*
 * Reads and writes rows of the Gy_QCCheckClass table, a tree of records linked through HParentID
 * and HLevel. ClsGy_QCCheckClass_Ctl takes values from oModel (plus HOldNumber when editing) and
 * runs AddNew or ModifyByID in a single transaction per call. ClsGy_QCCheckClass_View queries by
 * ID or number and passes the DataSet to GetInfo, which copies the first row into omodel. SQL is
 * assembled by concatenation, with text passed through SqlStr.
 */
using System;
using SQLHelper;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL

{
    public class ClsGy_QCCheckClass_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance has its own connection; the transaction calls in AddNew and ModifyByID
        /// apply to it.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Must be set before ModifyByID, which sends it to h_p_Gy_UpdateNumber. If it is null,
        /// only "." is sent.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Values written by AddNew and ModifyByID. HavParentCode also overwrites its HItemID.
        /// </summary>
        public Model.ClsGy_QCCheckClass_Model oModel = new Model.ClsGy_QCCheckClass_Model();
        public ClsGy_QCCheckClass_Ctl()
        {
            // Table name concatenated into every statement of this class.
            MvarItemKey = "Gy_QCCheckClass";
            MvarReportTitle = "检验项目类别设置";
            oModel = new Model.ClsGy_QCCheckClass_Model();
        }

        /// <summary>
        /// Doubles single quotes for use inside a '...' literal, so a'b becomes a''b. Null returns
        /// null, which becomes '' once concatenated.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Flags are written as 1 or 0, numbers unquoted, and text quoted after SqlStr. The
                // value order must match the column list.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HUseFlag) " +
                        " Values('" + SqlStr(this.oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "','" + SqlStr(oModel.HUseFlag) + "')", ref ClsPub.sExeReturnInfo);
                // Marks the row whose HItemID equals the new row's HParentID as non-leaf, in the
                // same transaction as the insert.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                // Undoes both statements and rethrows, so AddNew returns true or throws.
                oCn.RollBack();
                throw er;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Replaces every editable column of row sItemID, including HParentID and HLevel.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlStr(this.oModel.HNumber) + "'," +
                                                              " HName='" + SqlStr(this.oModel.HName) + "'," +
                                                              " HShortNumber='" + SqlStr(this.oModel.HShortNumber) + "'," +
                                                              " HHelpCode='" + SqlStr(this.oModel.HHelpCode) + "'," +
                                                              " HLevel=" + oModel.HLevel.ToString() + "," +
                                                              " HParentID=" + oModel.HParentID.ToString() + "," +
                                                              " HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," +
                                                              " HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + "," +
                                                              " HUseFlag='" + SqlStr(oModel.HUseFlag) + "'," +
                                                              " HRemark= '" + SqlStr(this.oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // The new and old numbers each get a trailing dot, so "B1" and "B0" are passed as
                // 'B1.' and 'B0.'. This runs after the row update in the same transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(this.oModel.HNumber) + ".','" + SqlStr(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the current parent after the edit.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                oCn.RollBack();
                throw er;
            }
        }

        /// <summary>
        /// Finds an active row (HStopflag=0) with HNumber equal to sCode other than sItemID. On a
        /// match it stores the first row's HItemID into oModel.HItemID and returns true.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet dS = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0) { return false; }
                else { oModel.HItemID = Convert.ToInt64(dS.Tables[0].Rows[0]["HItemID"]); return true; }
            }
            catch (Exception Er)
            {
                throw Er;
            }
        }
    }

    public class ClsGy_QCCheckClass_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Replaced by GetInfo on each successful read.
        /// </summary>
        public Model.ClsGy_QCCheckClass_Model omodel = new Model.ClsGy_QCCheckClass_Model();
        public ClsGy_QCCheckClass_View()
        {
            MvarReportTitle = "检验项目类别设置";
            MvarItemKey = "Gy_QCCheckClass";
            // The lookup list holds active rows only, ordered by HItemID, with display aliases for
            // the number and name columns.
            SQLName = "Select HItemID,HNumber 代码,HName 名称 from Gy_QCCheckClass where HStopflag=0 Order by HItemID ";
        }

        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization; oCn is not released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false if no row has this HItemID; otherwise GetInfo fills omodel.
                DataSet dS = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0) { return false; }
                else { return GetInfo(dS); }
            }
            catch (Exception Er)
            {
                throw Er;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Stopped rows are included here. If the number occurs more than once, GetInfo
                // uses the first row returned.
                DataSet dS = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0) { return false; }
                else { return GetInfo(dS); }
            }
            catch (Exception Er)
            {
                throw Er;
            }
        }

        /// <summary>
        /// Copies only row 0 of table 0 into a new omodel, so callers must check that a row exists.
        /// Every column goes through the ClsPub conversion helpers rather than direct casts. Any
        /// exception is rethrown.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                this.omodel = new Model.ClsGy_QCCheckClass_Model();
                this.omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                this.omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                this.omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                this.omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                this.omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                this.omodel.HUseFlag = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HUseFlag"]);

                return true;
            }
            catch (Exception Er)
            {
                throw Er;
            }
        }
    }
}

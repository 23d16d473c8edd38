/*
 * Reads and writes rows of the Gy_QCCheckItem table, a tree linked by HParentID and HLevel, where
 * each row also carries a numeric HQCCheckClassID. ClsGy_QCCheckItem_Ctl writes the values held in
 * oModel, using HOldNumber when editing, and runs each AddNew or ModifyByID inside one
 * transaction. ClsGy_QCCheckItem_View fetches a row by ID or number and hands the DataSet to
 * GetInfo, which copies row 0 into omodel. Statements are concatenated strings, and text values
 * are escaped by SqlStr.
 */
using System;
using SQLHelper;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL

{
    public class ClsGy_QCCheckItem_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance has its own connection, and the transaction methods in AddNew and
        /// ModifyByID act on it.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Sent to h_p_Gy_UpdateNumber by ModifyByID, so it is set beforehand. A null value sends
        /// only ".".
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Source of every value written, and also receives the HItemID found by HavParentCode.
        /// </summary>
        public Model.ClsGy_QCCheckItem_Model oModel = new Model.ClsGy_QCCheckItem_Model();
        public ClsGy_QCCheckItem_Ctl()
        {
            // Table name used in every statement here.
            MvarItemKey = "Gy_QCCheckItem";
            MvarReportTitle = "检验项目";
            oModel = new Model.ClsGy_QCCheckItem_Model();
        }

        /// <summary>
        /// Doubles single quotes, e.g. it's becomes it''s. Null returns null and becomes the
        /// literal ''.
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
                // HQCCheckClassID is the last column and is written unquoted as a number. Flags
                // are written as 1 or 0, and the value order must follow the column list.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HUseFlag,HQCCheckClassID) " +
                        " Values('" + SqlStr(this.oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "','" + SqlStr(oModel.HUseFlag) + "'," + oModel.HQCCheckClassID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the row named by the new row's HParentID, inside the same
                // transaction.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                // Rolls back the insert and the parent update together and rethrows, so the method
                // returns true or throws.
                oCn.RollBack();
                throw er;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites all editable columns of row sItemID, including HQCCheckClassID,
                // HParentID and HLevel.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlStr(this.oModel.HNumber) + "'," +
                                                              " HName='" + SqlStr(this.oModel.HName) + "'," +
                                                              " HShortNumber='" + SqlStr(this.oModel.HShortNumber) + "'," +
                                                              " HHelpCode='" + SqlStr(this.oModel.HHelpCode) + "'," +
                                                              " HLevel=" + oModel.HLevel.ToString() + "," +
                                                              " HParentID=" + oModel.HParentID.ToString() + "," +
                                                              " HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," +
                                                              " HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + "," +
                                                              " HUseFlag='" + SqlStr(oModel.HUseFlag) + "'," +
                                                               " HQCCheckClassID=" + oModel.HQCCheckClassID.ToString() + "," +
                                                              " HRemark= '" + SqlStr(this.oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Passes the table name and the new and old numbers, each with a dot appended:
                // "C2" and "C1" become 'C2.' and 'C1.'. This runs in the same transaction after
                // the update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(this.oModel.HNumber) + ".','" + SqlStr(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the parent now stored in HParentID.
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
        /// Matches active rows with HNumber equal to sCode other than sItemID. On a hit, the first
        /// row's HItemID overwrites oModel.HItemID and the method returns true.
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

    public class ClsGy_QCCheckItem_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Receives a fresh instance from each successful GetInfo.
        /// </summary>
        public Model.ClsGy_QCCheckItem_Model omodel = new Model.ClsGy_QCCheckItem_Model();
        public ClsGy_QCCheckItem_View()
        {
            MvarReportTitle = "检验项目设置";
            MvarItemKey = "Gy_QCCheckItem";
            // Lists active rows by HItemID and shows HQCCheckClassID as its raw numeric value.
            SQLName = "Select HItemID,HNumber 代码,HName 名称 ,HQCCheckClassID 检验项目类别 from Gy_QCCheckItem where HStopflag=0 Order by HItemID ";
        }

        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization and leaves oCn as is.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false when no row has this HItemID; otherwise it returns the result of
                // GetInfo.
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
                // Does not filter on HStopflag, so stopped rows can be returned. With duplicate
                // numbers, GetInfo reads the first row.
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
        /// Reads row 0 of table 0 only, so a row must exist. All columns, HQCCheckClassID included,
        /// go through the ClsPub conversion helpers. Exceptions are rethrown.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                this.omodel = new Model.ClsGy_QCCheckItem_Model();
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
                this.omodel.HQCCheckClassID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HQCCheckClassID"]);
                
                return true;
            }
            catch (Exception Er)
            {
                throw Er;
            }
        }
    }
}

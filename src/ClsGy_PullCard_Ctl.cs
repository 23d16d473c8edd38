/*
 * Reads and writes rows of the Gy_PullCard table, whose rows form a tree through HParentID and
 * HLevel and carry material, quantity and area columns. ClsGy_PullCard_Ctl handles writes: the
 * caller fills oModel (and HOldNumber before editing), then calls AddNew or ModifyByID, and each
 * call runs its statements in one transaction on the instance's own connection.
 * ClsGy_PullCard_View handles reads: GetInfoByID or GetInfoByNumber runs a query and passes the
 * DataSet to GetInfo, which copies the first row into omodel. Every statement is built by string
 * concatenation, with text values escaped by SqlStr.
 */
using System;
using SQLHelper;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL

{
    public class ClsGy_PullCard_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance has its own connection object; BeginTran, Commit and RollBack in AddNew
        /// and ModifyByID act on it, so the statements in one call commit or roll back together.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Number the record had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so
        /// the caller sets it first; if it is left null, only "." is passed, because SqlStr returns
        /// null and concatenation treats null as empty.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Input for AddNew and ModifyByID. HavParentCode also writes into its HItemID.
        /// </summary>
        public Model.ClsGy_PullCard_Model oModel = new Model.ClsGy_PullCard_Model();
        public ClsGy_PullCard_Ctl()
        {
            // Used as the table name in every statement in this class.
            MvarItemKey = "Gy_PullCard";
            MvarReportTitle = "拉动卡设置";
            oModel = new Model.ClsGy_PullCard_Model();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal: O'Neil becomes
        /// O''Neil. Null stays null and ends up as an empty literal '' in the SQL.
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
                // Text fields are quoted after SqlStr, numbers are written unquoted through
                // ToString, and the two flags are written as 1 or 0. The column list and the value
                // list must stay in the same order.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HMaterID,HMaterNumber,HMaterDesc,HMinQty,HPullQty,HMaterType,HAreaID,HLevel,HEndFlag,HStopflag,HRemark,HUseFlag) " +
                        " Values('" + SqlStr(this.oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HMaterID.ToString() + ",'" + SqlStr(oModel.HMaterNumber) + "','" + SqlStr(oModel.HMaterDesc) + "'," + oModel.HMinQty.ToString() + "," + oModel.HPullQty.ToString() + "," + oModel.HMaterType.ToString() + "," + oModel.HAreaID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "','" + SqlStr(oModel.HUseFlag) + "')", ref ClsPub.sExeReturnInfo);
                // The parent now has a child, so its HEndflag is cleared. Only the row whose
                // HItemID equals the new row's HParentID changes, and the insert and this update
                // share one transaction.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                // A failure in either statement undoes both, and the exception goes back to the
                // caller. AddNew therefore returns true or throws, and never returns false.
                oCn.RollBack();
                throw er;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every editable column of row sItemID, HParentID and HLevel included,
                // with oModel's values. HItemID itself is not changed.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlStr(this.oModel.HNumber) + "'," +
                                                              " HName='" + SqlStr(this.oModel.HName) + "'," +
                                                              " HShortNumber='" + SqlStr(this.oModel.HShortNumber) + "'," +
                                                              " HHelpCode='" + SqlStr(this.oModel.HHelpCode) + "'," +
                                                              " HLevel=" + oModel.HLevel.ToString() + "," +
                                                              " HParentID=" + oModel.HParentID.ToString() + "," +
                                                              " HMaterID=" + oModel.HMaterID.ToString() + "," +
                                                              " HMaterNumber='" + SqlStr(oModel.HMaterNumber) + "'," +
                                                              " HMaterDesc='" + SqlStr(oModel.HMaterDesc) + "'," +
                                                              " HMinQty=" + oModel.HMinQty.ToString() + "," +
                                                              " HPullQty=" + oModel.HPullQty.ToString() + "," +
                                                              " HMaterType=" + oModel.HMaterType.ToString() + "," +
                                                              " HAreaID=" + oModel.HAreaID.ToString() + "," +
                                                              " HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," +
                                                              " HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + "," +
                                                              " HUseFlag='" + SqlStr(oModel.HUseFlag) + "'," +
                                                              " HRemark= '" + SqlStr(this.oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Passes the table name and both numbers, each with a dot appended: new "A01" and
                // old "A00" become 'A01.' and 'A00.'. This runs after the row update and inside
                // the same transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(this.oModel.HNumber) + ".','" + SqlStr(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the parent now stored in HParentID, as AddNew does.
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
        /// Looks for a row with HStopflag=0 whose HNumber equals sCode and whose HItemID is not
        /// sItemID. On a match, the first returned row's HItemID is stored in oModel.HItemID, so
        /// this call overwrites that field. Stopped rows never match.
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

        /// <summary>
        /// Uses the same filter as HavParentCode but only reports whether a match exists and leaves
        /// oModel unchanged. For example, row 5 numbered "01" checking (5, "01") gives false unless
        /// another active row also has "01".
        /// </summary>
        public bool HavSameNumberJY(long sItemID, String sNumber)
        {
            try
            {
                DataSet dS = oCn.RunProcReturn("Select HItemID from " + this.MvarItemKey + " Where HItemID<>" + sItemID.ToString() + " and HNumber='" + SqlStr(sNumber) + "' and HStopflag=0", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0) { return false; }
                else { return true; }
            }
            catch (Exception Er)
            {
                throw Er;
            }
        }
    }

    public class ClsGy_PullCard_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Output of GetInfo. Each successful read replaces it with a fresh instance.
        /// </summary>
        public Model.ClsGy_PullCard_Model omodel = new Model.ClsGy_PullCard_Model();

        public ClsGy_PullCard_View()
        {
            MvarReportTitle = "拉动卡设置";
            MvarItemKey = "Gy_PullCard";
            // The lookup list shows only rows with HStopflag=0, ordered by HItemID, with display
            // aliases on the number and name columns.
            SQLName = "Select HItemID,HNumber 拉动卡代码,HName 拉动卡 from Gy_PullCard where HStopflag=0 Order by HItemID ";
        }

        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization and does not touch oCn.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false when no row matches; otherwise the result of GetInfo.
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
                // There is no HStopflag filter here, so stopped rows are found too. If several
                // rows share the number, GetInfo takes the first one returned.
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
        /// Reads only row 0 of table 0, so at least one row must exist; both GetInfoBy methods
        /// check this first. Text columns are trimmed, and DBNull in them becomes an empty string
        /// through ToString. The Convert calls and the (Boolean) casts throw on DBNull, and the
        /// exception is rethrown.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                this.omodel = new Model.ClsGy_PullCard_Model();
                this.omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                this.omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                this.omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                this.omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);

                this.omodel.HMaterID = Convert.ToInt64(DS.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HMaterNumber = DS.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                this.omodel.HMaterDesc = DS.Tables[0].Rows[0]["HMaterDesc"].ToString().Trim();
                // Quantities and HMaterType are read as Int32, while the ID columns and HLevel are
                // read as Int64.
                this.omodel.HMinQty = Convert.ToInt32(DS.Tables[0].Rows[0]["HMinQty"]);
                this.omodel.HPullQty = Convert.ToInt32(DS.Tables[0].Rows[0]["HPullQty"]);
                this.omodel.HMaterType = Convert.ToInt32(DS.Tables[0].Rows[0]["HMaterType"]);
                this.omodel.HAreaID = Convert.ToInt64(DS.Tables[0].Rows[0]["HAreaID"]);

                this.omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = (Boolean)DS.Tables[0].Rows[0]["HEndFlag"];
                this.omodel.HStopflag = (Boolean)DS.Tables[0].Rows[0]["HStopflag"];
                this.omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HUseFlag = DS.Tables[0].Rows[0]["HUseFlag"].ToString().Trim();
                return true;
            }
            catch (Exception Er)
            {
                throw Er;
            }
        }
    }
}

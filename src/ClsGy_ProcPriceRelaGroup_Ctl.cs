/*
 * Reads and writes rows of the Gy_ProcPriceRelaGroup table, a tree of records linked by HParentID
 * with level, end and stop flags. The Ctl class inserts or updates a row from oModel and clears
 * HEndflag on the parent, all inside one BeginTran/Commit pair, and calls RollBack and rethrows on
 * failure. The View class loads a row by id or number into a fresh omodel. Unlike the section and
 * process tables, its GetInfo reads columns through the ClsPub conversion helpers.
 */
using System;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using SQLHelper;
using Model;

namespace DAL
{
    /// <summary>
    /// Write side for Gy_ProcPriceRelaGroup. Every statement uses MvarItemKey as the table name.
    /// </summary>
    public class ClsGy_ProcPriceRelaGroup_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// ModifyByID sends this, with a trailing dot, as the old number to h_p_Gy_UpdateNumber. A
        /// null value becomes '.' after Esc.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Transaction calls and statements in one method all go through this connection object.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// The caller fills this before AddNew or ModifyByID. HavParentCode overwrites its HItemID
        /// on a match.
        /// </summary>
        public ClsGy_ProcPriceRelaGroup_Model oModel = new ClsGy_ProcPriceRelaGroup_Model();
        public ClsGy_ProcPriceRelaGroup_Ctl()
        {
            MvarItemKey = "Gy_ProcPriceRelaGroup";
            MvarReportTitle = "定额归集组设置";
            oModel = new ClsGy_ProcPriceRelaGroup_Model();
        }

        /// <summary>
        /// Inserts nine columns from oModel, with booleans as 1 or 0 and text escaped by
        /// ClsSqlText.Esc; HItemID is not supplied. It then clears HEndflag on the row whose
        /// HItemID is HParentID, so the parent no longer counts as an end row. Returns true, or
        /// rolls back and rethrows.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update commit together or not at all.
                oCn.BeginTran();
                //--插入当前记录
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  " +
                    " Values('" + ClsSqlText.Esc(oModel.HNumber) + "','" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," +
                            Convert.ToString((oModel.HEndFlag ? 1 : 0)) + "," + Convert.ToString((oModel.HStopflag ? 1 : 0)) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                //--修改父级的末级标识
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e){

                oCn.RollBack();
                throw e;    }
        }
        /// <summary>
        /// Rewrites row sItemID with oModel's values, renumbers through h_p_Gy_UpdateNumber, then
        /// clears HEndflag on the new parent. All of these run in one transaction that is rolled
        /// back on error.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                //--修改记录
                oCn.RunProc("Update " + MvarItemKey + " set  " +
                                " HNumber='" + ClsSqlText.Esc(oModel.HNumber) +
                                "',HName='" + ClsSqlText.Esc(oModel.HName) +
                                "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) +
                                "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) +
                                "',HLevel=" + oModel.HLevel.ToString() +
                                ",HParentID=" + oModel.HParentID.ToString() +
                                ",HEndflag=" + Convert.ToString((oModel.HEndFlag ? 1 : 0)) +
                                ",HStopflag=" + Convert.ToString((oModel.HStopflag ? 1 : 0)) +
                                ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) +
                                "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Both numbers get a trailing dot: new 03.02 and old 03.01 are passed as '03.02.'
                // and '03.01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                
                //--修改父级的末级标识
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                
                oCn.Commit();
                return true;
            }
            catch (Exception e){

                oCn.RollBack();
                throw e;    }
        }

        /// <summary>
        /// Looks for a different, non-stopped row whose HNumber equals sCode. It returns true and
        /// copies that row's HItemID into oModel.HItemID; otherwise it returns false and leaves the
        /// model unchanged.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(DSInfo.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }
    }


    /// <summary>
    /// Read side for Gy_ProcPriceRelaGroup. Lookups by id and number fill omodel from the first
    /// matching row.
    /// </summary>
    public class ClsGy_ProcPriceRelaGroup_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_ProcPriceRelaGroup_Model omodel = new ClsGy_ProcPriceRelaGroup_Model();

        public ClsGy_ProcPriceRelaGroup_View()
        {
            MvarReportTitle = "定额归集组设置";
            MvarItemKey = "Gy_ProcPriceRelaGroup";
            // The list query returns only rows with HStopflag 0, by HItemID, with number and name
            // aliased as display headings.
            SQLName = "Select HItemID,HNumber 定额归集组代码,HName 定额归集组 from Gy_ProcPriceRelaGroup where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Suppresses finalization and releases nothing else.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Returns false on no match. Otherwise it loads the first row through GetInfo.
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DSInfo);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Exact match on the escaped number; when numbers repeat, only the first row returned is
        /// loaded.
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DSInfo);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Creates a new omodel and fills it from row 0 through ClsPub.isLong, isStrNull and isBool
        /// instead of direct casts. An empty table fails on Rows[0], so callers check the row count
        /// first.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_ProcPriceRelaGroup_Model();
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
            catch (Exception e) { throw e; }
        }
    }
}

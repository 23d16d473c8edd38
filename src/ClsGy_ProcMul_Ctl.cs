/*
 * Reads and writes rows of the Gy_ProcMul table, where rows form a tree through HParentID and
 * carry level, end and stop flags. The Ctl class builds INSERT and UPDATE text from its oModel and
 * runs it together with a parent-flag update between BeginTran and Commit. On any failure it calls
 * RollBack and rethrows. The View class selects a row by id, number or name and copies the first
 * returned row into a fresh omodel through GetInfo. Callers fill oModel before AddNew, and also
 * HOldNumber before ModifyByID.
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
    /// Write side for Gy_ProcMul. MvarItemKey, set in the constructor, is spliced into every
    /// statement as the table name, so it must stay a plain table identifier.
    /// </summary>
    public class ClsGy_ProcMul_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// ModifyByID passes this, with a dot appended, as the third argument of
        /// h_p_Gy_UpdateNumber. If it is left null, Esc turns it into an empty string and the
        /// argument becomes '.'.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Every method of one instance runs BeginTran, RunProc, Commit and RollBack on this same
        /// object.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the values the caller fills before AddNew or ModifyByID. HavParentCode also writes
        /// a found HItemID into it.
        /// </summary>
        public ClsGy_ProcMul_Model oModel = new ClsGy_ProcMul_Model();
        public ClsGy_ProcMul_Ctl()
        {
            MvarItemKey = "Gy_ProcMul";
            MvarReportTitle = "工段设置";
            // Replaces the instance from the field initializer, so a new Ctl always starts with an
            // empty model.
            oModel = new ClsGy_ProcMul_Model();
        }

        /// <summary>
        /// Inserts oModel as a new row, then sets HEndflag=0 on the row whose HItemID equals
        /// oModel.HParentID. Text goes through ClsSqlText.Esc, so A'B is written as 'A''B', and
        /// booleans are written as 1 or 0. HItemID is not in the column list. It returns true on
        /// success; a failure rolls back and rethrows instead of returning false.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                // Both statements run between this call and Commit. When HParentID is 0, the
                // parent update can only touch a row whose HItemID is 0.
                oCn.BeginTran();
                //--插入当前记录
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HDeptID,HProcType_N)  "+
                    " Values('" + ClsSqlText.Esc(oModel.HNumber) + "','" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," +
                            Convert.ToString((oModel.HEndFlag ? 1 : 0)) + "," + Convert.ToString((oModel.HStopflag ? 1 : 0)) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "'," + oModel.HDeptID.ToString() + ",'" + ClsSqlText.Esc(oModel.HProcType_N) + "')", ref ClsPub.sExeReturnInfo);
                //--修改父级的末级标识
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e){

                // Undoes what ran since BeginTran, then rethrows so the caller still sees the
                // error.
                oCn.RollBack();
                throw e;    }
        }
        /// <summary>
        /// Overwrites every editable column of row sItemID from oModel, leaving HItemID unchanged.
        /// It then runs h_p_Gy_UpdateNumber with the new and old numbers and clears HEndflag on the
        /// new parent. All three statements share one BeginTran/Commit pair.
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
                                "',HProcType_N='" + ClsSqlText.Esc(oModel.HProcType_N) +
                                "',HLevel=" + oModel.HLevel.ToString() +
                                ",HParentID=" + oModel.HParentID.ToString() +
                                ",HDeptID=" + oModel.HDeptID.ToString() +
                                ",HEndflag=" + Convert.ToString((oModel.HEndFlag ? 1 : 0)) +
                                ",HStopflag=" + Convert.ToString((oModel.HStopflag ? 1 : 0)) +
                                ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) +
                                "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // A dot is appended to each number: a new number 02.01 with HOldNumber 02 is
                // passed as '02.01.' and '02.'. This runs after the row update, so the row already
                // holds the new number.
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
        /// Returns true when some other row with HStopflag 0 already has HNumber sCode. Row sItemID
        /// and stopped rows are excluded, so saving a row with its own unchanged number finds no
        /// clash.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                // On a match, the first row's HItemID overwrites oModel.HItemID. When nothing
                // matches, the model is left as it was.
                oModel.HItemID = Convert.ToInt64(DSInfo.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }
    }


    /// <summary>
    /// Read side for Gy_ProcMul. Each successful lookup replaces omodel with the first row found.
    /// </summary>
    public class ClsGy_ProcMul_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_ProcMul_Model omodel = new ClsGy_ProcMul_Model();

        public ClsGy_ProcMul_View()
        {
            MvarReportTitle = "工段设置";
            MvarItemKey = "Gy_ProcMul";
            // The listing shows only rows with HStopflag 0, ordered by HItemID, with number and
            // name aliased to display headings.
            SQLName = "Select HItemID,HNumber 工段代码,HName 工段 from Gy_ProcMul where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; nothing is released here.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Returns false when no row has this id, otherwise the result of GetInfo. The id is
        /// written as a quoted literal.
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
        /// Matches HNumber exactly after escaping. If several rows share a number, only the first
        /// one returned is loaded.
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
        /// Matches the argument against HName, not HNumber. If names repeat, only the first row
        /// returned is loaded.
        /// </summary>
        public override bool GetInfoByName(string sNumber)
        {
            try
            {
                DataSet DSInfo = new DataSet();
                DSInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSInfo.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DSInfo);
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Builds a new omodel from row 0 of table 0, so an empty table throws here; the lookup
        /// methods check the row count first. Text columns use ToString().Trim(), which turns
        /// DBNull into an empty string. The Convert.ToInt64 calls and the bool casts throw on
        /// DBNull, and the catch rethrows.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_ProcMul_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (System.Boolean)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (System.Boolean)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HProcType_N = DS.Tables[0].Rows[0]["HProcType_N"].ToString().Trim();
                omodel.HDeptID = Convert.ToInt64(DS.Tables[0].Rows[0]["HDeptID"]);

                return true;
            }
            catch (Exception e) { throw e; }
        }
    }
}

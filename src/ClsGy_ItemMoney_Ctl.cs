/*
 * Inserts and updates rows of the table named by MvarItemKey using the fields of oModel, and
 * checks whether an active row already uses a given number. AddNew and ModifyByID each run their
 * statements in one transaction on the shared ClsCN connection. They commit only after every
 * statement succeeds, and on any exception they roll back and rethrow. Both also set HEndflag to 0
 * on the row whose HItemID equals oModel.HParentID. Callers fill oModel, and HOldNumber before
 * ModifyByID, ahead of the call.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;




namespace DAL
{
    public class ClsGy_ItemMoney_Ctl:ClsGy_Base_Ctl 
    {
        
        /// <summary>
        /// The number the record had before editing, which ModifyByID passes to
        /// h_p_Gy_UpdateNumber. If it is null, SqlStr turns it into an empty string, so only a
        /// period is sent.
        /// </summary>
        public string  HOldNumber;
        ClsCN oCn = new ClsCN();
        public ClsGy_ItemMoney_Model  oModel=new ClsGy_ItemMoney_Model ();

        public ClsGy_ItemMoney_Ctl()
        { MvarItemKey = "Gy_ItemMoney"; MvarReportTitle = "费用项目设置"; oModel = new ClsGy_ItemMoney_Model(); }

        private static string SqlStr(string sValue) { return sValue == null ? "" : sValue.Replace("'", "''"); }

        
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();               
                // Booleans are written as 1 or 0, numbers are written unquoted through ToString,
                // and text fields go through SqlStr inside quotes.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HPrice,HRate) " +
                    " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) +
                    "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + 
                    "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) +"',"+oModel.HPrice.ToString()+","+oModel.HRate.ToString()+ ")",ref ClsPub.sExeReturnInfo);
                // Runs inside the same transaction as the insert, so if this statement fails the
                // new row is rolled back too. When no row has HItemID equal to HParentID, it
                // changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e) { oCn.RollBack(); throw e; }
        }


        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The target row is chosen by sItemID, not by oModel.HItemID, so the caller
                // decides which row is overwritten.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) +
                    "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HPrice=" + oModel.HPrice.ToString() + ",HRate=" + oModel.HRate.ToString() + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Sends the table key and the new and old numbers, each number followed by a
                // period. For example, HNumber 0102 and HOldNumber 0101 give exec
                // h_p_Gy_UpdateNumber 'Gy_ItemMoney','0102.','0101.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','"+ SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Only the parent that HParentID now names is updated. A parent the record had
                // before the edit keeps its current HEndflag.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e) { oCn.RollBack(); throw e; }
        }


        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Searches only rows with HStopflag 0 and leaves out the row sItemID, so when a
                // record is being edited its own number does not count as a clash.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // A match overwrites oModel.HItemID with the found row's ID, so any later save
                // that reads oModel sees this value.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }


}//Class Over
}//NameSpace Over

/*
 * Writes records to the Gy_MouldWare table, a tree linked by HParentID and HLevel. The caller
 * fills oModel, and sets HOldNumber before a modify, then calls AddNew or ModifyByID. Each runs
 * its SQL on oCn in one transaction and afterwards marks the parent row HEndflag=0. HavParentCode
 * checks whether another active row has a given number and, if so, places that row's ID in oModel.
 */
using Model;
using DBUtility;
using System.Data;
using System;
using Pub_Class;

namespace DAL
{
    public class ClsGy_MouldWare_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// The record's number before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set first; if it is null, Quote turns it into an empty string.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// The single connection object for this instance; each method's statements run on it
        /// between BeginTran and Commit or RollBack.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Values for the insert or update; HavParentCode also writes HItemID here. The constructor
        /// swaps in a fresh instance.
        /// </summary>
        public ClsGy_MouldWare_Model oModel = new ClsGy_MouldWare_Model();
        public ClsGy_MouldWare_Ctl()
        {
            MvarItemKey = "Gy_MouldWare";
            MvarReportTitle = "模具仓库设置";
            oModel = new ClsGy_MouldWare_Model();
        }


        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans go in as 1 or 0, and HParentID and HLevel unquoted. Text is passed
                // through Quote, so A'1 is written as 'A''1'.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HAddress)  Values('"
                           + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()
                           + "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag) ? 1 : 0) + "," + Convert.ToString((oModel.HStopflag) ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "','" + ClsSqlText.Quote(oModel.HAddress) + "')", ref ClsPub.sExeReturnInfo);

                // The row named by the new record's HParentID now has a child, so it gets
                // HEndflag=0. When no row has that ID, the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                // Any failure undoes the insert and the parent update together, then the exception
                // is rethrown.
                oCn.RollBack();
                throw ee;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber)
                                + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                                + ",HEndflag=" + Convert.ToString((oModel.HEndFlag) ? 1 : 0) + ",HStopflag=" + Convert.ToString((oModel.HStopflag) ? 1 : 0)
                                + ",HAddress='" + ClsSqlText.Quote(oModel.HAddress) + "',HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Each number gets a trailing dot, so new 03.01 and old 03.02 are sent as '03.01.'
                // and '03.02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Uses the HParentID just saved, so only the current parent is marked; a former
                // parent is left untouched.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                oCn.RollBack();
                throw ee;
            }
        }
        /// <summary>
        /// Returns true when some active row (HStopflag=0) other than sItemID has HNumber equal to
        /// sCode. It then overwrites oModel.HItemID with that row's ID; with no match it returns
        /// false.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {

            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(),
                                                MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // With more than one match, the first returned row's ID is taken.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


    }
}

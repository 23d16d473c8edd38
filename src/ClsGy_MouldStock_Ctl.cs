/*
 * Writes records to the Gy_MouldStock table, a tree linked by HParentID and HLevel. Callers fill
 * the public oModel, set HOldNumber before a modify, then call AddNew or ModifyByID. Each of those
 * builds SQL text from the model and runs it on oCn between BeginTran and Commit. After writing
 * the row, each marks the parent row HEndflag=0. HavParentCode looks for another active row with a
 * given number and reports its ID through oModel.
 */
using Model;
using DBUtility;
using System.Data;
using System;
using Pub_Class;

namespace DAL
{
    public class ClsGy_MouldStock_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// The number the record had before editing. ModifyByID sends it to h_p_Gy_UpdateNumber, so
        /// set it before that call; if it is null, Quote turns it into an empty string.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Every statement in this class goes through this one object, so the statements of one
        /// method sit between the same BeginTran and Commit or RollBack.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Holds the values to write, and also receives HItemID from HavParentCode. The constructor
        /// replaces this first instance.
        /// </summary>
        public ClsGy_MouldStock_Model oModel = new ClsGy_MouldStock_Model();
        public ClsGy_MouldStock_Ctl()
        {
            MvarItemKey = "Gy_MouldStock";
            MvarReportTitle = "模具仓位设置";
            oModel = new ClsGy_MouldStock_Model();
        }


        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as 1 or 0 and IDs go in unquoted. Text passes through
                // Quote, so O'Neil is written as 'O''Neil'.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HAddress)  Values('"
                           + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()
                           + "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag) ? 1 : 0) + "," + Convert.ToString((oModel.HStopflag) ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "','" + ClsSqlText.Quote(oModel.HAddress) + "')", ref ClsPub.sExeReturnInfo);

                // The parent row is the one whose HItemID equals the new row's HParentID; it gets
                // HEndflag=0 because it now has a child. If no row has that ID, nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                // A failure in either statement undoes both, and the exception then goes back to
                // the caller.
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
                // Both numbers get a trailing dot: new 01.02 and old 01.03 are sent as '01.02.'
                // and '01.03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // This uses the HParentID just written, so only the new parent is marked; a
                // previous parent is not touched here.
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
        /// Returns true when an active row (HStopflag=0) other than sItemID has HNumber equal to
        /// sCode. In that case it copies that row's HItemID into oModel.HItemID, overwriting the
        /// value there; otherwise it returns false.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {

            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(),
                                                MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // If several rows match, only the first returned row's ID is kept.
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

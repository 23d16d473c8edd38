/*
 * Writes records to the Gy_Mould table, which has barcode, process ID and phase-flag columns
 * instead of tree columns. Fill oModel and HOldNumber, then call AddNew or ModifyByID. Each runs
 * its statements on oCn inside one transaction, calls h_p_Gy_UpdateNumber with the new and old
 * numbers, and updates HEndflag on the row named by oModel.HParentID. HavParentCode reports
 * whether another active row uses a given number.
 */
using Model;
using DBUtility;
using System.Data;
using System;
using Pub_Class;

namespace DAL
{
    public class ClsGy_Mould_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// The number before editing. Both AddNew and ModifyByID pass it to h_p_Gy_UpdateNumber; if
        /// it is null, Quote sends it as an empty string.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Used by every method, so one method's statements run between a single BeginTran and its
        /// Commit or RollBack.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Declared without an initializer; the constructor creates it, so it is non-null after
        /// construction.
        /// </summary>
        public ClsGy_Mould_Model oModel;
        public ClsGy_Mould_Ctl()
        {
            MvarItemKey = "Gy_Mould";
            MvarReportTitle = "模具设置";
            oModel = new ClsGy_Mould_Model();
        }


        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Calls the base class DeleteByID with oModel.HItemID before the insert.
                base.DeleteByID(oModel.HItemID);
                // The insert lists no HParentID or HLevel column. Flags become 1/0, HProcID goes
                // in unquoted, and text goes through Quote, so 5'A is written as '5''A'.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HBarCode,HName,HHelpCode,HStopflag,HRemark,HPhaseFlag,HhgNumber,HProcID)  Values('"
                           + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HBarCode) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "',"  
                           + Convert.ToString((oModel.HStopflag) ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) +  "'," 
                           + Convert.ToString((oModel.HPhaseFlag) ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HhgNumber) + "'," + oModel.HProcID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Unlike the other Ctl classes, the insert path also calls this; a dot is appended
                // to each number, as in 'M01.' and 'M00.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                // Undoes every statement in the transaction, then rethrows.
                oCn.RollBack();
                throw ee;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Updates the code, name, barcode, process and flag columns of row sItemID.
                // Booleans are written as 1 or 0.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode)
                                + "',HStopflag=" + Convert.ToString((oModel.HStopflag) ? 1 : 0) + ",HhgNumber='" + ClsSqlText.Quote(oModel.HhgNumber)
                                + "',HPhaseFlag=" + Convert.ToString((oModel.HPhaseFlag) ? 1 : 0) + ",HBarCode='" + ClsSqlText.Quote(oModel.HBarCode) + "',HProcID=" + oModel.HProcID.ToString()
                                + ",HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Takes the ID from oModel.HParentID, a value this class never writes into the
                // Gy_Mould row itself.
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
        /// sCode. It then copies that row's HItemID into oModel.HItemID, the value AddNew later
        /// passes to DeleteByID; with no match it returns false.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {

            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(),
                                                MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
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

/*
 * Writes records to the Gy_MouldType table, a tree linked by HParentID and HLevel. Fill oModel,
 * and set HOldNumber before a modify, then call AddNew or ModifyByID. Each runs its statements on
 * oCn inside one transaction and then clears HEndflag on the parent row. HMakeTime is stored as
 * quoted text. HavParentCode reports whether another active row uses a given number and puts that
 * row's ID in oModel.
 */
using Model;
using DBUtility;
using System.Data;
using System;
using Pub_Class;

namespace DAL
{
    public class ClsGy_MouldType_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// The pre-edit number, read only by ModifyByID for h_p_Gy_UpdateNumber; assign it before
        /// calling. If it is null, Quote yields an empty string.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Shared by every method here, so a method's statements run between one BeginTran and its
        /// Commit or RollBack.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Source of the values written; HavParentCode also stores a found HItemID in it. The
        /// constructor assigns a new instance.
        /// </summary>
        public ClsGy_MouldType_Model oModel = new ClsGy_MouldType_Model();
        public ClsGy_MouldType_Ctl()
        {
            MvarItemKey = "Gy_MouldType";
            MvarReportTitle = "模具分类设置";
            oModel = new ClsGy_MouldType_Model();
        }


        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Flags become 1/0 and IDs are written unquoted. Text fields, HMakeTime included,
                // go through Quote: a value like it's is written as 'it''s'.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime)  Values('"
                           + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + ","
                           + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag) ? 1 : 0) + "," + Convert.ToString((oModel.HStopflag) ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "','" + ClsSqlText.Quote(oModel.HMakeTime) + "')", ref ClsPub.sExeReturnInfo);
                // Runs after the insert and uses the new row's HParentID. That parent row gets
                // HEndflag=0; a parent ID with no matching row changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                // Undoes both statements on any failure before passing the exception on.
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
                                + ",HMakeTime='" + ClsSqlText.Quote(oModel.HMakeTime) + "',HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // A dot is appended to each number: new 02.01 and old 02.05 are sent as '02.01.'
                // and '02.05.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Uses HParentID as just saved, so a parent the row was moved away from keeps its
                // HEndflag.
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
        /// Looks for an active row (HStopflag=0), not sItemID, whose HNumber equals sCode. On a
        /// match it writes that row's HItemID into oModel.HItemID, replacing its value, and returns
        /// true; with no match it returns false.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {

            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(),
                                                MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // If several rows match, only the first returned row's ID is used.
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

/*
 * Reads and writes archive-cabinet rows in the Gy_ArchivesArk table through the public oModel. For
 * a write, the caller fills oModel, and for an edit also HOldNumber, then calls AddNew or
 * ModifyByID. Each runs all its statements in one transaction on the private connection, and on
 * any error it rolls back and rethrows. HavParentCode only reads: it looks for another active row
 * with a given number and writes that row's HItemID back into oModel.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;

namespace DAL
{
    public  class ClsGy_ArchivesArk_Ctl:ClsGy_Base_Ctl 
    {
        /// <summary>
        /// BeginTran, Commit and RollBack all act on this instance's connection, so the transaction
        /// covers every RunProc issued on it between them.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the values for the next insert or update, and receives the HItemID found by
        /// HavParentCode.
        /// </summary>
        public ClsGy_ArchivesArk_Model oModel = new ClsGy_ArchivesArk_Model();
        /// <summary>
        /// 旧的代码
        /// </summary>
        public string HOldNumber;
        public ClsGy_ArchivesArk_Ctl()
        {
            MvarItemKey = "Gy_ArchivesArk";
            this.MvarReportTitle = "档案柜设置";
            oModel = new Model.ClsGy_ArchivesArk_Model();
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. A'1
        /// becomes A''1. Null stays null, and concatenating null gives an empty string, so the
        /// column receives ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Both flags are written as 1 when true and 0 otherwise; the key HItemID is not
                // listed, so the database supplies it.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel," +
                                            "HEndFlag,HStopflag,HRemark)  Values('" +
                                                SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" +
                                                SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," +
                                                oModel.HLevel.ToString() + "," +
                                                Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," +
                                                Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" +
                                                SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the row whose HItemID equals HParentID. It is in the same
                // transaction, so the parent only changes if the insert succeeded; when no row has
                // that ID, nothing is updated.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Undoes both statements before the exception goes back to the caller.
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) +
                                            "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) +
                                            "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                                            ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) +
                                            ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                                            ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Passes the table name and the new and old numbers, each with a trailing dot.
                // Example: new 01 and old 02 give 'Gy_ArchivesArk','01.','02.'. It runs after the
                // row update and before the parent flag is cleared.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','"+SqlText(this.HOldNumber)+".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet oDs = new DataSet();
                // Matches only rows with HStopflag=0 whose HItemID differs from sItemID. Passing
                // the edited row's own ID keeps it from matching itself.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" +
                                SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // If several rows match, the first one returned is the one whose ID is stored;
                // this overwrites any HItemID already in oModel.
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

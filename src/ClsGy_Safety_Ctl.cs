/*
 * Writes records to the Gy_Safety table from the public oModel, which callers fill before calling.
 * AddNew and ModifyByID run their statements in one transaction on the private oCn, roll back and
 * rethrow on any exception, and otherwise return true. ModifyByID also needs HOldNumber set to the
 * number before editing. HavParentCode looks for another active row with a given number.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Model;
using Pub_Class;
using SQLHelper;

namespace DAL
{
	public  class ClsGy_Safety_Ctl:DBUtility.ClsGy_Base_Ctl
	{
        private ClsCN oCn = new ClsCN();
        public  Model.ClsGy_Safety_Model oModel = new Model.ClsGy_Safety_Model();
        /// <summary>
        /// Number before the edit; it goes out with a trailing dot, so null sends just '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Safety_Ctl()
        {
            MvarItemKey = "Gy_Safety";
            MvarReportTitle = "安全项目设置";
            oModel = new Model.ClsGy_Safety_Model();
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // Text passes through SqlText and booleans become 1 or 0, so HStopflag false is
                // written as 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,"
                    + "HEndFlag,HStopflag,HRemark) "
                    + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + ","
                    + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')"
                    , ref ClsPub.sExeReturnInfo);

                // Clears the end flag on the parent, which now has a child; if no row has that ID,
                // nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rolling back undoes the insert as well, and the exception then reaches the
                // caller.
                oCn.RollBack();
                throw (e);
            }
        }
        public override bool ModifyByID(long sItemID )
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "'"
                    + ",HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "'"
                    + " Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Example: renaming 04.02 to 04.07 passes the table name, '04.07.' and '04.02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw (e);
            }

        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Excluding sItemID stops a record from matching its own number; only rows with
                // HStopflag=0 count.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // With several matches the first row's ID is kept, overwriting oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }

        }

        /// <summary>
        /// Doubles single quotes, so a'b becomes a''b; null stays null and concatenates as empty,
        /// giving ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
	}
}

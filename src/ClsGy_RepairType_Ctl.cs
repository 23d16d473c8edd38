/*
 * Writes records to the Gy_RepairType table from the public oModel, which callers fill before
 * calling. AddNew and ModifyByID run their statements in one transaction on the private oCn, roll
 * back and rethrow on any exception, and otherwise return true. ModifyByID also needs HOldNumber
 * set beforehand. HavParentCode looks for another active row with a given number.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Model;
using Pub_Class;
using SQLHelper;

namespace DAL
{
	public  class ClsGy_RepairType_Ctl:DBUtility.ClsGy_Base_Ctl
	{
        private ClsCN oCn = new ClsCN();
        public  Model.ClsGy_RepairType_Model oModel = new Model.ClsGy_RepairType_Model();
        /// <summary>
        /// Number before editing; ModifyByID sends it with a dot appended, so null sends just '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_RepairType_Ctl()
        {
            MvarItemKey = "Gy_RepairType";
            MvarReportTitle = "维修方式设置";
            oModel = new ClsGy_RepairType_Model();
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // Strings pass through SqlText and booleans become 1 or 0, so HEndFlag true is
                // written as 1.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,"
                    + "HEndFlag,HStopflag,HRemark) "
                    + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + ","
                    + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')"
                    , ref ClsPub.sExeReturnInfo);

                // The parent now has a child, so its end flag is cleared; if no row has that ID,
                // nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Undo the insert too before rethrowing, so no row is left without its parent
                // update.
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
                // Example: changing 01.01 to 01.02 passes the table name, '01.02.' and '01.01.'.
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
                // Excluding sItemID keeps a record from matching its own number; stopped rows are
                // ignored.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }

        }

        /// <summary>
        /// Doubles single quotes so a'b becomes a''b inside the literal; null stays null and
        /// concatenates as empty, giving ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
	}
}

/*
 * Writes production-resource records to the Gy_Source table from the public oModel fields, using
 * one shared connection for every statement. A caller fills oModel, and also HOldNumber before
 * editing, then calls AddNew or ModifyByID. Each runs its statements in a transaction that commits
 * only when all of them succeed and otherwise rolls back and rethrows. HavParentCode finds another
 * active record with a given number and stores its ID in oModel.HItemID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using System.Windows.Forms;
using DBUtility;

namespace DAL
{
    public class ClsGy_Source_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// BeginTran, Commit and RollBack act on this instance, so every statement of a transaction
        /// must run through it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Source_Model oModel = new Model.ClsGy_Source_Model();
        /// <summary>
        /// Number before editing; it must be set before ModifyByID, which hands it to
        /// h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Source_Ctl()
        {
            MvarItemKey = "Gy_Source";
            MvarReportTitle = "生产资源设置";
            oModel = new Model.ClsGy_Source_Model();
        }

        /// <summary>
        /// Doubles single quotes so text stays inside its SQL literal; null passes through and ends
        /// up as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        override public bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // The column list and the value list must stay in the same order, 22 entries each.
                // Text fields are quoted and escaped, IDs and numeric fields go in bare through
                // ToString, and the two flags become 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HType,HRelationID,HCenterID,HEquipFileID_K3,HDeptID,HLevel,HEndFlag,HStopflag,HRemark,HProcID,HOverTimes ,HWorkTimes,HMaxWorkTimes,HMinAdd,HClassCount,HGroupID,HGroupK3ID) "
                               + " Values('" + SqlText(oModel.HNumber) + "','"
                               + SqlText(oModel.HName) + "','"
                               + SqlText(oModel.HHelpCode) + "','"
                               + SqlText(oModel.HShortNumber) + "',"
                               + oModel.HParentID .ToString()+ ",'"
                               + SqlText(oModel.HType) + "',"
                               + oModel.HRelationID .ToString()+ ","
                               + oModel.HCenterID .ToString()+ ","
                               + oModel.HEquipFileID_K3 .ToString()+ ","
                               + oModel.HDeptID .ToString()+ ","
                               + oModel.HLevel .ToString()+ ","
                               + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                               + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                               + SqlText(oModel.HRemark) + "'," + oModel.HProcID.ToString() + "," + oModel.HOverTimes.ToString() + "," + oModel.HWorkTimes.ToString() + "," + oModel.HMaxWorkTimes.ToString() + "," + oModel.HMinAdd.ToString() + "," + oModel.HClassCount.ToString() + "," + oModel.HGroupID .ToString()+ "," + oModel.HGroupK3ID .ToString()+ ")", ref ClsPub.sExeReturnInfo);
                // Inside the same transaction, the parent gets a child, so its HEndflag is
                // cleared. A HParentID that matches no row changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Exp)
            {
                oCn.RollBack();
                throw Exp;
            }
        }

        override public bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Rewrites every editable column of row sItemID from oModel. HItemID itself stays
                // unchanged, and a sItemID that matches no row updates nothing.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='"
                    + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString()
                    + ",HParentID=" + oModel.HParentID + ",HProcID=" + oModel.HProcID.ToString() + ",HEquipFileID_K3=" + oModel.HEquipFileID_K3.ToString() + ",HRelationID=" + oModel.HRelationID .ToString()+ ",HCenterID=" + oModel.HCenterID .ToString()+ ",HType='" + SqlText(oModel.HType) + "',HOverTimes=" + oModel.HOverTimes.ToString() + ",HWorkTimes=" + oModel.HWorkTimes.ToString() + ",HMaxWorkTimes=" + oModel.HMaxWorkTimes.ToString() + ",HMinAdd=" + oModel.HMinAdd.ToString() + ",HClassCount=" + oModel.HClassCount.ToString() + ",HGroupID=" + oModel.HGroupID .ToString()+ ",HGroupK3ID=" + oModel.HGroupK3ID .ToString()+ ",HDeptID=" + oModel.HDeptID .ToString()+ ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag="
                    + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo  );
                // Sends the table name, the new number and HOldNumber, each followed by a period,
                // to a stored procedure. Because it runs before the commit, its work is undone if
                // the parent update fails.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);               
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString() + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Exp)
            {
                oCn.RollBack();
                throw Exp;
            }
        }
        override public bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet oDS ;
                // The active-only filter and the excluded sItemID mean that, for sCode 01 and
                // sItemID 5, an active row 9 numbered 01 returns true and sets oModel.HItemID to
                // 9, while row 5 itself never counts.
                oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID .ToString()+ "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                oModel.HItemID = Convert.ToInt64(oDS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }
    }
}

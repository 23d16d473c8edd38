/*
 * Writes Gy_WorkPayType rows from the public oModel field. AddNew inserts the model, and
 * ModifyByID overwrites the row with the given ID and then calls h_p_Gy_UpdateNumber with the new
 * and old numbers. Each runs inside one oCn transaction that commits at the end or rolls back and
 * rethrows on any exception. Both then clear HEndflag on the parent row so it counts as a
 * non-leaf. Callers fill oModel first, and for ModifyByID they also set HOldNumber.
 */
using System;
using System.Linq;
using SQLHelper;
using Model;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    public class ClsGy_WorkPayType_Ctl : DBUtility.ClsGy_Base_Ctl
    {
       
        /// <summary>
        /// Number before the edit. It must be set before ModifyByID, which sends it with a trailing
        /// period to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
 

        SQLHelper.ClsCN oCn = new ClsCN();

        private static string SqlStr(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Read by AddNew and ModifyByID. HavParentCode overwrites its HItemID on a match.
        /// </summary>
        public ClsGy_WorkPayType_Model oModel = new Model.ClsGy_WorkPayType_Model();
        public ClsGy_WorkPayType_Ctl()
           
		{
            MvarItemKey = "Gy_WorkPayType";
            MvarReportTitle = "工资类型设置";
            oModel = new Model.ClsGy_WorkPayType_Model();
        }
        public override bool AddNew()
        {

            try
            {
                oCn.BeginTran();
                // Inserts nine columns: quoted text fields through SqlStr, numbers through
                // ToString, and the two flags as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber," +
                                               "HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
                                 " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," +
                                              oModel.HParentID.ToString() + ","+
                                              oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                //更新上级为 非末级
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // Saves the insert and the parent's non-leaf flag together. Neither is kept if the
                // other fails.
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {

                // Undoes any statement already run, then rethrows to the caller.
                oCn.RollBack();

                throw err;

            }
        }
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every listed column from oModel, selecting the row by sItemID. Unset
                // model fields replace the stored values.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) +
                            "',HShortNumber='" + SqlStr(oModel.HShortNumber) +
                            "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                             ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" +
                              Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                //在更新编号体系
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                //更新上级为 非末级
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // Commits the row update, the number update and the parent flag as one unit.
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;

            }

        }
        /// <summary>
        /// Returns true when an active row other than sItemID carries the number sCode. Stopped
        /// rows never match, and excluding sItemID keeps an edited row from finding itself.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            DataSet Ds = new DataSet();
            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Keeps the first match's ID in oModel.HItemID, replacing the model's own ID.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;

            }
            catch (Exception err)
            {
                throw err;

            }
        }
    }
}

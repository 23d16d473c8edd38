/*
 * Writes Gy_WorkType rows from the public oModel field. AddNew inserts the model, and ModifyByID
 * overwrites the row with the given ID and calls h_p_Gy_UpdateNumber with the new and old numbers.
 * Each runs in one oCn transaction that commits at the end or rolls back and rethrows on failure.
 * Both finish by clearing HEndflag on the parent row. Callers fill oModel before either call and
 * set HOldNumber before ModifyByID. HavParentCode finds another active row with a given number.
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
    public class ClsGy_WorkType_Ctl : DBUtility.ClsGy_Base_Ctl
    {
       
        /// <summary>
        /// Number the row had before editing. ModifyByID sends it with a trailing period to
        /// h_p_Gy_UpdateNumber, so it must be set first.
        /// </summary>
        public string HOldNumber;
 

        SQLHelper.ClsCN oCn = new ClsCN();

        private static string SqlStr(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Supplies every column AddNew and ModifyByID write. HavParentCode replaces its HItemID on
        /// a match.
        /// </summary>
        public ClsGy_WorkType_Model oModel = new Model.ClsGy_WorkType_Model();
        public ClsGy_WorkType_Ctl()
           
		{
            MvarItemKey = "Gy_WorkType";
            MvarReportTitle = "工种设置";
            oModel = new Model.ClsGy_WorkType_Model();
        }
        public override bool AddNew()
        {

            try
            {
                oCn.BeginTran();
                // HForEmp is written as quoted text through SqlStr. HPayMoney and HDayMoney are
                // written unquoted through ToString, and the flags are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber," +
                                               "HParentID,HForEmp,HLevel,HEndFlag,HStopflag,HRemark,HPayMoney,HDayMoney) " +
                                 " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," +
                                              oModel.HParentID.ToString() + ",'" + SqlStr(this.oModel.HForEmp) + "'," +
                                              oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "'," +
                                              this.oModel.HPayMoney.ToString() + ","+this.oModel.HDayMoney.ToString()+")", ref ClsPub.sExeReturnInfo);
                //更新上级为 非末级
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // Commits the insert and the parent's non-leaf flag together.
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {

                // Undoes any statement already run in this transaction, then rethrows the
                // exception to the caller.
                oCn.RollBack();

                throw err;

            }
        }
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every column, including HForEmp, HPayMoney and HDayMoney, is overwritten from
                // oModel. The target row is sItemID, not oModel.HItemID.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) +
                            "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HForEmp='"+SqlStr(this.oModel.HForEmp)+"'" +
                            ",HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                             ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + ",HStopflag=" +
                              Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",HPayMoney="+this.oModel.HPayMoney.ToString()+",HDayMoney="+this.oModel.HDayMoney.ToString()+",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                //在更新编号体系
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                //更新上级为 非末级
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // The row update, the number update and the parent flag commit together, so a
                // failure in any of them undoes all three.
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
        /// Returns true when an active row other than sItemID has the number sCode. Example: sCode
        /// '02' with sItemID 4, where active row 9 is numbered '02', returns true.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            DataSet Ds = new DataSet();
            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Only the first match is used. Its ID replaces oModel.HItemID.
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

/*
 * Writes transport company rows to Gy_ConveyComp from oModel. AddNew and ModifyByID run in a
 * transaction on the instance's ClsCN, committing on success and rolling back and rethrowing
 * otherwise. After writing, both set HEndflag to 0 on the row whose id is HParentID. ModifyByID
 * also passes the new number and HOldNumber to h_p_Gy_UpdateNumber. HavParentCode reports whether
 * an active row other than the given id already has a number.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
	/// <summary>
	/// ClsGy_ConveyComp_Ctl 的摘要说明
	/// </summary>
	public class ClsGy_ConveyComp_Ctl : DBUtility.ClsGy_Base_Ctl
	{
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Must hold the number from before the edit when ModifyByID runs.
        /// </summary>
        public string HOldNumber;

        public Model.ClsGy_ConveyComp_Model oModel = new Model.ClsGy_ConveyComp_Model();

        public ClsGy_ConveyComp_Ctl()
        {
            MvarItemKey = "Gy_ConveyComp";
            MvarReportTitle = "运输公司设置";
            oModel = new ClsGy_ConveyComp_Model();
        }

        private static string SqlStr(string sValue)
        {
            // Null becomes an empty string and each ' becomes '', e.g. A'B is written as A''B.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()    //增加
        {

            try
            {
                oCn.BeginTran();
                // HMakeTime is set by the database's getdate() at insert time, not taken from the
                // model.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HMakeTime,HRemark)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",getdate(),'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception q)
            {
                oCn.RollBack();
                throw q;
            }
        }
        public override bool ModifyByID(long sItemID)    //修改
        {
            try
            {
                oCn.BeginTran();
                // HMakeTime is not part of this update, so the value set at insert stays.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Numbers gain a trailing dot, e.g. a new 03 and an old 02 are passed as '03.' and
                // '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception q)
            {
                oCn.RollBack();
                throw q;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet My = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) +
                    "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (My.Tables[0].Rows.Count == 0) return (false);
                // Only the first matching row's id is kept.
                oModel.HItemID = Convert.ToInt64(My.Tables[0].Rows[0]["HItemID"]);
                return (true);
            }
            catch (Exception q)
            {
                throw q;
            }
        }
	}
}

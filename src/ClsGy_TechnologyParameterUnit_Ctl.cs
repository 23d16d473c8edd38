/*
 * Maintains the Gy_TechnologyParameterUnit table (process parameter units) through SQL strings run
 * on a private ClsCN connection. Callers fill the public oModel, and for edits also HOldNumber,
 * before calling AddNew or ModifyByID. Each write runs in one transaction that is rolled back and
 * rethrown on failure. After each write, the parent row's HEndflag is cleared. HavParentCode looks
 * up another active row by number and writes its id back into oModel.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
	///<summary>
	///类 ClsGy_TechnologyParameterUnit_Ctl 的摘要说明。
	///工艺参数单位
	///</summary>
	
    public class ClsGy_TechnologyParameterUnit_Ctl:ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Number the record had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_TechnologyParameterUnit_Model oModel = new ClsGy_TechnologyParameterUnit_Model();
        public ClsGy_TechnologyParameterUnit_Ctl()
        {
            // MvarItemKey also serves as the table name in every SQL statement below.
            MvarItemKey="Gy_TechnologyParameterUnit";
            MvarReportTitle="工艺参数单位设置";
            oModel = new ClsGy_TechnologyParameterUnit_Model();
           
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. a'b
        /// becomes a''b. Null stays null and concatenates as an empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
       
        #region 公用

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime,HMakeEmp) " +
                    " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "',getdate(),'" + SqlStr(oModel.HMakeEmp) + "')", ref ClsPub.sExeReturnInfo);

                // The new row hangs under HParentID, so that parent is marked as not an end node
                // (HEndflag=0).
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // Undoes both statements so the insert and the parent flag change never persist
                // apart, then rethrows.
                oCn.RollBack();
                throw Ex;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

               
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HMakeTime=getdate(),HMakeEmp ='" + SqlStr(oModel.HMakeEmp) + "',HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                // Sends the table name plus the new and old numbers with a dot appended, e.g.
                // 01.02 and 01.03 go as '01.02.' and '01.03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                // Runs after the update, so the parent named by the possibly changed HParentID is
                // the one flagged.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                oCn.RollBack();
                throw Ex;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Skips stopped rows and the item itself (HItemID<>sItemID), so a row's own number
                // never counts as a duplicate.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (ds.Tables[0].Rows.Count == 0) return false;

                // Side effect: the first match's id overwrites oModel.HItemID. The query has no
                // order by, so among duplicates the one chosen is not fixed.
                oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        #endregion
    }
}

/*
 * Saves records of table Gy_ClassTimePrjGroup, which carry a department ID and a group ID in
 * addition to the shared code, name and tree columns. The caller sets oModel, and for ModifyByID
 * also HOldNumber, before calling AddNew or ModifyByID. Each of these runs several statements
 * between oCn.BeginTran and oCn.Commit and calls RollBack on any exception before rethrowing.
 * HavParentCode looks for another active row with a given code and, on a match, stores that row's
 * ID in oModel.
 */
using System;
using System.Data; 
using SQLHelper;
using Pub_Class;
using Model;
 

namespace DAL
{

    /// <summary>
    /// ClsGy_ClassTimePrjGroup_Ctl 的摘要描述
    /// 功能：插入、更新
    /// </summary>
    public class ClsGy_ClassTimePrjGroup_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// A private helper per instance; the transaction calls of one method all go through it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        //要查询的类信息
        public string HOldNumber;
        /// <summary>
        /// Source of every value written by AddNew and ModifyByID, and target of the ID found by
        /// HavParentCode.
        /// </summary>
        public Model.ClsGy_ClassTimePrjGroup_Model oModel = new Model.ClsGy_ClassTimePrjGroup_Model();
        public ClsGy_ClassTimePrjGroup_Ctl()
        {
            MvarItemKey = "Gy_ClassTimePrjGroup";
            MvarReportTitle = "核算方式组设置";
            oModel = new Model.ClsGy_ClassTimePrjGroup_Model();
        }
        //插入新的信息
        public override bool AddNew()
        {
            try
            {
                
                oCn.BeginTran();
                // HDeptID and HGroupID are numeric and appended unquoted, like HParentID and
                // HLevel; the flags become 1 or 0. HItemID is left for the table to assign.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HDeptID,HGroupID)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "'," + oModel.HDeptID.ToString() + "," + oModel.HGroupID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Clears the end flag of the parent row, since it now has a child. If no row has
                // the ID in HParentID, nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // Any exception, whether from the insert or the parent update, rolls both back
                // before it is rethrown.
                oCn.RollBack();
                throw ex;
            }
        }
        //保存修改的信息
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The row with sItemID receives every listed column from oModel, including HDeptID
                // and HGroupID.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HDeptID=" + oModel.HDeptID.ToString() + ",HGroupID=" + oModel.HGroupID.ToString() + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString() + "", ref ClsPub.sExeReturnInfo);
                // Passes the table name, the new code and the old code, each code with a dot
                // appended, e.g. '0203.' and '0201.'. An unset HOldNumber yields '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Done after the update so that a parent chosen in this edit is flagged as having
                // children.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // Undoes the partial edit, including a completed row update, when a later step
                // fails.
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 判断父编码是否存在
        /// </summary>
        /// <returns>true,false</returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Looks only at active rows and skips sItemID itself, so editing a row does not
                // report its own code as a match.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString() + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Overwrites oModel.HItemID with the matching row's ID. For example, if row 12
                    // holds the code, oModel.HItemID becomes 12 and true is returned.
                    oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string s)
        {
            // Escapes quotes by doubling them, so a'b becomes a''b inside the literal.
            return s == null ? null : s.Replace("'", "''");
        }
    }
}

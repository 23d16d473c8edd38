/*
 * Saves rows of the Gy_DisposeWay table from the public oModel, which the caller fills first.
 * AddNew and ModifyByID each wrap their statements in a transaction on oCn, commit only after
 * every statement has run, and roll back and rethrow on any exception. Both methods then clear
 * HEndflag on the parent given by HParentID. HavParentCode looks for another active row with the
 * same number and copies its ID into oModel.HItemID.
 */
using System;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsGy_DisposeWay_Ctl :DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_DisposeWay_Model oModel = new Model.ClsGy_DisposeWay_Model();
        /// <summary>
        /// Set this to the number before the edit and before calling ModifyByID, which passes it to
        /// h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
        public ClsGy_DisposeWay_Ctl()
        {
            MvarItemKey = "Gy_DisposeWay";
            MvarReportTitle = "处理方案";
            oModel = new Model.ClsGy_DisposeWay_Model();
        }
        private static string SqlText(string sValue)
        {
            // Makes text fit between single quotes by doubling each one, so a'b becomes a''b. Null
            // passes through and concatenates as an empty string.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 增加新的数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HItemID is left out, so the table assigns it. HEndFlag and HStopflag are written
                // as 0 or 1.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                    + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'"
                    + "," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToInt32(oModel.HEndFlag) + "," + Convert.ToInt32(oModel.HStopflag)
                    + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Marks the parent as having children. A parent ID of a row that does not exist
                // updates nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e1)
            {
                oCn.RollBack();
                throw e1;
            }
        }
        /// <summary>
        /// 根据ID修改信息
        /// </summary>
        /// <param name="sItemID">ID值</param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The WHERE clause uses the sItemID argument; oModel.HItemID is not read here.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                    + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEndflag=" + Convert.ToInt32(oModel.HEndFlag) + ",HStopflag=" + Convert.ToInt32(oModel.HStopflag) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Runs only after the row update has succeeded, inside the same transaction. Both
                // numbers are passed with a trailing dot appended.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e1)
            {
                oCn.RollBack();
                throw e1;

            }
        }
        /// <summary>
        /// 判断是否存在同一个父编号,如存在更改内存中的值
        /// </summary>
        /// <param name="sCode">编号</param>
        /// <param name="sItemID">内码</param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // Overwrites oModel.HItemID with the first match's ID. A caller must not treat
                // that field as the edited row's own ID after this returns true.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
    }
}

/*
 * Writes rows of the Gy_InsuranceItem table, named in MvarItemKey by the constructor. AddNew
 * inserts the model's fields, HMakeTime among them, and then clears the parent row's HEndflag.
 * ModifyByID rewrites a row, calls h_p_Gy_UpdateNumber with the new and old numbers, and clears
 * the parent's HEndflag again. Each runs in one oCn transaction and returns true after commit, or
 * rolls back and rethrows. HavParentCode finds another active row by number and stores its id in
 * oModel.HItemID.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_InsuranceItem_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection helper this instance owns; the transaction begun in each write method lives
        /// on it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public string HOldNumber;
        public Model.ClsGy_InsuranceItem_Model oModel = new Model.ClsGy_InsuranceItem_Model();

        /// <summary>
        /// Turns each ' into '' so a value stays inside its quoted literal; null is returned
        /// unchanged and concatenates as empty text.
        /// </summary>
        private string SqlStr(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HMakeTime goes through Convert.ToString, so its text follows the current
                // culture's date format, and then through SqlStr before being quoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime)" +
                            " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "','" + SqlStr(Convert.ToString(oModel.HMakeTime)) + "')", ref ClsPub.sExeReturnInfo);
                // Marks the parent named by HParentID as no longer an end node; this runs after
                // the insert in the same transaction, so a failed insert leaves the parent
                // untouched.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Rewrites all listed columns of row sItemID, HMakeTime included, with the same
                // culture-formatted date text as AddNew.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) +
                            "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) +
                            "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() +
                            ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) +
                            ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                            ",HMakeTime='" + SqlStr(Convert.ToString(oModel.HMakeTime)) + "',HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Needs HOldNumber set to the number before the edit; each number is sent with a
                // dot appended, e.g. '03.' and '01.' when 01 is renumbered to 03, and a null
                // HOldNumber is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 判断一个父节点编号是否正确
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // A stopped row or the row with id sItemID never matches; otherwise the first
                // match's HItemID is left in oModel.HItemID.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


       
        /// <summary>
        /// Sets Gy_InsuranceItem as the table key, sets the report title and creates an empty
        /// model.
        /// </summary>
        public ClsGy_InsuranceItem_Ctl()
        {
            MvarItemKey = "Gy_InsuranceItem";
            MvarReportTitle = "保险项目设置";
            oModel = new Model.ClsGy_InsuranceItem_Model();
        }
    }
}

/*
 * Writes dormitory records to Gy_Dorm from the fields of oModel. AddNew inserts a row and
 * ModifyByID rewrites one by id. Each runs its statements on oCn inside one transaction,
 * committing at the end or rolling back and rethrowing on any exception. Each also clears HEndflag
 * on the row named by HParentID. HavParentCode checks whether another active row already uses a
 * number. Callers fill oModel, and HOldNumber before a modify, and only then make the call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    public class ClsGy_Dorm_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Must hold the number the record had before editing, because ModifyByID passes it to
        /// h_p_Gy_UpdateNumber together with the new number.
        /// </summary>
        public string HOldNumber = "";
        public ClsGy_Dorm_Model oModel = new ClsGy_Dorm_Model();

        public ClsGy_Dorm_Ctl()
            : base()
        {
            MvarItemKey = "Gy_Dorm";
            MvarReportTitle = "宿舍设置";

            oModel = new ClsGy_Dorm_Model();
        }

        private static string SqlText(string sValue)
        {
            // Null becomes an empty string and each single quote is doubled, e.g. It's becomes
            // It''s, so the value stays inside its quoted SQL literal.
            return (sValue ?? "").Replace("'", "''");
        }

        public override bool AddNew()  //单据内容写入库
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as 1 or 0, while HParentID, HLevel and HQty are appended
                // unquoted through ToString.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HQty)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HQty.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Only the row whose HItemID equals the new record's HParentID is changed; if no
                // row has that id, nothing is updated.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Undoes the insert and the parent update together before the exception is
                // rethrown to the caller.
                oCn.RollBack();
                throw err;
            }
        }
        public override bool ModifyByID(Int64 sItemID)  //按ID修改单据内容
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HQty=" + oModel.HQty.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing period, so new 0101 and old 0102 reach the procedure
                // as 0101. and 0102.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }
        public override bool HavParentCode(string sCode, Int64 sItemID)   //判定编号是否存在
        {
            DataSet Ds = new DataSet();

            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // On a match, oModel.HItemID is overwritten with the first matching row's id,
                // which changes the model a later AddNew or ModifyByID would use. Passing the
                // record's own id as sItemID keeps it from matching itself.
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

/*
 * Writes records of the Gy_BarCodeCheckType table, whose name the constructor stores in
 * MvarItemKey and every statement here splices in. Callers fill the public oModel, and set
 * HOldNumber before an edit, then call AddNew or ModifyByID. Each runs its SQL text on the
 * instance's own ClsCN between BeginTran and Commit, and on any exception rolls back and rethrows,
 * so a failure never comes back as false. Both writes end by setting HEndflag=0 on the row whose
 * HItemID equals oModel.HParentID.
 */
using System;
using System.Linq;

using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 档案控制类
    /// </summary>
    public class ClsGy_BarCodeCheckType_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        #region 事务对象
        private ClsCN oCn = new ClsCN();
        #endregion
        /// <summary>
        /// 档案模型
        /// </summary>
        public Model.ClsGy_BarCodeCheckType_Model oModel = new Model.ClsGy_BarCodeCheckType_Model();
        /// <summary>
        /// 档案名称
        /// </summary>
        public ClsGy_BarCodeCheckType_Ctl()
        {
            MvarItemKey = "Gy_BarCodeCheckType";
            MvarReportTitle = "条码验证方式设置";
            oModel = new Model.ClsGy_BarCodeCheckType_Model();
        }
        /// <summary>
        /// 原单据代码
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit between '...' in SQL text, e.g. a'b
            // becomes a''b; null becomes an empty string, so a null model field is stored as ''
            // rather than NULL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 新增档案
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text fields are quoted through SqlText, IDs and level go in bare, and booleans
                // become 1 or 0; HMakeEmp is the current ClsPub user and HMakeTime the server's
                // getdate(), not model values.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HUseFlag,HMakeEmp,HMakeTime)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + ", " + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "','" + SqlText(oModel.HUseFlag) + "','" + SqlText(ClsPub.CurUserName) + "',getdate())", ref ClsPub.sExeReturnInfo);
                // Runs in the same transaction as the insert; when no row has HItemID equal to
                // HParentID the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                oCn.RollBack();
                throw er;
            }
        }

        /// <summary>
        /// 修改档案
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {

                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HUseFlag='" + SqlText(oModel.HUseFlag) + "',HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // The procedure gets the table key, the new number and HOldNumber, each with a dot
                // appended, e.g. 01.02 and 01.03 are sent as '01.02.' and '01.03.'; an unset
                // HOldNumber is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                oCn.RollBack();
                throw er;
            }
        }
        /// <summary>
        /// 是否存在父档案
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = new DataSet();
                // HItemID<>sItemID leaves out the record being edited and HStopflag=0 skips
                // stopped rows, so only another active record with the same number counts.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Side effect: the first match's HItemID overwrites oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception er)
            {
                throw er;
            }
        }
    }
}

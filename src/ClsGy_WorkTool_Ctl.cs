/*
 * Writes records of the Gy_WorkTool table from the public oModel. AddNew and ModifyByID run their
 * statements between BeginTran and Commit on the instance's ClsCN, roll back and rethrow on error,
 * and finish by setting HEndflag=0 on the row named by oModel.HParentID. HMakeTime comes from the
 * model as quoted text, and no user or use-flag column is written. HavParentCode finds another
 * active row with the same number and puts its ID in oModel.
 */
using System;
using System.Linq;

using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_WorkTool_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        #region 事务对象
        private ClsCN oCn = new ClsCN();
        #endregion
        /// <summary>
        /// 档案模型
        /// </summary>
        public Model.ClsGy_WorkTool_Model oModel = new Model.ClsGy_WorkTool_Model();
        /// <summary>
        /// 档案名称
        /// </summary>
        public ClsGy_WorkTool_Ctl()
        {
            MvarItemKey = "Gy_WorkTool";
            MvarReportTitle = "加工治夹具设置";
            oModel = new Model.ClsGy_WorkTool_Model();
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
                // HMakeTime is a quoted model string, so the database must accept whatever text
                // the caller put there; null becomes ''.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "','" + SqlText(oModel.HMakeTime) + "')", ref ClsPub.sExeReturnInfo);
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
                // An edit also rewrites HMakeTime from the model, so a caller who leaves it empty
                // replaces the stored value with ''.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HMakeTime='" + SqlText(oModel.HMakeTime) + "',HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // New number and HOldNumber each get a trailing dot before reaching the procedure;
                // HOldNumber must be set before this call.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs in the same transaction, after the renumbering procedure.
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
                // Excludes sItemID and stopped rows, so only a different active record with this
                // number returns true.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Overwrites oModel.HItemID with the first match's ID.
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

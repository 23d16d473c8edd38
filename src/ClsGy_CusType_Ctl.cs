/*
 * Writes customer-category rows to Gy_CusType from the public oModel and checks category codes for
 * duplicates. Callers fill oModel, and for an edit also HOldNumber, before calling AddNew or
 * ModifyByID. Each write runs its statements between oCn.BeginTran and Commit, and on any
 * exception calls RollBack and rethrows. Both writes also set HEndflag to 0 on the row whose
 * HItemID equals oModel.HParentID. HavParentCode reads the table and can overwrite oModel.HItemID.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using DBUtility;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// 数据库操作类--操作数据表Gy_CusType
    /// </summary>
    public class ClsGy_CusType_Ctl : ClsGy_Base_Ctl
    {  /// <summary>
        /// 连接数据库的类
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_CusType_Model oModel = new Model.ClsGy_CusType_Model();//基本资料
        /// <summary>
        /// Code of the record before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, and
        /// nothing in this class sets it, so the caller must fill it before an edit.
        /// </summary>
        public string HOldNumber;
        public ClsGy_CusType_Ctl()
        {
            MvarItemKey = "Gy_CusType";
            MvarReportTitle = "客户分类设置";
            oModel = new Model.ClsGy_CusType_Model();//基本资料

        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 向数据库添加新数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Values are matched to the column list by position, so both lists must keep the
                // same order. Text goes through SqlText inside quotes, numbers go in unquoted, and
                // booleans are sent as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Marks the parent row with HEndflag 0 once it has a child. If no row has that
                // HItemID, the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolling back before rethrowing keeps the insert and the parent update from being
                // kept separately.
                oCn.RollBack(); ;
                throw ex;

            }
        }/// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // A trailing dot is added to both codes; for example, new 02 and old 01 are sent
                // as '02.' and '01.'. A null HOldNumber is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);//修改下级代码。
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)//事务异常回滚
            {
                oCn.RollBack(); ;
                throw ex;

            }
        }
        /// <summary>
        /// 功  能：输入项目代码时检查是否重复。
        /// </summary>
        /// <param name="sCode">项目代码</param>
        /// <param name="sItemID">项目代码修改时，必须把当前的项目代码排除</param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only rows with HStopflag 0 count, and the row with id sItemID is excluded, so a
                // record being edited does not match its own code.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // On a match the duplicate's id is written into oModel.HItemID, replacing whatever
                // the caller had there.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

/*
 * Maintains table Gy_ComKind, which has only the shared code, name, tree and flag columns. AddNew
 * and ModifyByID take every value from oModel, which the caller must fill first; ModifyByID also
 * needs HOldNumber. Both run their statements between oCn.BeginTran and oCn.Commit and roll back
 * on any exception before rethrowing. HavParentCode reports whether another active row already
 * holds a code, and copies that row's ID into oModel.
 */
using System;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;
namespace DAL
{
  /// <summary>
    /// ClsGy_ComKind_Ctl 的摘要描述
    /// 功能：插入、更新
    /// </summary>
    public class ClsGy_ComKind_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// One helper per instance carries this object's transaction from BeginTran to Commit or
        /// RollBack.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
     
        //要查询的类信息
        public string HOldNumber;
        /// <summary>
        /// Filled by the caller before a write; HavParentCode may overwrite its HItemID.
        /// </summary>
        public Model.ClsGy_ComKind_Model oModel = new Model.ClsGy_ComKind_Model();
        public ClsGy_ComKind_Ctl()
        {
            MvarItemKey = "Gy_ComKind";
            MvarReportTitle = "公司性质设置";
            oModel = new Model.ClsGy_ComKind_Model();
        }
        //插入新的信息
        public override bool AddNew()
        {
            try
            {
                
                oCn.BeginTran();
                // The nine columns are filled from oModel, with the flags mapped to 1 or 0;
                // HItemID is not supplied here.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // The parent row now has a child, so its end flag is cleared; a HParentID matching
                // no row changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // Rolls back the insert if the parent update fails, so neither change is kept.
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
                // Replaces all nine editable columns of row sItemID with the values now in oModel.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString() + "", ref ClsPub.sExeReturnInfo);
                // The new and old codes each gain a trailing dot, e.g. 05 and 04 are sent as '05.'
                // and '04.'. A null HOldNumber yields '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Clears the end flag of the parent now named in oModel, after the row itself has
                // been saved.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // Any failing step undoes the earlier statements of this edit before the exception
                // is rethrown.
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
                // Only active rows count, and the item being edited is excluded by its own ID.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString() + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Example: sCode 02 matching active row 9 sets oModel.HItemID to 9 and returns
                    // true.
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
            // Single quotes are doubled so the text stays one SQL literal; null is returned as
            // null.
            return s == null ? null : s.Replace("'", "''");
        }
    }
}

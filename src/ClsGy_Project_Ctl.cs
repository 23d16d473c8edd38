/*
 * Writes rows of the Gy_Project table, a coded tree whose rows also carry customer, department and
 * employee IDs. Callers fill oModel, set HOldNumber before an edit, and then call AddNew or
 * ModifyByID. Each of these runs its statements in one transaction on oCn, rolls back on any
 * exception and rethrows it. HavParentCode reports whether another active row uses a code and
 * copies that row's ID into oModel.HItemID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// 项目工程设置
    /// </summary>
	#region ClsGy_Project_Ctl
	public class ClsGy_Project_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Code the project had before editing, which ModifyByID hands to h_p_Gy_UpdateNumber. If
        /// it is null, the procedure receives just ".".
        /// </summary>
        public string HOldNumber;
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();//SQL通用函数
        /// <summary>
        /// Values written by AddNew and ModifyByID come from here; the constructor replaces this
        /// first instance.
        /// </summary>
        public Model.ClsGy_Project_Model oModel = new Model.ClsGy_Project_Model();//数据存储模型

        #region 构造函数
        public ClsGy_Project_Ctl()
		{
            MvarItemKey = "Gy_Project";
            MvarReportTitle = "项目工程设置";
            oModel = new Model.ClsGy_Project_Model();
        }
        #endregion

        #region SqlText 转义SQL字符串
        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal (m'n becomes m''n) and turns
        /// null into an empty string. The ID columns are concatenated without it.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #endregion

        #region 增加

        /// <summary>
        /// Inserts oModel as a new row, including the three related IDs, then clears HEndflag on
        /// its parent, all in one transaction. It returns true on success; failures surface as
        /// exceptions, not as false.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HCusID,HDeptID,HEmpID,HLevel,HEndFlag,HStopflag,HRemark) "
                                        + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() 
                                        + "," + oModel.HCusID.ToString() + "," + oModel.HDeptID.ToString() + "," + oModel.HEmpID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag ? 1 : 0)) + "," + Convert.ToString((oModel.HStopflag ? 1 : 0)) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Because the parent now has a child, its HEndflag is set to 0. A parent ID with
                // no matching row updates nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        #region 更新

        /// <summary>
        /// Rewrites the row with ID sItemID from oModel, passes the new and old codes to
        /// h_p_Gy_UpdateNumber, then clears HEndflag on the current parent. The three steps commit
        /// together or are rolled back together.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +  ",HEndflag=" + Convert.ToString((oModel.HEndFlag ? 1 : 0)) + ",HStopflag=" + Convert.ToString((oModel.HStopflag ? 1 : 0 )) +",HCusID=" + oModel.HCusID.ToString() + ",HDeptID=" + oModel.HDeptID.ToString() + ",HEmpID=" + oModel.HEmpID.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // A trailing dot is added to both codes; for example, renaming P1 to P2 sends
                // 'P2.' and 'P1.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        #region 判断代码时候存在

        /// <summary>
        /// Looks for an active row other than sItemID that carries the code sCode. On a hit, it
        /// overwrites oModel.HItemID with that row's ID, taking only the first row if several
        /// match.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet os = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (os.Tables[0].Rows.Count == 0)
                { return false; }
                else
                { oModel.HItemID = Convert.ToInt64(os.Tables[0].Rows[0]["HItemID"]); return true; }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
    #endregion
}

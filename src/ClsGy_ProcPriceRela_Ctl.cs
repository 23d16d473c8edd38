/*
 * Writes rows of the Gy_ProcPriceRela table, a coded tree whose rows hold a parent ID, a level, an
 * end flag, a stop flag and a material ID. Callers fill oModel and then call AddNew or ModifyByID.
 * Each of these runs its SQL statements in one transaction on oCn, and on any exception it rolls
 * back and rethrows. ModifyByID also needs HOldNumber set to the row's previous code.
 * HavParentCode looks for another active row with a given code and, when it finds one, writes that
 * row's ID into oModel.HItemID.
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
    /// 定额归集设置
    /// </summary>
	#region ClsGy_ProcPriceRela_Ctl
	public class ClsGy_ProcPriceRela_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Previous code of the row being edited, which ModifyByID passes to h_p_Gy_UpdateNumber.
        /// If it is left null, SqlText turns it into an empty string and the procedure receives
        /// just ".".
        /// </summary>
        public string HOldNumber;
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();//SQL通用函数
        /// <summary>
        /// Holds the values that AddNew and ModifyByID write. The constructor replaces the instance
        /// created here.
        /// </summary>
        public Model.ClsGy_ProcPriceRela_Model oModel = new Model.ClsGy_ProcPriceRela_Model();//数据存储模型

        #region 构造函数
        public ClsGy_ProcPriceRela_Ctl()
		{
            MvarItemKey = "Gy_ProcPriceRela";
            MvarReportTitle = "定额归集设置";
            oModel = new Model.ClsGy_ProcPriceRela_Model();
        }
        #endregion

        #region SqlText 转义SQL字符串
        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b, and null becomes an empty string. Numeric fields are concatenated
        /// without it.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #endregion

        #region 增加

        /// <summary>
        /// 增加
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as 1 or 0 and numbers through ToString. HItemID is not in
                // the column list, so the table assigns it.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMaterID) "
                                        + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag ? 1 : 0)) + "," + Convert.ToString((oModel.HStopflag ? 1 : 0)) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HMaterID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the parent row, which now has a child. If no row's HItemID
                // equals HParentID, nothing is updated. Because it runs in the same transaction,
                // the insert and this flag change commit or roll back together.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Undoes any statements that already ran, then rethrows, so the caller sees the
                // failure rather than a false return.
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        #region 更新

        /// <summary>
        /// 更新
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString((oModel.HEndFlag ? 1 : 0)) + ",HStopflag=" + Convert.ToString((oModel.HStopflag ? 1 : 0)) + ",HMaterID=" + oModel.HMaterID.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Both codes get a trailing dot before they are passed; for example, new 01 and
                // old 02 arrive as '01.' and '02.'.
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
        /// 判断代码时候存在
        /// </summary>
        /// <param name="sCode">父级代码</param>	
        /// <param name="sItemID">本节点ID</param>
        /// <returns>存在：true 不存在：false;exits:返回值</returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Excludes stopped rows (HStopflag other than 0) and the row whose ID is sItemID,
                // so an edited row does not match its own code.
                DataSet os = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (os.Tables[0].Rows.Count == 0)
                { return false; }
                else
                {
                    // Only the first matching row is read, and its ID replaces whatever
                    // oModel.HItemID held. ModifyByID does not read that field; it uses its
                    // sItemID argument instead.
                    oModel.HItemID = Convert.ToInt64(os.Tables[0].Rows[0]["HItemID"]); return true;
                }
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

/*
 * Inserts and updates rows of the Gy_WorkProce table and looks up active rows by code, using
 * values the caller puts in the public oModel. Each write runs inside one transaction. After the
 * row is written, HEndflag is cleared on the row given by HParentID. When editing,
 * h_p_Gy_UpdateNumber is also called with the new code and HOldNumber. On error the transaction is
 * rolled back and the exception rethrown.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 加工程序
	/// </summary>
    public class ClsGy_WorkProce_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();

        /// <summary>所需参数信息类。</summary>
        public ClsGy_WorkProce_Model oModel = new ClsGy_WorkProce_Model();		//参数类

        /// <summary>
        /// The row's code before editing. ModifyByID reads it, so the caller assigns it first.
        /// </summary>
        public string HOldNumber;////老代码

        public ClsGy_WorkProce_Ctl()
        {
            MvarItemKey = "Gy_WorkProce";
            MvarReportTitle = "加工程序设置";
            oModel = new ClsGy_WorkProce_Model();
        }

		/// <summary>
		/// 新增
		/// </summary>
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// HMakeTime is stored as quoted text through SqlText, like the other string
				// columns. The two flags are written as 1 or 0.
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime) "
					+ " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HLevel +"," + Convert.ToString(oModel.HEndFlag?1:0) + "," + Convert.ToString(oModel.HStopflag?1:0) + ",'" + SqlText(oModel.HRemark)  + "','" + SqlText(oModel.HMakeTime)  + "')", ref ClsPub.sExeReturnInfo);
				// Clearing the parent's HEndflag comes after the insert and commits with it.
				// HParentID 12 sets row 12 to HEndflag=0.
				oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception  ex)
			{
				oCn.RollBack();
				throw ex;
			}

		}

        /// <summary>
        /// 保存
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Every listed column is taken from oModel, including HMakeTime. The caller
                // therefore fills the whole model, not only the fields that changed.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode)
                    + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HMakeTime='" + SqlText(oModel.HMakeTime) + "',HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Each code gets a trailing dot, so 0301 and 0300 are sent as 0301. and 0300.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back the update, the procedure call and the parent change together, then
                // rethrows.
                oCn.RollBack();
                throw ex;
            }
        }

		/// <summary>
		/// 判断上级代码是否存在
		/// </summary>
		/// <param name="sCode">上级代码</param>
		/// <param name="sItemID">本ID</param>
		public override bool HavParentCode(string sCode, long sItemID)
		{
			try
			{
				// Rows that are stopped, and the row whose ID is sItemID, are left out of the
				// search.
				System.Data.DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
                // Stores the first match's HItemID in oModel.HItemID, replacing the value that was
                // there.
                oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
			catch(Exception  ex)
			{
				throw ex;
			}
		}

        /// <summary>转义SQL字符串中的单引号。</summary>
        private static string SqlText(string sValue)
        {
            // Null gives an empty string and every single quote is doubled.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
	}
}

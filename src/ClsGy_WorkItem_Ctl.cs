/*
 * Writes rows of the Gy_WorkItem table and checks parent codes, taking every value from the public
 * oModel, which the caller fills before calling. AddNew inserts a row and ModifyByID rewrites one
 * by its ID. Both run inside a transaction and then clear HEndflag on the row named by HParentID,
 * so that parent no longer counts as an end node. ModifyByID also runs h_p_Gy_UpdateNumber with
 * the new and old codes. Any failure rolls back every step and rethrows.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 工作项目
	/// </summary>
    public class ClsGy_WorkItem_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();

        /// <summary>所需参数信息类。</summary>
        public ClsGy_WorkItem_Model oModel = new ClsGy_WorkItem_Model();		//参数类

        /// <summary>
        /// Holds the code the row had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber
        /// as the old code, so it must be set before that call.
        /// </summary>
        public string HOldNumber;////老代码

        public ClsGy_WorkItem_Ctl()
        {
            MvarItemKey = "Gy_WorkItem";
            MvarReportTitle = "工作项目";
            oModel = new ClsGy_WorkItem_Model();
        }

		/// <summary>
		/// 新增
		/// </summary>
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// String fields go through SqlText and the two flags become 1 or 0. HParentID and
				// HLevel are written as bare numbers.
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEnglishName) "
					+ " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HLevel +"," + Convert.ToString(oModel.HEndFlag?1:0) + "," + Convert.ToString(oModel.HStopflag?1:0) + ",'" + SqlText(oModel.HRemark)  + "','" + SqlText(oModel.HEnglishName)  + "')", ref ClsPub.sExeReturnInfo);
				// This update runs in the same transaction as the insert. With HParentID 5, row 5
				// gets HEndflag=0; if no row has that ID, nothing changes.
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
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode)
                    + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HEnglishName='" + SqlText(oModel.HEnglishName) + "',HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // A dot is added to both codes, so new code 0102 and old code 0101 are sent as
                // 0102. and 0101. A null HOldNumber is sent as a lone dot.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Undoing here removes the update, the procedure call and the parent update
                // together.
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
				System.Data.DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
                // Only the first matching active row is used. Its HItemID overwrites
                // oModel.HItemID, so any ID stored there before is lost.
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
            // Gives an empty string for null and doubles each single quote, so a'b becomes a''b
            // and stays inside the quoted literal.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
	}
}

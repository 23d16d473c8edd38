/*
 * Writes rows of the Gy_WorkStation table and finds active rows by code. Values come from the
 * public oModel, filled by the caller. AddNew inserts a row and ModifyByID updates one by ID. Each
 * does its work in one transaction and finishes by clearing HEndflag on the parent row. ModifyByID
 * also calls h_p_Gy_UpdateNumber with the new code and HOldNumber. Errors roll everything back and
 * are rethrown.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 工位
	/// </summary>
    public class ClsGy_WorkStation_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();

        /// <summary>所需参数信息类。</summary>
        public ClsGy_WorkStation_Model oModel = new ClsGy_WorkStation_Model();		//参数类

        /// <summary>
        /// The code before editing, which ModifyByID sends as the old code. It must be assigned
        /// before that call.
        /// </summary>
        public string HOldNumber;////老代码

        public ClsGy_WorkStation_Ctl()
        {
            MvarItemKey = "Gy_WorkStation";
            MvarReportTitle = "工位设置";
            oModel = new ClsGy_WorkStation_Model();
        }

		/// <summary>
		/// 新增
		/// </summary>
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// String fields pass through SqlText; HParentID and HLevel go in as plain numbers
				// and the flags as 1 or 0.
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
					+ " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HLevel +"," + Convert.ToString(oModel.HEndFlag?1:0) + "," + Convert.ToString(oModel.HStopflag?1:0) + ",'" + SqlText(oModel.HRemark)  + "')", ref ClsPub.sExeReturnInfo);
				// With HParentID 3, row 3 gets HEndflag=0 in the same transaction. An ID with no
				// row changes nothing.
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
                // All listed columns are overwritten from oModel, so the whole model must be
                // filled first.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode)
                    + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // A dot is added to each code, so 0203 and 0201 are sent as 0203. and 0201.; a
                // null HOldNumber becomes a lone dot.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // One rollback undoes the update, the procedure call and the parent change.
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
				// Stopped rows, and the row whose own ID is sItemID, do not count as matches.
				System.Data.DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
					return false;
                // Only the first match is used. Its HItemID overwrites oModel.HItemID.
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
            // Null becomes an empty string and each single quote is doubled, so a'b becomes a''b.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
	}
}

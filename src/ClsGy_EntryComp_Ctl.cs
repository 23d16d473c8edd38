/*
 * Saves branch-company records to the Gy_EntryComp table. The caller fills oModel, plus HOldNumber
 * before an edit. AddNew inserts the row and clears HEndflag on its parent. ModifyByID updates the
 * row by id, passes the new and old numbers to h_p_Gy_UpdateNumber, and clears the parent's
 * HEndflag. Both run between BeginTran and Commit, calling RollBack and rethrowing on error.
 * HavParentCode finds another non-stopped row with a given number and stores its id in
 * oModel.HItemID.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
	/// <summary>
	/// 分公司设置类
	/// </summary>
    public class ClsGy_EntryComp_Ctl:ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Must hold the number from before the edit when ModifyByID runs; if it is null, it is
        /// sent as '.'.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Declared with new, so it hides the base class's oModel for code typed as ClsGy_Base_Ctl.
        /// </summary>
        public new Model.ClsGy_EntryComp_Model oModel = new Model.ClsGy_EntryComp_Model();

        public ClsGy_EntryComp_Ctl()
		{
			MvarItemKey = "Gy_EntryComp";
			MvarReportTitle = "分公司设置";
            oModel = new Model.ClsGy_EntryComp_Model();
		}

		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// Writes the nine columns listed; the flags become 1 or 0, and HParentID and
				// HLevel go in unquoted.
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,"
								 + "HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
								 " Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"
								 +oModel.HParentID+","+oModel.HLevel+","+Convert.ToString(oModel.HEndFlag == true ? 1 : 0)+","
								 +Convert.ToString(oModel.HStopflag == true ? 1 : 0)+",'"+SqlText(oModel.HRemark)+"')",
								 ref ClsPub.sExeReturnInfo);
				oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,
								 ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception Error)
			{
				oCn.RollBack();
				throw(Error);
			}
		}

		public override bool ModifyByID(Int64 sItemID)
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber)
								 +"',HName='" + SqlText(oModel.HName)+"',HShortNumber='" + SqlText(oModel.HShortNumber)
								 +"',HHelpCode='" + SqlText(oModel.HHelpCode)+"',HLevel=" + oModel.HLevel
								 +",HParentID=" + oModel.HParentID+",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0)
								 +",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0)
								 +",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
				// A new number 01 with an old number 02 is sent as '01.' and '02.'.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber)+ ".','" + SqlText(HOldNumber) + ".'",ref ClsPub.sExeReturnInfo); //更新子代码
				oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception Error)
			{
				oCn.RollBack();
				throw(Error);
			}
		}

		public override bool HavParentCode(string sCode,Int64 sItemID)
		{
			try
			{
				DataSet ds = new DataSet();
				// sItemID is excluded so that a record being edited does not match itself; a match
				// overwrites oModel.HItemID.
				ds =oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" 
									+ sItemID.ToString(),MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(ds.Tables[0].Rows.Count<=0)
					return false;

				oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch(Exception Error)
			{
				throw(Error);
			}
		}
	}
}

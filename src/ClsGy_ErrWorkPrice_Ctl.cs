/*
 * Saves records of the Gy_ErrWorkPrice table, which adds an HPayMoney amount to the usual number,
 * name, parent, level and flag columns. The caller fills oModel, plus HOldNumber before an edit.
 * AddNew and ModifyByID run their statements between BeginTran and Commit, call RollBack and
 * rethrow on error, and both clear HEndflag on the row named by HParentID. HavParentCode looks up
 * a different non-stopped row with a given number and records its id in oModel.HItemID.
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
	/// 异常工价设置
	/// </summary>
    public class ClsGy_ErrWorkPrice_Ctl:ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public string HOldNumber;
        /// <summary>
        /// Declared with new, so it hides the base class's oModel for code typed as ClsGy_Base_Ctl.
        /// </summary>
        public new Model.ClsGy_ErrWorkPrice_Model oModel = new Model.ClsGy_ErrWorkPrice_Model();

        public ClsGy_ErrWorkPrice_Ctl()
		{
			MvarItemKey = "Gy_ErrWorkPrice";
			MvarReportTitle = "异常工价设置";
			oModel = new Model.ClsGy_ErrWorkPrice_Model();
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
				// HPayMoney is appended unquoted, in its string form, after the quoted HRemark.
				oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,"
								 + "HParentID,HLevel,HEndFlag,HStopflag,HRemark,HPayMoney) " +
								 " Values('"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"
								 +oModel.HParentID+","+oModel.HLevel+","+Convert.ToString(oModel.HEndFlag == true ? 1 : 0)+","
								 +Convert.ToString(oModel.HStopflag == true ? 1 : 0)+",'"+SqlText(oModel.HRemark)+"',"+oModel.HPayMoney+")",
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
					             +",HParentID=" + oModel.HParentID+",HPayMoney="+oModel.HPayMoney
								 +",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0)
								 +",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0)
								 +",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
				// Both numbers get a trailing dot, e.g. 'A1.' and 'A0.'; a null HOldNumber is sent
				// as '.'.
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
				// With sCode '03' and sItemID 0 for an unsaved record, any non-stopped row
				// numbered '03' matches.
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

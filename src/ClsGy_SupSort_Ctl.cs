/*
 * Inserts and updates Gy_SupSort rows from the public oModel. Each write runs in one transaction
 * that also clears HEndflag on the parent row given by HParentID. On any error the transaction is
 * rolled back and the exception rethrown. Before an update the caller must set HOldNumber to the
 * code the row had. A separate check looks for another active row that already uses a given code.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
using System.Data.SqlClient ;

namespace DAL
{
	public class ClsGy_SupSort_Ctl : ClsGy_Base_Ctl 
	{
       
        public Model.ClsGy_SupSort_Model oModel = new ClsGy_SupSort_Model();

        public string HOldNumber;
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Doubles each single quote so text stays inside its SQL literal, e.g. A'B becomes A''B;
        /// null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
		
        public ClsGy_SupSort_Ctl()
        {
            MvarItemKey = "Gy_SupSort";
            MvarReportTitle = "供应类别设置";
            oModel = new ClsGy_SupSort_Model();
        }
		
		
        #region  AddNew
		public override Boolean AddNew()
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"+ SqlText(oModel.HNumber)+ "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) +  "'," +  oModel.HParentID.ToString () +  "," + oModel.HLevel.ToString() +  "," + Convert.ToString(oModel.HEndFlag ? 1 : 0 ) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0 ) +  ",'" + SqlText(oModel.HRemark) + "')",ref ClsPub.sExeReturnInfo);
				// Runs after the insert in the same transaction, so a failed insert leaves the
				// parent's flag unchanged; with HParentID 0 only a row with HItemID 0 would match.
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID.ToString() ,ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception Err)
			{
				oCn.RollBack();
				throw Err;
			}
		}
		#endregion
		#region  ModifyByID
		public override Boolean ModifyByID(long sItemID)
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Update " + MvarItemKey + " set  HNumber='"+ SqlText(oModel.HNumber)+ "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) +  "',HHelpCode='" + SqlText(oModel.HHelpCode) +  "',HLevel=" + oModel.HLevel.ToString() +  ",HParentID=" + oModel.HParentID.ToString () + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0 )  + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0 )  + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(),ref ClsPub.sExeReturnInfo);
				// Sends the new and old codes each with a dot appended, e.g. '02.' and '01.'; a
				// null HOldNumber is sent as '.'.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey +"','"+SqlText(oModel.HNumber) +".','"+SqlText(HOldNumber) +".'",ref ClsPub.sExeReturnInfo);
				oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(),ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception Err)
			{
				oCn.RollBack();
				throw Err;
			}
		}
		#endregion
		#region  HavParentCode
		/// <summary>
		/// Returns true when another not-stopped row uses sCode, ignoring the row sItemID, and then
		/// stores that row's ID in oModel.HItemID, overwriting the model's own ID; with several
		/// matches the first row returned wins.
		/// </summary>
		public override Boolean HavParentCode(string sCode,long sItemID)
		{
			try
			{
				DataSet Ds;
				Ds = oCn.RunProcReturn("Select * from " +MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) +"' and HItemID<>" + sItemID.ToString(),MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (Ds.Tables[0].Rows.Count == 0)
					return false ;
				oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
				return true ;
			}
			catch(Exception Err)
			{
				throw Err;
			}
		}
        #endregion
    }
}

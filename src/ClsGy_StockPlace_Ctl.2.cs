/*
 * Writes rows of the Gy_StockPlace table from the public oModel: the caller fills oModel, and
 * HOldNumber before an edit, then calls the insert or the update by ID. Each write runs in one
 * transaction on the private ClsCN and also sets HEndflag to 0 on the row named by HParentID. On
 * any error the transaction is rolled back and the exception rethrown. The code check reads the
 * same table and, on a hit, overwrites oModel.HItemID with the matching row's ID.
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
	public class ClsGy_StockPlace_Ctl : ClsGy_Base_Ctl
	{
        public Model.ClsGy_StockPlace_Model oModel = new ClsGy_StockPlace_Model();
		public string HOldNumber;
		private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Doubles each single quote so the text stays inside its SQL string literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
		
        public ClsGy_StockPlace_Ctl()
        {
            MvarItemKey = "Gy_StockPlace";
            MvarReportTitle = "仓位设置";
            oModel = new ClsGy_StockPlace_Model();		
        }
		
        #region  AddNew
		public override Boolean AddNew()
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"+ SqlText(oModel.HNumber)+ "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) +  "'," +  oModel.HParentID.ToString () +  "," + oModel.HLevel.ToString() +  "," + Convert.ToString(oModel.HEndFlag ? 1 : 0 ) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0 ) +  ",'" + SqlText(oModel.HRemark) + "')",ref ClsPub.sExeReturnInfo);
				// The parent now has a child, so its end flag is cleared in the same transaction;
				// with HParentID 0 this matches only a row whose HItemID is 0.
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
				oCn.RunProc("Update " + MvarItemKey + " set  HNumber='"+ SqlText(oModel.HNumber)+ "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) +  "',HParentID=" + oModel.HParentID.ToString () + ",HLevel=" + oModel.HLevel.ToString() +  ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0 )  + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0 )  + ",HRemark= '" + SqlText(oModel.HRemark) + "',HHelpCode='" + SqlText(oModel.HHelpCode) +  "' Where HItemID=" + sItemID.ToString(),ref ClsPub.sExeReturnInfo);
				// Both codes get a trailing dot, so new 01.02 and old 01.01 are sent as '01.02.'
				// and '01.01.'; HOldNumber must hold the code the row had before this edit.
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
		public override Boolean HavParentCode(string sCode,long sItemID)
		{
			try
			{
				DataSet Ds;
				// Looks for another not-stopped row using this code; excluding sItemID keeps a
				// record from matching itself, and with several matches the first row returned
				// wins.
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

/*
 * Inserts and updates Gy_Supplier rows from the public oModel. The model holds the tree fields
 * (code, parent, level, end and stop flags) plus contact, bank, tax, currency and area data. Each
 * write runs in one transaction on the private ClsCN, which also clears HEndflag on the parent
 * row; on error it rolls back and rethrows. An update also calls h_p_Gy_UpdateNumber with the new
 * code and HOldNumber, so HOldNumber must be set first. The code check looks for another active
 * supplier that uses a code.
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
	public class ClsGy_Supplier_Ctl : ClsGy_Base_Ctl 
	{
       
        public Model.ClsGy_Supplier_Model oModel = new ClsGy_Supplier_Model();

        public string HOldNumber;
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Doubles each single quote so the text stays inside its SQL literal, e.g. O'Neil becomes
        /// O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
		
        public ClsGy_Supplier_Ctl()
        {
            MvarItemKey = "Gy_Supplier";
            MvarReportTitle = "供应商设置";
            oModel = new ClsGy_Supplier_Model();
        }
		
		
        #region  AddNew
		public override Boolean AddNew()
		{
			try
			{
				oCn.BeginTran();
				// Text fields pass through SqlText and sit in quotes. HParentID, HLevel, HTaxRate,
				// HCurID, HSSID and HAreaID are written bare from ToString, and the two flags as 1
				// or 0, e.g. HEndFlag true and HStopflag false give ',1,0,'.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HShortName,HAddress,HLinkMan,HLinkPhone,HMobilePhone,HFax,HPostalCode,HEmail,HBank,HBankAccount,HTaxNum,HTaxRate,HCountry,HCorMan,HEnglishName,HEnglishAddress,HCurID,HSSID,HAreaID)  Values('"+ SqlText(oModel.HNumber)+ "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) +  "'," +  oModel.HParentID.ToString () +  ", " + oModel.HLevel.ToString() +  "," + Convert.ToString(oModel.HEndFlag ? 1 : 0 ) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0 ) +  ",'" + SqlText(oModel.HRemark) + "','" + SqlText(oModel.HShortName) + "','" + SqlText(oModel.HAddress) + "','" + SqlText(oModel.HLinkMan) + "','" + SqlText(oModel.HLinkPhone) + "','" + SqlText(oModel.HMobilePhone) + "','" + SqlText(oModel.HFax) + "','" + SqlText(oModel.HPostalCode) + "','" + SqlText(oModel.HEmail) + "','" + SqlText(oModel.HBank) + "','" + SqlText(oModel.HBankAccount) + "','" + SqlText(oModel.HTaxNum) + "'," + oModel.HTaxRate.ToString () + ",'" + SqlText(oModel.HCountry) + "','" + SqlText(oModel.HCorMan) + "','" + SqlText(oModel.HEnglishName) + "','" + SqlText(oModel.HEnglishAddress) + "'," + oModel.HCurID.ToString () + "," + oModel.HSSID.ToString () + "," + oModel.HAreaID.ToString () + ")",ref ClsPub.sExeReturnInfo);
				// Clearing the parent's end flag in the same transaction keeps the parent in line
				// with now having a child; a rollback undoes both writes.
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
				// HHelpCode and every contact, bank and tax column are overwritten, so any field
				// that is null in oModel becomes an empty string in the row.
				oCn.RunProc("Update " + MvarItemKey + " set  HNumber='"+ SqlText(oModel.HNumber)+ "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) +  "',HParentID=" + oModel.HParentID.ToString () + ",HLevel=" + oModel.HLevel.ToString() +  ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0 )  + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0 )  + ",HRemark= '" + SqlText(oModel.HRemark) + "',HHelpCode='" + SqlText(oModel.HHelpCode) +  "',HShortName='" + SqlText(oModel.HShortName) + "',HAddress='" + SqlText(oModel.HAddress) + "',HLinkMan='" + SqlText(oModel.HLinkMan) + "',HLinkPhone='" + SqlText(oModel.HLinkPhone) + "',HMobilePhone='" + SqlText(oModel.HMobilePhone) + "',HFax='" + SqlText(oModel.HFax) + "',HPostalCode='" + SqlText(oModel.HPostalCode) + "',HEmail='" + SqlText(oModel.HEmail) + "',HBank='" + SqlText(oModel.HBank) + "',HBankAccount='" + SqlText(oModel.HBankAccount) + "',HTaxNum='" + SqlText(oModel.HTaxNum) + "',HTaxRate=" + oModel.HTaxRate.ToString () + ",HCountry='" + SqlText(oModel.HCountry) + "',HCorMan='" + SqlText(oModel.HCorMan) + "',HEnglishName='" + SqlText(oModel.HEnglishName) + "',HEnglishAddress='" + SqlText(oModel.HEnglishAddress) + "',HCurID=" + oModel.HCurID.ToString () + ",HSSID=" + oModel.HSSID.ToString () + ",HAreaID=" + oModel.HAreaID.ToString () + "Where HItemID=" + sItemID.ToString(),ref ClsPub.sExeReturnInfo);
				// Example: new code 03 and old code 02 are sent as '03.' and '02.'; this runs
				// after the row update, inside the same transaction.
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
		/// Returns true when another not-stopped supplier uses sCode, ignoring the row sItemID; on
		/// a match oModel.HItemID is overwritten with the found row's ID.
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

/*
 * Loads one resident row from Gy_Dweller into the public omodel. GetInfoByID and GetInfoByNumber
 * each run a Select * query and return false when no row comes back. Otherwise they hand the
 * DataSet to GetInfo, which copies the first row's columns into a fresh ClsGy_Dweller_Model and
 * returns true. Exceptions from the query or the copy reach the caller.
 */
using System;
using System.Data;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;

namespace  DAL
{
	/// <summary>
	/// 居民设置视图类
	/// </summary>
	public class ClsGy_Dweller_View:ClsGy_Base_View
	{
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public  Model.ClsGy_Dweller_Model omodel = new Model.ClsGy_Dweller_Model();

		public ClsGy_Dweller_View() 
		{
			MvarReportTitle="居民设置";
			MvarItemKey="Gy_Dweller";
			// List query of the non-stopped residents in HItemID order, with HNumber and HName
			// given Chinese column aliases.
			SQLName="Select HItemID,HNumber 居民代码,HName 居民 from Gy_Dweller where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a '...' literal; null becomes an empty
		/// string.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		public void Dispose() 
		{
			// Releases nothing; it only calls GC.SuppressFinalize.
			GC.SuppressFinalize(this);
		}
		public override bool GetInfoByID(Int64 sItemID)
		{
			try
			{
				DataSet oDS = new DataSet();
				// The numeric id is sent as a quoted literal, e.g. HItemID='42'.
				oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(oDS.Tables[0].Rows.Count == 0)
					return false;

				return GetInfo(oDS);
			}
			catch(Exception Error)
			{
				throw(Error);
			}
		}
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet oDS = new DataSet();
				// Not filtered on HStopflag, so a stopped record is also found by its number; when
				// numbers are duplicated, GetInfo takes the first row returned.
				oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(oDS.Tables[0].Rows.Count == 0)
					return false;

				return GetInfo(oDS);
			}
			catch(Exception Error)
			{
				throw(Error);
			}
		}
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// A new model is created on each call, so anyone holding a reference to the
				// earlier omodel keeps the old values.
				omodel = new ClsGy_Dweller_Model();
				// Reads only row 0 of table 0. Both lookups check for a row first, but if GetInfo
				// is called directly with an empty table, Rows[0] throws.
				omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag =ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                // The personal fields, dates included, are all read as strings through
                // ClsPub.isStrNull.
                omodel.HMakeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
                omodel.HSex = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSex"]);
                omodel.HIDCard = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HIDCard"]);
                omodel.HBirthDay = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBirthDay"]);
                omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HMobilePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);
                omodel.HEmail = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);
                omodel.HBank = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBank"]);
                omodel.HBankAccount = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankAccount"]);
                omodel.HContactDate = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HContactDate"]);
                omodel.HMarr = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMarr"]);
                omodel.HHomeAdd = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHomeAdd"]);
                omodel.HNowAdd = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNowAdd"]);
                omodel.HKnowLev = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HKnowLev"]);
                omodel.HBlightyType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBlightyType"]);
                omodel.HGovStatus = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HGovStatus"]);
                omodel.HNation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNation"]);
                omodel.HBlighty = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBlighty"]);
                omodel.HMadeDate = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMadeDate"]);
                return true;
			}
			catch(Exception Error)
			{
				throw(Error);
			}
		}
	}
}

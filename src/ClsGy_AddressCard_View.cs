/*
 * Loads one Gy_AddressCard row into the public omodel and supplies the list query for the table.
 * GetInfoByID and GetInfoByNumber each select matching rows through oCn and return false when none
 * come back. Otherwise they pass the DataSet to GetInfo, which copies the first row's columns into
 * a newly created model. The constructor's SQLName lists only rows with HStopflag 0, ordered by
 * HItemID, with captioned columns.
 */
using Pub_Class;
using DBUtility;
using System;
using System.Data;
using SQLHelper;

namespace DAL
{
	public class ClsGy_AddressCard_View:DBUtility.ClsGy_Base_View
	{
		private SQLHelper.ClsCN  oCn=new SQLHelper.ClsCN();

		public  Model.ClsGy_AddressCard_Model omodel=new Model.ClsGy_AddressCard_Model();
		public ClsGy_AddressCard_View()
		{
			MvarReportTitle="地址卡设置";
			MvarItemKey="Gy_AddressCard";
			SQLName="Select HItemID,HNumber 地址卡代码,HName 地址卡"+		
				" from Gy_AddressCard where HStopflag=0 Order by HItemID ";
		}
		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}
		/// <summary>
		/// Only suppresses finalization of this object; the oCn field is not touched here.
		/// </summary>
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
		public override bool GetInfoByID(long sItemID)
		{
			try
			{ 
				System.Data.DataSet DS=new System.Data.DataSet();
				DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'" ,MvarItemKey,ref  ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)
				{
					return false;
				}
				else
				{
					return GetInfo(DS);
				}
			}
			catch(Exception ex)
			{throw ex;}
		}
		/// <summary>
		/// HNumber is not filtered by HStopflag here, and when several rows share the number only
		/// the first one returned is loaded.
		/// </summary>
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{ 
				System.Data.DataSet DS=new System.Data.DataSet();
				DS=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlText(sNumber)+"'" ,MvarItemKey,ref  ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)
				{
					return false;
				}
				else
				{
					return GetInfo(DS);
				}
			}
			catch(Exception ex)
			{throw ex;}
		}
		/// <summary>
		/// Replaces omodel with a fresh instance before filling it, so a caller holding the old
		/// reference keeps the old values. Text columns are trimmed, and a DBNull text column
		/// becomes an empty string because DBNull.ToString returns one. The Convert calls for ids,
		/// flags and the date throw on DBNull, and that exception is rethrown.
		/// </summary>
		public override bool GetInfo(System.Data.DataSet DS)
		{
			try
			{
				omodel = new Model.ClsGy_AddressCard_Model();
				omodel.HItemID	= Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]); 
				omodel.HNumber=DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
				omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
				omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim(); 
				omodel.HParentID	= Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel =Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=Convert.ToBoolean(DS.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=Convert.ToBoolean(DS.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim(); 
				omodel.HUseFlag = DS.Tables[0].Rows[0]["HUseFlag"].ToString().Trim();
				omodel.HAreaID= Convert.ToInt64(DS.Tables[0].Rows[0]["HAreaID"]);
				omodel.HCardNo= DS.Tables[0].Rows[0]["HCardNo"].ToString().Trim();
				omodel.HDescription= DS.Tables[0].Rows[0]["HDescription"].ToString().Trim();
				omodel.HMaterID=Convert.ToInt64(DS.Tables[0].Rows[0]["HMaterID"]);
				omodel.HMaterNumber= DS.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
				omodel.HMaterDesc= DS.Tables[0].Rows[0]["HMaterDesc"].ToString().Trim();
				omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate = Convert.ToDateTime(DS.Tables[0].Rows[0]["HMakeDate"]);
				omodel.HVersionNum = DS.Tables[0].Rows[0]["HVersionNum"].ToString().Trim();
				return true;
			}
			catch(Exception ex)
			{throw ex;}
		}
	}
}

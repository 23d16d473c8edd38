/*
 * Reads single Gy_Agent rows into the public omodel and holds the list query used for the table.
 * GetInfoByID and GetInfoByNumber query through oCn and return false on an empty result. Otherwise
 * they hand the DataSet to GetInfo, which copies the first row into a new model using the ClsPub
 * conversion helpers, including HOfficeID.
 */
using Pub_Class;
using DBUtility;
using System;
using System.Data;
using SQLHelper;

namespace DAL
{
	public class ClsGy_Agent_View:DBUtility.ClsGy_Base_View
	{
		private SQLHelper.ClsCN  oCn=new SQLHelper.ClsCN();

		public  Model.ClsGy_Agent_Model omodel=new Model.ClsGy_Agent_Model();
		public ClsGy_Agent_View()
		{
			MvarReportTitle="代理商设置";
			MvarItemKey="Gy_Agent";
			// Lists only rows whose HStopflag is 0, ordered by HItemID, with the number and name
			// columns given display captions.
			SQLName="Select HItemID,HNumber 代理商代码,HName 代理商"+		
				" from Gy_Agent where HStopflag=0 Order by HItemID ";
		}
		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
		public override bool GetInfoByID(long sItemID)
		{
			try
			{ 
				System.Data.DataSet DS=new System.Data.DataSet();
				// The id is compared as a quoted literal; an empty result returns false without
				// calling GetInfo.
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
		/// Only row 0 of table 0 is read into a newly created model. Any exception from the helpers
		/// or from a missing column is rethrown to the caller.
		/// </summary>
		public override bool GetInfo(System.Data.DataSet Ds)
		{
			try
			{
				omodel = new Model.ClsGy_Agent_Model();
				omodel.HItemID	= Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]); 
				omodel.HNumber=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]); 
				omodel.HParentID	= Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel =Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HOfficeID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HOfficeID"]);
                return true;
			}
			catch(Exception ex)
			{throw ex;}
		}
	}
}

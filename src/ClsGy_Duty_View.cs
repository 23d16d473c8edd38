/*
 * Reads single records from the Gy_Duty table into a ClsGy_Duty_Model for the shared base view.
 * The constructor fills the base class's table key, titles and lookup query. GetInfoByID and
 * GetInfoByNumber build a SELECT on MvarItemKey and return false when nothing matches; otherwise
 * they hand the DataSet to GetInfo, which replaces omodel with a new model built from the first
 * row. Callers read the record from omodel after a true return.
 */
using System;
using System.Data;
using DBUtility;
using System.Windows.Forms;
using Pub_Class;
using Model;
namespace DAL
{
	public class ClsGy_Duty_View : ClsGy_Base_View 
	{
        public ClsGy_Duty_Model omodel = new ClsGy_Duty_Model();
		private SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		
		public ClsGy_Duty_View()
		{
			ViewNameForWeb="h_v_Gy_Duty_ForWeb";
			MvarReportTitle="职务设置";
			MvarItemKey="Gy_Duty";
			// The lookup query lists only rows with HStopflag=0, ordered by HItemID, under aliased
			// display headings.
			SQLName="Select HItemID,HNumber 职务代码,HName 职务 from Gy_Duty where HStopflag=0 Order by HItemID ";
		}

		public void Dispose() 
		{
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal (for example
		/// a'b becomes a''b); null becomes an empty string.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}

		public override bool  GetInfoByID(long sItemID)
		{
			try
			{
				DataSet DS;
				DS =oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0){return false;}
				return GetInfo(DS);
			}
			catch(Exception Ex)
			{throw Ex;}


		}

		public override bool  GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet DS;
				DS =oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlText(sNumber)+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0){return false;}
				return GetInfo(DS);
			}
			catch(Exception Ex)
			{throw Ex;}
		}

		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				omodel =new ClsGy_Duty_Model();  
				omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel .HNumber =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel .HName =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel .HShortNumber =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel .HParentID =ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel .HLevel =ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel .HEndFlag =ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel .HStopflag =ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel .HRemark =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel .HHelpCode =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				omodel.HUserGroupID= ClsPub.isLong(Ds.Tables[0].Rows[0]["HUserGroupID"]);
				
				return true;
			}				
			catch(Exception Ex)
			{
				throw Ex;
			}  

		}
	}
}

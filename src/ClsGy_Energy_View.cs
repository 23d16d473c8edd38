/*
 * Reads one Gy_Energy record into omodel for the base view, by ID or by number. Each lookup
 * returns false when nothing matches and otherwise passes the DataSet to GetInfo, which builds a
 * fresh model from the first row using ClsPub converters. The constructor sets the table key, the
 * title and a lookup query of active rows.
 */
using System;
using System.Data;
using DBUtility;
using System.Windows.Forms;
using Pub_Class;
using Model;

namespace DAL
{
	
	public class ClsGy_Energy_View : ClsGy_Base_View 
	{
		private SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		public Model.ClsGy_Energy_Model omodel = new ClsGy_Energy_Model();
		
		public ClsGy_Energy_View()
		{
			MvarReportTitle="能源项目设置";
			MvarItemKey="Gy_Energy";
			SQLName="Select HItemID,HNumber 能源项目代码,HName 能源项目 from Gy_Energy where HStopflag=0 Order by HItemID ";
		}

		public void Dispose() 
		{
			GC.SuppressFinalize(this);
		}

		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}

		public override bool GetInfoByID(long sItemID)
		{
			try
			{
				DataSet DS;
				DS =oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				// A miss returns false and leaves omodel from the previous lookup unchanged.
				if (DS.Tables[0].Rows.Count==0){return false;}
				return GetInfo(DS);
			}
			catch(Exception Ex)
			{throw Ex;}


		}

		public override bool GetInfoByNumber(string sNumber)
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
				// A new model is made before filling, so no field from an earlier record carries
				// over; an empty table throws at Rows[0].
				omodel =new ClsGy_Energy_Model();  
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
				
				return true;
			}				
			catch(Exception Ex)
			{
				throw Ex;
			}  
		}
	}
}

/*
 * Fetches single Gy_PaperSort rows for the base view framework. GetInfoByID and GetInfoByNumber
 * return false when the query yields no rows. Otherwise they call GetInfo, which builds a new
 * omodel from the first row using the ClsPub conversion helpers. Callers should read omodel only
 * after a true result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
	public class ClsGy_PaperSort_View : ClsGy_Base_View
	{
		private ClsCN oCn=new ClsCN();
		public Model.ClsGy_PaperSort_Model omodel=new Model.ClsGy_PaperSort_Model();
		public ClsGy_PaperSort_View()
		{
			MvarReportTitle="证件类别设置";
			MvarItemKey="Gy_PaperSort";
            // This query returns active rows only, in HItemID order, with the number and name
            // given display captions as aliases.
            SQLName = "Select HItemID,HNumber 证件类别代码,HName 证件类别 from Gy_PaperSort where HStopflag=0 Order by HItemID ";
		}

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
		public override bool GetInfoByID(long sItemID)
		{
			try
			{				 
                DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString()+"'",MvarItemKey,ref ClsPub.sExeReturnInfo );
				if(Ds.Tables[0].Rows.Count==0)
				{return false;}
				else
				{
					return GetInfo(Ds);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{				 
                // There is no HStopflag filter here, so a stopped row with this number is still
                // returned.
                DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+(""+sNumber).Replace("'","''")+"'",MvarItemKey,ref ClsPub.sExeReturnInfo );
				if(Ds.Tables[0].Rows.Count==0) 
				{return false;}
				else
				{
					return GetInfo(Ds);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		public override bool GetInfo(System.Data.DataSet Ds)
		{
			try
			{
				// A new instance is created first so that no field from an earlier lookup
				// survives.
				omodel=new ClsGy_PaperSort_Model();
				omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		

	}
}

/*
 * Reads single Gy_Model rows into omodel for the base view framework. GetInfoByID and
 * GetInfoByNumber each query the table and return false when no row comes back. Otherwise they
 * hand the DataSet to GetInfo, which replaces omodel with a new instance filled from the first
 * row. Callers should read omodel only after a true result.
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
	public class ClsGy_Model_View: ClsGy_Base_View
	{
		private ClsCN oCn=new ClsCN();
		public Model.ClsGy_Model_Model omodel=new Model.ClsGy_Model_Model();
		public ClsGy_Model_View()
		{
			MvarReportTitle="规格型号设置";
			MvarItemKey="Gy_Model";
            // This is the list query: it returns rows that are not stopped, in HItemID order, with
            // the number and name columns given display captions as aliases.
            SQLName = "Select HItemID,HNumber 规格型号代码,HName 规格型号 from Gy_Model where HStopflag=0 Order by HItemID ";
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
                // This lookup has no HStopflag filter, unlike HavParentCode on the control side,
                // so stopped rows can be found too.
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
				omodel=new ClsGy_Model_Model();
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

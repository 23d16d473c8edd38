/*
 * Reads one Gy_SupSort row into a fresh omodel, looked up either by ID or by code. Both lookups
 * return false when no row matches; otherwise they pass the DataSet to GetInfo, which copies only
 * the first row. The constructor sets the table key, the title and the list query of active rows
 * with code and name.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Pub_Control;
using Model;
using DBUtility;
using System.Data.SqlClient ;
namespace DAL
{
	public class ClsGy_SupSort_View : ClsGy_Base_View
	{
        public Model.ClsGy_SupSort_Model omodel = new ClsGy_SupSort_Model();
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Doubles single quotes, e.g. A'B becomes A''B; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public ClsGy_SupSort_View()
        {
            MvarReportTitle = "供应类别设置";
            MvarItemKey = "Gy_SupSort";

            SQLName = "Select HItemID,HNumber 供应类别代码,HName 供应类别 from Gy_SupSort where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; no resources are released.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
		#region  GetInfoByID
		public override Boolean GetInfoByID(long sItemID)
		{
			try
			{
				DataSet Ds;
				Ds = oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString() +"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (Ds.Tables[0].Rows.Count ==0)
					return false;
				return GetInfo(Ds);
			}
			catch(Exception Err)
			{
				throw Err;
			}
		}
		#endregion
		#region  GetInfoByNumber
		public override Boolean GetInfoByNumber(String sNumber)
		{
			try
			{
				DataSet Ds;
				Ds = oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlText(sNumber) +"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				// There is no HStopflag filter here, so a stopped row can be found; if several
				// rows share the code, GetInfo takes the first one returned.
				if (Ds.Tables[0].Rows.Count ==0)
					return false;
				return GetInfo(Ds);
			}
			catch(Exception Err)
			{
				throw Err;
			}
		}
		#endregion
		#region  GetInfo
		public override Boolean GetInfo(DataSet Ds)
		{
			try
			{
				// A fresh model on each call; columns not read below keep the model's defaults.
				omodel = new ClsGy_SupSort_Model();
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
			catch(Exception Err)
			{
				throw Err;
			}
		}
		#endregion

    }
}

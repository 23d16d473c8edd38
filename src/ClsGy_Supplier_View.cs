/*
 * Reads one Gy_Supplier row, found by ID or by code, into a fresh omodel through GetInfo, which
 * copies only the first row of the result. Both lookups return false when nothing matches. The
 * constructor sets the web view name, the table key and title, the list query of active suppliers
 * and the three pieces of the top-30 dropdown query.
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
	public class ClsGy_Supplier_View : ClsGy_Base_View
	{
        public Model.ClsGy_Supplier_Model omodel = new ClsGy_Supplier_Model();
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Doubles single quotes, e.g. A'B becomes A''B; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public ClsGy_Supplier_View()
        {
            ViewNameForWeb="h_v_Gy_Supplier_ForWeb";
            MvarReportTitle = "供应商设置";
            MvarItemKey = "Gy_Supplier";

            // Columns come out as ID, code and name under display headings; stopped suppliers are
            // left out and rows are sorted by ID.
            SQLName = "Select HItemID,HNumber 供应商代码,HName 供应商 from Gy_Supplier where HStopflag=0 Order by HItemID ";
            // Dropdown query in pieces: at most 30 rows, active suppliers only, sorted by code.
            SQLNameForDown = "Select top 30 HItemID,HNumber 供应商代码,HName 供应商 from Gy_Supplier ";
            SQLOrderForDown = " Order by Hnumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        /// <summary>
        /// Only suppresses finalization; nothing else is released.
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
				// The numeric ID is compared as quoted text, e.g. HItemID='42'.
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
				// There is no stop-flag filter, so a stopped supplier is found too; with duplicate
				// codes the first row returned wins.
				Ds = oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlText(sNumber) +"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				// Zero rows returns false and leaves omodel as it was.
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
				// A new model on each call, so nothing from an earlier supplier remains.
				omodel = new ClsGy_Supplier_Model();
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
				omodel.HShortName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortName"]);
				omodel.HAddress=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
				omodel.HLinkMan=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkMan"]);
				omodel.HLinkPhone=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
				omodel.HMobilePhone=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);
				omodel.HFax=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HFax"]);
				omodel.HPostalCode=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPostalCode"]);
				omodel.HEmail=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);
				omodel.HBank=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBank"]);
				omodel.HBankAccount=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankAccount"]);
				omodel.HTaxNum=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HTaxNum"]);
				// The tax rate is read as a single-precision value, while the ID columns are read
				// as long.
				omodel.HTaxRate=ClsPub.isSingle(Ds.Tables[0].Rows[0]["HTaxRate"]);
				omodel.HCountry=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCountry"]);
				omodel.HCorMan=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCorMan"]);
				omodel.HEnglishName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
				omodel.HEnglishAddress=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishAddress"]);
				omodel.HCurID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HCurID"]);
				omodel.HSSID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HSSID"]);
				omodel.HAreaID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HAreaID"]);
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

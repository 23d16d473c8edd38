/*
 * Loads collector records from the Gy_Collect table into omodel, looking them up by HItemID,
 * HNumber or HName. Each lookup runs one SELECT through oCn and returns false when no row matches.
 * Otherwise it passes the DataSet to GetInfo, which builds a new model from the first row,
 * including HBuildingID. The constructor sets MvarItemKey, which every lookup uses as the table
 * name, along with the report title and the SQLName list of active rows.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;


namespace DAL
{
	///<summary>
	///采集器设置项目类
	///</summary> 
	public class ClsGy_Collect_View : ClsGy_Base_View
	{
        public ClsGy_Collect_Model omodel = new ClsGy_Collect_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_Collect_View()
		{		
			 MvarReportTitle ="采集器设置";	
			 MvarItemKey ="Gy_Collect";	      
             // The list shows only rows with HStopflag=0, ordered by HItemID, with HNumber and
             // HName aliased to display headings.
             SQLName = "Select HItemID,HNumber 采集器代码,HName 采集器 from Gy_Collect where HStopflag=0 Order by HItemID ";
        }
		
        public void Dispose()
		{
            // This only suppresses finalization; nothing else is released.
            System.GC.SuppressFinalize(this);
		}    

        private static string SqlStr(object oValue)
        {
            // Doubles each single quote so the number or name fits inside a quoted literal; for
            // example, a'b becomes a''b.
            return Convert.ToString(oValue).Replace("'", "''");
        }

		public override bool GetInfoByID(long sItemID)
        {
      		try
			{
                DataSet ods = (DataSet)oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'"
                    , MvarItemKey , ref ClsPub.sExeReturnInfo);
                // The row count is checked first because GetInfo reads row 0 without checking and
                // would throw on an empty table.
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ods);
            }
            catch(Exception   er)
			{
				throw(er);
			}            
         }
                      
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet ods = (DataSet)oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'"
                    , MvarItemKey , ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ods);
            }
            catch (Exception er)
            {
                throw (er);
            }
        }

        public override  bool  GetInfoByName(string sName)
		{
            try
            {
                // Names are not checked for uniqueness here. If several rows share a name, GetInfo
                // takes whichever row the query returns first.
                DataSet ods = (DataSet)oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + SqlStr(sName) + "'"
                    , MvarItemKey , ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ods);
            }
				catch(Exception er)
			{
				throw(er);
			}            
		}

        public override bool GetInfo(DataSet  Ds)
        {       
            try
            {
                // A new model replaces omodel, so fields from an earlier load do not carry over.
                omodel = new ClsGy_Collect_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HBuildingID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HBuildingID"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
    }
}

/*
 * Loads one record from the table named by MvarItemKey into omodel, found by HItemID, by HNumber
 * or by HName. Each lookup runs a SELECT through ClsCN and returns false when no row matches.
 * Otherwise it passes the DataSet to GetInfo, which builds a new model from the first row,
 * including HPrice and HRate. The constructor sets the table key, the report title and SQLName,
 * which lists rows with HStopflag 0 ordered by HItemID.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;
using SQLHelper;





namespace DAL
{
    public  class ClsGy_ItemMoney_View:DBUtility.ClsGy_Base_View 
    { 
      /// <summary>
      /// Holds the last record read. It is replaced only when a lookup succeeds, so a lookup that
      /// finds nothing keeps the earlier record.
      /// </summary>
      public ClsGy_ItemMoney_Model omodel = new ClsGy_ItemMoney_Model();
      private ClsCN oCn = new ClsCN();

      public ClsGy_ItemMoney_View()
      { MvarReportTitle = "费用项目设置"; MvarItemKey = "Gy_ItemMoney"; SQLName = "Select HItemID,HNumber 费用项目代码,HName 费用项目 from Gy_ItemMoney where HStopflag=0 Order by HItemID "; }
      public void Dispose() { GC.SuppressFinalize(this); }

      /// <summary>
      /// Doubles single quotes so a value fits inside a quoted SQL literal, and sends null as an
      /// empty string; for example a'b becomes a''b.
      /// </summary>
      private static string SqlStr(string sValue) { return sValue == null ? "" : sValue.Replace("'", "''"); }
      
      public  override   bool GetInfoByID(long  sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
               
                // No row means false, and omodel is left as it was.
                if (Ds.Tables[0].Rows.Count == 0)  return false;
                return GetInfo(Ds);
            }
            catch (Exception e) {throw e;}
        }
           
        public  override   bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);               
                // When several rows share a number, only the first row returned reaches omodel.
                if (Ds.Tables[0].Rows.Count == 0)     return false;
                return GetInfo(Ds);
            }
            catch (Exception e) { throw e; }
        }

      public override bool GetInfoByName(string sName)
      {
          try
          {
              // The search by name takes no account of HStopflag, so it can return a stopped row.
              // When several rows share a name, GetInfo takes the first.
              DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + SqlStr(sName) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
              if (Ds.Tables[0].Rows.Count == 0) return false;
              return GetInfo(Ds);
          }
          catch (Exception e) { throw e; }
      }



        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model makes sure that no value from a previous lookup survives into this
                // one.
                omodel=new ClsGy_ItemMoney_Model();
                // Every field comes from Rows[0] of table 0, which the lookup methods have already
                // checked is present.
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
                omodel.HPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HPrice"]);
                omodel.HRate = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HRate"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }




}//Class Over
}//NameSpace Over

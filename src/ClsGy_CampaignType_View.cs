   /*
    * Reads single rows of the Gy_CampaignType table into a ClsGy_CampaignType_Model, looked up
    * either by HItemID or by HNumber. Both lookups query through oCn and return false when no row
    * matches. Otherwise they pass the DataSet to GetInfo, which replaces the public omodel with a
    * fresh model filled from the first row. Callers read omodel after a true return, so it
    * reflects only the most recent successful lookup. The constructor sets the inherited table
    * key, report title and SQLName list query.
    */
   using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{ 
  public class ClsGy_CampaignType_View : ClsGy_Base_View
  {
      SQLHelper.ClsCN  oCn = new ClsCN();
      public Model.ClsGy_CampaignType_Model omodel = new Model.ClsGy_CampaignType_Model();

      public ClsGy_CampaignType_View()
      {
          MvarReportTitle = "活动类型";
          MvarItemKey = "Gy_CampaignType";
          // The list query keeps only rows with HStopflag=0, sorts them by HItemID, and aliases
          // HNumber and HName as the result's column names.
          SQLName = "Select HItemID,HNumber 活动代码,HName 活动 from Gy_CampaignType where HStopflag=0 Order by HItemID ";
      }
     

      /// <summary>
      /// Only tells the garbage collector to skip finalization; oCn and omodel are not released
      /// here.
      /// </summary>
      public void Dispose()
      {
          GC.SuppressFinalize(this);
      }
      /// <summary>
      /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. A'B
      /// becomes A''B. Null comes back as null, which the caller's concatenation renders as
      /// nothing.
      /// </summary>
      private static string SqlText(string sValue)
      {
          return sValue == null ? sValue : sValue.Replace("'", "''");
      }
      public override bool GetInfoByID(Int64 sItemID)
      {
          try
          {
              DataSet rsSource;
              // The id is compared as a quoted value, e.g. sItemID 7 gives Where HItemID='7'.
              // ClsPub.sExeReturnInfo is static state shared by every call that passes it by ref.
              rsSource = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'",MvarItemKey, ref  ClsPub.sExeReturnInfo);
              if (rsSource.Tables[0].Rows.Count == 0) return false;
              return GetInfo(rsSource);
          }
          catch (Exception eError)
          {
              // Rethrowing means failures other than "no row" reach the caller instead of turning
              // into false.
              throw eError;
          }
      }
      public override bool GetInfoByNumber(string sNumber)
      {
          try
          {
              DataSet rsSource;
              // If several rows share the number, GetInfo loads whichever the database returns
              // first; stopped rows are not filtered out here.
              rsSource = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'",MvarItemKey, ref  ClsPub.sExeReturnInfo);
              if (rsSource.Tables[0].Rows.Count == 0) return false;
              return GetInfo(rsSource);
          }
          catch (Exception eError)
          {
              throw eError;
          }
      }
      public override bool  GetInfo(DataSet Ds)
      {
          try
          {
              // A new model is built before filling, so no field from an earlier lookup survives.
              // Only row 0 is read, and a column missing from the result makes the DataRow indexer
              // throw.
              omodel = new Model.ClsGy_CampaignType_Model();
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
              return true;
          }
          catch (Exception err)
          {
              throw err;
          }
      }
    
  }
}

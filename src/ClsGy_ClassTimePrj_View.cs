   /*
    * Reads Gy_ClassTimePrj rows into the public omodel, looked up by HItemID or by HNumber. Both
    * paths return false on an empty result and otherwise let GetInfo rebuild omodel from the first
    * row, including HDeptID and HGroupID. Besides the SQLName list query, the constructor sets
    * three pieces of a drop-down query: a top-30 select, a where clause and an order clause.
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
  public class ClsGy_ClassTimePrj_View : ClsGy_Base_View
  {
      SQLHelper.ClsCN  oCn = new ClsCN();
      public Model.ClsGy_ClassTimePrj_Model omodel = new Model.ClsGy_ClassTimePrj_Model();

      public ClsGy_ClassTimePrj_View()
      {
          MvarReportTitle = "核算方式设置";
          MvarItemKey = "Gy_ClassTimePrj";
          SQLName = "Select HItemID,HNumber 核算方式代码,HName 核算方式 from Gy_ClassTimePrj where HStopflag=0 Order by HItemID ";
          // Each fragment begins with spaces, so joining select, where and order in that sequence
          // gives a query for at most 30 active rows sorted by HNumber, whereas SQLName sorts by
          // HItemID.
          SQLNameForDown = " Select top 30 HItemID,HNumber 核算方式代码,HName 核算方式 from Gy_ClassTimePrj ";
          SQLOrderForDown = "  Order by HNumber ";
          SQLWhereForDown = "  where HStopflag=0  ";
      }
     

      public void Dispose()
      {
          GC.SuppressFinalize(this);
      }
      private static string SqlText(string sValue)
      {
          return sValue == null ? sValue : sValue.Replace("'", "''");
      }
      public override bool GetInfoByID(Int64 sItemID)
      {
          try
          {
              DataSet rsSource;
              // The id is quoted in the filter, e.g. 9 gives HItemID='9'; an empty result returns
              // false without touching omodel.
              rsSource = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'",MvarItemKey, ref  ClsPub.sExeReturnInfo);
              if (rsSource.Tables[0].Rows.Count == 0) return false;
              return GetInfo(rsSource);
          }
          catch (Exception eError)
          {
              throw eError;
          }
      }
      public override bool GetInfoByNumber(string sNumber)
      {
          try
          {
              DataSet rsSource;
              // The number passes through SqlText. If several rows share it, the first one
              // returned is loaded, and stopped rows are not excluded here.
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
              // A fresh model per call keeps earlier values from leaking in; a missing column
              // makes the row indexer throw, and the exception is rethrown.
              omodel = new Model.ClsGy_ClassTimePrj_Model();
              omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
              omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]); 
              omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]); 
              omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
              omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]); 
              omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]); 
              omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
              omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);
              return true;
          }
          catch (Exception err)
          {
              throw err;
          }
      }
    
  }
}

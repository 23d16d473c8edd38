   /*
    * Reads Gy_CusFrom rows into the public omodel by HItemID or by HNumber. Each lookup returns
    * false when the query yields no row; otherwise GetInfo rebuilds omodel from the first row,
    * including the tree fields HParentID, HLevel and HEndFlag. The constructor fills the inherited
    * table key, title and SQLName list query.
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
  public class ClsGy_CusFrom_View : ClsGy_Base_View
  {
      SQLHelper.ClsCN  oCn = new ClsCN();
      public Model.ClsGy_CusFrom_Model omodel = new Model.ClsGy_CusFrom_Model();

      public ClsGy_CusFrom_View()
      {
          MvarReportTitle = "客户来源";
          MvarItemKey = "Gy_CusFrom";
          // The list shows active rows only (HStopflag=0), ordered by HItemID, with HNumber and
          // HName under aliased column names.
          SQLName = "Select HItemID,HNumber 客户代码,HName 客户 from Gy_CusFrom where HStopflag=0 Order by HItemID ";
      }
     

      /// <summary>
      /// Only suppresses finalization; oCn is not closed here.
      /// </summary>
      public void Dispose()
      {
          GC.SuppressFinalize(this);
      }
      /// <summary>
      /// Doubles single quotes, e.g. O'K becomes O''K, so the text fits inside a quoted literal;
      /// null passes through as null.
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
              // The quoted id form, e.g. HItemID='4', is compared by the database against the
              // numeric column; ClsPub.sExeReturnInfo is shared static state passed by ref.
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
              // No HStopflag filter is applied, so a stopped row can be loaded by its number, and
              // duplicates resolve to the first row returned.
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
              // Only row 0 is read. Replacing omodel first means a partial failure leaves a
              // half-filled new model rather than the old one, and the exception is rethrown.
              omodel = new Model.ClsGy_CusFrom_Model();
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

   /*
    * Loads one Gy_ClassTimePrjSub row by HEntryID into the public omodel. GetInfoByID returns
    * false on an empty result; otherwise it passes the DataSet to GetInfo. GetInfo rebuilds omodel
    * from the first row, covering year, period, rates, sums and maker and checker fields with
    * their dates. Callers read omodel only after a true return. The constructor sets the inherited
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
  public class ClsGy_ClassTimePrjSub_View : ClsGy_Base_View
  {
      SQLHelper.ClsCN  oCn = new ClsCN();
      public Model.ClsGy_ClassTimePrjSub_Model omodel = new Model.ClsGy_ClassTimePrjSub_Model();

      public ClsGy_ClassTimePrjSub_View()
      {
          MvarReportTitle = "月度核算记录";
          MvarItemKey = "Gy_ClassTimePrjSub";
          // The list query keeps HStopflag=0 rows ordered by HItemID, with HNumber and HName
          // aliased as result column names.
          SQLName = "Select HItemID,HNumber 核算方式组代码,HName 核算方式组 from Gy_ClassTimePrjSub where HStopflag=0 Order by HItemID ";
      }
     

      /// <summary>
      /// Only suppresses finalization; nothing held by the instance is released.
      /// </summary>
      public void Dispose()
      {
          GC.SuppressFinalize(this);
      }
      public override bool GetInfoByID(Int64 sItemID)
      {
          try
          {
              DataSet rsSource;
              // The key column here is HEntryID, not HItemID as in the other views, and the id is
              // quoted, e.g. 12 gives HEntryID='12'.
              rsSource = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HEntryID='" + sItemID.ToString() + "'",MvarItemKey, ref  ClsPub.sExeReturnInfo);
              if (rsSource.Tables[0].Rows.Count == 0) return false;
              return GetInfo(rsSource);
          }
          catch (Exception eError)
          {
              // Rethrown, so a failed query surfaces as an exception rather than false.
              throw eError;
          }
      }
      
      public override bool  GetInfo(DataSet Ds)
      {
          try
          {
              // The dates go through ClsPub.isDate and the rates and sums through isDoule. Only
              // row 0 is read, and a column absent from the result makes the indexer throw.
              omodel = new Model.ClsGy_ClassTimePrjSub_Model();
              omodel.HEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEntryID"]);
              omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
              omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
              omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
              omodel.HRate = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HRate"]);
              omodel.HOldRate = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HOldRate"]);
              omodel.HSumWorkTimes = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSumWorkTimes"]);
              omodel.HSumMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSumMoney"]);
              omodel.HMaker = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaker"]);
              omodel.HMakeDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeDate"]);
              omodel.HChecker = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HChecker"]);
              omodel.HCheckDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HCheckDate"]);
              return true;
          }
          catch (Exception err)
          {
              throw err;
          }
      }
    
  }
}

   /*
    * Writes and reads rows of Gy_ClassTimePrjSub, which this class addresses by HEntryID. AddNew
    * inserts the values held in the public oModel inside a transaction, so callers fill oModel
    * first. GetAvgMoney works the other way, filling three oModel fields from the
    * h_p_Pay_GetAvgMoney procedure. HavSameNumber, DeleteByID and GetAvgMoney turn every exception
    * into false, while AddNew rolls back and rethrows.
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
  public class ClsGy_ClassTimePrjSub_Ctl : ClsGy_Base_Ctl
  {
      public string HOldNumber;
      SQLHelper.ClsCN  oCn = new ClsCN();
      public Model.ClsGy_ClassTimePrjSub_Model oModel = new Model.ClsGy_ClassTimePrjSub_Model();
      public ClsGy_ClassTimePrjSub_Ctl()
      {
          MvarItemKey = "Gy_ClassTimePrjSub";
          MvarReportTitle = "月度核算记录";
          oModel = new ClsGy_ClassTimePrjSub_Model();
      }
      private static string SqlText(string sValue)
      {
          return sValue == null ? sValue : sValue.Replace("'", "''");
      }
      public override bool AddNew()
      {
          try
          {
              oCn.BeginTran();
              // HEntryID is not written here. HMakeDate comes from ClsPub.GetServerDate(-1) rather
              // than from the model, and the numeric fields are placed unquoted via ToString.
              oCn.RunProc("Insert into " + MvarItemKey + "  (HInterID,HMaker,HMakeDate,HSumWorkTimes,HRate,HSumMoney,HYear,HPeriod,HOldRate)  Values(" + oModel.HInterID.ToString() +
                  ",'" + SqlText(oModel.HMaker) +
                  "','" + ClsPub.GetServerDate(-1) +
                  "'," + oModel.HSumWorkTimes.ToString() +
                  "," + oModel.HRate.ToString() +
                  "," + oModel.HSumMoney.ToString() +
                  "," + oModel.HYear.ToString() +
                  "," + oModel.HPeriod.ToString() +
                  "," + oModel.HOldRate.ToString() +
                  ")", ref ClsPub.sExeReturnInfo);



              oCn.Commit();
              return true;
          }
          catch (Exception err)
          {
              // Rolling back before rethrowing leaves no half-written row when the insert fails.
              oCn.RollBack();
              throw err;
          }
      }
      public bool HavSameNumber(Int64 sItemID, string sNumber)
      {
          try
          {
              DataSet rsSource;
              // sNumber is matched against HMaker, and the row sItemID itself is excluded, so true
              // means another entry has the same HMaker. A query error returns false, exactly like
              // no match, so the caller cannot tell the two apart.
              rsSource = oCn.RunProcReturn("Select HEntryID from Gy_ClassTimePrjSub Where HEntryID<>'" + sItemID.ToString() + "' and HMaker='" + SqlText(sNumber) + "'", "Gy_ClassTimePrjSub");
              if (rsSource.Tables[0].Rows.Count == 0) return false;
              return true;
          }
          catch (Exception eError)
          {
              return false;
          }
      }
      public  bool  DeleteByID(Int64  sItemID)
      {
           try
          {
             // Runs without a transaction, and the result does not depend on how many rows were
             // deleted; only an exception gives false.
             oCn.RunProc("Delete from Gy_ClassTimePrjSub where HEntryID='"  + sItemID.ToString() +"'");
              return true;
           }
           catch(Exception Err)
           {
               return false ;
           }

      }
      public bool GetAvgMoney(long  HYear,long  HPeriod,long HGroupID)
      {
          try
          {
              DataSet rsSource;
              // Arguments go positionally as year, period and group, e.g. HPeriod 5 and HGroupID 3
              // give exec h_p_Pay_GetAvgMoney Y,5,3 for year Y.
              rsSource = oCn.RunProcReturn("exec h_p_Pay_GetAvgMoney " + HYear.ToString() + "," + HPeriod.ToString() +","+ HGroupID.ToString(), "gy_czygl");
              if (rsSource.Tables[0].Rows.Count == 0 || rsSource == null)
              {
                  return false;
              }
              // Only the first row is read. On a false result oModel is not reset, so its fields
              // keep earlier values, or a mix of old and new if a read failed partway.
              oModel.HSumMoney = ClsPub.isDoule(rsSource.Tables[0].Rows[0]["HSumMoney"]);
              oModel.HSumWorkTimes = ClsPub.isDoule(rsSource.Tables[0].Rows[0]["HSumWorkTimes"]);
              oModel.HRate = ClsPub.isDoule(rsSource.Tables[0].Rows[0]["HRate"]);
              return true;
          }
          catch (Exception eError)
          {
              return false;
          }
      }
  }
}

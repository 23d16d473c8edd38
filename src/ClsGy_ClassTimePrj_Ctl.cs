   /*
    * Inserts and updates Gy_ClassTimePrj rows from the public oModel and checks whether a number
    * is already used by another active row. AddNew and ModifyByID each wrap a single statement in
    * BeginTran and Commit, and roll back and rethrow on failure, so callers must fill oModel
    * before calling. HavParentCode has a side effect: on a match it writes the found row's HItemID
    * into oModel.HItemID. Unlike ClsGy_CusFrom_Ctl, no parent HEndflag is changed and no level or
    * help code is stored.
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
  public class ClsGy_ClassTimePrj_Ctl : ClsGy_Base_Ctl
  {
      public string HOldNumber;
      SQLHelper.ClsCN  oCn = new ClsCN();
      public Model.ClsGy_ClassTimePrj_Model oModel = new Model.ClsGy_ClassTimePrj_Model();
      public ClsGy_ClassTimePrj_Ctl()
      {
          MvarItemKey = "Gy_ClassTimePrj";
          MvarReportTitle = "核算方式设置";
          oModel = new ClsGy_ClassTimePrj_Model();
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
              // HStopflag is stored as 1 or 0. Text fields pass through SqlText and are quoted,
              // while HParentID, HDeptID and HGroupID go in as unquoted numbers.
              oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HParentID,HStopflag,HRemark,HDeptID,HGroupID)  Values('" 
                  + SqlText(oModel.HNumber) +
                  "','" + SqlText(oModel.HName) +
                  "'," + oModel.HParentID.ToString() +
                  "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                  ",'" + SqlText(oModel.HRemark) +
                  "'," + oModel.HDeptID.ToString() +
                  "," + oModel.HGroupID.ToString() +
                  ")", ref ClsPub.sExeReturnInfo);



              oCn.Commit();
              return true;
          }
          catch (Exception err)
          {
              oCn.RollBack();
              throw err;
          }
      }
      public override bool  ModifyByID(Int64  sItemID)
      {
          try
          {
              oCn.BeginTran();
              // The Where clause targets sItemID, not oModel.HItemID, so the row updated is the
              // one named by the argument even if the two differ. HItemID itself is never changed.
              oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HParentID=" +
                  oModel.HParentID.ToString() + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                  ",HDeptID=" + oModel.HDeptID.ToString() + 
                  ",HGroupID=" + oModel.HGroupID.ToString() + 
                  ",HRemark= '" + SqlText(oModel.HRemark) +
                  "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
              oCn.Commit();
              return true;
          }
          catch (Exception Err)
          {
              oCn.RollBack();
              throw Err;
          }
      }
      public override bool HavParentCode(string sCode, Int64 sItemID)
      {
          try
          {
              DataSet rsSource;
              // Only rows with HStopflag=0 count, and sItemID is excluded so a record does not
              // clash with itself. For example, editing item 5 to number 01 yields true only if
              // another active row already carries 01.
              rsSource = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref  ClsPub.sExeReturnInfo);
              if (rsSource.Tables[0].Rows.Count == 0) return  false;
              // This overwrites oModel.HItemID, so a caller that saves oModel after a true result
              // finds the other row's id there.
              oModel.HItemID = Convert.ToInt64(rsSource.Tables[0].Rows[0]["HItemID"]);
              return true;
          }
          catch (Exception eError)
          {
              throw eError;
          }

      }
     
    
  }
}

   /*
    * Maintains the Gy_CusFrom table as numbered rows, each carrying HParentID, HLevel and
    * HEndFlag. AddNew and ModifyByID write the public oModel inside one transaction and also set
    * HEndflag to 0 on the row named by oModel.HParentID. ModifyByID also calls h_p_Gy_UpdateNumber
    * with the new and old numbers, so the caller must set HOldNumber beforehand. On any failure
    * the transaction is rolled back and the exception rethrown.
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
  public class ClsGy_CusFrom_Ctl : ClsGy_Base_Ctl
  {
      /// <summary>
      /// Must hold the number as it was before editing. ModifyByID sends it to h_p_Gy_UpdateNumber,
      /// and if left null it is sent as a lone dot.
      /// </summary>
      public string HOldNumber;
      SQLHelper.ClsCN  oCn = new ClsCN();
      public Model.ClsGy_CusFrom_Model oModel = new Model.ClsGy_CusFrom_Model();
      public ClsGy_CusFrom_Ctl()
      {
          MvarItemKey = "Gy_CusFrom";
          MvarReportTitle = "客户来源";
          oModel = new ClsGy_CusFrom_Model();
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
              // Flags are written as 1 or 0 and texts through SqlText. HLevel and HParentID are
              // taken from oModel as given; nothing here compares them with the parent row.
              oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" 
                  + SqlText(oModel.HNumber) + 
                  "','" + SqlText(oModel.HName) + 
                  "','" + SqlText(oModel.HHelpCode) + 
                  "','" + SqlText(oModel.HShortNumber) + 
                  "'," + oModel.HParentID.ToString() + 
                  "," + oModel.HLevel.ToString() + 
                  "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + 
                  "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + 
                  ",'" + SqlText(oModel.HRemark) + 
                 "')", ref ClsPub.sExeReturnInfo);

              // Runs in the same transaction as the insert, so both succeed or both roll back.
              // With HParentID 0, it changes a row only if some row has HItemID 0.
              oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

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
              oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + 
                  oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + 
                  ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) +
                  "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
              // Both numbers get a trailing dot, e.g. new 01 and old 02 are passed as '01.' and
              // '02.', along with the table name taken from MvarItemKey.
              oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
              // Uses oModel.HParentID, so after a change of parent it is the new parent that gets
              // HEndflag=0; the former parent's flag is left as it was.
              oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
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
              rsSource = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref  ClsPub.sExeReturnInfo);
              if (rsSource.Tables[0].Rows.Count == 0) return  false;
              // Side effect: on a match, oModel.HItemID is overwritten with the id of the other
              // row, so check or restore it before saving oModel.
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

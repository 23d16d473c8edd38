   /*
    * Maintains the Gy_DeductItem table as numbered rows with HParentID, HLevel and HEndFlag, using
    * the public oModel as both input and, in HavParentCode, output. AddNew and ModifyByID run all
    * their statements in one transaction and set HEndflag to 0 on the row named by
    * oModel.HParentID. ModifyByID also passes the old and new numbers to h_p_Gy_UpdateNumber. Any
    * failure rolls everything back and rethrows.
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
  public class ClsGy_DeductItem_Ctl : ClsGy_Base_Ctl
  {
      /// <summary>
      /// Set this to the pre-edit number before ModifyByID. A null value reaches
      /// h_p_Gy_UpdateNumber as just '.', because concatenation treats null as empty.
      /// </summary>
      public string HOldNumber;
      SQLHelper.ClsCN  oCn = new ClsCN();
      public Model.ClsGy_DeductItem_Model oModel = new Model.ClsGy_DeductItem_Model();
      public ClsGy_DeductItem_Ctl()
      {
          MvarItemKey = "Gy_DeductItem";
          MvarReportTitle = "扣款设置";
          oModel = new ClsGy_DeductItem_Model();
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
              // Texts pass through SqlText and are quoted, flags become 1 or 0, and ids and level
              // are placed as plain numbers. HItemID is not written.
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

              // Shares the insert's transaction, so if this update fails the new row is rolled
              // back as well.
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
              // The row is found by sItemID, and every listed column is overwritten from oModel,
              // including HEndflag, before the parent update below runs.
              oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + 
                  oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + 
                  ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) +
                  "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
              // Trailing dots are added to both numbers, e.g. new 03 and old 01 become '03.' and
              // '01.'. The table name from MvarItemKey is sent first.
              oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
              // Uses the new HParentID, so a moved row marks its new parent with HEndflag=0, while
              // the previous parent keeps its flag.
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
              // Matches active rows with this number other than sItemID. For example, sCode 02
              // with sItemID 8 returns true only if some other active row has 02.
              rsSource = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref  ClsPub.sExeReturnInfo);
              if (rsSource.Tables[0].Rows.Count == 0) return  false;
              // On a match, oModel.HItemID is overwritten with the other row's id, which affects
              // any later AddNew or ModifyByID that reads oModel.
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

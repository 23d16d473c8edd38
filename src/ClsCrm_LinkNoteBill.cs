/*
 * Stores and reloads contact-note records in Crm_LinkNoteBillMain through the shared header object
 * omodel. Callers fill omodel before AddBill or ModifyBill, and ShowBill fills it from the
 * database. Each save builds its SQL by concatenation, with text passed through EscapeSql, and
 * runs inside a transaction on oCn that commits on success or rolls back and rethrows. AddBill
 * also copies the note's HSellStatus onto the Crm_SellChanceBillMain row named by HSourceInterID,
 * in the same transaction. ShowBillMainBySource reads that source record from the
 * h_v_Crm_SellChanceBillMain view and returns it as a DataSet.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using Pub_Class;
using System.Data;
using Model;

namespace DAL
{
  public  class ClsCrm_LinkNoteBill: DBUtility.ClsXt_BaseBill 
    {
      /// <summary>
      /// Header values read by AddBill and ModifyBill and written by ShowBill, so they must be set
      /// before a save.
      /// </summary>
      public ClsCrm_LinkNoteBillMain omodel = new ClsCrm_LinkNoteBillMain();
      public List<ClsCrm_LinkNoteBillSub> DetailColl = new List<ClsCrm_LinkNoteBillSub>();

      public ClsCrm_LinkNoteBill()
      {
          this.MvarItemKeySub = "Crm_LinkNoteBillSub";
          this.MvarItemKeySub2 = "";
          this.MvarItemKeySub3 = "";
          this.MvarItemKeySub4 = "";
          this.MvarItemKeySubForWeb = "";
          this.MvarItemKeyForWeb = "h_v_Crm_LinkNoteBillMain";


          this.MvarItemKey = "Crm_LinkNoteBillMain";
          this.MvarReportTitle = "联系记录";
          // Bill type passed to ClsPub.CreateBillID in AddBill and stored as HBillType.
          BillType = "4004";
      }
      ~ClsCrm_LinkNoteBill()
      {
          this.DetailColl = null;
       }

      /// <summary>
      /// Doubles each single quote, e.g. it's becomes it''s, keeping the value inside its literal;
      /// null stays null and concatenates as nothing.
      /// </summary>
      private static string EscapeSql(string s)
      {
          return s == null ? null : s.Replace("'", "''");
      }

      /// <summary>
      /// Updates the editable columns of the note whose HInterID is lngBillKey and stamps HUpDater
      /// and HUpDateDate. Unlike AddBill it leaves Crm_SellChanceBillMain alone, and the source
      /// IDs, HBillNo and HMaker keep their stored values.
      /// </summary>
      public override bool ModifyBill(long lngBillKey, ref string sReturn)
      {
          try
          {
              oCn.BeginTran();
              // HLinkTime and HNextLinkDate are strings on the model and go in quoted as given,
              // while HDate is formatted with the current culture's short date pattern.
              oCn.RunProc("UpDate Crm_LinkNoteBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "',HConText = '" + EscapeSql(omodel.HConText) + "',HManager ='" + EscapeSql(omodel.HManager) + "',HCusID = " + omodel.HCusID.ToString() + ",HLinkManID = " + omodel.HLinkManID.ToString() + ",HLinkType ='" + EscapeSql(omodel.HLinkType) + "',HLinkTime ='" + EscapeSql(omodel.HLinkTime) + "',HSellStatus = '" + EscapeSql(omodel.HSellStatus) + "',HCusStatus = '" + EscapeSql(omodel.HCusStatus) + "',HNextLinkDate = '" + EscapeSql(omodel.HNextLinkDate) + "',HDescription = '" + EscapeSql(omodel.HDescription) + "',HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HRemark='" + EscapeSql(omodel.HRemark) + "',HUpDater='" + EscapeSql(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString());
              // Shares the update's transaction; its sReturn text is overwritten by the success
              // message below.
              this.DeleteRelation( ref sReturn,lngBillKey);
              sReturn = "修改单据成功！";
             
              
              oCn.Commit();
              return true;
          }
          catch (Exception e)
          {
              sReturn  = e.Message ;
              oCn.RollBack();
              throw e;
          }
      }
      public override bool AddBill(ref string sReturn)
      {
          try
          {
              // A fresh HInterID is taken before the transaction opens; a blank maker then falls
              // back to the current user.
              omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
              if (ClsPub.isStrNull(omodel.HMaker) == "")
              { 
                  omodel.HMaker=ClsPub.CurUserName;
                  
              }
              oCn.BeginTran();

              // HSourceInterID and HSourceEntryID are written as quoted text although they are
              // numbers on the model; HMakeDate is the server's getdate().
              oCn.RunProc("Insert Into Crm_LinkNoteBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HConText,HManager,HCusID,HLinkManID,HLinkType,HLinkTime,HSellStatus,HCusStatus,HNextLinkDate,HDescription,HExplanation,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + EscapeSql(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + EscapeSql(omodel.HMaker) + "',getdate(),'" + EscapeSql(omodel.HConText) + "','" + EscapeSql(omodel.HManager) + "'," + omodel.HCusID.ToString() + "," + omodel.HLinkManID.ToString() + ",'" + EscapeSql(omodel.HLinkType) + "','" + EscapeSql(omodel.HLinkTime) + "','" + EscapeSql(omodel.HSellStatus) + "','" + EscapeSql(omodel.HCusStatus) + "','" + EscapeSql(omodel.HNextLinkDate) + "','" + EscapeSql(omodel.HDescription) + "','" + EscapeSql(omodel.HExplanation) + "','" + EscapeSql(omodel.HInnerBillNo) + "','" + EscapeSql(omodel.HRemark) + "','" + omodel.HSourceInterID.ToString() + "','" + omodel.HSourceEntryID.ToString() + "') ");
              
              // Copies the note's sales status onto the source record. Because it shares the
              // transaction, a failure here rolls back the insert as well. When HSourceInterID
              // matches no row, the update changes nothing and the insert still commits.
              oCn.RunProc("update Crm_SellChanceBillMain set HSellStatus='" + EscapeSql(omodel.HSellStatus) + "'" + " where HInterID=" + omodel.HSourceInterID.ToString());

              
              sReturn = "新增单据成功！";
              
              
              oCn.Commit();
              return true;
          }
          catch (Exception e)
          {
              sReturn  = e.Message ;
              oCn.RollBack();
              throw e;
          }
      }
      /// <summary>
      /// Loads the first row for lngBillKey into omodel, or returns false with a not-found message
      /// when none exists.
      /// </summary>
      public override bool ShowBill(long lngBillKey,ref string sReturn)
      {
          try
          {
              DataSet DS = oCn.RunProcReturn("Select * from Crm_LinkNoteBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_LinkNoteBillMain");
              if (DS.Tables[0].Rows.Count == 0)
              {
                  sReturn = "单据未找到！";
                    return false;
              }

              omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
              omodel.HBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillNo"]);
              omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
              omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
              omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
              omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
              omodel.HConText = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HConText"]);
              omodel.HManager = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HManager"]);
              omodel.HCusID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCusID"]);
              omodel.HLinkManID = ClsPub.isLong(DS.Tables[0].Rows[0]["HLinkManID"]);
              omodel.HLinkType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HLinkType"]);
              // Both link dates go through isDate and ToShortDateString, so any time of day stored
              // in the column is dropped and only the date comes back as text.
              omodel.HLinkTime = ClsPub.isDate(DS.Tables[0].Rows[0]["HLinkTime"]).ToShortDateString();
              omodel.HSellStatus = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HSellStatus"]);
              omodel.HCusStatus = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HCusStatus"]);
              omodel.HNextLinkDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HNextLinkDate"]).ToShortDateString();
              omodel.HDescription = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDescription"]);
              omodel.HSourceInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSourceInterID"]);
              omodel.HSourceEntryID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSourceEntryID"]);
              // Audit fields are trimmed strings; NULL columns become empty because
              // DBNull.ToString is empty.
              omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
              omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
              omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
              omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
              omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
              omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
              omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
              omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
              omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
              omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
              omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
              omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
             



              sReturn = "显示单据成功！";
              return true;
          }
          catch (Exception e)
          { 
              sReturn =e.Message ;
              throw e;
          }

      }
      /// <summary>
      /// Returns the view rows for the given source HInterID, or null when none are found. Unlike
      /// the other methods it catches errors, putting the message in sReturn and returning null
      /// instead of rethrowing, so callers must check for null.
      /// </summary>
      public DataSet ShowBillMainBySource(long lngBillKey,ref string sReturn)
      {
          try
          {
              DataSet DS = oCn.RunProcReturn("Select * from h_v_Crm_SellChanceBillMain Where HInterID=" + lngBillKey.ToString(), "h_v_Crm_SellChanceBillMain");
              // The null check guards against a missing DataSet before any table is indexed.
              if (DS == null || DS.Tables[0].Rows.Count == 0)
              {
                    sReturn = "单据未找到！";
                    return null;
              }
              sReturn = "显示单据成功！";
              return DS;
          }
          catch (Exception e)
          {
              sReturn =e.Message ;
              return null ;
          }

      }
   }
}

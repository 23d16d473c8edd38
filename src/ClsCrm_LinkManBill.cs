/*
 * Stores and reloads contact records in the Crm_LinkManBillMain table, using the header object
 * omodel as the one carrier of values. Callers fill omodel and then call AddBill or ModifyBill.
 * Each builds one SQL statement by concatenating the fields and runs it inside a transaction on
 * the inherited oCn connection. On success it commits; on any exception it rolls back and
 * rethrows. ShowBill works the other way, reading one row by HInterID back into omodel. Text
 * values pass through EscapeSql before they are placed between quotes.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using Pub_Class;
using System.Data;
using Model;

namespace DAL
{
  public  class ClsCrm_LinkManBill: DBUtility.ClsXt_BaseBill 
    {
      /// <summary>
      /// Header values shared by the three bill methods: ShowBill writes them, and AddBill and
      /// ModifyBill read them, so omodel must be filled before either save call.
      /// </summary>
      public ClsCrm_LinkManBillMain omodel = new ClsCrm_LinkManBillMain();
      public List<ClsCrm_LinkManBillSub> DetailColl = new List<ClsCrm_LinkManBillSub>();

      /// <summary>
      /// Fixes the main table, detail table and web view names, the report title and the bill type
      /// that AddBill uses.
      /// </summary>
      public ClsCrm_LinkManBill()
      {
          this.MvarItemKeySub = "Crm_LinkManBillSub";
          this.MvarItemKeySub2 = "";
          this.MvarItemKeySub3 = "";
          this.MvarItemKeySub4 = "";
          this.MvarItemKeySubForWeb = "";
          this.MvarItemKeyForWeb = "h_v_Crm_LinkManBillMain";


          this.MvarItemKey = "Crm_LinkManBillMain";
          this.MvarReportTitle = "联系人";
          // Bill type code passed to ClsPub.CreateBillID in AddBill and written as HBillType on
          // insert.
          BillType = "4005";
      }
      ~ClsCrm_LinkManBill()
      {
          this.DetailColl = null;
       }

      /// <summary>
      /// Doubles every single quote so a value stays inside its SQL string literal, e.g. it's
      /// becomes it''s. Null comes back as null, which string concatenation then turns into nothing
      /// between the quotes.
      /// </summary>
      private static string EscapeSql(string s)
      {
          return s == null ? null : s.Replace("'", "''");
      }

      /// <summary>
      /// Overwrites the editable header columns of the row whose HInterID equals lngBillKey,
      /// stamping the current user as HUpDater and the server clock as HUpDateDate. HBillNo,
      /// HMaker, HMakeDate, HExplanation and HInnerBillNo are not in the SET list and keep their
      /// stored values. Failures never return false; they roll back and rethrow.
      /// </summary>
      public override bool ModifyBill(long lngBillKey, ref string sReturn)
      {
          try
          {
              oCn.BeginTran();
              // The date goes in through ToShortDateString, so the literal follows the current
              // culture's short date pattern. HCusID, HYear and HPeriod are written unquoted as
              // numbers.
              oCn.RunProc("UpDate Crm_LinkManBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "',HName = '" + EscapeSql(omodel.HName) + "',HCallName ='" + EscapeSql(omodel.HCallName) + "',HEngName ='" + EscapeSql(omodel.HEngName) + "',HPost ='" + EscapeSql(omodel.HPost) + "',HCusID = " + omodel.HCusID.ToString() + ",HLinkPhone ='" + EscapeSql(omodel.HLinkPhone) + "',HMovePhone ='" + EscapeSql(omodel.HMovePhone) + "',HEmail ='" + EscapeSql(omodel.HEmail) + "',HFax ='" + EscapeSql(omodel.HFax) + "',HCusFrom ='" + EscapeSql(omodel.HCusFrom) + "',HFstLinkMan ='" + EscapeSql(omodel.HFstLinkMan) + "',HHomePhone = '" + EscapeSql(omodel.HHomePhone) + "',HManager = '" + EscapeSql(omodel.HManager) + "',HDept = '" + EscapeSql(omodel.HDept) + "',HQQ = '" + EscapeSql(omodel.HQQ) + "',HLead = '" + EscapeSql(omodel.HLead) + "',HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HRemark='" + EscapeSql(omodel.HRemark) + "',HUpDater='" + EscapeSql(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString());
              // Runs in the same transaction as the update; whatever it leaves in sReturn is
              // replaced by the success message on the next line.
              this.DeleteRelation( ref sReturn,lngBillKey);
              sReturn = "修改单据成功！";
             
              
              oCn.Commit();
              return true;
          }
          catch (Exception e)
          {
              sReturn = e.Message ;
              oCn.RollBack();
              throw e;
          }
      }
      /// <summary>
      /// Inserts omodel as a new header row after giving it a fresh HInterID from
      /// ClsPub.CreateBillID for this bill type; the ID is requested before the transaction opens.
      /// </summary>
      public override bool AddBill(ref string sReturn)
      {
          try
          {
              omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
              // A blank maker defaults to the logged-in user; a maker already set on omodel is
              // kept.
              if (ClsPub.isStrNull(omodel.HMaker) == "")
              { 
                  omodel.HMaker=ClsPub.CurUserName;
                  
              }
              oCn.BeginTran();

              // HMakeDate comes from the server's getdate(), not from omodel, and the column list
              // must stay in the same order as the value list that follows it.
              oCn.RunProc("Insert Into Crm_LinkManBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HName,HCallName,HEngName,HPost,HCusID,HLinkPhone,HMovePhone,HEmail,HFax,HCusFrom,HFstLinkMan,HHomePhone,HManager,HDept,HQQ,HLead,HExplanation,HInnerBillNo,HRemark)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + EscapeSql(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + EscapeSql(omodel.HMaker) + "',getdate(),'" + EscapeSql(omodel.HName) + "','" + EscapeSql(omodel.HCallName) + "','" + EscapeSql(omodel.HEngName) + "','" + EscapeSql(omodel.HPost) + "'," + omodel.HCusID.ToString() + ",'" + EscapeSql(omodel.HLinkPhone) + "','" + EscapeSql(omodel.HMovePhone) + "','" + EscapeSql(omodel.HEmail) + "','" + EscapeSql(omodel.HFax) + "','" + EscapeSql(omodel.HCusFrom) + "','" + EscapeSql(omodel.HFstLinkMan) + "','" + EscapeSql(omodel.HHomePhone) + "','" + EscapeSql(omodel.HManager) + "','" + EscapeSql(omodel.HDept) + "','" + EscapeSql(omodel.HQQ) + "','" + EscapeSql(omodel.HLead) + "','" + EscapeSql(omodel.HExplanation) + "','" + EscapeSql(omodel.HInnerBillNo) + "','" + EscapeSql(omodel.HRemark) + "') ");
              sReturn = "新增单据成功！";
              
              
              oCn.Commit();
              return true;
          }
          catch (Exception e)
          {
              sReturn = e.Message ;
              oCn.RollBack();
              throw e;
          }
      }
      /// <summary>
      /// Loads only the first row for lngBillKey into omodel. When there is no row it sets a
      /// not-found message and returns false, leaving omodel unchanged. No transaction is opened
      /// here, so the catch only records the message and rethrows.
      /// </summary>
      public override bool ShowBill(long lngBillKey,ref string sReturn)
      {
          try
          {
              DataSet DS = oCn.RunProcReturn("Select * from Crm_LinkManBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_LinkManBillMain");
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
              omodel.HName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);
              omodel.HCallName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HCallName"]);
              omodel.HEngName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HEngName"]);
              omodel.HPost = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPost"]);
              omodel.HCusID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCusID"]);
              omodel.HLinkPhone = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HLinkPhone"]);
              omodel.HMovePhone = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HMovePhone"]);
              omodel.HEmail = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HEmail"]);
              omodel.HFax = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HFax"]);
              omodel.HCusFrom = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HCusFrom"]);
              omodel.HFstLinkMan = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HFstLinkMan"]);
              omodel.HHomePhone = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HHomePhone"]);
              omodel.HManager = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HManager"]);
              omodel.HDept = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDept"]);
              omodel.HQQ = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HQQ"]);
              omodel.HLead = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HLead"]);
              omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
              // Audit fields are taken as trimmed strings; a database NULL arrives as DBNull,
              // whose ToString is empty, so unset audit fields become empty strings.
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
    }
  }

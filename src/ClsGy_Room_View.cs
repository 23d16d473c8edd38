/*
 * Loads one record from the table named by MvarItemKey into omodel, found by HItemID or by
 * HNumber. Each lookup runs a SELECT through ClsCN, returns false when no row matches, and
 * otherwise calls GetInfo. GetInfo builds a new model from the first row, including the owner,
 * contact, contract and payment fields that the Ctl class writes. The constructor sets the table
 * key, the report title and SQLName, which lists only HItemID, HNumber and HName for rows with
 * HStopflag 0.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using Model;
using SQLHelper;





namespace DAL
{
    public  class ClsGy_Room_View:DBUtility.ClsGy_Base_View 
    { 
      /// <summary>
      /// Holds the last record read. A lookup that finds no row returns false and leaves this field
      /// as it was.
      /// </summary>
      public ClsGy_Room_Model omodel = new ClsGy_Room_Model();
      private ClsCN oCn = new ClsCN();

      public ClsGy_Room_View()
      { MvarReportTitle = "业户设置"; MvarItemKey = "Gy_Room"; SQLName = "Select HItemID,HNumber 业户代码,HName 业户 from Gy_Room where HStopflag=0 Order by HItemID "; }
      public void Dispose() { GC.SuppressFinalize(this); }

      /// <summary>
      /// Doubles every single quote so the text stays a single SQL literal, and sends null as an
      /// empty string; for example a'b becomes a''b.
      /// </summary>
      private static string SqlStr(string sValue) { return sValue == null ? "" : sValue.Replace("'", "''"); }
      
      public  override   bool GetInfoByID(long  sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
               
                // Returning here before GetInfo keeps the earlier omodel intact when the ID is not
                // found.
                if (Ds.Tables[0].Rows.Count == 0)  return false;
                return GetInfo(Ds);
            }
            catch (Exception e) {throw e;}
        }
           
        public  override   bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number search takes no account of HStopflag. If more than one row matches,
                // GetInfo keeps the first row returned.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);               
                if (Ds.Tables[0].Rows.Count == 0)     return false;
                return GetInfo(Ds);
            }
            catch (Exception e) { throw e; }
        }




        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new instance keeps values from the previous record from mixing with this one.
                omodel=new ClsGy_Room_Model();
                // All fields read Rows[0] of the first table, which both callers confirm is
                // present before calling.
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
                omodel.HPublic = ClsPub.isBool(Ds.Tables[0].Rows[0]["HPublic"]);
                omodel.HBuildingID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HBuildingID"]);
                omodel.HMasterName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMasterName"]);
                omodel.HMasterCard = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMasterCard"]);
                // The three date columns are converted through ClsPub.isDate, and HAge and
                // HContractYear through ClsPub.isLong.
                omodel.HMasterBirthDay = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMasterBirthDay"]);
                omodel.HAge = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAge"]);
                omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HMobilePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);
                omodel.HEmail = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);
                omodel.HType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HType"]);
                omodel.HContractYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HContractYear"]);
                omodel.HContractBDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HContractBDate"]);
                omodel.HContractEDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HContractEDate"]);
                // HPayType is the last field read and is stored as a string through isStrNull, to
                // match the text value AddNew and ModifyByID write.
                omodel.HPayType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPayType"]);
                return true;
            }
            catch (Exception e) { throw e; }
        }




}//Class Over
}//NameSpace Over

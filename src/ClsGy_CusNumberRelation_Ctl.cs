/*
 * Reads and writes rows of Gy_CusNumberRelation, each linking an HCusID and HMaterID to a
 * customer-side number and name, with HInterID and HEntryID grouping the rows. Callers fill
 * DetailColl and then call AddNew or ModifyByID, which insert every model in one transaction on
 * the private oCn connection. ShowBill goes the other way and replaces DetailColl with the rows
 * read for one key. CheckBill and AbandonCheck set or clear the checker columns of a row chosen by
 * HItemID, and text values pass through SqlStr before being joined into the SQL.
 */
using Model;
using Pub_Class;
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using SQLHelper;
namespace DAL
{
    public class ClsGy_CusNumberRelation_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance owns its own connection object, so BeginTran, Commit and RollBack in
        /// AddNew and ModifyByID act only on this instance's work.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Shared working set: ShowBill refills it, and AddNew and ModifyByID insert exactly what
        /// it holds when they are called.
        /// </summary>
        public List<ClsGy_CusNumberRelation_Model> DetailColl = new List<ClsGy_CusNumberRelation_Model>();
        public string HOldNumber;
        public ClsGy_CusNumberRelation_Ctl()
        {
            // MvarItemKey names the same table that the SQL in this class uses.
            MvarItemKey = "Gy_CusNumberRelation";
            MvarReportTitle = "客户代码对应表资料";
        }
        /// <summary>
        /// Null becomes an empty string, and each single quote is doubled so the value stays inside
        /// the quotes around it, for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlStr(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // An update that matches no row is not a database error, so true here does not
                // prove that any row changed.
                oCn.RunProc(" Update Gy_CusNumberRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Stores the current user name and the text returned by ClsPub.GetServerDate(-1)
                // as the checker and check date.
                oCn.RunProc(" Update Gy_CusNumberRelation set HChecker='" + SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1 ) + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }
        public override bool  AddNew( )
        {
             try
            {
                // All inserts share one transaction, so either every model in DetailColl is
                // written or none is; an empty DetailColl commits nothing and still returns true.
                oCn.BeginTran();
                foreach (ClsGy_CusNumberRelation_Model omodel in DetailColl)
                { 
                // The column list and the value list must stay in the same order. HUsed is written
                // as 1 or 0, and the dates are formatted with ToShortDateString, so their text
                // follows the current culture's short date pattern.
                oCn.RunProc("Insert into Gy_CusNumberRelation  (HInterID,HEntryID,HBeginDate,HEndDate,HRemark,HMaker,HMakeDate,HUsed,HCusID,HMaterID,HCusRelationNumber,HCusRelationName,HBarCodeCheckTypeID) values(" + omodel.HInterID.ToString() + "," + omodel.HEntryID.ToString() + ",'" + omodel.HBeginDate.ToShortDateString() + "','" + omodel.HEndDate.ToShortDateString() + "','" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "','" + SqlStr(omodel.HMakeDate) + "'," + Convert.ToString(omodel.HUsed ? 1 : 0) + ", " + omodel.HCusID.ToString() + "," + omodel.HMaterID.ToString() + ",'" + SqlStr(omodel.HCusRelationNumber) + "','" + SqlStr(omodel.HCusRelationName) + "'," + omodel.HBarCodeCheckTypeID.ToString() + ") ");
                }
                oCn.Commit();

                return true;
           }
             catch (Exception ex)
             {
                 // The batch is rolled back before the exception is passed on, so the caller gets
                 // an exception rather than false.
                 oCn.RollBack();
                 throw ex;
             }
      }
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // DeleteByID is called after BeginTran and before the inserts, and the rows
                // written afterwards are taken only from DetailColl.
                DeleteByID(sItemID);
                foreach (ClsGy_CusNumberRelation_Model omodel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_CusNumberRelation  (HInterID,HEntryID,HBeginDate,HEndDate,HRemark,HMaker,HMakeDate,HUsed,HCusID,HMaterID,HCusRelationNumber,HCusRelationName,HBarCodeCheckTypeID) values(" + omodel.HInterID.ToString() + "," + omodel.HEntryID.ToString() + ",'" + omodel.HBeginDate.ToShortDateString() + "','" + omodel.HEndDate.ToShortDateString() + "','" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HMaker) + "','" + SqlStr(omodel.HMakeDate) + "'," + Convert.ToString(omodel.HUsed ? 1 : 0) + ", " + omodel.HCusID.ToString() + "," + omodel.HMaterID.ToString() + ",'" + SqlStr(omodel.HCusRelationNumber) + "','" + SqlStr(omodel.HCusRelationName) + "'," + omodel.HBarCodeCheckTypeID.ToString() + ") ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
          
        }
       
        public bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs = oCn.RunProcReturn("Select * from Gy_CusNumberRelation Where HitemID=" + lngBillKey.ToString(), "Gy_CusNumberRelation");
                // Clearing first means a key with no rows leaves DetailColl empty and still
                // returns true with the success message.
                DetailColl.Clear();
                for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                {
                    ClsGy_CusNumberRelation_Model omodel = new ClsGy_CusNumberRelation_Model();
                    omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HInterID"]);
                    omodel.HEntryID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HEntryID"]);
                    omodel.HBeginDate = ClsPub.isDate(oDs.Tables[0].Rows[i]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(oDs.Tables[0].Rows[i]["HEndDate"]);
                    omodel.HRemark = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HRemark"]);
                    omodel.HMaker = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HMaker"]);
                    omodel.HMakeDate = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HMakeDate"]);
                    omodel.HChecker = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HChecker"]);
                    omodel.HCheckDate = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HCheckDate"]);
                    omodel.HUsed = ClsPub.isBool(oDs.Tables[0].Rows[i]["HUsed"]);
                    omodel.HCusID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HCusID"]);
                    omodel.HMaterID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HMaterID"]);
                    omodel.HCusRelationNumber = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HCusRelationNumber"]);
                    omodel.HCusRelationName = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HCusRelationName"]);
                    omodel.HBarCodeCheckTypeID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HBarCodeCheckTypeID"]);
                    DetailColl.Add(omodel);
                  
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Errors come back as false with the message, and DetailColl keeps any models
                // added before the failing row.
                sReturn = ex.Message;
                return false;
            }
        }
    }
}

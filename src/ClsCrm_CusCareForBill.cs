/*
 * Loads one customer-care bill by its internal ID: the header row from Crm_CusCareForBillMain is
 * copied field by field into omodel, then every detail row with the same HInterID is read into
 * DetailColl in HEntryID order. The constructor sets the inherited table keys, report title and
 * bill type, and ShowBill runs its queries on the oCn connection from the base class. Both omodel
 * and DetailColl are public and reused across calls, so a caller reads them after a ShowBill that
 * returns true.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DAL
{
    public class ClsCrm_CusCareForBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Holds the header of the last bill loaded; ShowBill assigns into this same instance, so
        /// any reference a caller keeps to omodel sees the new values.
        /// </summary>
        public Model.ClsCrm_CusCareForBillMain omodel = new ClsCrm_CusCareForBillMain();

        /// <summary>
        /// Detail lines of the last loaded bill, in HEntryID order; ShowBill empties it only after
        /// the header row has been found.
        /// </summary>
        public List<ClsCrm_CusCareForBillSub> DetailColl = new List<ClsCrm_CusCareForBillSub>();

        public ClsCrm_CusCareForBill()
        {

            // MvarItemKeySub and MvarItemKey below name the detail and header tables, matching the
            // two tables ShowBill queries; the other sub-keys are left empty.
            MvarItemKeySub = "Crm_CusCareForBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CusCareForBillMain";
            MvarReportTitle = "客户关怀";
            // BillType is kept as a string and handed to the base class with the other keys.
            BillType = "4023";
        }

        ~ClsCrm_CusCareForBill()
        {
            DetailColl = null;

        }



        /// <summary>
        /// Returns false only when no header row has this HInterID, and then leaves omodel and
        /// DetailColl as they were; any database or conversion error puts the message in sReturn
        /// and is rethrown, so a failure never comes back as false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The key is a long, so its decimal text forms a plain numeric filter, e.g. 1001
                // gives Where HInterID=1001.
                DataSet oDs = oCn.RunProcReturn("Select * from Crm_CusCareForBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusCareForBillMain");

                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                // Text columns go through ToString().Trim(): a DBNull value becomes an empty
                // string, and a padded value such as "B001  " loses its trailing spaces.
                omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
               
                omodel.HEmpID =    ClsPub.isLong  (oDs .Tables [0].Rows [0]["HEmpID"]);                   
                omodel.HCareForID =    ClsPub.isLong  (oDs .Tables [0].Rows [0]["HCareForID"]);               
                omodel.HDeptID =    ClsPub.isLong  (oDs .Tables [0].Rows [0]["HDeptID"]);                  
                omodel.HCusID =    ClsPub.isLong  (oDs .Tables [0].Rows [0]["HCusID"]);                  
                omodel.HFrequency =    ClsPub.isLong  (oDs .Tables [0].Rows [0]["HFrequency"]);              
                omodel.HNote =    oDs.Tables[0].Rows[0]["HNote"].ToString().Trim();                      
                omodel.HNextTime =    ClsPub.isDate  (oDs .Tables [0].Rows [0]["HNextTime"]);               
               

                // Sorting by HEntryID makes DetailColl follow the entry numbering; a bill with no
                // detail rows still succeeds, with an empty list.
                DataSet oDsDetail = oCn.RunProcReturn("Select * from Crm_CusCareForBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_CusCareForBillSub");
                // Clearing before the loop keeps rows from an earlier call from being mixed with
                // this bill's lines.
                DetailColl.Clear();

                for (int i = 0; i < oDsDetail.Tables[0].Rows.Count; i++)
                {
                    ClsCrm_CusCareForBillSub oModelDetail = new ClsCrm_CusCareForBillSub();
                    oModelDetail.HInterID = ClsPub.isLong(oDsDetail.Tables[0].Rows[i]["HInterID"]);
                    oModelDetail.HEntryID = ClsPub.isLong(oDsDetail.Tables[0].Rows[i]["HEntryID"]);
                    oModelDetail.HSourceInterID = ClsPub.isLong(oDsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelDetail.HSourceEntryID = ClsPub.isLong(oDsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelDetail.HSourceBillType = oDsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelDetail.HSourceBillNo = oDsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelDetail.HRelationQty = ClsPub.isDoule(oDsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    oModelDetail.HRelationMoney = ClsPub.isDoule(oDsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelDetail.HCloseMan = ClsPub.isStrNull(oDsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    oModelDetail.HCloseType = ClsPub.isBool(oDsDetail.Tables[0].Rows[i]["HCloseType"]);
                    oModelDetail.HEntryCloseDate = ClsPub.isDate(oDsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelDetail.HRemark = oDsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    DetailColl.Add(oModelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }

        }

    }
}

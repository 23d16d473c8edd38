/*
 * Loads one temporary production BOM bill from the database into memory for display. ShowBill
 * reads the header row of h_t_Gy_ICBomBillMain_tmp into omodel, then reads the matching rows of
 * h_t_Gy_ICBomBillSub_tmp into DetailColl; both queries use the same HInterID. The constructor
 * sets the base-class table keys, report title and bill type. Callers read omodel and DetailColl
 * after ShowBill returns true. Both objects are reused across calls, so each call overwrites the
 * header fields and rebuilds the detail list.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using System.Collections.Generic;
using Model;
using System.Data.SqlClient;


namespace DAL
{
    /// <summary>
    /// Bill handler for the temporary BOM tables, built on ClsXt_BaseBill, whose oCn connection
    /// runs every query here.
    /// </summary>
    public class ClsGy_ICBomBill_Tmp : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model filled by ShowBill. The same instance is overwritten on each call rather
        /// than replaced, so earlier references to it see the new values.
        /// </summary>
        public ClsGy_ICBomBillMain_Tmp omodel = new Model.ClsGy_ICBomBillMain_Tmp();
        /// <summary>
        /// Detail lines in HEntryID order, rebuilt by ShowBill. The list is empty when the bill has
        /// no detail rows.
        /// </summary>
        public List<ClsGy_ICBomBillSub_Tmp> DetailColl = new List<ClsGy_ICBomBillSub_Tmp>();

        public ClsGy_ICBomBill_Tmp()
            : base()
        {
            // The main and sub keys name the same temporary tables that ShowBill queries directly.
            // The other sub keys stay blank because only one detail table is used.
            MvarItemKeySub = "h_t_Gy_ICBomBillSub_tmp";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "h_t_Gy_ICBomBillMain_tmp";


            MvarReportTitle = "生产BOM";
            BillType = "3302";
        }
        /// <summary>
        /// Finalizer that only drops the reference to the detail list.
        /// </summary>
        ~ClsGy_ICBomBill_Tmp()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a not-found message when no header row has this key, and true once
        /// header and detail are loaded. Any exception sets sReturn to its message and is rethrown.
        /// Because sReturn is passed by reference, a caller that catches the exception still sees
        /// the message.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet dsDetail = oCn.RunProcReturn("Select * from h_t_Gy_ICBomBillMain_tmp Where HInterID=" + lngBillKey.ToString(), "h_t_Gy_ICBomBillMain_tmp");
                // Only Rows[0] is read below. If several header rows share an HInterID, the rest
                // are ignored.
                if (dsDetail.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                omodel.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = dsDetail.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // A NULL HDate gives DBNull, whose ToString is an empty string. Convert.ToDateTime
                // rejects that with a FormatException, which reaches the catch block and is
                // rethrown.
                omodel.HDate = Convert.ToDateTime(dsDetail.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = dsDetail.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBomNumber = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HBomNumber"]);
                omodel.HDataInStatus = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HDataInStatus"]);
                omodel.HVersion = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HVersion"]);
                omodel.HParentID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HParentID"]);
                omodel.HMaterID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HMaterName = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HMaterName"]);
                omodel.HMaterModel = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HMaterModel"]);
                omodel.HUnitID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitName = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HUnitName"]);
                omodel.HUnitGroupID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HUnitGroupID"]);
                omodel.HQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[0]["HQty"]);
                omodel.HYield = ClsPub.isDoule(dsDetail.Tables[0].Rows[0]["HYield"]);

                omodel.HMaterGroupID = ClsPub.isLong(dsDetail.Tables[0].Rows[0]["HMaterGroupID"]);
                omodel.HChartNumber = ClsPub.isStrNull(dsDetail.Tables[0].Rows[0]["HChartNumber"]);


                // Audit fields are kept as trimmed text, so unset dates and users come back as
                // empty strings rather than null.
                omodel.HMaker = dsDetail.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsDetail.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsDetail.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsDetail.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dsDetail.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsDetail.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsDetail.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsDetail.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dsDetail.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsDetail.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dsDetail.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsDetail.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                // Ordering by HEntryID makes DetailColl follow the entry sequence, so index 0 is
                // the lowest entry.
                DataSet dsSub = oCn.RunProcReturn("Select * from h_t_Gy_ICBomBillSub_tmp Where HInterID=" + lngBillKey.ToString() + " order by HEntryID "
                      , "h_t_Gy_ICBomBillSub_tmp");
                // Clearing happens only after the detail query succeeds. A failed query therefore
                // leaves the previous list untouched. An exception inside the loop leaves only the
                // lines added so far.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_ICBomBillSub_Tmp Sub = new ClsGy_ICBomBillSub_Tmp();
                    Sub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"].ToString());
                    Sub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"].ToString());
                    Sub.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);
                    Sub.HMaterNumber = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HMaterNumber"]);
                    Sub.HMaterName = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HMaterName"]);
                    Sub.HMaterModel = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HMaterModel"]);
                    Sub.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                    Sub.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HWHID"]);
                    Sub.HSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSPID"]);
                    Sub.HUnitName = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HUnitName"]);
                    Sub.HUnitGroupID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitGroupID"]);
                    Sub.HAuxQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HAuxQty"]);
                    Sub.HScrap = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HScrap"]);

                    Sub.HMaterType = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterType"]);
                    Sub.HNote = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HNote"]);

                    Sub.HMaterGroupID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterGroupID"]);
                    Sub.HChartNumber = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HChartNumber"]);


                    // Source IDs are parsed as numbers, while HSourceBillType and HSourceBillNo
                    // are kept as raw trimmed text.
                    Sub.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    Sub.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    Sub.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    Sub.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Relation quantity and money are read as doubles from their string form.
                    Sub.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"].ToString());
                    Sub.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"].ToString());


                    DetailColl.Add(Sub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw er;
            }
        }

    }
}

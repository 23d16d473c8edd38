/*
 * Loads one education history bill into memory. The constructor records the main and detail table
 * names, the two web view names, the report title and the bill type code. ShowBill reads the main
 * row for the given HInterID into omodel and then replaces DetailColl with that bill's detail
 * rows, taken in HEntryID order. Callers must call ShowBill and check its result before reading
 * either field, because both keep the last successfully loaded bill.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;


namespace DAL
{
    /// <summary>
    /// 学历登记单
    /// </summary>
    public class ClsHR_LearnHistoryBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill; ShowBill reuses this object instead of creating a new one.
        /// </summary>
        public Model.ClsHR_LearnHistoryBillMain omodel = new Model.ClsHR_LearnHistoryBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, ordered by HEntryID.
        /// </summary>
        public List<Model.ClsHR_LearnHistoryBillSub> DetailColl = new List<Model.ClsHR_LearnHistoryBillSub>();

        public ClsHR_LearnHistoryBill()
            : base()
        {
            // Web view names are set here alongside the table names, but nothing in this class
            // reads them.
            MvarItemKeyForWeb = "h_v_HR_LearnHistoryBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_HR_LearnHistoryBillSub_ForWeb";
            MvarItemKeySub = "HR_LearnHistoryBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // MvarItemKey and MvarItemKeySub equal the table names used in the two queries in
            // ShowBill, so renaming a table means changing both places.
            MvarItemKey = "HR_LearnHistoryBillMain";
            MvarReportTitle = "学历记录";
            // BillType and HBillSubType share one code.
            this.BillType = "2327";
            this.HBillSubType = "2327";
        }

        ~ClsHR_LearnHistoryBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// The method runs two queries: the main table first, then the detail table filtered by the
        /// same key. A missing main row yields false, while a thrown error is rethrown after its
        /// message is copied into sReturn.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet MasterDataSet = oCn.RunProcReturn("Select * from HR_LearnHistoryBillMain Where HInterID=" + lngBillKey.ToString(), "HR_LearnHistoryBillMain");
                if (MasterDataSet.Tables[0].Rows.Count == 0)
                {
                    // Nothing has been assigned yet, so a miss leaves omodel and DetailColl
                    // exactly as the previous successful call left them.
                    sReturn = "单据未找到！"; return false;
                }

                // Only row 0 of the result is used.
                omodel.HYear = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(MasterDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = MasterDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MasterDataSet.Tables[0].Rows[0]["HBillStatus"]);

                omodel.HCheckItemNowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckFlowID"]);

                // String fields are read with ToString().Trim(), which turns a database NULL into
                // an empty string and strips padding from fixed-width columns.
                omodel.HRemark = MasterDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = MasterDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MasterDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MasterDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MasterDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MasterDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MasterDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MasterDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MasterDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MasterDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MasterDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(MasterDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MasterDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MasterDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HEmpID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HEmpID"]);




                // The order by HEntryID makes list position follow entry number.
                DataSet DetailDataSet = oCn.RunProcReturn("Select * from HR_LearnHistoryBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_LearnHistoryBillSub");
               
                // The list is emptied only after the main row exists, so repeated loads replace
                // the lines instead of appending to them.
                DetailColl.Clear();
                // Zero detail rows leave DetailColl empty and the method still reports success.
                for (int i = 0; i < DetailDataSet.Tables[0].Rows.Count; i++)
                {
                    Model.ClsHR_LearnHistoryBillSub omodelDetail = new Model.ClsHR_LearnHistoryBillSub();
                    // These common line fields are shared with the other bill classes; the
                    // education-specific fields follow below.
                    omodelDetail.HInterID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(DetailDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = DetailDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = DetailDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(DetailDataSet.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(DetailDataSet.Tables[0].Rows[i]["HRelationMoney"]); ;
                    omodelDetail.HCloseMan = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(DetailDataSet.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(DetailDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = DetailDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Education line fields, including the begin and end dates, are read through
                    // ClsPub.isStrNull and stay as strings rather than being converted to dates.
                    omodelDetail.HBDate = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HBDate"]);
                    omodelDetail.HEDate = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HEDate"]);
                    omodelDetail.HSchool = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HSchool"]);
                    omodelDetail.HSpeciality = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HSpeciality"]);
                    omodelDetail.HPost = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HPost"]);
                    omodelDetail.HBearPalm = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HBearPalm"]);
                    omodelDetail.HLetter = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HLetter"]);


                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception er)
            {
                // An exception thrown during the loop leaves DetailColl partly filled and omodel
                // already updated.
                sReturn = er.Message;
                throw er;
            }
        }
    }
}

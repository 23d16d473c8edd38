/*
 * Loads one certificate record bill into memory. The constructor sets the main and detail table
 * names, the web view names, the report title and the bill type code. ShowBill copies the main row
 * whose HInterID matches the key into omodel, then clears DetailColl and refills it with the
 * detail rows for that key in HEntryID order. Both fields persist between calls, so they describe
 * whichever bill was last loaded successfully.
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
    /// 证照记录单
    /// </summary>
    public class ClsHR_PaperPhotoBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill; each successful ShowBill overwrites its fields on this same
        /// object.
        /// </summary>
        public Model.ClsHR_PaperPhotoBillMain omodel = new Model.ClsHR_PaperPhotoBillMain();
        /// <summary>
        /// Detail lines of the loaded bill in ascending HEntryID order.
        /// </summary>
        public List<Model.ClsHR_PaperPhotoBillSub> DetailColl = new List<Model.ClsHR_PaperPhotoBillSub>();

        public ClsHR_PaperPhotoBill()
            : base()
        {
            // The view names are only stored here; ShowBill queries the tables directly.
            MvarItemKeyForWeb = "h_v_HR_PaperPhotoBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_HR_PaperPhotoBillSub_ForWeb";
            MvarItemKeySub = "HR_PaperPhotoBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The main key and the detail key are the same names queried in ShowBill, and only one
            // detail table key is set.
            MvarItemKey = "HR_PaperPhotoBillMain";
            MvarReportTitle = "证照记录";
            // The bill type and the subtype are set to the same code.
            this.BillType = "2328";
            this.HBillSubType = "2328";
        }

        ~ClsHR_PaperPhotoBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true after loading the header and all lines, and false with a not-found message
        /// when the main table has no row for the key. Any error copies its message into sReturn
        /// and is then rethrown, so a caller catching it can still read sReturn.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet MasterDataSet = oCn.RunProcReturn("Select * from HR_PaperPhotoBillMain Where HInterID=" + lngBillKey.ToString(), "HR_PaperPhotoBillMain");
                if (MasterDataSet.Tables[0].Rows.Count == 0)
                {
                    // The early return comes before any assignment, so the previous bill's data
                    // stays in omodel and DetailColl.
                    sReturn = "单据未找到！"; return false;
                }

                // Only the first row is read, since the key is expected to match one main row.
                omodel.HYear = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MasterDataSet.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HInterID"]);
                // HDate is converted with ClsPub.isDate, while the other date-like header columns
                // below are kept as trimmed strings.
                omodel.HDate = ClsPub.isDate(MasterDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = MasterDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MasterDataSet.Tables[0].Rows[0]["HBillStatus"]);

                omodel.HCheckItemNowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MasterDataSet.Tables[0].Rows[0]["HCheckFlowID"]);

                // A database NULL read through ToString() becomes an empty string, so these fields
                // are never null after a load.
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




                // The detail query uses the same key as the main query and sorts by HEntryID, so
                // list index follows entry order.
                DataSet DetailDataSet = oCn.RunProcReturn("Select * from HR_PaperPhotoBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_PaperPhotoBillSub");
               
                // The clear runs only after the main row is found, so a failed lookup does not
                // empty the list, and a reload does not duplicate lines.
                DetailColl.Clear();
                // A bill without detail rows ends with an empty DetailColl and a true result. For
                // example, three rows with HEntryID 1, 2, 3 yield three models added in that
                // order.
                for (int i = 0; i < DetailDataSet.Tables[0].Rows.Count; i++)
                {
                    Model.ClsHR_PaperPhotoBillSub omodelDetail = new Model.ClsHR_PaperPhotoBillSub();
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

                    // Certificate-specific fields, covering paper data, validity dates, status,
                    // post, department and the HMsg fields, are all read through ClsPub.isStrNull
                    // and kept as strings. The model therefore holds dates and flags as text,
                    // exactly as stored.
                    omodelDetail.HPaperType = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HPaperType"]);
                    omodelDetail.HPaperNo = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HPaperNo"]);
                    omodelDetail.HPaperName = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HPaperName"]);
                    omodelDetail.HSend = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HSend"]);
                    omodelDetail.HPaperDate = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HPaperDate"]);
                    omodelDetail.HBDate = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HBDate"]);
                    omodelDetail.HEDate = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HEDate"]);
                    omodelDetail.HPaperStatus = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HPaperStatus"]);
                    omodelDetail.HPost = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HPost"]);
                    omodelDetail.HDept = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HDept"]);
                    omodelDetail.HMsgUser = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HMsgUser"]);
                    omodelDetail.HMsgTime = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HMsgTime"]);
                    omodelDetail.HMsgFlag = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HMsgFlag"]);
                    omodelDetail.HMsgEndFlag = ClsPub.isStrNull(DetailDataSet.Tables[0].Rows[i]["HMsgEndFlag"]);


                    // Each row gets its own new model object, so entries in the list never share
                    // state.
                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception er)
            {
                // If the error occurs part way through the loop, DetailColl keeps the lines
                // already added and omodel holds the new header.
                sReturn = er.Message;
                throw er;
            }
        }
    }
}

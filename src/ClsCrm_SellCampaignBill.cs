/*
 * Loads one marketing campaign bill by its internal ID into memory: the header row goes into
 * omodel and its detail rows into DetailColl. ShowBill reads the main table row first and stops
 * with false if none exists. It then reads the matching Crm_SellCampaignBillSub rows in HEntryID
 * order and rebuilds DetailColl from them. The constructor fills in the table keys, web view name,
 * report title and bill type codes that the DBUtility.ClsXt_BaseBill base works with. Database
 * access goes through the inherited oCn, cast to Pub_Class.ClsSqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace DAL
{
    /// <summary>
    /// 营销活动单
    /// </summary>
    public class ClsCrm_SellCampaignBill : DBUtility.ClsXt_BaseBill
    {
        #region "变量"
        /// <summary>
        /// Header of the bill currently loaded; ShowBill overwrites its fields in place rather than
        /// replacing the object, so callers holding a reference see the new values.
        /// </summary>
        public Model.ClsCrm_SellCampaignBillMain omodel = new Model.ClsCrm_SellCampaignBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, kept in HEntryID order by ShowBill.
        /// </summary>
        public List<Model.ClsCrm_SellCampaignBillSub> DetailColl = new List<Model.ClsCrm_SellCampaignBillSub>();
        #endregion

        /// <summary>
        /// The main and sub table names set here match the tables ShowBill queries; the unused
        /// sub-table slots are set to empty strings.
        /// </summary>
        public ClsCrm_SellCampaignBill()
        {
            MvarItemKeySub = "Crm_SellCampaignBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_SellCampaignBillMain";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_SellCampaignBillMain";
            MvarReportTitle = "营销活动";
            // Both the bill type and the sub type use the same code for this bill.
            BillType = "4015";
            HBillSubType = "4015";
        }
        ~ClsCrm_SellCampaignBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns true with a success message when the header is found, and false with "单据未找到！"
        /// when no main row has HInterID equal to lngBillKey. Any other failure sets sReturn to the
        /// exception message and rethrows, so callers get both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                DataSet oDS;
                // The key is a long, so it is put into the SQL text as digits only.
                oDS = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from Crm_SellCampaignBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_SellCampaignBillMain");

                // Only the first row is used below; HInterID is treated as the header key.
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(oDS.Tables[0].Rows[0]["HDate"]);
                // Text columns read with ToString().Trim() become an empty string when the column
                // holds DBNull, because DBNull.ToString() returns "".
                omodel.HBillNo = oDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(oDS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckFlowID"]);

                omodel.HRemark = oDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is stored as a bool on the model.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(oDS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HName=Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HName"]);
                omodel.HEmpID=Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSellTypeID=Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HSellTypeID"]);
                omodel.HSellToolID=Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HSellToolID"]);
                omodel.HDeptID=Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HDeptID"]);
                // The four plan and actual dates are kept on the model as short date strings, so
                // their format follows the current culture, for example a DateTime for 1 March
                // becomes "3/1/…" under en-US.
                omodel.HPlanBegin = Pub_Class.ClsPub.isDate(oDS.Tables[0].Rows[0]["HPlanBegin"]).ToShortDateString();
                omodel.HPlanEnd = Pub_Class.ClsPub.isDate(oDS.Tables[0].Rows[0]["HPlanEnd"]).ToShortDateString();
                omodel.HRelBegin = Pub_Class.ClsPub.isDate(oDS.Tables[0].Rows[0]["HRelBegin"]).ToShortDateString();
                omodel.HRelEnd = Pub_Class.ClsPub.isDate(oDS.Tables[0].Rows[0]["HRelEnd"]).ToShortDateString();
                omodel.HDays=Pub_Class.ClsPub.isLong(oDS.Tables[0].Rows[0]["HDays"]);
                omodel.HCampaignStatus=Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HCampaignStatus"]);
                omodel.HContext=Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HContext"]);
                omodel.HTarget=Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HTarget"]);
                omodel.HNote=Pub_Class.ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HNote"]);

                DataSet oDS_Detail;
                // Lines are sorted by HEntryID so DetailColl keeps the entry order of the bill.
                oDS_Detail = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from Crm_SellCampaignBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_SellCampaignBillSub");

                // Cleared before filling so that calling ShowBill again for another bill does not
                // leave lines of the previous one behind.
                DetailColl.Clear();

                for (int i = 0; i < oDS_Detail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCrm_SellCampaignBillSub oDetail = new Model.ClsCrm_SellCampaignBillSub();

                    oDetail.HInterID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = oDS_Detail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = oDS_Detail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = Pub_Class.ClsPub.isDoule(oDS_Detail.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = Pub_Class.ClsPub.isDoule(oDS_Detail.Tables[0].Rows[i]["HRelationMoney"]);         
                    oDetail.HCloseMan = Pub_Class.ClsPub.isStrNull(oDS_Detail.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = Pub_Class.ClsPub.isBool(oDS_Detail.Tables[0].Rows[i]["HCloseType"]);
                    // Unlike the header dates, the line close date stays a DateTime value.
                    oDetail.HEntryCloseDate = Pub_Class.ClsPub.isDate(oDS_Detail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = oDS_Detail.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    oDetail.HCusID  = Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HCusID"]);
                    oDetail.HEmpID=Pub_Class.ClsPub.isLong(oDS_Detail.Tables[0].Rows[i]["HEmpID"]);  
                    oDetail.HNote=Pub_Class.ClsPub.isStrNull(oDS_Detail.Tables[0].Rows[i]["HNote"]);

                    DetailColl.Add(oDetail);

                }


                // A bill with zero detail rows still counts as shown; DetailColl is then empty.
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

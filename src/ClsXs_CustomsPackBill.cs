/*
 * Loads one customs packing bill, a header and its detail lines, from the database into omodel and
 * DetailColl. ShowBill first reads the header row of Xs_CustomsPackBillMain by HInterID, including
 * bill type, status, approval-flow, audit and shipping fields, and only after copying it runs the
 * Xs_CustomsPackBillSub query, reusing the same DataSet variable. The constructor sets the
 * inherited keys naming these tables, their _ForWeb views and the report title, and gives BillType
 * and HBillSubType one shared code. Each detail line carries material, unit, specification,
 * description, volume, bale count and weights, together with source-link and line-closing fields.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 报关箱单
    /// </summary>
    public class ClsXs_CustomsPackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded; its fields are overwritten one by one, so a load that
        /// fails partway leaves a mix of old and new values.
        /// </summary>
        public ClsXs_CustomsPackBillMain omodel = new ClsXs_CustomsPackBillMain();
        /// <summary>
        /// Emptied and refilled by each ShowBill call that finds the header.
        /// </summary>
        public List<ClsXs_CustomsPackBillSub> DetailColl = new List<ClsXs_CustomsPackBillSub>();
   
        public ClsXs_CustomsPackBill()
        {
            // The web view names carry a _ForWeb suffix, which the invoice bill's view names lack.
            MvarItemKeyForWeb = "h_v_Xs_CustomsPackBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Xs_CustomsPackBillSub_ForWeb";
            MvarItemKeySub = "Xs_CustomsPackBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_CustomsPackBillMain";
            MvarReportTitle = "报关箱单";
            BillType = "1472";
            // Set to the same code as BillType.
            HBillSubType = "1472";
        }
        #region 析构函数
        ~ClsXs_CustomsPackBill()
        {
         
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
            
        }
        #endregion

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet;
                // The long key is written straight into the SQL text, so key 1024 gives the
                // condition HInterID=1024.
                oDataSet = oCn.RunProcReturn("Select * from Xs_CustomsPackBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_CustomsPackBillMain");
                // A missing header returns false and leaves omodel and DetailColl holding the
                // previous bill.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //显示单据主表内容
               
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                // HBillNo is trimmed text instead of going through isStrNull, so a null bill
                // number becomes an empty string.
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HBillStatus is read as an int and HCloseType as a bool, and the check item and
                // flow IDs are longs; the invoice bill loads none of these.
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates and names are kept as trimmed text; a database null becomes an empty
                // string.
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();



                // The shipping fields are read as text, except HDate2, which is converted to a
                // date like HDate.
                omodel.HShpper = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HShpper"]);
                omodel.HConsignee = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HConsignee"]);
                omodel.HPortOfLoad = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HPortOfLoad"]);
                omodel.HPortOfDischarge = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HPortOfDischarge"]);
                omodel.HInvoiceNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInvoiceNo"]);
                omodel.HBLNO = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBLNO"]);
                omodel.HETD = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HETD"]);
                omodel.HLCNO = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HLCNO"]);
                omodel.HTearmsPayment = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HTearmsPayment"]);
                omodel.HShipMark = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HShipMark"]);
                omodel.HDate2 = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate2"]);



                //显示单据子表内容
                oDataSet = oCn.RunProcReturn("Select * from Xs_CustomsPackBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_CustomsPackBillSub");

                // Clearing before the loop keeps earlier lines out; if no detail rows exist the
                // method still returns true with an empty list.
                DetailColl.Clear();
                for (int jj = 0; jj < oDataSet.Tables[0].Rows.Count; jj++)
                {
                    ClsXs_CustomsPackBillSub odetail = new ClsXs_CustomsPackBillSub();
                    // All numeric columns are passed to the converters as raw field values, unlike
                    // the invoice bill, which converts some through text first.
                    odetail.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HInterID"]);
                    odetail.HEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HEntryID"]);
                    odetail.HSourceInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HSourceInterID"]);
                    odetail.HSourceEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HSourceEntryID"]);
                    odetail.HSourceBillType = oDataSet.Tables[0].Rows[jj]["HSourceBillType"].ToString().Trim();
                    odetail.HSourceBillNo = oDataSet.Tables[0].Rows[jj]["HSourceBillNo"].ToString().Trim();
                    odetail.HRelationQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HRelationQty"]);
                    odetail.HRelationMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HRelationMoney"]);
                    // Each line has its own close man, close flag and close date, separate from
                    // the header's close fields.
                    odetail.HCloseMan = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HCloseMan"]);
                    odetail.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[jj]["HCloseType"]);
                    odetail.HEntryCloseDate = ClsPub.isDate(oDataSet.Tables[0].Rows[jj]["HEntryCloseDate"]);
                    odetail.HRemark = oDataSet.Tables[0].Rows[jj]["HRemark"].ToString().Trim();


                    odetail.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HMaterID"]);
                    odetail.HUnitID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HUnitID"]);
                    odetail.HSPEC = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HSPEC"]);
                    odetail.HDescription = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HDescription"]);
                    // HCBM and HTotalBales are stored as text, so totals across lines need parsing
                    // before they can be added.
                    odetail.HCBM = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HCBM"]);
                    odetail.HTotalBales = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HTotalBales"]);
                    // Net and gross weights are the only numeric measures on a line here; there is
                    // no price or money field.
                    odetail.HNetWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HNetWeight"]);
                    odetail.HGrossWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HGrossWeight"]);




                    DetailColl.Add(odetail);


                }


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The error text goes to sReturn and the exception is thrown on; DetailColl may
                // then be cleared or partly filled.
                sReturn = ex.Message;
                throw ex;	
            }
          
        }
    }
}

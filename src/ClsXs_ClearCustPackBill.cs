using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// ShowBill is overridden here; oCn and the MvarItemKey fields are not declared in this class,
    /// so they come from ClsXt_BaseBill.
    /// </summary>
    public class ClsXs_ClearCustPackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill overwrites this header one field at a time rather than replacing it, so a
        /// lookup that finds nothing leaves the previous bill's values here.
        /// </summary>
        public Model.ClsXs_ClearCustPackBillMain omodel = new Model.ClsXs_ClearCustPackBillMain();
        /// <summary>
        /// Lines of the loaded bill, in the order the detail query returns them.
        /// </summary>
        public List<Model.ClsXs_ClearCustPackBillSub> DetailColl = new List<Model.ClsXs_ClearCustPackBillSub>();

        public ClsXs_ClearCustPackBill()
        {
            // Only one detail table exists for this bill, so the second to fourth detail keys are
            // empty strings.
            MvarItemKeySub = "Xs_ClearCustPackBillSub"; MvarItemKeySub2 =
            ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = "";
            // The header query in ShowBill also passes this key as the table name to
            // RunProcReturn.
            MvarItemKey = "Xs_ClearCustPackBillMain";
            MvarReportTitle = "清关箱单";
            // BillType and HBillSubType share one code, and that code differs from the invoice
            // class (1473), so the constructors cannot be copied between the two classes
            // unchanged.
            BillType = "1474";
            HBillSubType = "1474";

        }

        //析构函数
        ~ClsXs_ClearCustPackBill()
        {
            // This runs only when the garbage collector finalizes the object; it only drops the
            // reference to the detail list.
            DetailColl = null;
        }

        //显示单据，传入单据内码
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            // The header is looked up by HInterID. Returning false means no such bill exists, and
            // any other failure is rethrown after its message is stored in sReturn.
            try
            {
                DataSet xy = oCn.RunProcReturn("Select * from  Xs_ClearCustPackBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // With no row found, the method returns before touching omodel or DetailColl, so
                // both still hold whatever an earlier call loaded.
                if (xy.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read, on the assumption that HInterID identifies a single header
                // row; any extra rows would be ignored.
                omodel.HYear = ClsPub.isLong(xy.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(xy.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(xy.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(xy.Tables[0].Rows[0]["HDate"]);
                // HBillNo and the back, check, make, update, close and delete stamps are kept as
                // trimmed text and are not converted with isDate, unlike HDate.
                omodel.HBillNo = xy.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(xy.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(xy.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(xy.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(xy.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = xy.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = xy.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = xy.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = xy.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = xy.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = xy.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = xy.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = xy.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = xy.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = xy.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = xy.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(xy.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = xy.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = xy.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // The shipping columns that follow are all strings except HDate2. Gross weight and
                // measurement stay as text at header level, and this bill has no HTotal column.
                omodel.HTO = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HTO"]);
                omodel.HCommercialInvoiceNo = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HCommercialInvoiceNo"]);
                omodel.HDate2 = ClsPub.isDate(xy.Tables[0].Rows[0]["HDate2"]);
                omodel.HPortOfLoad = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HPortOfLoad"]);
                omodel.HPortOfDischarge = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HPortOfDischarge"]);
                omodel.HETD = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HETD"]);
                omodel.HLCNo = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HLCNo"]);
                omodel.HDateOfIssue = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HDateOfIssue"]);
                omodel.HFOBPort = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HFOBPort"]);
                omodel.HVesselName = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HVesselName"]);
                omodel.HContainerNo = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HContainerNo"]);
                omodel.HBLNo = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HBLNo"]);
                omodel.HContainer = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HContainer"]);
                omodel.HGrossWeight = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HGrossWeight"]);
                omodel.HMeasurement = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HMeasurement"]);
                omodel.HShipMark = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HShipMark"]);


                // The detail rows use the same key. If this query throws, omodel already holds the
                // new header while DetailColl still holds the old lines.
                DataSet dt = oCn.RunProcReturn("Select * from  Xs_ClearCustPackBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_ClearCustPackBillSub");
                // Clearing before the loop stops the lines of a previously shown bill from mixing
                // with this one; with zero rows the list simply stays empty.
                DetailColl.Clear();
                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_ClearCustPackBillSub iDetail = new Model.ClsXs_ClearCustPackBillSub();

                    iDetail.HInterID = ClsPub.isLong(dt.Tables[0].Rows[i]["HInterID"]);
                    iDetail.HBillNo_bak = ClsPub.isStrNull(dt.Tables[0].Rows[i]["HBillNo_bak"]);
                    iDetail.HEntryID = ClsPub.isLong(dt.Tables[0].Rows[i]["HEntryID"]);
                    iDetail.HSourceInterID = ClsPub.isLong(dt.Tables[0].Rows[i]["HSourceInterID"]);
                    iDetail.HSourceEntryID = ClsPub.isLong(dt.Tables[0].Rows[i]["HSourceEntryID"]);
                    iDetail.HSourceBillType = dt.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    iDetail.HSourceBillNo = dt.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    iDetail.HRelationQty = ClsPub.isDoule(dt.Tables[0].Rows[i]["HRelationQty"]);
                    iDetail.HRelationMoney = ClsPub.isDoule(dt.Tables[0].Rows[i]["HRelationMoney"]);
                    iDetail.HCloseMan = ClsPub.isStrNull(dt.Tables[0].Rows[i]["HCloseMan"]);
                    iDetail.HCloseType = ClsPub.isBool(dt.Tables[0].Rows[i]["HCloseType"]);
                    iDetail.HEntryCloseDate = ClsPub.isDate(dt.Tables[0].Rows[i]["HEntryCloseDate"]);
                    iDetail.HRemark = dt.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    iDetail.HMaterID = ClsPub.isLong(dt.Tables[0].Rows[i]["HMaterID"]);
                    iDetail.HUnitID = ClsPub.isLong(dt.Tables[0].Rows[i]["HUnitID"]);
                    iDetail.HSPEC = ClsPub.isStrNull(dt.Tables[0].Rows[i]["HSPEC"]);
                    iDetail.HDescription = ClsPub.isStrNull(dt.Tables[0].Rows[i]["HDescription"]);
                    // HCBM and HTotalBalesLoaded are kept as text, so values such as "12.5" or "40
                    // bales" pass through unparsed.
                    iDetail.HCBM = ClsPub.isStrNull(dt.Tables[0].Rows[i]["HCBM"]);
                    iDetail.HTotalBalesLoaded = ClsPub.isStrNull(dt.Tables[0].Rows[i]["HTotalBalesLoaded"]);
                    // Net and gross weight per line are converted to doubles with ClsPub.isDoule,
                    // unlike the header gross weight, which stays a string.
                    iDetail.HNetWeight = ClsPub.isDoule(dt.Tables[0].Rows[i]["HNetWeight"]);
                    iDetail.HGrossWeight = ClsPub.isDoule(dt.Tables[0].Rows[i]["HGrossWeight"]);
                    DetailColl.Add(iDetail);
                }

                // DetailColl now holds one entry per detail row, and omodel holds the single
                // header.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is copied into sReturn before rethrowing, so a caller that catches
                // the exception can still read it from the ref argument.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}

/*
 * Loads one bill of type 1474 from the database into memory for display. The constructor sets the
 * header and detail table keys, the report title and the bill codes on inherited fields. ShowBill
 * reads the header row into omodel and the detail rows with the same HInterID into DetailColl. The
 * layout matches ClsXs_ClearCustInvoiceBill, except that the header has no HTotal and the detail
 * lines carry HCBM and HTotalBalesLoaded instead of HPrice and HMoney. Call ShowBill before
 * reading omodel or DetailColl, because a new instance holds only default-constructed values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsXs_ClearCustInvoiceBill : ClsXt_BaseBill
    {
        public Model.ClsXs_ClearCustInvoiceBillMain omodel = new Model.ClsXs_ClearCustInvoiceBillMain();
        public List<Model.ClsXs_ClearCustInvoiceBillSub> DetailColl = new List<Model.ClsXs_ClearCustInvoiceBillSub>();

        public ClsXs_ClearCustInvoiceBill()
        {
            MvarItemKeySub = "Xs_ClearCustInvoiceBillSub"; MvarItemKeySub2 =
            ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = "";
            MvarItemKey = "Xs_ClearCustInvoiceBillMain";
            MvarReportTitle = "清关发票";
            BillType = "1473";
            HBillSubType = "1473";

        }

        //析构函数
        ~ClsXs_ClearCustInvoiceBill()
        {
            DetailColl = null;
        }

        //显示单据，传入单据内码
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet xy = oCn.RunProcReturn("Select * from  Xs_ClearCustInvoiceBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                if (xy.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(xy.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(xy.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(xy.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(xy.Tables[0].Rows[0]["HDate"]);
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
                omodel.HTotal = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HTotal"]);
                omodel.HContainer = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HContainer"]);
                omodel.HGrossWeight = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HGrossWeight"]);
                omodel.HMeasurement = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HMeasurement"]);
                omodel.HShipMark = ClsPub.isStrNull(xy.Tables[0].Rows[0]["HShipMark"]);


                DataSet dt = oCn.RunProcReturn("Select * from  Xs_ClearCustInvoiceBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_ClearCustInvoiceBillSub");
                DetailColl.Clear();
                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_ClearCustInvoiceBillSub iDetail = new Model.ClsXs_ClearCustInvoiceBillSub();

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
                    iDetail.HNetWeight = ClsPub.isDoule(dt.Tables[0].Rows[i]["HNetWeight"]);
                    iDetail.HGrossWeight = ClsPub.isDoule(dt.Tables[0].Rows[i]["HGrossWeight"]);
                    iDetail.HPrice = ClsPub.isDoule(dt.Tables[0].Rows[i]["HPrice"]);
                    iDetail.HMoney = ClsPub.isDoule(dt.Tables[0].Rows[i]["HMoney"]);
                    DetailColl.Add(iDetail);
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

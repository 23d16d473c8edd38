/*
 * Loads one customs split-packing bill, a header and its detail lines, from the database into
 * omodel and DetailColl. ShowBill reads the Xs_CustomsSplitPackBillMain row by HInterID, first the
 * common status, approval-flow and audit fields and then the shipping fields, and afterwards reads
 * every Xs_CustomsSplitPackBillSub row with that HInterID into DetailColl, reusing one DataSet
 * variable. The constructor sets the inherited keys naming these tables, their _ForWeb views and
 * the report title, and gives BillType and HBillSubType the same code. Compared with the packing
 * bill, lines add order and container numbers, price, money, tare and VGM fields.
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
    /// 报关分箱单
    /// </summary>
    public class ClsXs_CustomsSplitPackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded, filled field by field in place by ShowBill.
        /// </summary>
        public ClsXs_CustomsSplitPackBillMain omodel = new ClsXs_CustomsSplitPackBillMain();
        /// <summary>
        /// Detail lines of the last loaded bill, one per detail row in query order.
        /// </summary>
        public List<ClsXs_CustomsSplitPackBillSub> DetailColl = new List<ClsXs_CustomsSplitPackBillSub>();
   
        public ClsXs_CustomsSplitPackBill()
        {
          
            // Main and detail keys name the same tables ShowBill queries; the Sub2 to Sub4 keys
            // stay blank since only one detail table is read.
            MvarItemKeyForWeb = "h_v_Xs_CustomsSplitPackBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Xs_CustomsSplitPackBillSub_ForWeb";
            MvarItemKeySub = "Xs_CustomsSplitPackBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_CustomsSplitPackBillMain";
            MvarReportTitle = "报关分箱单";
            BillType = "1470";
            // Set to the same code as BillType.
            HBillSubType = "1470";
        }
        #region 析构函数
        ~ClsXs_CustomsSplitPackBill()
        {
          
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
            
        }
        #endregion

        #region 属性

        #endregion

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet;
                // The long key is formatted into the SQL text, so key 1024 gives the condition
                // HInterID=1024.
                oDataSet = oCn.RunProcReturn("Select * from Xs_CustomsSplitPackBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_CustomsSplitPackBillMain");
                // With no header row the method returns false and leaves omodel and DetailColl
                // holding whatever the previous load put there.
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
                // Bill number and audit fields are trimmed text; a database null becomes an empty
                // string.
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // Status is an int, the close flag a bool and the check item and flow IDs longs,
                // read the same way as in the packing bill.
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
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




                // HGoodsSupplyCompID is the only numeric shipping field; the rest, including
                // HShipDate, are kept as text, whereas the other two bills hold HDate2 as a date.
                omodel.HGoodsSupplyCompID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HGoodsSupplyCompID"]);
                omodel.HAddrTo= ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAddrTo"]);
                omodel.HAddrFrom = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAddrFrom"]);
                omodel.HShipDate = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HShipDate"]);
                omodel.HDestPort = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HDestPort"]);
                omodel.HVesselName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HVesselName"]);
                omodel.HBLNO = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBLNO"]);
                // The payment terms column is named HTermsOfPayment here, while the invoice and
                // packing bills read HTearmsPayment, so one column name cannot serve all three
                // tables.
                omodel.HTermsOfPayment = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HTermsOfPayment"]);
                omodel.HInvoiceNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInvoiceNo"]);
                omodel.HBoxType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBoxType"]);



                //显示单据子表内容
                oDataSet = oCn.RunProcReturn("Select * from Xs_CustomsSplitPackBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_CustomsSplitPackBillSub");

                // Clearing first keeps lines of an earlier bill out; a bill with no detail rows
                // still returns true with an empty list.
                DetailColl.Clear();
                for (int jj = 0; jj < oDataSet.Tables[0].Rows.Count; jj++)
                {
                    ClsXs_CustomsSplitPackBillSub odetail = new ClsXs_CustomsSplitPackBillSub();
                    // Numeric columns are passed to the converters as raw field values rather than
                    // as text.
                    odetail.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HInterID"]);
                    odetail.HEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HEntryID"]);
                    odetail.HSourceInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HSourceInterID"]);
                    odetail.HSourceEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HSourceEntryID"]);
                    odetail.HSourceBillType = oDataSet.Tables[0].Rows[jj]["HSourceBillType"].ToString().Trim();
                    odetail.HSourceBillNo = oDataSet.Tables[0].Rows[jj]["HSourceBillNo"].ToString().Trim();
                    odetail.HRelationQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HRelationQty"]);
                    odetail.HRelationMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HRelationMoney"]);
                    // Each line keeps its own close man, flag and date, separate from the header's
                    // close fields.
                    odetail.HCloseMan = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HCloseMan"]);
                    odetail.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[jj]["HCloseType"]);
                    odetail.HEntryCloseDate = ClsPub.isDate(oDataSet.Tables[0].Rows[jj]["HEntryCloseDate"]);
                    odetail.HRemark = oDataSet.Tables[0].Rows[jj]["HRemark"].ToString().Trim();




                    odetail.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HMaterID"]);
                    odetail.HUnitID = ClsPub.isLong(oDataSet.Tables[0].Rows[jj]["HUnitID"]);
                    // Order and container numbers are per line, so lines of one bill can name
                    // different containers.
                    odetail.HPONO = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HPONO"]);
                    odetail.HContainerNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HContainerNo"]);
                    odetail.HSPEC = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HSPEC"]);
                    odetail.HNetWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HNetWeight"]);
                    odetail.HGrossWeight = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HGrossWeight"]);
                    // Price and money are read as stored; nothing here recomputes money from price
                    // and a quantity.
                    odetail.HPrice = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HPrice"]);
                    odetail.HMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[jj]["HMoney"]);
                    // Volume, bales, tare and VGM are kept as text, so any sum or weight check
                    // over lines must parse them first.
                    odetail.HCBM = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HCBM"]);
                    odetail.HBALE = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HBALE"]);
                    odetail.HTare = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HTare"]);
                    odetail.HVGM = ClsPub.isStrNull(oDataSet.Tables[0].Rows[jj]["HVGM"]);



                    DetailColl.Add(odetail);

                    
                }


             
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The error text goes to sReturn and the exception is thrown again; omodel and
                // DetailColl may already be partly overwritten.
                sReturn = ex.Message;
                throw ex;	
            }
          
        }
    }
}

/*
 * Loads one quote price bill from the database: a header tied to a supplier, payment condition and
 * currency, plus detail lines with material, unit, quantity, prices, tax and totals. The
 * constructor registers the main and detail table names, web view names, report title and bill
 * type code with the inherited base bill. ShowBill queries the header by internal ID through the
 * inherited oCn and fills omodel from the first row. It then clears DetailColl and refills it from
 * the detail table in HEntryID order. Amounts are copied as stored; nothing here recomputes money,
 * tax or line totals from quantity and price.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility; //20160108 ADD
namespace DAL
{
    /// <summary>
    /// 供应商报价单单据
    /// </summary>
    public class ClsSup_QuotePriceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// A single header instance is shared by all ShowBill calls on this object, and each
        /// successful call overwrites its fields.
        /// </summary>
        public Model.ClsSup_QuotePriceBillMain omodel = new Model.ClsSup_QuotePriceBillMain();
        /// <summary>
        /// Lines of the loaded quote, rebuilt by ShowBill in ascending HEntryID order.
        /// </summary>
        public List<Model.ClsSup_QuotePriceBillSub> DetailColl = new List<Model.ClsSup_QuotePriceBillSub>();

        public List<Model.ClsSup_QuotePriceBillSub> DetailColl_Source = new List<Model.ClsSup_QuotePriceBillSub>();
        /// <summary>
        /// BillType and HBillSubType get the same code, and only the first detail table key is
        /// filled; the other three stay empty.
        /// </summary>
        public ClsSup_QuotePriceBill()
        {
            this.MvarItemKeyForWeb = "h_v_Sup_QuotePriceBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_Sup_QuotePriceBillSub_ForWeb";
            this.MvarItemKeySub = "Sup_QuotePriceBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sup_QuotePriceBillMain";
            this.MvarReportTitle = "供应商报价单";
            this.BillType = "1507";
            this.HBillSubType = "1507";
        }

        /// <summary>
        /// When the object is finalized, the detail list reference is released.
        /// </summary>
        ~ClsSup_QuotePriceBill()
        {
            this.DetailColl = null;
        }
        /// <summary>
        /// A missing bill gives false; success gives true with omodel and DetailColl refreshed.
        /// Errors are rethrown after their message is stored in sReturn. A key of 7 yields "Select
        /// * from Sup_QuotePriceBillMain Where HInterID=7".
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                // 读取单据


                DataSet ods = this.oCn.RunProcReturn("Select * from Sup_QuotePriceBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_QuotePriceBillMain");
                // With no header row the detail query never runs, and the previous contents of
                // omodel and DetailColl stay in place.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 单据赋值
                // Only row 0 is read; any further rows with the same HInterID are ignored.
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);//100515
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);//100505
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);//100505
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Supplier, payment condition and currency are kept as numeric IDs only; their
                // names are not looked up here.
                omodel.HSupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"]);
                omodel.HQuoteEmp = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HQuoteEmp"]);
                omodel.HQuoteDept = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HQuoteDept"]);
                // The quote validity dates go through isStrNull and stay strings, unlike HDate,
                // which is converted with isDate.
                omodel.HBeginDate = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HEndDate"]);
                omodel.HPayConditionID = ClsPub.isLong(ods.Tables[0].Rows[0]["HPayConditionID"]);
                omodel.HCurID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCurID"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion
                // 读取单据明细
                DataSet odsDetail = this.oCn.RunProcReturn("Select * from Sup_QuotePriceBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sup_QuotePriceBillSub");
                // This runs only after a header was found, so a missing bill never empties a
                // detail list that is already loaded.
                DetailColl.Clear();
                for (int i = 0; i < odsDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSup_QuotePriceBillSub model = new Model.ClsSup_QuotePriceBillSub();
                    model.HInterID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    // ToString().Trim() turns a DBNull source bill type into an empty string
                    // rather than throwing.
                    model.HSourceBillType = odsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = odsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(odsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(odsDetail.Tables[0].Rows[i]["HCloseType"]);
                    model.HEntryCloseDate = ClsPub.isDate(odsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = odsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    #region 单据体行赋值
                    model.HMaterID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HMaterID"]);
                    model.HUnitID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HUnitID"]);
                    // Quantity, price, money, tax money and line totals are each copied as stored,
                    // without being checked against one another. For example, with HQty 10 and
                    // HPrice 2.5 nothing here confirms that HMoney is 25.
                    model.HQty = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HQty"]);
                    model.HPrice = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HPrice"]);
                    model.HMoney = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HMoney"]);
                    // The tax rate is read at single precision, while every money and price field
                    // is double.
                    model.HTaxRate = ClsPub.isSingle(odsDetail.Tables[0].Rows[i]["HTaxRate"]);
                    model.HTaxMoney = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HTaxMoney"]);
                    model.HlineTotal = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HlineTotal"]);
                    model.HlineTotalBB = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HlineTotalBB"]);
                    // The line date is kept as a string, unlike the header HDate, which is a
                    // converted date.
                    model.HDate = ClsPub.isStrNull(odsDetail.Tables[0].Rows[i]["HDate"]);
                    model.HTaxPrice = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HTaxPrice"]);
                    model.HBagType = ClsPub.isStrNull(odsDetail.Tables[0].Rows[i]["HBagType"]);
                    model.HCarryType = ClsPub.isStrNull(odsDetail.Tables[0].Rows[i]["HCarryType"]);
                    model.HAddress = ClsPub.isStrNull(odsDetail.Tables[0].Rows[i]["HAddress"]);
                    #endregion

                    DetailColl.Add(model);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Storing the message before rethrowing lets a caller that catches the exception
                // still read the text through its ref argument.
                sReturn = e.Message;
                throw e;
            }
        }


    }
}

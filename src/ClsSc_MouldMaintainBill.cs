/*
 * Reads one maintenance record bill: the header from Sc_MouldMaintainBillMain and its lines from
 * Sc_MouldMaintainBillSub into the public omodel and DetailColl. The constructor stores the table
 * keys, report title, and the same code for BillType and HBillSubType. ShowBill looks up the
 * header by HInterID, returns false if it is missing, and otherwise fills omodel, then clears and
 * rebuilds DetailColl from the detail rows in HEntryID order. Header fields link the record to a
 * plan through HPlanNo and HPlanInterID and name one mould through HMouldID.
 */
using System;
using System.Collections.Generic;

using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsSc_MouldMaintainBill : ClsXt_BaseBill
    {
        //单据抬头表的MODEL
        public ClsSc_MouldMaintainBillMain omodel = new ClsSc_MouldMaintainBillMain();
        //单据主体表的MODEL列表
        public List<ClsSc_MouldMaintainBillSub> DetailColl = new List<ClsSc_MouldMaintainBillSub>();

        public ClsSc_MouldMaintainBill()
        {
            //单据主体表的表名
            this.MvarItemKeySub = "Sc_MouldMaintainBillSub";
            //单据其他表的表名
            this.MvarItemKeySub2 = "";
            //单据其他表的表名
            this.MvarItemKeySub3 = "";
            //单据其他表的表名
            this.MvarItemKeySub4 = "";
            //单据抬头表的表名
            this.MvarItemKey = "Sc_MouldMaintainBillMain";
            //单据标题
            this.MvarReportTitle = "模具保养记录表";
            //单据类型号
            this.BillType = "3819";
            // Both codes are "3819" for this bill.
            this.HBillSubType = "3819";
        }

        ~ClsSc_MouldMaintainBill()
        {
            DetailColl = null;
        }


        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // For lngBillKey 88 this query ends in "Where HInterID=88".
                string sSqlMain = "Select * from Sc_MouldMaintainBillMain Where HInterID=" + lngBillKey.ToString();
                System.Data.DataSet oDataSetMain = ((ClsSqlHelper)this.oCn).RunProcReturn(sSqlMain, "Sc_MouldMaintainBillMain");
                // On this early return, the model and list still hold any earlier bill.
                if (oDataSetMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //单据抬头表的头
                omodel.HInterID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HInterID"]);
                // Only Rows[0] is read. Unlike the other two bills, this header load does not read
                // HCloseType.
                omodel.HBillNo = oDataSetMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oDataSetMain.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSetMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSetMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = oDataSetMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSetMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSetMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSetMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDataSetMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSetMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSetMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSetMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDataSetMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSetMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDataSetMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSetMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                //单据抬头表的身体
                omodel.HPlanNo = oDataSetMain.Tables[0].Rows[0]["HPlanNo"].ToString().Trim();
                // HPlanNo is kept as trimmed text and HPlanInterID as a number; nothing here
                // checks that they refer to the same bill.
                omodel.HPlanInterID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HPlanInterID"]);
                omodel.HMouldID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HMouldID"]);
                // The begin and end dates stay as trimmed strings, with no check that the begin
                // comes before the end.
                omodel.HBeginDate = oDataSetMain.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
                omodel.HEndDate = oDataSetMain.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HExplanation"]);



                // Ordering by HEntryID makes the list index follow entry order.
                string sSqlDetail = "Select * from Sc_MouldMaintainBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                System.Data.DataSet oDataSetDetail = ((ClsSqlHelper)this.oCn).RunProcReturn(sSqlDetail, "Sc_MouldMaintainBillSub");

                // Clearing first keeps lines from an earlier bill out of the list; an exception
                // partway through leaves only the lines read so far.
                DetailColl.Clear();
                // No detail rows is accepted and still ends in success.
                for (int i = 0; i < oDataSetDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldMaintainBillSub omodelDetail = new Model.ClsSc_MouldMaintainBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = oDataSetDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = oDataSetDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(oDataSetDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(oDataSetDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(oDataSetDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = oDataSetDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelDetail.HMaterID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HMaterID"]);
                    omodelDetail.HUnitID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HUnitID"]);
                    // These lines carry quantities but no price or money columns.
                    omodelDetail.HQty = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HQty"]);
                    omodelDetail.HQtyMust = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HQtyMust"]);
                    // This detail column is spelled HManagerID, unlike the HMangerID header column
                    // of the other two bills, so each spelling must be kept when code is copied
                    // between them.
                    omodelDetail.HManagerID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HManagerID"]);


                    DetailColl.Add(omodelDetail);
                }

                // Success is reported only after the loop has finished.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // The message reaches the caller through the ref parameter, and the exception is
                // then rethrown.
                sReturn = exp.Message;
                throw exp;
            }
        }
    }
}

/*
 * Reads one life adjustment bill: the header from Sc_MouldLifeChangeBillMain and its lines from
 * Sc_MouldLifeChangeBillSub into the public omodel and DetailColl. The constructor sets the
 * base-class table keys and report title, and gives BillType and HBillSubType the same code.
 * ShowBill queries the header first, stops with false if the header is missing, then copies each
 * detail row, in HEntryID order, through ClsPub converters or trimmed ToString. Each line carries
 * the life figures HDesignLife, HLeaveLife and HNewLeaveLife as stored; nothing here computes
 * them.
 */
using System;
using System.Collections.Generic;

using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsSc_MouldLifeChangeBill : ClsXt_BaseBill
    {
        //单据抬头表的MODEL
        public ClsSc_MouldLifeChangeBillMain omodel = new ClsSc_MouldLifeChangeBillMain();
        //单据主体表的MODEL列表
        public List<ClsSc_MouldLifeChangeBillSub> DetailColl = new List<ClsSc_MouldLifeChangeBillSub>();

        public ClsSc_MouldLifeChangeBill()
        {
            //单据主体表的表名
            this.MvarItemKeySub = "Sc_MouldLifeChangeBillSub";
            //单据其他表的表名
            this.MvarItemKeySub2 = "";
            //单据其他表的表名
            this.MvarItemKeySub3 = "";
            //单据其他表的表名
            this.MvarItemKeySub4 = "";
            //单据抬头表的表名
            this.MvarItemKey = "Sc_MouldLifeChangeBillMain";
            //单据标题
            this.MvarReportTitle = "模具寿命调整单";
            //单据类型号
            this.BillType = "3824";
            // Both codes are "3824" here, while the outsourcing plan bill sets only BillType.
            this.HBillSubType = "3824";
        }

        ~ClsSc_MouldLifeChangeBill()
        {
            DetailColl = null;
        }


        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Failures in either query or in any column read reach the catch below, which passes
            // the message back and rethrows.
            try
            {
                // For lngBillKey 57 this query ends in "Where HInterID=57".
                string sSqlMain = "Select * from Sc_MouldLifeChangeBillMain Where HInterID=" + lngBillKey.ToString();
                System.Data.DataSet oDataSetMain = ((ClsSqlHelper)this.oCn).RunProcReturn(sSqlMain, "Sc_MouldLifeChangeBillMain");
                // Returning here leaves omodel and DetailColl unchanged, still holding any bill
                // shown before.
                if (oDataSetMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //单据抬头表的头
                omodel.HYear = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HYear"]);
                // Only the first returned header row is read.
                omodel.HPeriod = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSetMain.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDataSetMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSetMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSetMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDataSetMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSetMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSetMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSetMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSetMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSetMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSetMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSetMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSetMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSetMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDataSetMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDataSetMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSetMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //单据抬头表的身体
                omodel.HEmpID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HDeptID"]);
                // These text columns use ClsPub.isStrNull instead of the ToString().Trim() used in
                // the block above, so any trimming depends on that helper.
                omodel.HReason = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HReason"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HInnerBillNo"]);



                // Ordering by HEntryID makes DetailColl[0] the line with the lowest entry number.
                string sSqlDetail = "Select * from Sc_MouldLifeChangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                System.Data.DataSet oDataSetDetail = ((ClsSqlHelper)this.oCn).RunProcReturn(sSqlDetail, "Sc_MouldLifeChangeBillSub");

                // Without this clear, a second ShowBill call would append its lines after those of
                // the first bill.
                DetailColl.Clear();
                // Zero detail rows still leads to a true return with an empty list.
                for (int i = 0; i < oDataSetDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldLifeChangeBillSub omodelDetail = new Model.ClsSc_MouldLifeChangeBillSub();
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
                    omodelDetail.HPropertyID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HPropertyID"]);
                    omodelDetail.HSecUnitID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelDetail.HSecUnitRate = ClsPub.isSingle(oDataSetDetail.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelDetail.HUnitID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HUnitID"]);
                    // The life values go through isSingle here, whereas the outsourcing plan bill
                    // reads HDesignLife and HLeaveLife with isLong.
                    omodelDetail.HDesignLife = ClsPub.isSingle(oDataSetDetail.Tables[0].Rows[i]["HDesignLife"]);
                    omodelDetail.HLeaveLife = ClsPub.isSingle(oDataSetDetail.Tables[0].Rows[i]["HLeaveLife"]);
                    // HNewLeaveLife is loaded beside HLeaveLife; nothing here compares the two or
                    // applies the change.
                    omodelDetail.HNewLeaveLife = ClsPub.isSingle(oDataSetDetail.Tables[0].Rows[i]["HNewLeaveLife"]);


                    // Lines are appended in query order, which is HEntryID order.
                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // The caller's variable gets the message through the ref parameter before the
                // exception is rethrown.
                sReturn = exp.Message;
                throw exp;
            }
        }
    }
}

/*
 * Reads one outsourcing plan bill: a header row from Sc_MouldEntrustOutPlanBillMain and its detail
 * rows from Sc_MouldEntrustOutPlanBillSub, both matched on HInterID. The constructor stores the
 * table names, report title and type code in base-class fields. ShowBill runs the header query
 * first and stops if no row comes back; otherwise it fills omodel and rebuilds DetailColl. Callers
 * read the two public members after ShowBill returns true, and each later call overwrites them in
 * place, so one instance holds only the last bill shown.
 */
using System;
using System.Collections.Generic;

using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsSc_MouldEntrustOutPlanBill : ClsXt_BaseBill
    {
        //单据抬头表的MODEL
        public ClsSc_MouldEntrustOutPlanBillMain omodel = new ClsSc_MouldEntrustOutPlanBillMain();
        //单据主体表的MODEL列表
        public List<ClsSc_MouldEntrustOutPlanBillSub> DetailColl = new List<ClsSc_MouldEntrustOutPlanBillSub>();

        /// <summary>
        /// The three extra sub-table keys are left empty because ShowBill here reads only one
        /// detail table. Unlike the life-change and maintenance bill constructors, this one assigns
        /// no HBillSubType, so that field keeps whatever the base class gives it.
        /// </summary>
        public ClsSc_MouldEntrustOutPlanBill()
        {
            //单据主体表的表名
            this.MvarItemKeySub = "Sc_MouldEntrustOutPlanBillSub";
            //单据其他表的表名
            this.MvarItemKeySub2 = "";
            //单据其他表的表名
            this.MvarItemKeySub3 = "";
            //单据其他表的表名
            this.MvarItemKeySub4 = "";
            //单据抬头表的表名
            this.MvarItemKey = "Sc_MouldEntrustOutPlanBillMain";
            //单据标题
            this.MvarReportTitle = "模具外加工计划单";
            //单据类型号
            this.BillType = "3809";
        }

        ~ClsSc_MouldEntrustOutPlanBill()
        {
            DetailColl = null;
        }


        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Any failure lands in the catch below, including a failed cast of oCn to ClsSqlHelper
            // or a column name missing from a returned row.
            try
            {
                // The key is appended as text, so for lngBillKey 1024 the query ends in "Where
                // HInterID=1024".
                string sSqlMain = "Select * from Sc_MouldEntrustOutPlanBillMain Where HInterID=" + lngBillKey.ToString();
                System.Data.DataSet oDataSetMain = ((ClsSqlHelper)this.oCn).RunProcReturn(sSqlMain, "Sc_MouldEntrustOutPlanBillMain");
                // When no header row matches, the method returns false before omodel or DetailColl
                // is touched, so both still hold the previously shown bill, if any.
                if (oDataSetMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //单据抬头表的头
                omodel.HYear = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HYear"]);
                // Only Rows[0] is read; any further row with the same HInterID would be ignored.
                omodel.HPeriod = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSetMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSetMain.Tables[0].Rows[0]["HDate"]);
                // Trim strips padding from the stored value, so "A001   " becomes "A001".
                omodel.HBillNo = oDataSetMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSetMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSetMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Numeric and flag columns go through ClsPub converters, but the audit dates such
                // as HBackDate, HCheckDate and HMakeDate are kept as trimmed strings, not
                // converted to dates.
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
                omodel.HGroupID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HGroupID"]);
                omodel.HSupID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HSupID"]);
                omodel.HEmpID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HDeptID"]);
                // The header carries a single HMouldID for the whole bill, while each detail line
                // has its own HMaterID.
                omodel.HMouldID = ClsPub.isLong(oDataSetMain.Tables[0].Rows[0]["HMouldID"]);
                omodel.HExplanation = oDataSetMain.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = oDataSetMain.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();



                // Sorting by HEntryID makes the DetailColl index follow entry order: entries
                // stored as 3, 1, 2 come back as 1, 2, 3.
                string sSqlDetail = "Select * from Sc_MouldEntrustOutPlanBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                System.Data.DataSet oDataSetDetail = ((ClsSqlHelper)this.oCn).RunProcReturn(sSqlDetail, "Sc_MouldEntrustOutPlanBillSub");

                // Clearing first stops lines from an earlier bill from piling up. If an exception
                // stops the loop, the list keeps only the lines read so far.
                DetailColl.Clear();
                // A bill with zero detail rows is accepted: the list stays empty and the method
                // still reports success.
                for (int i = 0; i < oDataSetDetail.Tables[0].Rows.Count; i++)
                {
                    // A new object for each row keeps the entries from sharing state.
                    Model.ClsSc_MouldEntrustOutPlanBillSub omodelDetail = new Model.ClsSc_MouldEntrustOutPlanBillSub();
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
                    // HSecUnitRate is read with isSingle here, so any fractional part is kept;
                    // the life-change bill reads the same column with isSingle.
                    omodelDetail.HSecUnitRate = ClsPub.isSingle(oDataSetDetail.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelDetail.HUnitID = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HUnitID"]);
                    omodelDetail.HBatchNo = oDataSetDetail.Tables[0].Rows[i]["HBatchNo"].ToString().Trim();
                    omodelDetail.HQtyMust = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HQtyMust"]);
                    omodelDetail.HQty = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HQty"]);
                    omodelDetail.HPrice = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HPrice"]);
                    // HEntrustPrice and HEntrustMoney are loaded as stored; nothing here
                    // recomputes the money from HQty and the price.
                    omodelDetail.HEntrustPrice = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HEntrustPrice"]);
                    omodelDetail.HEntrustMoney = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HEntrustMoney"]);

                    omodelDetail.HMoney = ClsPub.isDoule(oDataSetDetail.Tables[0].Rows[i]["HMoney"]);
                    // HDesignLife and HLeaveLife go through isLong here, whereas the life-change
                    // bill reads columns of the same names with isSingle.
                    omodelDetail.HDesignLife = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HDesignLife"]);
                    omodelDetail.HLeaveLife = ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HLeaveLife"]);
                    omodelDetail.HProcID =  ClsPub.isLong(oDataSetDetail.Tables[0].Rows[i]["HProcID"]);


                    DetailColl.Add(omodelDetail);
                }

                // The success text is set only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // sReturn is a ref parameter, so the message reaches the caller's variable even
                // though the exception is rethrown.
                sReturn = exp.Message;
                throw exp;
            }
        }
    }
}

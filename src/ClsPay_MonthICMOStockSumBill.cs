/*
 * Loads one bill whose header row is in Pay_MonthICMOStockSumBillMain and whose detail rows are in
 * Pay_MonthICMOStockSumBillSub, both keyed by HInterID. The constructor sets the table keys, title
 * and type codes for the inherited base bill and then calls Sub_SetSelfEntry. ShowBill reads the
 * header into the shared omodel and the ordered detail rows into DetailColl, which callers read
 * after a true result. The only database path is ShowBill, using the inherited connection oCn cast
 * to ClsSqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Bill class built on DBUtility.ClsXt_BaseBill; the constructor points the base class at this
    /// bill's header and detail tables.
    /// </summary>
    public class ClsPay_MonthICMOStockSumBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill.
        /// </summary>
        public Model.ClsPay_MonthICMOStockSumBillMain omodel = new Model.ClsPay_MonthICMOStockSumBillMain();
        /// <summary>
        /// Detail rows in HEntryID order, replaced on each successful header read in ShowBill.
        /// </summary>
        public List<Model.ClsPay_MonthICMOStockSumBillSub> DetailColl = new List<Model.ClsPay_MonthICMOStockSumBillSub>();

        public ClsPay_MonthICMOStockSumBill()
        {
            //单据主明细表名称可以刷新
            MvarItemKeySub = "Pay_MonthICMOStockSumBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Header table name; ShowBill also passes it to RunProcReturn with the header query.
            MvarItemKey = "Pay_MonthICMOStockSumBillMain";
            //单据属性可以初始化
            MvarReportTitle = "月度任务单汇总表";
            // BillType and HBillSubType get the same code.
            BillType = "2212"; //月度任务单汇总表
            HBillSubType = "2212";
            //自已单据的设置 需刷新这个参数
            Sub_SetSelfEntry();
        }

        /// <summary>
        /// Finalizer that drops the reference to the detail list.
        /// </summary>
        ~ClsPay_MonthICMOStockSumBill()
        {
            DetailColl = null;
        }

        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            ClsSqlHelper helper = (ClsSqlHelper)oCn;
            try
            {
                DataSet LdS;
                string lsSql;

                lsSql = "Select * from Pay_MonthICMOStockSumBillMain Where HInterID=" + lngBillKey.ToString();
                // The key is a long, so it is concatenated into the query as plain digits.
                LdS = helper.RunProcReturn(lsSql, MvarItemKey);
                // When the header is missing the method returns false, and omodel and DetailColl
                // keep the previously loaded bill.
                if (LdS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is read; the common header fields use the same converters as
                // the other bill class in this document.
                omodel.HYear = ClsPub.isLong(LdS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(LdS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(LdS.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = LdS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(LdS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = LdS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates and names are kept as
                // trimmed strings, so a DBNull column becomes an empty string.
                omodel.HBackDate = LdS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = LdS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = LdS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = LdS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = LdS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = LdS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = LdS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = LdS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = LdS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = LdS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(LdS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = LdS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = LdS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //增加自己的表头字段
                omodel.HDeptID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HDeptID"]);
                // Bill-specific header fields follow the common header block.
                omodel.HGroupID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HExplanation = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HInnerBillNo"]);

                //显示单据体
                lsSql = "Select * from Pay_MonthICMOStockSumBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                // Detail rows are read in HEntryID order, so DetailColl indexes follow entry
                // order.
                LdS = helper.RunProcReturn(lsSql, MvarItemKeySub);
                // Clearing before filling keeps detail rows of an earlier bill out of the list;
                // with no detail rows the list stays empty and the result is still true.
                DetailColl.Clear();
                // The loop covers indexes 0 to Count - 1 and does nothing for an empty table.
                for (int i = 0; i <= LdS.Tables[0].Rows.Count - 1; i++)
                {
                    Model.ClsPay_MonthICMOStockSumBillSub p = new Model.ClsPay_MonthICMOStockSumBillSub();

                    p.HInterID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HInterID"]);
                    p.HEntryID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HEntryID"]);
                    p.HSourceInterID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HSourceInterID"]);
                    p.HSourceEntryID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HSourceEntryID"]);
                    p.HSourceBillType = LdS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    p.HSourceBillNo = LdS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    p.HRelationQty = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HRelationQty"]);
                    p.HRelationMoney = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HRelationMoney"]);
                    p.HCloseMan = ClsPub.isStrNull(LdS.Tables[0].Rows[i]["HCloseMan"]);
                    p.HCloseType = ClsPub.isBool(LdS.Tables[0].Rows[i]["HCloseType"]);
                    p.HEntryCloseDate = ClsPub.isDate(LdS.Tables[0].Rows[i]["HEntryCloseDate"]);
                    p.HRemark = LdS.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    //增加自己的表体字段
                    p.HMaterID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HMaterID"]);
                    p.HPropertyID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HPropertyID"]);
                    p.HSecUnitID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate is read with isSingle, while the quantities below go
                    // through isDoule.
                    p.HSecUnitRate = ClsPub.isSingle(LdS.Tables[0].Rows[i]["HSecUnitRate"]);
                    p.HUnitID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HUnitID"]);
                    p.HICMOBillNo = ClsPub.isStrNull(LdS.Tables[0].Rows[i]["HICMOBillNo"]);
                    // Each detail row keeps both the ICMO bill number and the ICMO inner id,
                    // together with its status and planned dates.
                    p.HICMOInterID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HICMOInterID"]);
                    p.HICMOStatus = ClsPub.isStrNull(LdS.Tables[0].Rows[i]["HICMOStatus"]);
                    p.HPlanBeginDate = ClsPub.isDate(LdS.Tables[0].Rows[i]["HPlanBeginDate"]);
                    p.HPlanEndDate = ClsPub.isDate(LdS.Tables[0].Rows[i]["HPlanEndDate"]);
                    p.HPlanQty = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HPlanQty"]);
                    p.HQty = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HQty"]);
                    p.HBackQty = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HBackQty"]);
                    // The routing reference is kept as both an inner id and a bill number.
                    p.HRoutingInterID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HRoutingInterID"]);
                    p.HRoutingBillNo = ClsPub.isStrNull(LdS.Tables[0].Rows[i]["HRoutingBillNo"]);

                    DetailColl.Add(p);
                }
                // Sets the success message after the header and all detail rows have loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The exception message goes into sReturn and the exception is rethrown, so omodel
                // may hold a partly filled header.
                sReturn = ex.Message;
                throw ex;
            }
        }

        public void Sub_SetSelfEntry()
        {
        }
    }
}

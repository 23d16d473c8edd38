/*
 * Loads and updates one delivery-notice bill ("发货通知单") through members inherited from
 * DBUtility.ClsXt_BaseBill. The constructor sets the inherited table keys, report title and type
 * codes. ShowBill reads the header row for a given HInterID into omodel, then that bill's detail
 * rows into DetailColl. AddNewRelation and DeleteRelation each run one stored procedure keyed by
 * the same HInterID to add or remove the bill's link to its source sales orders. BackPrintQty
 * bumps a print counter on the header row, and every SQL text is built by appending the 64-bit key
 * as digits.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// One instance holds the last bill ShowBill loaded: omodel is the header and DetailColl the
    /// lines, both public and overwritten in place on each load rather than replaced.
    /// </summary>
    public class ClsXs_SeOutStockBill : DBUtility.ClsXt_BaseBill
    {
        //基本信息
        public ClsXs_SeOutStockBillMain omodel = new ClsXs_SeOutStockBillMain();
        //表体信息结构
        public List<ClsXs_SeOutStockBillSub> DetailColl = new List<ClsXs_SeOutStockBillSub>();

        public ClsXs_SeOutStockBill()
        {            
            // Only one detail table is used, so the three extra detail keys are left empty, while
            // MvarItemKey names the header table that ShowBill queries.
            this.MvarItemKeySub = "Xs_SeOutStockBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Xs_SeOutStockBillMain";
            this.MvarReportTitle = "发货通知单";
            // Bill type and subtype get the same code here.
            this.BillType = "1402";
            this.HBillSubType = "1402";
        }
        /// <summary>
        /// The finalizer only drops the list reference and holds no database connection to release.
        /// </summary>
        ~ClsXs_SeOutStockBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// sReturn is never written here; a failure in the procedure reaches the caller as an
        /// exception, not as a message.
        /// </summary>
        public override void DeleteRelation(ref string sReturn, Int64 lngBillKey)
        {
            try
            {
                //删除关联关系及关闭操作
                oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Del " + lngBillKey.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Counterpart of DeleteRelation: it runs the _Add procedure with the same key, and
        /// likewise leaves sReturn untouched and lets errors propagate.
        /// </summary>
        public override void AddNewRelation(ref string sReturn, Int64 lngBillKey)
        {
            try
            {
                //建立来源订单的关联关系，关闭订单
                oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Add " + lngBillKey.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns false with a message only when no header row exists; a header with zero detail
        /// rows still returns true with an empty DetailColl. On an exception it sets sReturn to the
        /// message and then rethrows, so callers see both.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Xs_SeOutStockBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_SeOutStockBillMain");
                // If several header rows share the key, only the first is read.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //year,period,hbilltype,hbillsubtype,InterID,date,billno,status,checkitemnowid,checkitemnextid,checkflowid,remark,backdate,backer,checkdate,checker,maker,
                //makedate,updatedate,updater,closedate,closeman,closetype,deletedate,deleteman

                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Fields read with ToString().Trim() instead of a ClsPub helper turn DBNull into
                // an empty string; the date-like fields below, such as HBackDate, stay as text
                // rather than being parsed.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //客户等
                omodel.HAddress = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HSSID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HCurID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                // HExRate is read as a single-precision value, while the money and quantity fields
                // use double.
                omodel.HExRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HLinkMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HDFflag = ClsPub.isBool(ds.Tables[0].Rows[0]["HDFflag"]);
                omodel.HConveyCompID = ClsPub.isLong(ds.Tables[0].Rows[0]["HConveyCompID"]);
                omodel.HConveyTypeID = ClsPub.isLong(ds.Tables[0].Rows[0]["HConveyTypeID"]);
                omodel.HConveyMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HConveyMoney"]);

                // Header fields are already overwritten before this query runs, and Clear comes
                // after it, so if this query throws, omodel holds the new header while DetailColl
                // still holds the previous bill's lines.
                DataSet ds2 = oCn.RunProcReturn("Select * from Xs_SeOutStockBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_SeOutStockBillSub");
                this.DetailColl.Clear();
                // The query has no ORDER BY, so lines are appended in whatever order the database
                // returns them, not necessarily by HEntryID.
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsXs_SeOutStockBillSub SubInfo = new ClsXs_SeOutStockBillSub();

                    SubInfo.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    SubInfo.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    SubInfo.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    SubInfo.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    SubInfo.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    SubInfo.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    SubInfo.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    SubInfo.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    SubInfo.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    SubInfo.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    SubInfo.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    SubInfo.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    SubInfo.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    SubInfo.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                    SubInfo.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    SubInfo.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    SubInfo.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    SubInfo.HWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"]);
                    // The sales-order link fields are kept apart from the generic HSource fields,
                    // so a line can carry both.
                    SubInfo.HSeOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderInterID"]);
                    SubInfo.HSeOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    SubInfo.HSeOrderBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(SubInfo);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Issues a plain update with no result; if no header matches the key, nothing changes and
        /// no error is raised.
        /// </summary>
        public void BackPrintQty(Int64 sInterID)
        {
            // In SQL, NULL + 1 is NULL, so a row whose HPrintQty is NULL stays NULL instead of
            // becoming 1.
            this.oCn.RunProc("update Xs_SeOutStockBillMain set HPrintQty=HPrintQty + 1 Where HInterID= " + sInterID.ToString());
        }
    }
}

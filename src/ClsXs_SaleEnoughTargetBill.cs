/*
 * Loads one 达量指标单 by its internal ID from a header table and a detail table into in-memory models.
 * The constructor sets the table names, report title and bill type codes on the base class.
 * ShowBill then copies the single header row into omodel and every matching detail row into
 * DetailColl, and reports the outcome twice: as its bool result and as a message in sReturn. Both
 * omodel and DetailColl are reused across calls, so after a false return they still hold whatever
 * an earlier successful call loaded.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using Pub_Class;
using System.Data;
namespace DAL
{
    /// <summary>
    /// 达量指标单
    /// </summary>
    public class ClsXs_SaleEnoughTargetBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model filled by ShowBill; the same instance is overwritten field by field on each
        /// load rather than replaced with a new object.
        /// </summary>
        public ClsXs_SaleEnoughTargetBillMain omodel = new ClsXs_SaleEnoughTargetBillMain();

        /// <summary>
        /// Detail lines of the most recently loaded bill. ShowBill empties and refills this list,
        /// so it never mixes lines from two bills.
        /// </summary>
        public List<ClsXs_SaleEnoughTargetBillSub> DetailColl =
            new List<ClsXs_SaleEnoughTargetBillSub>();


        public ClsXs_SaleEnoughTargetBill()
        {
            // MvarItemKey and MvarItemKeySub match the two tables ShowBill queries. The empty
            // second to fourth sub keys leave this bill with a single detail table.
            MvarItemKeySub = "Xs_SaleEnoughTargetBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SaleEnoughTargetBillMain";

            MvarReportTitle = "达量指标单";
            // Bill type and sub type are given the same code.
            BillType = "1451";
            HBillSubType = "1451";

        }

        /// <summary>
        /// After finalization DetailColl is null, so nothing should read it from a finalizer
        /// elsewhere.
        /// </summary>
        ~ClsXs_SaleEnoughTargetBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 通过关键字取得单据对象
        /// 单据类型见BillType,关键字为单据类型所对应的表的主键列值
        /// </summary>
        /// <param name="lngBillKey">关键字</param>
        /// <returns>是否找到单据</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsInfo;
                // Selects every column of the header table for the one internal ID; only Tables[0]
                // of the returned DataSet is read below.
                string sProc = "Select * from Xs_SaleEnoughTargetBillMain Where HInterID=" + lngBillKey;
                dsInfo = oCn.RunProcReturn(sProc, "Xs_SaleEnoughTargetBillMain");

                // No header row means no bill. The method returns false before touching omodel or
                // DetailColl, so the previous bill's data stays in place.
                if (dsInfo.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //形成Model
                omodel.HYear = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsInfo.Tables[0].Rows[0]["HDate"]);
                // Only row 0 is copied; any further rows with the same HInterID would be ignored.
                // Text columns read with ToString().Trim() turn a database null into an empty
                // string and drop surrounding spaces, while the other columns go through the
                // ClsPub converters.
                omodel.HBillNo = dsInfo.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsInfo.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsInfo.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackRemark = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HBackRemark"]);
                omodel.HBackDate = dsInfo.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsInfo.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsInfo.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsInfo.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsInfo.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsInfo.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsInfo.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsInfo.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsInfo.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsInfo.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsInfo.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsInfo.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsInfo.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HMainSourceBillType = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HMainSourceBillNo"]);
                omodel.HPrintQty = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HPrintQty"]);
                omodel.HEmpID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HInnerBillNo"]);

                // The detail query uses the same HInterID key and reuses sProc and dsInfo; the
                // header values already copied into omodel are unaffected.
                sProc = "Select * from Xs_SaleEnoughTargetBillSub Where HInterID=" + lngBillKey;
                dsInfo = oCn.RunProcReturn(sProc, "Xs_SaleEnoughTargetBillSub");

                // Clearing first stops a second call from appending its lines to the first bill's
                // lines. With zero detail rows the list ends empty and the method still returns
                // true.
                DetailColl.Clear();
                // One detail model per row, in the order the rows come back, since the query has
                // no ORDER BY. For example, three rows with HEntryID 1, 2 and 3 give three list
                // entries.
                for (int i = 0; i < dsInfo.Tables[0].Rows.Count; i++)
                {
                    ClsXs_SaleEnoughTargetBillSub oModelDetail =
                         new ClsXs_SaleEnoughTargetBillSub();

                    oModelDetail.HInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HInterID"]);
                    oModelDetail.HBillNo_bak = ClsPub.isStrNull(dsInfo.Tables[0].Rows[i]["HBillNo_bak"]);
                    oModelDetail.HEntryID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HEntryID"]);
                    oModelDetail.HSourceInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelDetail.HSourceEntryID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelDetail.HSourceBillType = dsInfo.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelDetail.HSourceBillNo = dsInfo.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelDetail.HRelationQty = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HRelationQty"]);
                    oModelDetail.HRelationMoney = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelDetail.HCloseMan = ClsPub.isStrNull(dsInfo.Tables[0].Rows[i]["HCloseMan"]);
                    oModelDetail.HCloseType = ClsPub.isBool(dsInfo.Tables[0].Rows[i]["HCloseType"]);
                    oModelDetail.HEntryCloseDate = ClsPub.isDate(dsInfo.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelDetail.HRemark = dsInfo.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModelDetail.HCusID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HCusID"]);
                    oModelDetail.HCusTypeID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HCusTypeID"]);
                    oModelDetail.HBeginDate = ClsPub.isDate(dsInfo.Tables[0].Rows[i]["HBeginDate"]);
                    oModelDetail.HEndDate = ClsPub.isDate(dsInfo.Tables[0].Rows[i]["HEndDate"]);
                    // The two target quantities and the rate are converted with isSingle, unlike
                    // HRelationQty and HRelationMoney, which use isDoule.
                    oModelDetail.HTargetQty = ClsPub.isSingle(dsInfo.Tables[0].Rows[i]["HTargetQty"]);
                    oModelDetail.HEndTargetQty = ClsPub.isSingle(dsInfo.Tables[0].Rows[i]["HEndTargetQty"]);
                    oModelDetail.HPresentRate = ClsPub.isSingle(dsInfo.Tables[0].Rows[i]["HPresentRate"]);
                    DetailColl.Add(oModelDetail);
                }
                // Success is reported only after the header and every detail row have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception objException)
            {
                // The message goes to sReturn and the exception is rethrown, so the caller gets
                // both. If the failure happens partway through, omodel and DetailColl may hold a
                // partly loaded bill.
                sReturn = objException.Message;
                throw objException;
            }
        }
    }
}

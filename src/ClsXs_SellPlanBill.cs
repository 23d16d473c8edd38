/*
 * Loads one 销售计划 by internal ID into a header model and a list of detail lines. The constructor
 * sets the table names, report title and bill type codes on the base class. ShowBill first reads
 * the header row into omodel, returning false with a message if none exists. It then replaces
 * DetailColl with one model per detail row. Errors are written to sReturn and rethrown.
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
    /// 销售计划
    /// <see cref="ClsXs_SellPlanBill.ShowBill"/>
    /// </summary>
    public class ClsXs_SellPlanBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the last bill loaded. It is filled in place and keeps the earlier values when
        /// ShowBill finds nothing.
        /// </summary>
        public ClsXs_SellPlanBillMain omodel = new ClsXs_SellPlanBillMain();

        /// <summary>
        /// Lines of the last bill loaded; ShowBill clears and refills this list on each successful
        /// header lookup.
        /// </summary>
        public List<ClsXs_SellPlanBillSub> DetailColl =
            new List<ClsXs_SellPlanBillSub>();

        public ClsXs_SellPlanBill()
        {
            // MvarItemKey and MvarItemKeySub hold the same table names that ShowBill queries; the
            // three empty sub keys mean only one detail table is used.
            MvarItemKeySub = "Xs_SellPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SellPlanBillMain";

            MvarReportTitle = "销售计划";
            // Bill type and sub type use one shared code.
            BillType = "1415";
            HBillSubType = "1415";

        }

        ~ClsXs_SellPlanBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 通过关键字取得单据对象
        /// <see cref="ClsXs_SellPlanBill.omodel"/>
        /// <see cref="ClsXs_SellPlanBill.DetailColl"/>
        /// </summary>
        /// <param name="lngBillKey">关键字</param>
        /// <param name="sReturn">返回信息</param>
        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                DataSet dsInfo;
                // The key is a long, so the WHERE clause compares HInterID with a plain number.
                string sProc = "Select * from Xs_SellPlanBillMain Where HInterID=" + lngBillKey;
                dsInfo = oCn.RunProcReturn(sProc, "Xs_SellPlanBillMain");

                // An unknown key yields the not-found message and false, without touching omodel
                // or DetailColl.
                if (dsInfo.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //形成Model
                omodel.HInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HInterID"]);
                // Only row 0 of the header result is used. Columns read with ToString().Trim()
                // become empty strings for database nulls and lose leading and trailing spaces.
                omodel.HBillNo = dsInfo.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(dsInfo.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsInfo.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsInfo.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsInfo.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = dsInfo.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsInfo.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsInfo.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsInfo.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dsInfo.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsInfo.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsInfo.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsInfo.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dsInfo.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsInfo.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dsInfo.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsInfo.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HDeptID"]);
                omodel.HCurID = ClsPub.isLong(dsInfo.Tables[0].Rows[0]["HCurID"]);
                // HExRate is converted with isDoule and stored as read; no amounts are
                // recalculated from it here.
                omodel.HExRate = ClsPub.isDoule(dsInfo.Tables[0].Rows[0]["HExRate"]);
                // HExplanation and HInnerBillNo are read with ToString().Trim() rather than
                // isStrNull, so they are also trimmed.
                omodel.HExplanation = dsInfo.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = dsInfo.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // The detail rows share the header's HInterID. Because the query has no ORDER BY,
                // their order is whatever the database returns.
                sProc = "Select * from Xs_SellPlanBillSub Where HInterID=" + lngBillKey;
                dsInfo = oCn.RunProcReturn(sProc, "Xs_SellPlanBillSub");

                // Clearing before the loop means DetailColl reflects only this bill. Zero detail
                // rows leave it empty while the method still succeeds.
                DetailColl.Clear();
                for (int i = 0; i < dsInfo.Tables[0].Rows.Count; i++)
                {
                    ClsXs_SellPlanBillSub oModelDetail =
                         new ClsXs_SellPlanBillSub();

                    oModelDetail.HInterID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HInterID"]);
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
                    oModelDetail.HMaterID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HMaterID"]);
                    oModelDetail.HUnitID = ClsPub.isLong(dsInfo.Tables[0].Rows[i]["HUnitID"]);
                    oModelDetail.HQty = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HQty"]);
                    oModelDetail.HPrice = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HPrice"]);
                    // HMoney is copied as stored and not derived from HQty times HPrice, so a row
                    // holding 4, 3 and 11 keeps 11.
                    oModelDetail.HMoney = ClsPub.isDoule(dsInfo.Tables[0].Rows[i]["HMoney"]);
                    DetailColl.Add(oModelDetail);
                }
                // Set only after every detail row was added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception objException)
            {
                // The message is placed in sReturn before the exception is rethrown to the caller.
                // Any rows copied before the failure remain in the models.
                sReturn = objException.Message;
                throw objException;
            }
        }
    }
}

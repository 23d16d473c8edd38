/*
 * Loads a return notice bill into a header object and a list of detail lines, and overrides
 * DeleteRelation and AddNewRelation so that each passes the bill key to a stored procedure.
 * ShowBill reads the main table row by HInterID, then refills DetailColl from the detail table;
 * each line carries its generic source fields along with a sales order id, line id and bill
 * number. The two relation methods touch only the database and leave omodel and DetailColl as they
 * are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Return notice bill built on ClsXt_BaseBill; unlike the sales order class, it also reads a
    /// warehouse id on the header and on each line.
    /// </summary>
    public class ClsXs_SeOutStockBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill; it stays unchanged when no header row is
        /// found.
        /// </summary>
        public ClsXs_SeOutStockBackBillMain omodel = new ClsXs_SeOutStockBackBillMain();

        /// <summary>
        /// Detail lines of the last loaded bill, rebuilt in full on each successful header lookup.
        /// </summary>
        public List<ClsXs_SeOutStockBackBillSub> DetailColl = new List<ClsXs_SeOutStockBackBillSub>();

        /// <summary>
        /// Sets the table names, empty further detail keys, report title and the bill type and
        /// subtype codes on inherited members.
        /// </summary>
        public ClsXs_SeOutStockBackBill()
        {
            MvarItemKeySub = "Xs_SeOutStockBackBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SeOutStockBackBillMain";
            MvarReportTitle = "退货通知单";
            BillType = "1403";
            HBillSubType = "1403";
        }

        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsXs_SeOutStockBackBill()
        {
            DetailColl = null; 
        }

        /// <summary>
        /// 删除单据时，删除上游关联订单
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                // The bill key is the only argument passed; sReturn is never set here, so whatever
                // text the caller already holds is kept, and a database error is rethrown.
                this.oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Back_Del " + lngBillKey.ToString());
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 保存单据时添加上游关联订单
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            try
            {
                // Same pattern as DeleteRelation but calls the _Add procedure, so the two stay
                // paired on the same bill key.
                this.oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Back_Add " + lngBillKey.ToString());
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // A long key yields only digits and an optional minus sign in the query text.
                DataSet ds = oCn.RunProcReturn("Select * from Xs_SeOutStockBackBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_SeOutStockBackBillMain");
                // Missing header: returns false with a message, and neither omodel nor DetailColl
                // is changed.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first header row is read; text columns are trimmed, the rest go through
                // type-matched ClsPub helpers.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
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
                omodel.HAddress = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HSSID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HCurID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);

                // Lines are fetched with the same key as the header.
                DataSet dsDetail = oCn.RunProcReturn("Select * from Xs_SeOutStockBackBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_SeOutStockBackBillSub");
                // Clearing before the loop keeps an earlier bill's lines out; zero detail rows
                // leave an empty list and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < dsDetail.Tables[0].Rows.Count; i++)
                {
                    ClsXs_SeOutStockBackBillSub omodelSub = new ClsXs_SeOutStockBackBillSub();
                    omodelSub.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = dsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = dsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(dsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(dsDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(dsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = dsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HUnitID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HTaxPrice = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HTaxPrice"]);
                    omodelSub.HTaxMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[i]["HTaxMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HWHID"]);
                    // Besides the generic source fields, each line keeps its own sales order id,
                    // line id and bill number.
                    omodelSub.HSeOrderInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = ClsPub.isStrNull(dsDetail.Tables[0].Rows[i]["HSeOrderBillNo"]);                  
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // The message is copied to sReturn before rethrowing, so a caller that catches the
                // exception can still read it there.
                sReturn = exp.Message;
                throw exp;
            }
        }

    }
}

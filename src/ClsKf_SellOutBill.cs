/*
 * Data access for the sales outbound bill of type 1205. It is stored in Kf_ICStockBillMain
 * (header) and Kf_ICStockBillSub (lines) and builds on ClsXt_BaseBill. ShowBill loads a stored
 * bill into omodel and DetailColl, and ShowBill_Scheme loads its barcode rows from
 * Kf_ICStockBillSub_WMS into DetailSubColl. DeleteRelation and AddNewRelation choose a relation
 * procedure from omodel.HMainSourceBillType, so that field must be filled first, for example by
 * ShowBill. AddBill_PDA and AddBill_PDA_Red write a bill from a filled omodel inside one
 * transaction. The other methods are single lookups or procedure calls whose SQL text is built by
 * concatenation, with string values passed through SqlText.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// 销售出库单
    /// </summary>
    public class ClsKf_SellOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill. ShowBill fills it from the database, and the AddBill_PDA
        /// methods and both relation overrides read from it.
        /// </summary>
        public ClsKf_SellOutBillMain omodel = new ClsKf_SellOutBillMain();  //  表头Model
        /// <summary>
        /// Detail lines of the current bill. ShowBill clears this list and refills it, one entry
        /// per Kf_ICStockBillSub row.
        /// </summary>
        public List<ClsKf_SellOutBillSub> DetailColl = new List<ClsKf_SellOutBillSub>();  //  表身体Model
        /// <summary>
        /// Barcode (WMS) rows of the current bill. ShowBill_Scheme clears this list and refills it,
        /// so it is independent of DetailColl.
        /// </summary>
        public List<ClsKf_SellOutBillScheme> DetailSubColl = new List<ClsKf_SellOutBillScheme>();  //  表身体Model

        public ClsKf_SellOutBill()
        {
            // These keys and titles feed the base class. BillType and HBillSubType are written
            // into every header this class inserts, and BillType also filters ShowBill_Scheme.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "销售出库单";
            BillType = "1205";
            HBillSubType = "1205";
        }

        ~ClsKf_SellOutBill()
        {

            DetailColl = null;
        }

        //SQL文本转义
        private static string SqlText(string sValue)
        {
            // Doubles every single quote so the value can sit inside a '...' SQL literal, and
            // turns null into an empty string. For example, a'b becomes a''b.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //追加点：自定义保存前删除明细用的函数
        #region 从发货通知单里确定出库数量
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // Runs the delete-side relation procedure for this bill key. The procedure is chosen
            // from omodel.HMainSourceBillType: the delivery notice (发货通知单) and the return notice
            // (退货通知单) each have their own. Any other value runs nothing, and sReturn is never set.
            try
            {
                if (omodel.HMainSourceBillType == "发货通知单")
                {
                    // Only the bill key is passed, so the procedure works from the rows already
                    // stored under that HInterID.
                    oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Del " + lngBillKey.ToString());  //发货通知单更新
                }
                else if (omodel.HMainSourceBillType == "退货通知单")
                {
                    oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Back_Del " + lngBillKey.ToString());  //退货通知单更新
                }
                else { }

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        #endregion
        //追加点：自定义保存后更新源单的实收数量
        #region 从发货通知单里确定出库数量
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            // The add-side counterpart of DeleteRelation, with the same choice on
            // HMainSourceBillType and the same do-nothing path for other values. It calls the
            // matching _Add procedures instead of _Del.
            try
            {
                if (omodel.HMainSourceBillType == "发货通知单")
                {
                    oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Add " + lngBillKey.ToString());  //发货通知单更新
                }
                else if (omodel.HMainSourceBillType == "退货通知单")
                {
                    oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Back_Add " + lngBillKey.ToString());  //退货通知单更新
                }
                else { }

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        #endregion
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet odstemp = new DataSet();

                // Reads the header by HInterID. Only the first returned row is used. When no row
                // comes back, the method returns false with a not-found message, and omodel and
                // DetailColl are left unchanged.
                odstemp = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                if (odstemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // HMainSourceBillType is loaded first. DeleteRelation and AddNewRelation branch on
                // it, so it must reflect the stored bill.
                omodel.HMainSourceBillType = ClsPub.isStrNull(odstemp.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HYear = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(odstemp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odstemp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(odstemp.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = odstemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odstemp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odstemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                //
                omodel.HBackDate = odstemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odstemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odstemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odstemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = odstemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odstemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odstemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odstemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = odstemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odstemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(odstemp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = odstemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odstemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSellSID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HSellSID"]);
                omodel.HCurID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HCurID"]);
                omodel.HSupID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(odstemp.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(odstemp.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(odstemp.Tables[0].Rows[0]["HRedBlueFlag"]);

                omodel.HLinkMan = ClsPub.isStrNull(odstemp.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(odstemp.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HConveyCompID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HConveyCompID"]);
                omodel.HConveyTypeID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HConveyTypeID"]);
                omodel.HConveyMoney = ClsPub.isDoule(odstemp.Tables[0].Rows[0]["HConveyMoney"]);

                omodel.HSeOrderBillNo = ClsPub.isStrNull(odstemp.Tables[0].Rows[0]["HSeOrderBillNo"]);


                // Lines are read by the same HInterID with no ORDER BY, so DetailColl keeps
                // whatever row order the query returns.
                DataSet odstemp1 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");

                // Clearing first means that calling ShowBill again for another bill does not mix
                // its lines with those of the previous bill.
                DetailColl.Clear();
                for (int i = 0; i < odstemp1.Tables[0].Rows.Count; i++)
                {
                    ClsKf_SellOutBillSub omodelSub = new ClsKf_SellOutBillSub();
                    omodelSub.HInterID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = odstemp1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = odstemp1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(odstemp1.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(odstemp1.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(odstemp1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = odstemp1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HPropertyID"]);
                    omodelSub.HSecUnitID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelSub.HSecUnitRate = ClsPub.isSingle(odstemp1.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQtyMust = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HQtyMust"]);
                    omodelSub.HQty = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HSalePrice = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HSalePrice"]);
                    omodelSub.HCostMoney = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HCostMoney"]);
                    omodelSub.HCostPrice = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HCostPrice"]);
                    omodelSub.HWHID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSCSPID"]);
                    omodelSub.HSPGroupID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(odstemp1.Tables[0].Rows[i]["HBatchNo"]);


                    omodelSub.HEngineNum = ClsPub.isStrNull(odstemp1.Tables[0].Rows[i]["HEngineNum"]);
                    omodelSub.HUnderPanNum = ClsPub.isStrNull(odstemp1.Tables[0].Rows[i]["HUnderPanNum"]);
                    omodelSub.HLeaveFactCard = ClsPub.isStrNull(odstemp1.Tables[0].Rows[i]["HLeaveFactCard"]);
                    omodelSub.HPOOrderInterID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelSub.HPOOrderEntryID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelSub.HPOOrderBillNo = ClsPub.isStrNull(odstemp1.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelSub.HSeOrderInterID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = ClsPub.isStrNull(odstemp1.Tables[0].Rows[i]["HSeOrderBillNo"]);


                    DetailColl.Add(omodelSub);
                }


                // Success message. An exception in any read above stores its message in sReturn
                // and is rethrown, so callers must catch as well as check the return value.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }

        //追加点
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Filters on both HInterID and BillType ("1205" from the constructor), so barcode
                // rows stored under the same HInterID for another bill type are skipped.
                DataSet odstemp1 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");

                DetailSubColl.Clear();
                for (int i = 0; i < odstemp1.Tables[0].Rows.Count; i++)
                {
                    ClsKf_SellOutBillScheme omodelSub = new ClsKf_SellOutBillScheme();
                    // Each value goes through ToString before conversion, unlike ShowBill, which
                    // passes the raw column value.
                    omodelSub.HInterID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HInterID"].ToString());
                    omodelSub.HEntryID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodelSub.HItemID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HItemID"].ToString());
                    omodelSub.HBillType = odstemp1.Tables[0].Rows[i]["HBillType"].ToString();
                    omodelSub.HMaterID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodelSub.HProcID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HProcID"].ToString());
                    omodelSub.HWhID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HWhID"].ToString());
                    omodelSub.HGroupID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HGroupID"].ToString());
                    omodelSub.HQty = ClsPub.isDoule(odstemp1.Tables[0].Rows[i]["HQty"].ToString());
                    omodelSub.HBarCode = odstemp1.Tables[0].Rows[i]["HBarCode"].ToString();
                    omodelSub.HAddr = odstemp1.Tables[0].Rows[i]["HAddr"].ToString();
                    omodelSub.HMaker = odstemp1.Tables[0].Rows[i]["HMaker"].ToString();
                    omodelSub.HMakeDate = ClsPub.isDate(odstemp1.Tables[0].Rows[i]["HMakeDate"].ToString());
                    omodelSub.HSourceInterID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    omodelSub.HSourceEntryID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    omodelSub.HSourceBillType = odstemp1.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    omodelSub.HSourceBillNo = odstemp1.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    omodelSub.HSourceItemID = ClsPub.isLong(odstemp1.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    DetailSubColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }

        

        //追加点
        public bool IsSave(long HMaterID, string sBatchNo, ref string sReturn)
        {
            try
            {
                // Finds complaint lines for this material and batch. Only the first matching row
                // is used to look up its disposal bill.
                DataSet odstemp = oCn.RunProcReturn("Select * from Crm_CusAppealBillSub Where HMaterID=" + HMaterID.ToString() + " and HBatchNo='" + SqlText(sBatchNo) + "'", "Crm_CusAppealBillSub");
                // Having no complaint record is not a reason to block the save, so the method
                // returns true with an informational message.
                if (odstemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "投诉记录单据未找到！";
                    return true;
                }
                // The disposal bill is matched on the complaint line's HInterID and HEntryID as
                // its source, and only HBackType is selected.
                DataSet odstemp1 = oCn.RunProcReturn("Select HBackType from Crm_CusAppealDisposeBillMain Where HSourceInterID=" + ClsPub.isLong(odstemp.Tables[0].Rows[0]["HInterID"]).ToString() + " and HSourceEntryID=" + ClsPub.isLong(odstemp.Tables[0].Rows[0]["HEntryID"]).ToString(), "Crm_CusAppealDisposeBillMain");

                if (odstemp1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "投诉处理单据未找到！";
                    return true;
                }

                // This is the only case that returns false: the first disposal bill's HBackType
                // equals 订错退回 (returned because it was ordered wrongly). Any other type, and any
                // missing record, returns true.
                if (ClsPub.isStrNull(odstemp1.Tables[0].Rows[0][0]) == "订错退回")
                {
                    sReturn = "投诉处理单 类型为 订错退回！";
                    return false;
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }
        //追加点
        public long Get_CusBySeOutStockBackBillNo(string sBatchNo)
        {
            try
            {
                DataSet odstemp = new DataSet();

                // The argument is matched against the 单据号 (bill number) column of the view,
                // despite the parameter's name. It returns the HCusID of the first match, or 0
                // when no row matches.
                odstemp = oCn.RunProcReturn("Select * from h_v_Xs_SeOutStockBackBillList_K3 Where 单据号='" + SqlText(sBatchNo) + "'", "h_v_Xs_SeOutStockBackBillList_K3");
                if (odstemp.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                long lCusID = ClsPub.isLong(odstemp.Tables[0].Rows[0]["HCusID"]);
                return lCusID;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        //追加点
        public bool CheckStockQty(long HMaterID, long HWhID, string sBatchNo)
        {
            try
            {
                DataSet odstemp = new DataSet();

                // Looks up the 即时库存 (current stock) of one material, warehouse and batch.
                odstemp = oCn.RunProcReturn("Select 即时库存 from h_v_KF_ICInventoryList Where HMaterID=" + HMaterID.ToString() + " and HWHID=" + HWhID.ToString() + " and 批次='" + SqlText(sBatchNo) + "'", "h_v_KF_ICInventoryList");
                if (odstemp.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Only a positive quantity passes. For example, 0 or -2 gives false and 0.5 gives
                // true. No matching row also gives false.
                if (ClsPub.isDoule(odstemp.Tables[0].Rows[0][0]) <= 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        //追加点
        public bool SplitQty(long HMainID, long HSubID, string HBillNo, double HSplitQty)
        {
            try
            {
                // A new bill key is allocated for BillType before the split, and it is handed to
                // the procedure together with the current user name.
                long LngBillKey = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                string userName = ClsPub.CurUserName;
                oCn.RunProc("exec h_p_Kf_ICStockBill_Split " + HMainID.ToString() + "," + HSubID.ToString() + ",'" + SqlText(HBillNo) + "'," + HSplitQty.ToString() + "," + LngBillKey.ToString() + ",'" + SqlText(userName) + "'");
                // Always true once the procedure call returns. Failures reach the caller only as
                // exceptions.
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        //追加点
        public bool ChangePrice(long HMainID, long HSubID, double HNewPrice)
        {
            try
            {
                string userName = ClsPub.CurUserName;
                // The new price is appended through double.ToString without quotes, as a numeric
                // argument.
                oCn.RunProc("exec h_p_Kf_ICStockBill_ChangePrice " + HMainID.ToString() + "," + HSubID.ToString() + "," + HNewPrice.ToString() + ",'" + SqlText(userName) + "'");
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        //追加点
        public bool Sub_DelBarCode(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Deletes by HitemID, not by HInterID as ShowBill_Scheme reads. Unlike most
                // methods here, a failure is not rethrown: its message goes to sReturn and false
                // is returned.
                oCn.RunProc("Delete from Kf_ICStockBillSub_WMS where HitemID= " + lngBillKey.ToString());
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }
        }

        //追加点
        public bool CheckKF(long lngBillKey, int iType, ref string sReturn)
        {
            try
            {
                DataSet odstemp = new DataSet();

                // The procedure is expected to return one row: column 0 is a flag and column 1 a
                // message.
                odstemp = oCn.RunProcReturn("exec  h_p_Kf_ICStockBill_CheckKF  " + lngBillKey.ToString() + "," + iType.ToString(), "gy_czygl");
                // A null DataSet or an empty result gives false without touching sReturn.
                if ((odstemp == null) || (odstemp.Tables[0].Rows.Count == 0))
                {
                    return false;
                }

                // Only the flag "N" fails. Any other value, including an empty string, returns
                // true. Both paths copy the message from column 1 into sReturn.
                if (ClsPub.isStrNull(odstemp.Tables[0].Rows[0][0]) == "N")
                {
                    sReturn = ClsPub.isStrNull(odstemp.Tables[0].Rows[0][1]);
                    return false;
                }
                else
                {
                    sReturn = ClsPub.isStrNull(odstemp.Tables[0].Rows[0][1]);
                    return true;
                }
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }
        
        //追加点
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                String sFunName = "";
                int iYear = 0;
                int iPerio = 0;
                // The bill date must fall in an open year and period. If it does not, sFunName
                // carries the reason and nothing is written. Otherwise the year and period are
                // copied into omodel for the insert.
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPerio, ref sFunName))
                {
                    sReturn = sFunName;
                    return false;
                }
                omodel.HYear = iYear;
                omodel.HPeriod = iPerio;

                // From here on, every statement belongs to one transaction. The failed barcode
                // check and the catch block both roll it back, and only the success path commits.
                oCn.BeginTran();


                // Deleting the old header by HInterID first lets the same key be saved again
                // without a duplicate header row.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // The lines are written by the procedure from the bill key and bill number before
                // the header is inserted. The procedure is not given DetailColl.
                oCn.RunProc("EXEC h_p_Kf_SellOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                // HDate is stored as omodel.HDate, which picked the year and period above;
                // HMakeDate as the server's current date.
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                // The delivery notice relation is always used here, whatever HMainSourceBillType
                // holds.
                oCn.RunProc("exec h_p_Xs_UpDateSeOutStockRelation_Add " + omodel.HInterID.ToString());  //发货通知单更新

                // The bill is marked checked (HBillStatus=2) straight away, with the maker as
                // checker and the server date as check date.
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                // The sync steps run in the order insert, update related data, check, update
                // stock, update order stock, and all of them receive omodel.HBillerID. A failure
                // in any one throws and rolls back everything before it.
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());  //同步到数据库
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBill_UpdateBillRelateData " + omodel.HInterID.ToString()); 
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());  //同步到数据库
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBill_UpdateStock " + omodel.HInterID.ToString());  //同步到数据库
                oCn.RunProc("exec h_p_IFK3_ToERP_SellOutBill_UpdateOrderStock " + omodel.HInterID.ToString());  //同步到数据库
                

                // The barcode quantity check runs last, so it sees every row written above. Column
                // 0 equal to 1 passes. Any other value rolls back and returns false with column 1
                // as the message. An empty result throws on Rows[0] and ends in the catch block.
                DataSet odstemp1 = oCn.RunProcReturn("EXEC h_p_KF_ICInventoryBarCodeQtyCtrl  " + omodel.HInterID.ToString(), "h_p_KF_ICInventoryBarCodeQtyCtrl");
                if (ClsPub.isLong(odstemp1.Tables[0].Rows[0][0]) == 1)
                {

                }
                else
                {
                    sReturn = ClsPub.isStrNull(odstemp1.Tables[0].Rows[0][1]);
                    oCn.RollBack();
                    return false;
                }
                

                sReturn = "新增单据成功！";
                // The success message is set before Commit. If Commit throws, the catch block
                // replaces it with the error text.
                oCn.Commit();

                return true;
            }
            catch (Exception err)
            {
                // Stores the error text, rolls back and rethrows, so the caller gets both the
                // message and the exception.
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        //追加点：红字销售出库
        public bool AddBill_PDA_Red(ref string sReturn)
        {
            try
            {
                // The red (return) version of AddBill_PDA. It follows the same year and period
                // check, header delete, line procedure and header insert, but uses the _Red line
                // procedure and the return notice relation.
                String sFunName = "";
                int iYear = 0;
                int iPerio = 0;
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPerio, ref sFunName))
                {
                    sReturn = sFunName;
                    return false;
                }
                omodel.HYear = iYear;
                omodel.HPeriod = iPerio;

                oCn.BeginTran();


                // As in AddBill_PDA, the existing header with this HInterID is removed before the
                // lines and the header are written again.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                oCn.RunProc("EXEC h_p_Kf_SellOutBillSub_Red_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                // The return notice relation procedure is always used here, regardless of
                // HMainSourceBillType.
                oCn.RunProc("exec h_p_Xs_UpDateSeOutStockBackRelation_Add " + omodel.HInterID.ToString());  //退货通知单更新

                // After the status update the transaction commits directly. Unlike AddBill_PDA, no
                // sync procedures run and no barcode quantity check is made.
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());


                sReturn = "新增单据成功！";
                oCn.Commit();

                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                // Any failure rolls the whole transaction back and is rethrown with its message in
                // sReturn.
                oCn.RollBack();
                throw err;
            }
        }
    }
}

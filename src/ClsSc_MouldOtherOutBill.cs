/*
 * Loads, writes and looks up mould other-outbound bills, whose header sits in
 * Sc_MouldStockBillMain and whose lines sit in Sc_MouldStockBillSub. ShowBill reads one bill by
 * internal ID into the shared omodel header and the DetailColl line list, which callers then read.
 * AddBill_PDA goes the other way: a caller fills omodel first, and the method replaces the header
 * row and runs a line-insert procedure inside one transaction. Add1 totals used life for one
 * material across stock-bill lines, and the barcode lookup builds a single unsaved line from a
 * stored procedure result. SQL is built by string concatenation, with text values passed through
 * SqlText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Pub_Class;
using Model;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Bill type 3828 data access built on ClsXt_BaseBill, which supplies the oCn connection and
    /// the key fields set in the constructor.
    /// </summary>
    public class ClsSc_MouldOtherOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill: ShowBill fills it and AddBill_PDA reads it, so HInterID,
        /// HBillNo and the other header values must be set before AddBill_PDA is called.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// Lines of the bill loaded by ShowBill, in HEntryID order.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();

        /// <summary>
        /// MvarItemKey names the header table that AddBill_PDA deletes from and inserts into, and
        /// MvarItemKeySub names the line table ShowBill reads; BillType and HBillSubType are both
        /// written into new header rows.
        /// </summary>
        public ClsSc_MouldOtherOutBill()
        {
            MvarItemKeySub = "Sc_MouldStockBillSub";  //明细表对应类ID
            MvarItemKeySub2 = "";     //明细表对应类ID
            MvarItemKeySub3 = "";     //明细表对应类ID
            MvarItemKeySub4 = "";     //明细表对应类ID  
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具其他出库单";
            BillType = "3828";
            HBillSubType = "3828";

        }
        /// <summary>
        /// Drops the reference to the line list when the object is finalized.
        /// </summary>
        ~ClsSc_MouldOtherOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Escapes text for a single-quoted SQL literal by doubling each quote, so O'Neil becomes
        /// O''Neil; null becomes an empty string, so concatenation still yields ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns false with a message when no header row has this HInterID; otherwise copies the
        /// first header row into omodel and every line row into DetailColl, and returns true.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //获取单据主表信息
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and bool columns go through ClsPub converters, while most text
                // columns use ToString().Trim(), which turns a database null into an empty string.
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

                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);
                //明细表
                DataSet ds2 = oCn.RunProcReturn("Select * from " + MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", MvarItemKeySub);
                // Clearing here keeps lines of a previously shown bill out of this one; when the
                // header lookup above fails, the method returns before this point and the old
                // lines stay in the list.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldStockBillSub sDetail = new ClsSc_MouldStockBillSub();
                    sDetail.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    sDetail.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    sDetail.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    sDetail.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    sDetail.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    sDetail.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    sDetail.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    sDetail.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    sDetail.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    sDetail.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    sDetail.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);

                    sDetail.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    sDetail.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    sDetail.HPropertyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"]);
                    sDetail.HSecUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"]);
                    sDetail.HSecUnitRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate"]);
                    sDetail.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                    sDetail.HQtyMust = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);
                    sDetail.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    sDetail.HPrice = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HPrice"]);
                    sDetail.HMoney = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HMoney"]);
                    sDetail.HWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"]);
                    sDetail.HSCWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCWHID"]);
                    sDetail.HSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPID"]);
                    sDetail.HSCSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCSPID"]);
                    sDetail.HSPGroupID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPGroupID"]);
                    sDetail.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBatchNo"]);
                    sDetail.HDesignLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HDesignLife"]);
                    sDetail.HLeaveLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HLeaveLife"]);
                    sDetail.HUseLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HUseLife"]);
                    sDetail.HMouldType = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMouldType"]);
                    sDetail.HInitModel = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HInitModel"]);
                    sDetail.HInitDesignLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HInitDesignLife"]);
                    sDetail.HLifeUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HLifeUnitID"]);
                    sDetail.HNowModel = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HNowModel"]);
                    sDetail.HNowLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HNowLife"]);
                    DetailColl.Add(sDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // sReturn gets the message but the exception is still rethrown, so callers see the
                // error rather than a false return.
                sReturn = Err.Message;
                throw Err;
            }
        }

        /// <summary>
        /// Sums HUseLIfe over every Sc_MouldStockBillSub line whose HMaterID equals HMould, across
        /// all bills in that table, and converts it with ClsPub.isLong; any exception, including a
        /// failed query, yields -1 instead of propagating.
        /// </summary>
        public long Add1(long HMould)
        {
            try
            {
                DataSet ds2 = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (ds2.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                
                return ClsPub.isLong(ds2.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch
            {
                return -1;
            }
        }

        #region 批量增加PDA
        /// <summary>
        /// Replaces the header row for omodel.HInterID within one transaction: the old row is
        /// deleted, the line procedure runs with the ID and bill number, then a new header row is
        /// inserted. HDate and HMakeDate take the server's current time and HMaker the current user
        /// name, so values held in omodel for those fields are not written.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();

                // Deleting first lets the same HInterID be submitted again without a second header
                // row; only the header table is touched by this statement.
                oCn.RunProc("Delete From " + MvarItemKey + "  where HInterID=" + omodel.HInterID.ToString());
                
                //单据新增
                oCn.RunProc("EXEC h_p_Sc_MouldOtherOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                // The column list and values list must stay in the same order; IDs and year/period
                // are concatenated unquoted, text goes through SqlText, and HRedBlueFlag goes
                // through ClsPub.BoolToString.
                oCn.RunProc("Insert Into " + MvarItemKey + "   "
                          + " (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) "
                          + " values('" + SqlText(BillType) + "','" + SqlText(HBillSubType) + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate(), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                // RollBack undoes the delete as well, so a failure at any step leaves the earlier
                // header row in place; the exception is rethrown after sReturn is set.
                oCn.RollBack();
                throw err;
            }
        }
        #endregion

        #region 根据条码获取相关信息

        /// <summary>
        /// Looks up one barcode through h_p_Sc_MouldProdOutInfoByBarCode and maps only the first
        /// result row into a new line object, which is neither saved nor added to DetailColl.
        /// Returns null when there is no result or on any exception, in the latter case appending
        /// the message to ClsPub.sExeReturnInfo.
        /// </summary>
        public ClsSc_MouldStockBillSub get_MouldProdOutInfoByBarCode(string sBarCode)
        {
            try
            {
                ClsSc_MouldStockBillSub sDetail = new ClsSc_MouldStockBillSub();
                DataSet ds2 = oCn.RunProcReturn("exec h_p_Sc_MouldProdOutInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                if (ds2 == null || ds2.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                // The procedure's HAmount column feeds HMoney, and the barcode itself is copied
                // from the argument rather than the result.
                sDetail.HMoney = ClsPub.isSingle(ds2.Tables[0].Rows[0]["HAmount"]);
                sDetail.HPrice = ClsPub.isSingle(ds2.Tables[0].Rows[0]["HPrice"]);
                sDetail.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[0]["HQty"]);
                sDetail.HBarCode = sBarCode;
                sDetail.HBatchNo = ds2.Tables[0].Rows[0]["HBatchNo"].ToString();
                sDetail.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HMaterID"]);

                return sDetail;
            }
            catch (Exception err)
            {
                ClsPub.sExeReturnInfo += "根据条码获取相应信息失败！" + err.Message;
                return null;
            }
        }

        #endregion
    }
}

/*
 * Builds SQL INSERT statements as text, without running them, for the ICStockBill header table,
 * the ICStockBillEntry line table and the ICMO table. Each public method takes a bill model and a
 * version string VNum, and switches on VNum to pick a column layout, because "12.1" and "12.2"
 * differ in which columns they write. Values are spliced straight into the text. Text fields are
 * passed through Fun_SqlStr and wrapped in single quotes, while IDs, quantities and flags go in as
 * their ToString text. A header row and its line rows are linked only by the HInterID each one
 * writes into FInterID, so the caller has to give both the same interior ID.
 */
using System;
using System.Data.SqlClient;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 金蝶K3系列业务数据库操作。
    /// </summary>
    public class K3_BaseFun
    {
        #region 金蝶K3的相关方法

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string Fun_SqlStr(object value)
        {
            // Returns an empty string for null; otherwise it returns the value's ToString text
            // with every single quote doubled, so the text stays inside the literal. For example,
            // it's becomes it''s. The caller adds the enclosing quotes around the result.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        #region 生产入库
        /// <summary>
        /// 取得INSERT生产入库单主表（完整）SQL字符串
        /// </summary>
        /// <param name="omodel">主表单据实体类</param>
        /// <returns>INSERT生产入库单主表（完整）SQL字符串</returns>
        public static string Fun_GetAddBillMainSQL_ProdIn(ClsKf_ProductInBillMain_K3 omodel, string VNum)
        {
            string VSQL = "";
            // VNum selects the layout. "12.2" leaves out FHeadSelfA0228, while "12.1" and any
            // other value add it. A null VNum also falls to the default branch in a C# string
            // switch.
            switch (VNum)
            {
                case "12.2":
                    // The column list and the value list are matched by position, so adding or
                    // removing a column means editing the value at the same place. FBrNo is the
                    // text '0' and FROB is fixed at 1. FCheckDate and the six FMultiCheckDate
                    // columns are null, and FVchInterID, FManageType and FPrintCount are 0. HDate
                    // is written with ToString, so the time is included and the format follows the
                    // current culture.
                    VSQL = "INSERT INTO ICStockBill"
                    + "(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,"
                    + "FROB,FHookStatus,Fdate,"
                    + "FDeptID,FCheckDate,FFManagerID,FSManagerID,FBillerID,"
                    + "FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,"
                    + "FVchInterID,FSelTranType,FManageType,FPrintCount,FNote)"
                    + " Values ("
                    + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0','" + Fun_SqlStr(omodel.HBillType) + "',0,0,0,"
                    + "1,0,'" + omodel.HDate.ToString() + "',"
                    + omodel.FDeptID + ",null," + omodel.FFManagerID + "," + omodel.FSManagerID + "," + omodel.HBillerID + ","
                    + "null,null,null,null,null,null,"
                    + "0," + omodel.FSelTranType + ",0,0,"
                    + "'" + Fun_SqlStr(omodel.HRemark) + "')";
                    ;
                    break;
                case "12.1":
                    // Writes the same values as the "12.2" statement, plus FHeadSelfA0228 filled
                    // with HGroupID. That value is written without quotes, so its text must read
                    // as a numeric SQL literal.
                    VSQL = "INSERT INTO ICStockBill"
                    + "(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,"
                    + "FROB,FHookStatus,Fdate,"
                    + "FDeptID,FCheckDate,FFManagerID,FSManagerID,FBillerID,"
                    + "FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,"
                    + "FVchInterID,FSelTranType,FManageType,FPrintCount,FNote,"
                    + "FHeadSelfA0228)"
                    + " Values ("
                    + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0','" + Fun_SqlStr(omodel.HBillType) + "',0,0,0,"
                    + "1,0,'" + omodel.HDate.ToString() + "',"
                    + omodel.FDeptID + ",null," + omodel.FFManagerID + "," + omodel.FSManagerID + "," + omodel.HBillerID + ","
                    + "null,null,null,null,null,null,"
                    + "0," + omodel.FSelTranType + ",0,0,"
                    + "'" + Fun_SqlStr(omodel.HRemark) + "'," + omodel.HGroupID + ")";
                    ;
                    break;
                default:
                    // Produces exactly the same text as the "12.1" case, so any version string the
                    // switch does not list is written with the FHeadSelfA0228 layout.
                    VSQL = "INSERT INTO ICStockBill"
                    + "(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,"
                    + "FROB,FHookStatus,Fdate,"
                    + "FDeptID,FCheckDate,FFManagerID,FSManagerID,FBillerID,"
                    + "FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,"
                    + "FVchInterID,FSelTranType,FManageType,FPrintCount,FNote,"
                    + "FHeadSelfA0228)"
                    + " Values ("
                    + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0','" + Fun_SqlStr(omodel.HBillType) + "',0,0,0,"
                    + "1,0,'" + omodel.HDate.ToString() + "',"
                    + omodel.FDeptID + ",null," + omodel.FFManagerID + "," + omodel.FSManagerID + "," + omodel.HBillerID + ","
                    + "null,null,null,null,null,null,"
                    + "0," + omodel.FSelTranType + ",0,0,"
                    + "'" + Fun_SqlStr(omodel.HRemark) + "'," + omodel.HGroupID + ")";
                    ;
                    break;
            }
            return VSQL;
        }

        #region 生产入库（采购，已废弃）
        /// <summary>
        /// 取得INSERT采购订单主表（完整）SQL字符串
        /// </summary>
        /// <param name="omodel">主表单据实体类</param>
        /// <returns>INSERT采购订单主表（完整）SQL字符串</returns>
        public static string Fun_GetAddBillMainSQL_POStockIn(ClsKf_POStockInBillMain_K3 omodel, string VNum)
        {
            string VSQL = "";
            // This switch has no default branch, unlike the production-in header. Any VNum other
            // than "12.2" or "12.1" leaves VSQL at its initial empty string.
            switch (VNum)
            {
                case "12.2":
                    // FROB takes HRedBlueFlag rather than a fixed value. FFManagerID is filled
                    // from HSecManagerID and FSManagerID from HKeeperID. HDate is written with
                    // ToShortDateString, so only the date part is sent, in the culture's short
                    // format. The twelve FMultiCheckLevel and FMultiCheckDate columns are null.
                    // FPOOrdBillNo is '', and FRelateBrID, FOrgBillInterID, FSelTranType and FBrID
                    // are all 0.
                    VSQL = "Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation"
                    + ",FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus"
                    + ",Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID"
                    + ",FBillerID,FPOStyle"
                    + ",FMultiCheckLevel1,FMultiCheckDate1,FMultiCheckLevel2,FMultiCheckDate2"
                    + ",FMultiCheckLevel3,FMultiCheckDate3,FMultiCheckLevel4,FMultiCheckDate4"
                    + ",FMultiCheckLevel5,FMultiCheckDate5,FMultiCheckLevel6,FMultiCheckDate6"
                    + ",FPOOrdBillNo,FRelateBrID,FOrgBillInterID,FSelTranType,FBrID"
                    + ",FExplanation,FDeptID,FManagerID,FEmpID,FCussentAcctID) "
                    + " values("
                    + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0','" + Fun_SqlStr(omodel.HBillType) + "',0"
                    + "," + "0,0,0," + omodel.HRedBlueFlag + ",0"
                    + ",'" + omodel.HDate.ToShortDateString() + "'," + omodel.HSupID + ",null," + omodel.HSecManagerID + "," + omodel.HKeeperID
                    + "," + omodel.HBillerID + "," + omodel.HPOStyle
                    + ",null,null,null,null"
                    + ",null,null,null,null"
                    + ",null,null,null,null"
                    + ",'',0,0,0,0"
                    + ",'" + Fun_SqlStr(omodel.HExplanation) + "'," + omodel.HDeptID + "," + omodel.HManagerID + "," + omodel.HEmpID + "," + omodel.HCussentAcctID
                    + ") "
                    ;
                    break;
                case "12.1":
                    // Extends the "12.2" layout with FPOMode, FOrderAffirm, FPayCondition,
                    // FManageType, FSettleDate and FPrintCount. The group ",'',0,0,72,36680,0,0,0"
                    // maps in order onto FPOOrdBillNo, FRelateBrID, FOrgBillInterID, FSelTranType
                    // (72), FPOMode (36680), FOrderAffirm, FPayCondition and FBrID. FSettleDate
                    // repeats the bill date.
                    VSQL = "Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation"
                    + ",FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus"
                    + ",Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID"
                    + ",FBillerID,FPOStyle"
                    + ",FMultiCheckLevel1,FMultiCheckDate1,FMultiCheckLevel2,FMultiCheckDate2"
                    + ",FMultiCheckLevel3,FMultiCheckDate3,FMultiCheckLevel4,FMultiCheckDate4"
                    + ",FMultiCheckLevel5,FMultiCheckDate5,FMultiCheckLevel6,FMultiCheckDate6"
                    + ",FPOOrdBillNo,FRelateBrID,FOrgBillInterID,FSelTranType,FPOMode"
                    + ",FOrderAffirm,FPayCondition,FBrID"
                    + ",FExplanation,FDeptID,FManagerID,FEmpID,FCussentAcctID,FManageType,FSettleDate,FPrintCount) "
                    + " values("
                    + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0','" + Fun_SqlStr(omodel.HBillType) + "',0"
                    + "," + "0,0,0," + omodel.HRedBlueFlag + ",0"
                    + ",'" + omodel.HDate.ToShortDateString() + "'," + omodel.HSupID + ",null," + omodel.HSecManagerID + "," + omodel.HKeeperID
                    + "," + omodel.HBillerID + "," + omodel.HPOStyle
                    + ",null,null,null,null"
                    + ",null,null,null,null"
                    + ",null,null,null,null"
                    + ",'',0,0,72,36680,0,0,0"
                    + ",'" + Fun_SqlStr(omodel.HExplanation) + "'," + omodel.HDeptID + "," + omodel.HManagerID + "," + omodel.HEmpID + "," + omodel.HCussentAcctID + ",0,'" + omodel.HDate.ToShortDateString() + "',0"
                    + ") "
                    ;
                    break;
            }
            return VSQL;
        }
        /// <summary>
        /// 取得INSERT采购订单子表（完整）SQL字符串
        /// </summary>
        /// <param name="omodel">子表单据实体类</param>
        /// <returns>INSERT采购订单子表（完整）SQL字符串</returns>
        public static string Fun_GetAddBillSubSQL_POStockIn(ClsKf_POStockInBillSub_K3 oSub, string VNum)
        {
            string VSQL = "";
            // Each call builds one ICStockBillEntry row. FInterID ties it to the header with the
            // same HInterID, and FEntryID places it among that header's lines. Any VNum other than
            // the two listed gives an empty string.
            switch (VNum)
            {
                case "12.2":
                    // FQtyMust and FAuxQtyMust both receive HQtyMust, and FQty receives HQty while
                    // Fauxqty receives HAuxQty. Fauxprice takes HPrice and Famount takes HMoney.
                    // The plan price, the plan amount and the second-unit columns are 0. HWHID and
                    // HSPID fill FDCStockID and FDCSPID. The source bill type is written as quoted
                    // text, the contract fields are blank, and the order fields come from the
                    // HPOOrder properties. The final value, 1058, fills FChkPassItem.
                    VSQL = "Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FMapNumber,FMapName"
                    + ",FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty"
                    + ",FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty"
                    + ",FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote"
                    + ",FKFDate,FKFPeriod,FPeriodDate,FDCStockID,FDCSPID"
                    + ",FOrgBillEntryID,FSNListID"
                    + ",FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID"
                    + ",FContractBillNo,FContractInterID,FContractEntryID"
                    + ",FOrderBillNo,FOrderInterID,FOrderEntryID"
                    + ",FAllHookQTY,FAllHookAmount,FCurrentHookQTY,FCurrentHookAmount"
                    + ",FAuxQtyInvoice,FQtyInvoice,FChkPassItem) values("
                    + "" + oSub.HInterID + "," + oSub.HEntryID + ",'0','',''"
                    + "," + oSub.HMaterID + "," + oSub.HPropertyID + ",'" + Fun_SqlStr(oSub.HBatchNo) + "'," + oSub.HQtyMust + "," + oSub.HQty
                    + "," + oSub.HUnitID + "," + oSub.HQtyMust + "," + oSub.HAuxQty + ",0,0,0,0"
                    + "," + oSub.HPrice + "," + oSub.HMoney + ",'" + Fun_SqlStr(oSub.HRemark) + "',null,0,null," + oSub.HWHID + "," + oSub.HSPID//,FOrgBillEntryID,FSNListID
                    + ",0,0"
                    + ",'" + Fun_SqlStr(oSub.HSourceBillNo) + "'," + "'" + Fun_SqlStr(oSub.HSourceBillType) + "'" + "," + oSub.HSourceInterID + "," + oSub.HSourceEntryID
                    + ",'',0,0,'" + Fun_SqlStr(oSub.HPOOrderBillNo) + "'," + oSub.HPOOrderInterID + "," + oSub.HPOOrderEntryID
                    + ",0,0,0,0"
                    + ",0,0,1058"
                    + ")"
                    ;
                    break;
                case "12.1":
                    // Inserts FSecInvoiceQty, FPlanMode and FMTONo before FChkPassItem. The
                    // closing group ",0,0,0,14036,'',1058" maps in order to FAuxQtyInvoice,
                    // FQtyInvoice, FSecInvoiceQty, FPlanMode, FMTONo and FChkPassItem. Every
                    // earlier value is the same as in the "12.2" statement.
                    VSQL = "Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FMapNumber,FMapName"
                    + ",FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty"
                    + ",FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty"
                    + ",FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote"
                    + ",FKFDate,FKFPeriod,FPeriodDate,FDCStockID,FDCSPID"
                    + ",FOrgBillEntryID,FSNListID"
                    + ",FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID"
                    + ",FContractBillNo,FContractInterID,FContractEntryID"
                    + ",FOrderBillNo,FOrderInterID,FOrderEntryID"
                    + ",FAllHookQTY,FAllHookAmount,FCurrentHookQTY,FCurrentHookAmount"
                    + ",FAuxQtyInvoice,FQtyInvoice,FSecInvoiceQty,FPlanMode,FMTONo"
                    + ",FChkPassItem) values("
                    + "" + oSub.HInterID + "," + oSub.HEntryID + ",'0','',''"
                    + "," + oSub.HMaterID + "," + oSub.HPropertyID + ",'" + Fun_SqlStr(oSub.HBatchNo) + "'," + oSub.HQtyMust + "," + oSub.HQty
                    + "," + oSub.HUnitID + "," + oSub.HQtyMust + "," + oSub.HAuxQty + ",0,0,0,0"
                    + "," + oSub.HPrice + "," + oSub.HMoney + ",'" + Fun_SqlStr(oSub.HRemark) + "',null,0,null," + oSub.HWHID + "," + oSub.HSPID//,FOrgBillEntryID,FSNListID
                    + ",0,0"
                    + ",'" + Fun_SqlStr(oSub.HSourceBillNo) + "'," + "'" + Fun_SqlStr(oSub.HSourceBillType) + "'," + oSub.HSourceInterID + "," + oSub.HSourceEntryID
                    + ",'',0,0,'" + Fun_SqlStr(oSub.HPOOrderBillNo) + "'," + oSub.HPOOrderInterID + "," + oSub.HPOOrderEntryID
                    + ",0,0,0,0"
                    + ",0,0,0,14036,'',1058"
                    + ")"
                    ;
                    break;
            }
            return VSQL;
        }
        #endregion
        #endregion
        #region 其他入库——采购
        /// <summary>
        /// 取得INSERT采购入库单主表（完整）SQL字符串
        /// </summary>
        /// <param name="omodel">主表单据实体类</param>
        /// <returns>INSERT采购入库单主表（完整）SQL字符串</returns>
        public static string Fun_GetAddBillMainSQL_OtherIn(ClsKf_OtherInBillMain_K3 omodel, string VNum)
        {
            string VSQL = "";
            switch (VNum)
            {
                case "12.2":
                    // HBillType is written here without quotes, unlike the production-in and
                    // purchase headers, so its text must be numeric. The supplier goes to
                    // FSupplyID and FROB is fixed at 1. FBillTypeID, FSelTranType and FBrID are 0.
                    // HManagerID, HEmpID, HExplanation and HRemark fill FManagerID, FEmpID,
                    // FExplanation and FNote. Only "12.2" and "12.1" are handled; any other VNum
                    // returns an empty string.
                    VSQL = "INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,"
                    + "FROB,FHookStatus,Fdate,FSupplyID,"
                    + "FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,"
                    + "FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,"
                    + "FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote)"
                    + " VALUES (" + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0'," + omodel.HBillType + ",0,0,0,1,0,'" + omodel.HDate.ToShortDateString() + "'," + omodel.HSupplyID
                    + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID + "," + omodel.HDeptID + ",0" // FDeptID,FBillTypeID
                    + ",Null,Null,Null,Null,Null"
                    + ",0,Null,'',0,0,0," + omodel.HManagerID + "," + omodel.HEmpID + ",'" + Fun_SqlStr(omodel.HExplanation) + "','" + Fun_SqlStr(omodel.HRemark) + "') ";
                    break;
                case "12.1":
                    // Identical to the "12.2" statement except for the trailing FManageType
                    // column, which is set to 0.
                    VSQL = "INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,"
                    + "FROB,FHookStatus,Fdate,FSupplyID,"
                    + "FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,"
                    + "FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,"
                    + "FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote,FManageType)"
                    + " VALUES (" + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0'," + omodel.HBillType + ",0,0,0,1,0,'" + omodel.HDate.ToShortDateString() + "'," + omodel.HSupplyID
                    + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID + "," + omodel.HDeptID + ",0" // FDeptID,FBillTypeID
                    + ",Null,Null,Null,Null,Null"
                    + ",0,Null,'',0,0,0," + omodel.HManagerID + "," + omodel.HEmpID + ",'" + Fun_SqlStr(omodel.HExplanation) + "','" + Fun_SqlStr(omodel.HRemark) + "',0) ";
                    break;
            }
            return VSQL;
        }
        /// <summary>
        /// 取得INSERT采购入库单子表（完整）SQL字符串
        /// </summary>
        /// <param name="omodel">子表单据实体类</param>
        /// <returns>INSERT采购入库单子表（完整）SQL字符串</returns>
        public static string Fun_GetAddBillSubSQL_OtherIn(ClsKf_OtherInBillSub_K3 oSub, string VNum)
        {
            string VSQL = "";
            switch (VNum)
            {
                case "12.2":
                    // Unlike the purchase line builder, this one reads the auxiliary quantities,
                    // plan price, price and amount from their own model fields: HAuxQtyMust,
                    // HAuxqty, HAuxPlanPrice, HAuxprice and HAmount. The warehouse and location
                    // come from HDCStockID and HDCSPID. FPlanAmount, the second-unit columns and
                    // FSNListID are 0. The source and order references are blank or zero, and
                    // FChkPassItem gets 1058. Versions other than "12.2" and "12.1" return an
                    // empty string.
                    VSQL = "INSERT INTO ICStockBillEntry ("
                    + "FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQtyMust,"
                    + "FQty,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,"
                    + "Fauxprice,Famount,Fnote,"
                    + "FKFDate,FKFPeriod,"
                    + "FPeriodDate,FDCStockID,FDCSPID,FSNListID,"
                    + "FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,"
                    + "FOrderBillNo,FOrderInterID,FOrderEntryID,"
                    + "FChkPassItem)"
                    + "VALUES ("
                    + oSub.HInterID + "," + oSub.HEntryID + ",'0','','',"
                    + oSub.HMaterID + "," + oSub.HPropertyID + ",'" + Fun_SqlStr(oSub.HBatchNo) + "'," + oSub.HQtyMust + ","
                    + oSub.HQty + "," + oSub.HUnitID + "," + oSub.HAuxQtyMust + "," + oSub.HAuxqty + ",0,0," + oSub.HAuxPlanPrice + ",0,"
                    + oSub.HAuxprice + "," + oSub.HAmount + ",'" + Fun_SqlStr(oSub.HRemark) + "',"
                    + "Null,0,"
                    + "Null," + oSub.HDCStockID + "," + oSub.HDCSPID + ",0,"
                    + "'',0,0,0,"
                    + "'',0,0,"
                    + "1058)";
                    break;
                case "12.1":
                    // Adds FPlanMode, FMTONo and FCostPercentage before FChkPassItem, filled with
                    // 14036, '' and 0. All other values match the "12.2" statement.
                    VSQL = "INSERT INTO ICStockBillEntry ("
                    + "FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQtyMust,"
                    + "FQty,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,"
                    + "Fauxprice,Famount,Fnote,"
                    + "FKFDate,FKFPeriod,"
                    + "FPeriodDate,FDCStockID,FDCSPID,FSNListID,"
                    + "FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,"
                    + "FOrderBillNo,FOrderInterID,FOrderEntryID,"
                    + "FPlanMode,FMTONo,FCostPercentage,FChkPassItem)"
                    + "VALUES ("
                    + oSub.HInterID + "," + oSub.HEntryID + ",'0','','',"
                    + oSub.HMaterID + "," + oSub.HPropertyID + ",'" + Fun_SqlStr(oSub.HBatchNo) + "'," + oSub.HQtyMust + ","
                    + oSub.HQty + "," + oSub.HUnitID + "," + oSub.HAuxQtyMust + "," + oSub.HAuxqty + ",0,0," + oSub.HAuxPlanPrice + ",0,"
                    + oSub.HAuxprice + "," + oSub.HAmount + ",'" + Fun_SqlStr(oSub.HRemark) + "',"
                    + "Null,0,"
                    + "Null," + oSub.HDCStockID + "," + oSub.HDCSPID + ",0,"
                    + "'',0,0,0,"
                    + "'',0,0,"
                    + "14036,'',0,1058)";
                    break;
            }
            return VSQL;
        }
        #endregion

        #region 移库
        /// <summary>
        /// 取得INSERT单据表头主表（完整）SQL字符串
        /// </summary>
        /// <param name="omodel">主表单据实体类</param>
        /// <returns>INSERT单据表头主表（完整）SQL字符串</returns>
        public static string Fun_GetAddBillMainSQL_MoveStock(ClsKf_MoveStockBillMain_K3 omodel, string VNum)
        {
            string VSQL = "";
            // Both version cases build character-for-character the same text, so an edit to one
            // has to be repeated in the other. Any unlisted VNum returns an empty string.
            switch (VNum)
            {
                case "12.2":
                    // The transfer header has no supplier or purchase columns. FFManagerID takes
                    // HSecManagerID and FSManagerID takes HKeeperID. FCheckDate and the six check
                    // dates are null, FSelTranType and FBrID are 0, and FRefType is fixed at
                    // 12561. HBillType is written without quotes.
                    VSQL = "Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation"
                    + " ,FStatus,FUpStockWhenSave,FHookStatus,Fdate,FCheckDate"
                    + " ,FFManagerID,FSManagerID,FBillerID,FMultiCheckDate1,FMultiCheckDate2"
                    + " ,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6"
                    + " ,FSelTranType,FBrID,FDeptID,FEmpID,FRefType) "
                    + " values("
                    + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0'," + omodel.HBillType + ",0"
                    + ",0,0,0,'" + omodel.HDate.ToShortDateString() + "',null"
                    + "," + omodel.HSecManagerID + "," + omodel.HKeeperID + "," + omodel.HBillerID + ",null,null"
                    + ",null,null,null,null"
                    + ",0,0," + omodel.HDeptID + "," + omodel.HEmpID + ",12561) "
                    ;
                    break;
                case "12.1":
                    VSQL = "Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation"
                    + " ,FStatus,FUpStockWhenSave,FHookStatus,Fdate,FCheckDate"
                    + " ,FFManagerID,FSManagerID,FBillerID,FMultiCheckDate1,FMultiCheckDate2"
                    + " ,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6"
                    + " ,FSelTranType,FBrID,FDeptID,FEmpID,FRefType) "
                    + " values("
                    + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0'," + omodel.HBillType + ",0"
                    + ",0,0,0,'" + omodel.HDate.ToShortDateString() + "',null"
                    + "," + omodel.HSecManagerID + "," + omodel.HKeeperID + "," + omodel.HBillerID + ",null,null"
                    + ",null,null,null,null"
                    + ",0,0," + omodel.HDeptID + "," + omodel.HEmpID + ",12561) "
                    ;
                    break;
            }
            return VSQL;
        }
        /// <summary>
        /// 取得INSERT单据表头子表（完整）SQL字符串
        /// </summary>
        /// <param name="omodel">子表单据实体类</param>
        /// <returns>INSERT单据表头子表（完整）SQL字符串</returns>
        public static string Fun_GetAddBillSubSQL_MoveStock(ClsKf_MoveStockBillSub_K3 oSub, string VNum)
        {
            string VSQL = "";
            // Builds one transfer line; a VNum other than "12.2" or "12.1" gives an empty string.
            switch (VNum)
            {
                case "12.2":
                    // Each line records both ends of the move: FSCStockID and FSCSPID come from
                    // HSCWHID and HSCSPID, and FDCStockID and FDCSPID come from HWHID and HSPID.
                    // HQty is written to both FQty and Fauxqty in either version, so the two
                    // columns are always equal. Fauxprice and Famount take HPrice and HMoney, and
                    // FAuxPriceRef and FAmtRef are 0. The ICMO and order references are blank and
                    // zero.
                    VSQL = "Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FItemID,FAuxPropID "
                    + ",FBatchNo,FQty,FUnitID,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount"
                    + ",Fauxprice,Famount,FAuxPriceRef,FAmtRef,Fnote,FKFDate,FKFPeriod,FPeriodDate"
                    + ",FSCStockID,FSCSPID,FDCStockID,FDCSPID,FSNListID,FSourceBillNo,FSourceTranType"
                    + ",FSourceInterId,FSourceEntryID,FICMOBillNo,FICMOInterID,FPPBomEntryID"
                    + ",FOrderBillNo,FOrderInterID,FOrderEntryID,FChkPassItem)"
                    + " values("
                    + oSub.HInterID + "," + oSub.HEntryID + ",'0'," + oSub.HMaterID + "," + oSub.HPropertyID + ""
                    + ",'" + Fun_SqlStr(oSub.HBatchNo) + "'," + oSub.HQty + "," + oSub.HUnitID + "," + oSub.HQty + ",0,0,0,0"
                    + "," + oSub.HPrice + "," + oSub.HMoney + ",0,0"
                    + ",'" + Fun_SqlStr(oSub.HRemark) + "',null,0,null," + oSub.HSCWHID + "," + oSub.HSCSPID + "," + oSub.HWHID + "," + oSub.HSPID
                    + ",0,'" + Fun_SqlStr(oSub.HSourceBillNo) + "','" + Fun_SqlStr(oSub.HSourceBillType) + "'," + oSub.HSourceInterID + "," + oSub.HSourceEntryID + ""
                    + ",'',0,0"
                    + ",'',0,0"
                    + ",1058)"
                    ;
                    break;
                case "12.1":
                    // Adds FPlanMode (14036) and FMTONo ('') before FChkPassItem; everything else
                    // is the same as the "12.2" statement.
                    VSQL = "Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FItemID,FAuxPropID "
                    + ",FBatchNo,FQty,FUnitID,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount"
                    + ",Fauxprice,Famount,FAuxPriceRef,FAmtRef,Fnote,FKFDate,FKFPeriod,FPeriodDate"
                    + ",FSCStockID,FSCSPID,FDCStockID,FDCSPID,FSNListID,FSourceBillNo,FSourceTranType"
                    + ",FSourceInterId,FSourceEntryID,FICMOBillNo,FICMOInterID,FPPBomEntryID"
                    + ",FOrderBillNo,FOrderInterID,FOrderEntryID,FPlanMode,FMTONo,FChkPassItem)"
                    + " values("
                    + oSub.HInterID + "," + oSub.HEntryID + ",'0'," + oSub.HMaterID + "," + oSub.HPropertyID + ""
                    + ",'" + Fun_SqlStr(oSub.HBatchNo) + "'," + oSub.HQty + "," + oSub.HUnitID + "," + oSub.HQty + ",0,0,0,0"
                    + "," + oSub.HPrice + "," + oSub.HMoney + ",0,0"
                    + ",'" + Fun_SqlStr(oSub.HRemark) + "',null,0,null," + oSub.HSCWHID + "," + oSub.HSCSPID + "," + oSub.HWHID + "," + oSub.HSPID
                    + ",0,'" + Fun_SqlStr(oSub.HSourceBillNo) + "','" + Fun_SqlStr(oSub.HSourceBillType) + "'," + oSub.HSourceInterID + "," + oSub.HSourceEntryID + ""
                    + ",'',0,0"
                    + ",'',0,0,14036,'',1058)"
                    ;
                    break;

            }
            return VSQL;
        }
        #endregion

        #region 生产任务单
        /// <summary>
        /// 取得INSERT单据表头主表（完整）SQL字符串
        /// </summary>
        /// <param name="omodel">主表单据实体类</param>
        /// <returns>INSERT单据表头主表（完整）SQL字符串</returns>
        public static string Fun_GetAddBillMainSQL_ICMO(ClsSc_ICMOBillMain_K3 omodel, string VNum)
        {
            string VSQL = "";
            switch (VNum)
            {
                case "13.0":
                    VSQL = "";
                    break;
                case "12.2":
                    VSQL = ""
                    + "";
                    break;
                case "12.1":
                    // Builds a 66-column ICMO row, so every value must stay at its column's
                    // position. FCheckDate uses the server's getdate(), while the plan dates are
                    // client short-date strings from HPlanBeginDate and HPlanEndDate. FRoutingID
                    // takes HRoutingInterID and FWorkShop takes HDeptID. FAuxInHighLimitQty and
                    // FAuxInLowLimitQty both take HPlanQty, with FInHighLimit and FInLowLimit at
                    // 0. The FHeadSelfJ01 columns receive, in order, HAreaID, HRoutingID, the
                    // three diameters as quoted text, HWhID, HBillingID, HFormulaID and
                    // HBillingID. FPlanMode is 14036, FCardClosed is 1059 and FStockFlag is 14215.
                    VSQL = "INSERT INTO ICMO(FInterID,FBillNo,FBrNo,FTranType,FCancellation "
                    + ",FCheckDate,Fstatus,FMRP,FItemID,FCostObjID "
                    + ",FBomInterID,FRoutingID,FWorkShop,FSupplyID,FWorktypeID "
                    + ",FUnitID,Fauxqty,FPlanCommitDate,FPlanFinishDate,Fnote "
                    + ",FCommitDate,FBillerID,FOrderInterID,FParentInterID,FPPOrderInterID,FType "
                    + ",FSourceEntryID,FProcessPrice,FProcessFee,FPlanOrderInterID,FScheduleID "
                    + ",FCustID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 "
                    + ",FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FConfirmDate "
                    + ",FInHighLimit,FAuxInHighLimitQty,FInLowLimit,FAuxInLowLimitQty,FGMPBatchNo "
                    + ",FChangeTimes,FMrpLockFlag,FCloseDate,FPlanMode,FMtoNo "
                    + ",FHeadSelfJ0196,FHeadSelfJ0197,FHeadSelfJ0198,FHeadSelfJ0199 "
                    + ",FHeadSelfJ01100,FHeadSelfJ01101,FHeadSelfJ01102,FHeadSelfJ01103,FHeadSelfJ01104 "
                    + ",FPlanConfirmed,FPrintCount,FCardClosed,FHRReadyTime,FFinClosed "
                    + ",FFinCloseer,FFinClosedate,FStockFlag) "
                    + "VALUES ("
                    + omodel.HInterID + ",'" + Fun_SqlStr(omodel.HBillNo) + "','0','" + Fun_SqlStr(omodel.HBillType) + "',0"
                    + ",getdate(),0,1052," + omodel.HMaterID + "," + omodel.HCostObjID + ""
                    + "," + omodel.HBomID + "," + omodel.HRoutingInterID + "," + omodel.HDeptID + ",0,56"
                    + "," + omodel.HUnitID + "," + omodel.HPlanQty + ",'" + omodel.HPlanBeginDate.ToShortDateString() + "','" + omodel.HPlanEndDate.ToShortDateString() + "','" + Fun_SqlStr(omodel.HRemark) + "'"
                    + ",Null," + omodel.HBillerID + "," + omodel.HSeOrderInterID + ",0,0,'" + Fun_SqlStr(ClsPub.isStrNull(omodel.HType)) + "'"
                    + ","+omodel.HSeOrderEntryID+",0,0,0,0,"+omodel.HCusID+",Null,Null,Null,Null"
                    + ",Null,Null,Null,0,"+omodel.HPlanQty+",0,"+omodel.HPlanQty+",'"+Fun_SqlStr(omodel.HBatchNo)+"',0"
                    + ",0,Null,14036,'',"+omodel.HAreaID+","+omodel.HRoutingID+",'"+omodel.HDiameter1.ToString()+"','"+omodel.HDiameter2.ToString()+"','"+omodel.HDiameter3.ToString()+"'"
                    + ","+omodel.HWhID+","+omodel.HBillingID+","+omodel.HFormulaID+","+omodel.HBillingID+",0"
                    + ",0,1059,0,0"
                    + ",0,Null,14215 "
                    + " )"
                    ;
                    break;
            }
            return VSQL;
        }
        #endregion
        #endregion
    }
}

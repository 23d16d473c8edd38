-- Stand-in for the linked K3 system's database (a server that cannot be had here): its tables, with
-- only the columns the project's code uses, as PostgreSQL runs them behind the SQL Server stand-in.
-- Reached through SQLHelper.ClsCNK3 (the config entry ClsCNK3); db/load.sh makes it as NAME_k3.

create table ICMO (
    FCardClosed numeric,
    FInterID bigint,
    FBillNo varchar,
    FBrNo varchar,
    FTranType varchar,
    FCancellation numeric,
    FCheckDate timestamp,
    Fstatus integer,
    FMRP numeric,
    FItemID bigint,
    FCostObjID bigint,
    FBomInterID bigint,
    FRoutingID bigint,
    FWorkShop bigint,
    FSupplyID bigint,
    FWorktypeID bigint,
    FUnitID bigint,
    Fauxqty numeric,
    FPlanCommitDate timestamp,
    FPlanFinishDate timestamp,
    Fnote varchar,
    FCommitDate timestamp,
    FBillerID bigint,
    FOrderInterID bigint,
    FParentInterID bigint,
    FPPOrderInterID bigint,
    FType varchar,
    FSourceEntryID bigint,
    FProcessPrice numeric,
    FProcessFee numeric,
    FPlanOrderInterID bigint,
    FScheduleID bigint,
    FCustID bigint,
    FMultiCheckDate1 varchar,
    FMultiCheckDate2 varchar,
    FMultiCheckDate3 varchar,
    FMultiCheckDate4 varchar,
    FMultiCheckDate5 varchar,
    FMultiCheckDate6 varchar,
    FConfirmDate timestamp,
    FInHighLimit numeric,
    FAuxInHighLimitQty numeric,
    FInLowLimit numeric,
    FAuxInLowLimitQty numeric,
    FGMPBatchNo varchar,
    FChangeTimes integer,
    FMrpLockFlag smallint,
    FCloseDate timestamp,
    FPlanMode numeric,
    FMtoNo varchar,
    FHeadSelfJ0196 bigint,
    FHeadSelfJ0197 bigint,
    FHeadSelfJ0198 varchar,
    FHeadSelfJ0199 varchar,
    FHeadSelfJ01100 varchar,
    FHeadSelfJ01101 bigint,
    FHeadSelfJ01102 numeric,
    FHeadSelfJ01103 numeric,
    FHeadSelfJ01104 numeric,
    FPlanConfirmed numeric,
    FPrintCount numeric,
    FHRReadyTime numeric,
    FFinClosed numeric,
    FFinCloseer numeric,
    FFinClosedate timestamp,
    FStockFlag smallint,
    FStockQty numeric
);

create table ICStockBill (
    FInterID bigint,
    FBillNo varchar,
    FBrNo varchar,
    FTranType numeric,
    FCancellation numeric,
    FStatus integer,
    FUpStockWhenSave numeric,
    FROB smallint default 1,
    FHookStatus integer,
    Fdate timestamp,
    FDeptID bigint,
    FCheckDate timestamp,
    FFManagerID bigint,
    FSManagerID bigint,
    FBillerID bigint,
    FMultiCheckDate1 varchar,
    FMultiCheckDate2 varchar,
    FMultiCheckDate3 varchar,
    FMultiCheckDate4 varchar,
    FMultiCheckDate5 varchar,
    FMultiCheckDate6 varchar,
    FVchInterID bigint,
    FSelTranType bigint,
    FManageType numeric,
    FPrintCount numeric,
    FNote varchar,
    FHeadSelfA0228 bigint,
    FSupplyID bigint,
    FPOStyle numeric,
    FMultiCheckLevel1 varchar,
    FMultiCheckLevel2 varchar,
    FMultiCheckLevel3 varchar,
    FMultiCheckLevel4 varchar,
    FMultiCheckLevel5 varchar,
    FMultiCheckLevel6 varchar,
    FPOOrdBillNo varchar,
    FRelateBrID bigint,
    FOrgBillInterID bigint,
    FBrID bigint,
    FExplanation varchar,
    FManagerID bigint,
    FEmpID bigint,
    FCussentAcctID bigint,
    FPOMode numeric,
    FOrderAffirm numeric,
    FPayCondition numeric,
    FSettleDate timestamp,
    FBillTypeID bigint,
    FRefType numeric,
    FCustID bigint,
    FCheckerID bigint
);

create table ICStockBillEntry (
    FInterID bigint,
    FEntryID bigint,
    FBrNo varchar,
    FMapNumber varchar,
    FMapName varchar,
    FItemID bigint,
    FAuxPropID bigint,
    FBatchNo varchar,
    FQtyMust numeric,
    FQty numeric,
    FUnitID bigint,
    FAuxQtyMust numeric,
    Fauxqty numeric,
    FSecCoefficient numeric,
    FSecQty numeric,
    FAuxPlanPrice numeric,
    FPlanAmount numeric,
    Fauxprice numeric,
    Famount numeric,
    Fnote varchar,
    FKFDate timestamp,
    FKFPeriod integer,
    FPeriodDate timestamp,
    FDCStockID bigint,
    FDCSPID bigint,
    FOrgBillEntryID bigint,
    FSNListID bigint,
    FSourceBillNo varchar,
    FSourceTranType numeric,
    FSourceInterId bigint,
    FSourceEntryID bigint,
    FContractBillNo varchar,
    FContractInterID bigint,
    FContractEntryID bigint,
    FOrderBillNo varchar,
    FOrderInterID bigint,
    FOrderEntryID bigint,
    FAllHookQTY numeric,
    FAllHookAmount numeric,
    FCurrentHookQTY numeric,
    FCurrentHookAmount numeric,
    FAuxQtyInvoice numeric,
    FQtyInvoice numeric,
    FChkPassItem numeric,
    FSecInvoiceQty numeric,
    FPlanMode numeric,
    FMTONo varchar,
    FCostPercentage numeric,
    FAuxPriceRef numeric,
    FAmtRef numeric,
    FSCStockID bigint,
    FSCSPID bigint,
    FICMOBillNo varchar,
    FICMOInterID bigint,
    FPPBomEntryID bigint
);

create table POInStock (
    FInterID bigint,
    FTranType varchar,
    FBillNo varchar,
    FStatus integer default 0,
    FCheckerID bigint,
    FCheckDate timestamp,
    FDate timestamp,
    FDeptID bigint,
    FSupplyID bigint,
    FCustID bigint,
    FROB integer default 1
);

create table POInStockEntry (
    FInterID bigint,
    FEntryID bigint,
    FItemID bigint,
    FQty numeric,
    FStockQty numeric default 0,
    FBatchNo varchar
);

create table Product_Base (
    id bigint generated by default as identity primary key,
    kname varchar,
    pname varchar,
    ptuhao varchar,
    jixing varchar,
    pcolour varchar,
    qita varchar
);

create table Product_gyjd (
    product_id bigint,
    strg1 varchar,
    strg2 varchar,
    strg3 varchar,
    strg4 varchar,
    strg5 varchar,
    strg6 varchar,
    strg7 varchar,
    strg8 varchar,
    strg9 varchar,
    strg10 varchar,
    strg11 varchar,
    strg12 varchar,
    strg13 varchar,
    strg14 varchar
);

create table Product_material (
    product_id bigint,
    strm1 varchar,
    strm2 varchar,
    strm3 varchar,
    strm4 varchar,
    strm5 varchar,
    strm6 varchar,
    strm7 varchar,
    strm8 varchar,
    strm9 varchar,
    strm10 varchar,
    strm11 varchar,
    strm12 varchar,
    strm13 varchar,
    strm14 varchar,
    strm15 varchar,
    strm16 varchar
);

-- h_p_K3_Cg_POInStockBill_Check: audits a receipt notice (ClsWeb_BarCodeBill.CheckBill): its status,
-- checker and check date.
create function h_p_K3_Cg_POInStockBill_Check(p_InterID bigint, p_CheckerID bigint) returns void
language sql as $$
    update POInStock set FStatus = 1, FCheckerID = p_CheckerID, FCheckDate = getdate()
    where FInterID = p_InterID;
$$;

-- K3's users, as the view h_v_K3_User shows them (ClsK3_User_View).
create table t_User (
    FUserID bigint primary key,
    FName varchar,
    FDescription varchar
);

-- The bills the source-bill lists show (db/20_k3_lists.sql): purchase orders (FTranType 71, outsourcing
-- orders 1007105), sales orders (81), delivery notices (83), production feeding lists (FType 0, outsourcing 1).
create table POOrder (
    FInterID bigint,
    FBillNo varchar,
    FTranType integer,
    FDate timestamp,
    FDeptID bigint,
    FSupplyID bigint,
    FCustID bigint,
    FStatus integer default 0,
    FROB integer default 1
);

create table POOrderEntry (
    FInterID bigint,
    FEntryID bigint,
    FItemID bigint,
    FQty numeric,
    FStockQty numeric default 0,
    FBatchNo varchar
);

create table SEOrder (
    FInterID bigint,
    FBillNo varchar,
    FTranType integer,
    FDate timestamp,
    FDeptID bigint,
    FSupplyID bigint,
    FCustID bigint,
    FStatus integer default 0,
    FROB integer default 1
);

create table SEOrderEntry (
    FInterID bigint,
    FEntryID bigint,
    FItemID bigint,
    FQty numeric,
    FBatchNo varchar
);

create table SEOutStock (
    FInterID bigint,
    FBillNo varchar,
    FTranType integer,
    FDate timestamp,
    FDeptID bigint,
    FSupplyID bigint,
    FCustID bigint,
    FStatus integer default 0,
    FROB integer default 1
);

create table SEOutStockEntry (
    FInterID bigint,
    FEntryID bigint,
    FItemID bigint,
    FQty numeric,
    FStockQty numeric default 0,
    FBatchNo varchar
);

create table PPBOM (
    FInterID bigint,
    FBillNo varchar,
    FTranType integer,
    FDate timestamp,
    FDeptID bigint,
    FSupplyID bigint,
    FCustID bigint,
    FStatus integer default 0,
    FROB integer default 1,
    FType integer,
    FICMOInterID bigint
);

create table PPBOMEntry (
    FInterID bigint,
    FEntryID bigint,
    FItemID bigint,
    FQtyMust numeric,
    FQtySupply numeric,
    FQtyPick numeric,
    FStockQty numeric default 0,
    FBatchNo varchar
);

-- K3's base data, as the lists name them.
create table t_ICItem (
    FItemID bigint primary key,
    FNumber varchar,
    FName varchar,
    FModel varchar
);

create table t_Department (
    FItemID bigint primary key,
    FName varchar
);

create table t_Supplier (
    FItemID bigint primary key,
    FName varchar
);

create table t_Organization (
    FItemID bigint primary key,
    FName varchar
);

-- Stock on hand (ICInventory), as the stock bills handed on from the handheld post it
-- (h_p_IFK3_ToERP_*_UpdateStock).
create table ICInventory (
    FItemID bigint,
    FStockID bigint,
    FBatchNo varchar,
    FQty numeric default 0
);

-- K3 routings (h_v_K3_RoutingList, ClsK3_RoutingBill): a routing of a material and its operations;
-- operations, work centres and time units are K3 items (t_Item).
create table t_Routing (
    FInterID bigint primary key,
    FBillNo varchar,
    FName varchar,
    FItemID bigint
);

create table t_RoutingOper (
    FInterID bigint,
    FEntryID bigint,
    FOperID bigint,
    FOperSN integer,
    FWorkCenterID bigint,
    FRunTime integer,
    FQty numeric,
    FTimeUnit bigint,
    FNote varchar
);

create table t_Item (
    FItemID bigint primary key,
    FNumber varchar,
    FName varchar
);

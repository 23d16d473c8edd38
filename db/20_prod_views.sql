-- Stand-in for the production database: views of Production (Sc, MES), with the columns the
-- code selects, filters, orders by and reads, built on the tables.

-- Scheduling (排程派工) and monthly scheduling: the main rows, with the audit columns these tables
-- do not keep, and FKFQty (the work order's outstanding quantity) read as HOrderNeedQty.
create view h_v_Sc_WorkBillAutoSortBillMain as
select m.*, 0 HBillStatus, 0::bigint HCheckItemNowID, 0::bigint HCheckItemNextID, 0::bigint HCheckFlowID,
    ''::varchar HChecker, null::timestamp HCheckDate, ''::varchar HBacker, null::timestamp HBackDate,
    ''::varchar HCloseMan, null::timestamp HCloseDate, null::timestamp HDeleteDate,
    ''::varchar HUpDater, null::timestamp HUpDateDate, m.HOrderNeedQty FKFQty
from Sc_WorkBillAutoSortBillMain m;

create view h_v_Sc_WorkBillAutoSortBillMain_ICMO as
select * from h_v_Sc_WorkBillAutoSortBillMain;

create view h_v_Sc_WorkBillMonthSortBillMain as
select m.*, 0 HBillStatus, 0::bigint HCheckItemNowID, 0::bigint HCheckItemNextID, 0::bigint HCheckFlowID,
    ''::varchar HChecker, null::timestamp HCheckDate, ''::varchar HBacker, null::timestamp HBackDate,
    ''::varchar HCloseMan, null::timestamp HCloseDate, null::timestamp HDeleteDate,
    ''::varchar HUpDater, null::timestamp HUpDateDate, ''::varchar Horderlev, m.HOrderNeedQty FKFQty
from Sc_WorkBillMonthSortBillMain m;

create view h_v_Sc_WorkBillMonthSortBillMain_ICMO as
select * from h_v_Sc_WorkBillMonthSortBillMain;

-- Flow-card lines as the split form reads them (HReportQty2 / HLeftQty are columns of the line).
create view h_v_Sc_ProcessExchangeBillSub_split as
select s.* from Sc_ProcessExchangeBillSub s;

-- Flow-card lines for rework (重复): the step quantity HCFQty is what has not yet gone out of it.
create view h_v_Sc_ProcessExchangeBillSub_CF as
select s.*, coalesce(s.HQty, 0) - coalesce(s.HRelationQty_Out, 0) HCFQty from Sc_ProcessExchangeBillSub s;

-- Work orders not closed (nor deleted).
create view h_v_K3_ICMOBillUnCloseList as
select i.HInterID, i.HBillNo, i.HMaterID, i.HPlanQty from Sc_ICMOBillMain i
where coalesce(i.HCloseMan, '') = '' and coalesce(i.HDeleteMan, '') = '';

-- Daily plans (ICMO / process-plan sort) as listed and messaged.
create view h_v_Sc_ICMOSortBillList as
select m.HInterID HMainID, m.HICMOInterID, m.HDeptID, m.HSourceID, m.HMaterID,
    m.HICMOBillNo 生产任务单号, d.HName 部门名称, m.HPlanQty 总计划数, m.HSplitPlanQty 本日计划,
    g.HNumber 产品代码, g.HName 产品名称, g.HModel 产品规格, r.HName 资源名称, m.HDate 日期,
    (case when coalesce(m.HKTQ, 0) <> 0 then '已备料' else '未备料' end)::varchar 备料状态,
    (case when coalesce(m.HChecker, '') <> '' then '已确认' else '未确认' end)::varchar 执行确认
from Sc_ICMOSortBillMain m
left join Gy_Department d on d.HItemID = m.HDeptID
left join Gy_Material g on g.HItemID = m.HMaterID
left join Gy_Source r on r.HItemID = m.HSourceID;

create view h_v_Sc_ProcPlanSortBillList as
select m.HInterID HMainID, m.HICMOInterID, m.HDeptID, m.HSourceID, m.HMaterID, m.HProcID,
    m.HICMOBillNo 生产任务单号, d.HName 部门名称, m.HPlanQty 总计划数, m.HSplitPlanQty 本日计划,
    g.HNumber 产品代码, g.HName 产品名称, g.HModel 产品规格, r.HName 资源名称, m.HDate 日期
from Sc_ProcPlanSortBillMain m
left join Gy_Department d on d.HItemID = m.HDeptID
left join Gy_Material g on g.HItemID = m.HMaterID
left join Gy_Source r on r.HItemID = m.HSourceID;

-- Production report lines with their header (latest first by hmainid).
create view h_v_IF_ICMOReportBillList as
select s.*, m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo, m.HBillNo 单据号, m.HDate, m.HCheckType, m.HDeptID, d.HName 部门,
    m.HEmpID, m.HGroupID, m.HChecker, m.HDeleteMan
from Sc_ICMOReportBillMain m join Sc_ICMOReportBillSub s on s.HInterID = m.HInterID
left join Gy_Department d on d.HItemID = m.HDeptID;

create view h_v_Sc_ICMOReportBillList as
select m.HInterID hmainid, s.HEntryID hsubid, m.HBillNo 单据号, m.HDate 日期, m.HCheckType 检验类型,
    s.HBarCode 条码, s.HQty 数量, s.HSourceInterID 源单主内码, s.HSourceEntryID 源单子内码, s.HSourceBillNo 源单单号,
    s.HICMOInterID, s.HICMOBillNo 生产任务单号, s.HMaterID, g.HNumber 物料代码, g.HName 物料名称, m.HMaker 制单人, m.HChecker 审核人
from Sc_ICMOReportBillMain m join Sc_ICMOReportBillSub s on s.HInterID = m.HInterID
left join Gy_Material g on g.HItemID = s.HMaterID;

-- Standard work quantity bills, latest first by hmainid.
create view h_v_Sc_StdWorkQtyBill as
select m.*, m.HInterID hmainid, g.HNumber HMaterNumber, g.HName HMaterName
from Sc_StdWorkQtyBillMain m left join Gy_Material g on g.HItemID = m.HMaterID
where coalesce(m.HDeleteMan, '') = '';

-- Lines of the pack bills with their material.
create view h_v_Sc_PackUnionBillSub as
select s.*, g.HNumber HMaterNumber, g.HName HMaterName, g.HModel HMaterModel
from Sc_PackUnionBillSub s left join Gy_Material g on g.HItemID = s.HMaterID;

create view h_v_Sc_PackDoubleBillSub as
select s.*, g.HNumber HMaterNumber, g.HName HMaterName, g.HModel HMaterModel
from Sc_PackDoubleBillSub s left join Gy_Material g on g.HItemID = s.HMaterID;

create view h_v_Sc_PackSplitBillSub as
select s.*, g.HNumber HMaterNumber, g.HName HMaterName, g.HModel HMaterModel
from Sc_PackSplitBillSub s left join Gy_Material g on g.HItemID = s.HMaterID;

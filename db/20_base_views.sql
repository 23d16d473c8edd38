-- Views of the base-data records and pickers: h_v_IF_* present the base data to the
-- rest of the code; in their plainest form they read this database's own base-data tables (t.*),
-- with the columns the callers read that the table lacks (a name looked up, or a constant).

create or replace view h_v_IF_Area as
select t.*
from Gy_AreaSet t;

create or replace view h_v_IF_BadReason as
select t.*,
       ''::varchar as HBarCode
from Gy_BadReason t;

create or replace view h_v_IF_ConveyComp as
select t.*
from Gy_ConveyComp t;

create or replace view h_v_IF_ConveyType as
select t.*
from Gy_ConveyType t;

create or replace view h_v_IF_Currency as
select t.*,
       ''::varchar as HBarCode
from Gy_Currency t;

create or replace view h_v_IF_Customer as
select t.*,
       ''::varchar as HBarCode,
       0 as HUSEORGID
from Gy_Customer t;

create or replace view h_v_IF_Department as
select t.*,
       t.HBarCodeForBase as HBarCode,
       0 as HUSEORGID
from Gy_Department t;

create or replace view h_v_IF_Emp as
select t.*,
       ''::varchar as HBarCode,
       coalesce((select g.HName from Gy_Group g where g.HItemID=t.HGroupID),'') as HGroupName
from Gy_Employee t;

create or replace view h_v_IF_Group as
select t.*,
       t.HBarCodeForBase as HBarCode
from Gy_Group t;

create or replace view h_v_IF_Item30JiTai as
select t.*,
       ''::varchar as HAddress,
       t.HBarCodeForBase as HBarCode
from Gy_Source t;

create or replace view h_v_IF_MaterType as
select t.*
from Gy_MaterType t;

-- The material pickers (frmHlpInfo) read the first columns by place: ID, code, name, model, unit code, unit name, unit ID.
create or replace view h_v_IF_Material as
select t.HItemID,
       t.HNumber,
       t.HName,
       t.HModel,
       coalesce((select u.HNumber from Gy_Unit u where u.HItemID=t.HUnitID),'') as HUnitNumber,
       coalesce((select u.HName from Gy_Unit u where u.HItemID=t.HUnitID),'') as HUnitName,
       t.HUnitID,
       t.HHelpCode,
       t.HShortNumber,
       t.HParentID,
       t.HLevel,
       t.HEndFlag,
       t.HStopflag,
       t.HRemark,
       t.HMaterClsID,
       t.HMaterTypeID,
       t.HUnitGroupID,
       t.HWhID,
       t.HRoutingID,
       t.HBomID,
       t.HSecUnitID,
       t.HSecUnitRate,
       t.HHighStock,
       t.HLowStock,
       t.HSafeStock,
       t.HOrderPrice,
       t.HSalePrice,
       t.HKeepDays,
       t.HPlanPrice,
       t.HstdPrice,
       t.HQtyMin,
       t.HQtyMax,
       t.HSubjoin,
       t.HSubjoin2,
       t.HColor,
       t.HVersion,
       t.HEngName,
       t.HEngModel,
       t.HPropertyTypeID,
       t.HSPGroupID,
       t.HSPID,
       ''::varchar as HBarCode,
       0 as HErpclsID,
       t.HQtyMin as HMinPickQty,
       ''::varchar as HPicNo
from Gy_Material t;

-- The material pickers (frmHlpInfo) read the first columns by place: ID, code, name, model, unit code, unit name, unit ID.
create or replace view h_v_IF_MaterialList as
select t.HItemID,
       t.HNumber,
       t.HName,
       t.HModel,
       coalesce((select u.HNumber from Gy_Unit u where u.HItemID=t.HUnitID),'') as HUnitNumber,
       coalesce((select u.HName from Gy_Unit u where u.HItemID=t.HUnitID),'') as HUnitName,
       t.HUnitID,
       t.HHelpCode,
       t.HShortNumber,
       t.HParentID,
       t.HLevel,
       t.HEndFlag,
       t.HStopflag,
       t.HRemark,
       t.HMaterClsID,
       t.HMaterTypeID,
       t.HUnitGroupID,
       t.HWhID,
       t.HRoutingID,
       t.HBomID,
       t.HSecUnitID,
       t.HSecUnitRate,
       t.HHighStock,
       t.HLowStock,
       t.HSafeStock,
       t.HOrderPrice,
       t.HSalePrice,
       t.HKeepDays,
       t.HPlanPrice,
       t.HstdPrice,
       t.HQtyMin,
       t.HQtyMax,
       t.HSubjoin,
       t.HSubjoin2,
       t.HColor,
       t.HVersion,
       t.HEngName,
       t.HEngModel,
       t.HPropertyTypeID,
       t.HSPGroupID,
       t.HSPID,
       ''::varchar as HPicNo
from Gy_Material t;

create or replace view h_v_IF_Mould as
select t.*,
       0 as HDesignLife,
       ''::varchar as HModel,
       ''::varchar as HPicNo
from Gy_Mould t;

create or replace view h_v_IF_MouldStock as
select t.*
from Gy_MouldStock t;

create or replace view h_v_IF_PoStockStyle as
select t.*,
       ''::varchar as HBarCode
from Gy_PoStockStyle t;

-- Process prices in force, with the work center of their resource.
create or replace view h_v_IF_ProcPrice as
select t.*,
       coalesce((select s.HCenterID from Gy_Source s where s.HItemID=t.HSourceID),0) as HWorkCenterID
from Gy_ProcPrice t
where t.HStopflag=0;

create or replace view h_v_IF_Process as
select t.*,
       t.HBarCodeForBase as HBarCode
from Gy_Process t;

create or replace view h_v_IF_Property as
select t.*,
       ''::varchar as HBarCode
from Gy_Property t;

create or replace view h_v_IF_SellStyle as
select t.*,
       ''::varchar as HBarCode
from Gy_SellStyle t;

create or replace view h_v_IF_SettleStyle as
select t.*,
       ''::varchar as HBarCode
from Gy_SettleStyle t;

create or replace view h_v_IF_Source as
select t.*,
       t.HBarCodeForBase as HBarCode
from Gy_Source t;

create or replace view h_v_IF_StockPlaceGroup as
select t.*,
       ''::varchar as HBarCode
from Gy_StockPlaceGroup t;

create or replace view h_v_IF_StockPlace as
select t.*,
       ''::varchar as HBarCode,
       coalesce((select w.HName from Gy_Warehouse w where w.HItemID=t.HWHID),'') as HWhName,
       coalesce((select w.HNumber from Gy_Warehouse w where w.HItemID=t.HWHID),'') as HWhNumber
from Gy_StockPlace t;

create or replace view h_v_IF_StockPlaceByWH as
select t.*,
       ''::varchar as HBarCode,
       coalesce((select w.HName from Gy_Warehouse w where w.HItemID=t.HWHID),'') as HWhName,
       coalesce((select w.HNumber from Gy_Warehouse w where w.HItemID=t.HWHID),'') as HWhNumber
from Gy_StockPlace t;

create or replace view h_v_IF_Supplier as
select t.*,
       ''::varchar as HBarCode,
       0 as HUSEORGID
from Gy_Supplier t;

create or replace view h_v_IF_Unit as
select t.*,
       ''::varchar as HBarCode
from Gy_Unit t;

-- A warehouse is managed by place (HIsStockMgr) when a stock-place group is in it (HSPGroupID).
create or replace view h_v_IF_Warehouse as
select t.*,
       ''::varchar as HBarCode,
       cast(exists(select 1 from Gy_StockPlaceGroup g where g.HWHID=t.HItemID) as int)::sqlbit as HIsStockMgr,
       coalesce((select min(g.HItemID) from Gy_StockPlaceGroup g where g.HWHID=t.HItemID),0) as HSPGroupID,
       0 as HUSEORGID
from Gy_Warehouse t;

create or replace view h_v_IF_WorkCenter as
select t.*,
       t.HBarCodeForBase as HBarCode
from Gy_WorkCenter t;

create or replace view h_v_IF_WorkType as
select t.*
from Gy_WorkType t;

create or replace view h_v_Xt_ORGANIZATIONSList as
select t.*
from Xt_ORGANIZATIONS t;

create or replace view h_v_Gy_Mould as
select t.*,
       ''::varchar as HModel,
       0 as HParentID,
       0 as HLevel
from Gy_Mould t;

-- The material pickers (frmHlpInfo) read the first columns by place: ID, code, name, model, unit code, unit name, unit ID.
create or replace view h_v_Gy_Material as
select t.HItemID,
       t.HNumber,
       t.HName,
       t.HModel,
       coalesce((select u.HNumber from Gy_Unit u where u.HItemID=t.HUnitID),'') as HUnitNumber,
       coalesce((select u.HName from Gy_Unit u where u.HItemID=t.HUnitID),'') as HUnitName,
       t.HUnitID,
       t.HHelpCode,
       t.HShortNumber,
       t.HParentID,
       t.HLevel,
       t.HEndFlag,
       t.HStopflag,
       t.HRemark,
       t.HMaterClsID,
       t.HMaterTypeID,
       t.HUnitGroupID,
       t.HWhID,
       t.HRoutingID,
       t.HBomID,
       t.HSecUnitID,
       t.HSecUnitRate,
       t.HHighStock,
       t.HLowStock,
       t.HSafeStock,
       t.HOrderPrice,
       t.HSalePrice,
       t.HKeepDays,
       t.HPlanPrice,
       t.HstdPrice,
       t.HQtyMin,
       t.HQtyMax,
       t.HSubjoin,
       t.HSubjoin2,
       t.HColor,
       t.HVersion,
       t.HEngName,
       t.HEngModel,
       t.HPropertyTypeID,
       t.HSPGroupID,
       t.HSPID
from Gy_Material t;

create or replace view h_v_Gy_WorkShift as
select t.*,
       t.HInterID as HItemID
from Gy_WorkShift t;

create or replace view h_v_Gy_VirtualStockPlace as
select t.*
from Gy_VirtualStockPlace t;
-- The mould routings (their bills' headers) as records: the bill's ID and number are its ID and code.
create or replace view h_v_IF_MouldRouting as
select t.HInterID as HItemID, t.HBillNo as HNumber, t.HName, t.HRemark, t.HMaterID, t.HBillStatus
from Gy_MouldRoutingBillMain t;

-- The users (operators) as records: code and name; the ID is the code's place in code order.
create or replace view h_v_IF_User as
select row_number() over (order by t.Czybm) as HItemID, t.Czybm as HNumber, t.Czymc as HName
from Gy_Czygl t;

-- Bar codes with the names of their material, unit, supplier, group (the report form is the same).
create or replace view h_v_Gy_BarCodeBill as
select t.*,
       coalesce(m.HNumber, '') as HMaterNumber, coalesce(m.HName, '') as HMaterName, coalesce(m.HModel, '') as HMaterModel,
       coalesce(u.HName, '') as HUnitName, coalesce(s.HName, '') as HSupName, coalesce(g.HName, '') as HGroupName,
       0::bigint as HDeptID, ''::varchar as HDeptName, 0::bigint as HWhID, ''::varchar as HWhName,
       cast(null as timestamp) as HDate, 0::bigint as HInstructID, ''::varchar as HInstructNo,
       0::bigint as HSeOrderBillID, ''::varchar as HSeOrderBillNo, 0::bigint as HAuxPropID, ''::varchar as HAuxPropName,
       0::bigint as HSTOCKORGID, 0::bigint as HOWNERID
from Gy_BarCodeBill t
left join Gy_Material m on m.HItemID = t.HMaterID
left join Gy_Unit u on u.HItemID = t.HUnitID
left join Gy_Supplier s on s.HItemID = t.HSupID
left join Gy_Group g on g.HItemID = t.HGroupID;

create or replace view h_v_Gy_BarCodeBillForReport as select * from h_v_Gy_BarCodeBill;

-- Production resources by material: the resources of the work centers on the material's
-- process routings (Gy_RoutingBill), with the material's ID.
create or replace view h_v_Sc_GetSource as
select distinct s.*, m.HMaterID
from Gy_Source s
join Gy_RoutingBillSub r on r.HCenterID = s.HCenterID
join Gy_RoutingBillMain m on m.HInterID = r.HInterID;

create or replace view h_v_Sc_GetSource2 as select * from h_v_Sc_GetSource;

-- The departments of the linked K3 system as this database keeps them: its own departments.
create or replace view h_v_K3_Department as select * from Gy_Department;

-- Bar codes on the stock bills' lines (Kf_ICStockBillSub_WMS), with their bill's number and their material.
create or replace view h_v_Kf_StockBarCodeList as
select s.*, coalesce(b.HBillNo, '') as HBillNo,
       coalesce(m.HNumber, '') as HMaterNumber, coalesce(m.HName, '') as HMaterName, coalesce(m.HModel, '') as HMaterModel
from Kf_ICStockBillSub_WMS s
left join Kf_ICStockBillMain b on b.HInterID = s.HInterID
left join Gy_Material m on m.HItemID = s.HMaterID;

-- Mould counts (模具盘点单, 3822): the lines with the moulds' lives, the latest count first.
create or replace view h_v_Sc_MouldProdCheckStockBillList as
select m.HInterID, s.HEntryID, m.HBillNo as 单据号, m.HDate as 日期, s.HMaterID, s.HWHID, s.HSPID,
       s.HDesignLife as 设计寿命, s.HUseLife as 使用寿命, s.HLeaveLife as 剩余寿命, s.HQty as 数量
from Sc_MouldStockBillMain m
join Sc_MouldStockBillSub s on s.HInterID = m.HInterID
where m.HBillType = '3822'
order by m.HDate desc nulls last, m.HInterID desc;

-- Moulds on hand by warehouse and place (即时库存): the mould stock bills' lines, in-bills
-- (入库 3795, 退库 3803, 改制入库 3826, 其他入库 3827, 暂借入库 3829, 报废入库 3831) less out-bills
-- (领用 3796, 改制领用 3896, 改制出库 3825, 其他出库 3828, 暂借出库 3830, 处理出库 3832).
create or replace view h_v_KF_ICInventoryList_Mould as
select s.HMaterID, s.HWHID, s.HSPID,
       sum(case when m.HBillType in ('3795','3803','3826','3827','3829','3831') then s.HQty else -s.HQty end) as 即时库存
from Sc_MouldStockBillMain m
join Sc_MouldStockBillSub s on s.HInterID = m.HInterID
where m.HBillType in ('3795','3803','3826','3827','3829','3831','3796','3896','3825','3828','3830','3832')
group by s.HMaterID, s.HWHID, s.HSPID;

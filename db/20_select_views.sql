-- The source-bill lists (Cls_S_* -> frmHlpBillList). One view a list: the source bill's
-- lines (hmainid = header HInterID, hsubid = line HEntryID, 单据号; a bill saved without lines is a row of
-- its header, hsubid 0) with the columns the lists filter,
-- order and key by (审核人, 关闭人, 行关闭人, 作废人, 数量, 关联数量, 客户, 供应商, 部门, ...).
-- A header or line closed by its flag (HCloseType = 1, e.g. a sales-order line delivered in full) with no
-- closer's name shows 关闭人 / 行关闭人 '自动关闭', so the lists that offer open lines leave it out.
-- The IF lists (the linked system's bills) are built on this database's own bills of the same kind.
-- A stock bill (Kf_ICStockBillMain) keeps its partner, the customer of a list keyed by 客户, in HSupID; the
-- export invoices name no customer ID: their 客户 is the buyer (HTO) or the consignee (HConsignee).

-- 退料通知单
create or replace view h_v_Cg_POInStockBackBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POInStockBillMain m
  join Cg_POInStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
 where m.HBillType = '1105';

-- 收料通知单
create or replace view h_v_Cg_POInStockBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POInStockBillMain m
  join Cg_POInStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
 where m.HBillType = '1103';

-- 采购订单
create or replace view h_v_Cg_POOrderBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POOrderBillMain m
  join Cg_POOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 采购申请单
create or replace view h_v_Cg_PORequestBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_PORequestBillMain m
  join Cg_PORequestBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 市场活动 (a bill saved without lines: its header, hsubid 0)
create or replace view h_v_Crm_CampaignBillList as
select m.HInterID as hmainid,
       coalesce(s.HEntryID, 0) as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       0::numeric as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from Crm_CampaignBillMain m
  left join Crm_CampaignBillSub s on s.HInterID = m.HInterID;

-- 线索
create or replace view h_v_Crm_ClueBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       0::numeric as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Crm_ClueBillMain m
  join Crm_ClueBillSub s on s.HInterID = m.HInterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 客户投诉单
create or replace view h_v_Crm_CusAppealBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Crm_CusAppealBillMain m
  join Crm_CusAppealBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID;

-- 客户投诉处理单
create or replace view h_v_Crm_CusAppealDisposeBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       mat.HName as 产品名称,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       s.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Crm_CusAppealDisposeBillMain m
  join Crm_CusAppealDisposeBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = s.HDeptID;

-- 销售机会 (a bill saved without lines: its header, hsubid 0)
create or replace view h_v_Crm_SellChanceBillList as
select m.HInterID as hmainid,
       coalesce(s.HEntryID, 0) as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from Crm_SellChanceBillMain m
  left join Crm_SellChanceBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID;

-- BOM
create or replace view h_v_Gy_ICBomBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Gy_ICBomBillMain m
  join Gy_ICBomBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 工艺路线
create or replace view h_v_Gy_RoutingBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       0::numeric as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       s.HSupID as hsupid,
       sup.HName as 供应商,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Gy_RoutingBillMain m
  join Gy_RoutingBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Supplier sup on sup.HItemID = s.HSupID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 倒箱单 (a bill saved without lines: its header, hsubid 0)
create or replace view h_v_IF_ChangeBoxBillList_Source as
select m.HInterID as hmainid,
       coalesce(s.HEntryID, 0) as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       m.HPlanQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from KF_ChangeBoxBillMain m
  left join KF_ChangeBoxBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 委外入库单
create or replace view h_v_IF_EntrustInBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1210';

-- 委外订单
create or replace view h_v_IF_EntrustOrderBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from WW_EntrustOrderBillMain m
  join WW_EntrustOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 委外出库单
create or replace view h_v_IF_EntrustOutBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1211';

-- 生产任务单 (a bill saved without lines: its header, hsubid 0)
create or replace view h_v_IF_ICMOBillList as
select m.HInterID as hmainid,
       coalesce(s.HEntryID, 0) as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       m.HPlanQty as 数量,
       coalesce(s.HRelationQty, m.HRelationQty) as 关联数量,
       coalesce(s.HRelationQty, m.HRelationQty) as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from Sc_ICMOBillMain m
  left join Sc_ICMOBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- The Lite, back and XF work-order lists offer the same rows.
create or replace view h_v_IF_ICMOBillList_Lite as select * from h_v_IF_ICMOBillList;
create or replace view h_v_IF_ICMOBackBillList_Lite as select * from h_v_IF_ICMOBillList;
create or replace view h_v_IF_XFICMOBillList_Lite as select * from h_v_IF_ICMOBillList;

-- 生产任务单 (a bill saved without lines: its header, hsubid 0)
create or replace view h_v_IF_ICMOBillList_Source as
select m.HInterID as hmainid,
       coalesce(s.HEntryID, 0) as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       m.HPlanQty as 任务数量,
       m.HRelationQty as 入库数量,
       case when coalesce(m.HCloseMan, '') <> '' then '结案'::varchar else '下达'::varchar end as 状态,
       m.HPlanQty as 数量,
       coalesce(s.HRelationQty, m.HRelationQty) as 关联数量,
       coalesce(s.HRelationQty, m.HRelationQty) as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from Sc_ICMOBillMain m
  left join Sc_ICMOBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

create or replace view h_v_IFCLD_ICMOBillList_Source as select * from h_v_IF_ICMOBillList_Source;

-- 生产汇报单
create or replace view h_v_IF_ICMOReportBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_ICMOReportBillMain m
  join Sc_ICMOReportBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

create or replace view h_v_IF_ICMOReportBillList_Lite as select * from h_v_IF_ICMOReportBillList_Source;

-- 生产退料单
create or replace view h_v_IF_MateOutBackBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1244';

-- 生产领料单
create or replace view h_v_IF_MateOutBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1204';

-- 直接调拨单
create or replace view h_v_IF_MoveStockBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1207';

-- 调拨申请单
create or replace view h_v_IF_MoveStockRequestBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_MoveStockRequestBillMain m
  join Kf_MoveStockRequestBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 分步调出单
create or replace view h_v_IF_MoveStockStepOutBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1207';

-- 其他入库单
create or replace view h_v_IF_OtherInBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1203';

-- 退料通知单
create or replace view h_v_IF_POInStockBackBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POInStockBillMain m
  join Cg_POInStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
 where m.HBillType = '1105';

-- 退料通知单
create or replace view h_v_IF_POInStockBackBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POInStockBillMain m
  join Cg_POInStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
 where m.HBillType = '1105';

-- 收料通知单
create or replace view h_v_IF_POInStockBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POInStockBillMain m
  join Cg_POInStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
 where m.HBillType = '1103';

-- 收料通知单
create or replace view h_v_IF_POInStockBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POInStockBillMain m
  join Cg_POInStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
 where m.HBillType = '1103';

-- 收料通知单
create or replace view h_v_IF_POInStockBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POInStockBillMain m
  join Cg_POInStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
 where m.HBillType = '1103';

-- 采购订单
create or replace view h_v_IF_POOrderBackBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POOrderBillMain m
  join Cg_POOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 采购订单
create or replace view h_v_IF_POOrderBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POOrderBillMain m
  join Cg_POOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 采购订单
create or replace view h_v_IF_POOrderBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POOrderBillMain m
  join Cg_POOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 采购订单
create or replace view h_v_IF_POOrderBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_POOrderBillMain m
  join Cg_POOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 采购申请单
create or replace view h_v_IF_PORequestBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Cg_PORequestBillMain m
  join Cg_PORequestBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 采购退料单
create or replace view h_v_IF_POStockInBackBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1239';

-- 采购入库单
create or replace view h_v_IF_POStockInBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1201';

-- 采购入库单
create or replace view h_v_IF_POStockInBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1201';

-- 生产投料单
create or replace view h_v_IF_PPBomBackList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQtyMust as 应发数量,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_PPBomBillMain m
  join Sc_PPBomBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 生产投料单
create or replace view h_v_IF_PPBomBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQtyMust as 应发数量,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_PPBomBillMain m
  join Sc_PPBomBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 生产投料单
create or replace view h_v_IF_PPBomBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQtyMust as 应发数量,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_PPBomBillMain m
  join Sc_PPBomBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 组装拆卸单
create or replace view h_v_IF_PackageDismantleBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1255';

-- 产品入库单
create or replace view h_v_IF_ProductInBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       cus.HName as 客户,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Customer cus on cus.HItemID = m.HSupID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1202';

-- 产品入库单
create or replace view h_v_IF_ProductInBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1202';

-- 销售订单
create or replace view h_v_IF_SEOrderBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOrderBillMain m
  join Xs_SeOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 销售订单
create or replace view h_v_IF_SEOrderBackBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOrderBillMain m
  join Xs_SeOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 销售订单
create or replace view h_v_IF_SeOrderBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOrderBillMain m
  join Xs_SeOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 退货通知单
create or replace view h_v_IF_SeOutStockBackBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOutStockBackBillMain m
  join Xs_SeOutStockBackBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 退货通知单
create or replace view h_v_IF_SeOutStockBackBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOutStockBackBillMain m
  join Xs_SeOutStockBackBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 退货通知单
create or replace view h_v_IF_SeOutStockBackBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOutStockBackBillMain m
  join Xs_SeOutStockBackBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 发货通知单
create or replace view h_v_IF_SeOutStockBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOutStockBillMain m
  join Xs_SeOutStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 发货通知单
create or replace view h_v_IF_SeOutStockBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOutStockBillMain m
  join Xs_SeOutStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 销售出库单
create or replace view h_v_IF_SellOutBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1205';

-- 出库申请单
create or replace view h_v_IF_StockOutRequestBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_StockOutRequestBillMain m
  join Kf_StockOutRequestBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 委外订单
create or replace view h_v_IF_WWOrderBackBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from WW_EntrustOrderBillMain m
  join WW_EntrustOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 委外订单
create or replace view h_v_IF_WWOrderBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from WW_EntrustOrderBillMain m
  join WW_EntrustOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 委外投料单
create or replace view h_v_IF_WWPPBomBackList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQtyMust as 应发数量,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_PPBomBillMain m
  join Sc_PPBomBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 委外投料单
create or replace view h_v_IF_WWPPBomList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQtyMust as 应发数量,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_PPBomBillMain m
  join Sc_PPBomBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 倒箱单 (a bill saved without lines: its header, hsubid 0)
create or replace view h_v_KF_ChangeBoxBillList_Lite as
select m.HInterID as hmainid,
       coalesce(s.HEntryID, 0) as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       m.HPlanQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from KF_ChangeBoxBillMain m
  left join KF_ChangeBoxBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 委外调整单
create or replace view h_v_Kf_EntrustCheckStockBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       cus.HName as 客户,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Customer cus on cus.HItemID = m.HSupID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1222';

-- 委外工序出库单
create or replace view h_v_Kf_EntrustProcOutBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 实发数量,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1233';

-- 采购入库单
create or replace view h_v_Kf_POStockInBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       s.HWHID as hwhid,
       wh.HNumber as 仓库代码,
       wh.HName as 仓库,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID
  left join Gy_Warehouse wh on wh.HItemID = s.HWHID
 where m.HBillType = '1201';

-- 产品入库单
create or replace view h_v_Kf_ProductInBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       cus.HName as 客户,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Customer cus on cus.HItemID = m.HSupID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1202';

-- 销售出库单
create or replace view h_v_Kf_SellOutBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       cus.HName as 客户,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Kf_ICStockBillMain m
  join Kf_ICStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Customer cus on cus.HItemID = m.HSupID
  left join Gy_Process pro on pro.HItemID = s.HProcID
 where m.HBillType = '1205';

-- 异常工时申请单 (a bill saved without lines: its header, hsubid 0)
create or replace view h_v_Pay_ErrWorkTimesRequestBillList as
select m.HInterID as hmainid,
       coalesce(s.HEntryID, 0) as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       m.HPlanQty as 数量,
       coalesce(s.HRelationQty, m.HRelationQty) as 关联数量,
       coalesce(s.HRelationQty, m.HRelationQty) as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from Pay_ErrWorkTimesRequestBillMain m
  left join Pay_ErrWorkTimesRequestBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 生产任务单 (a bill saved without lines: its header, hsubid 0)
create or replace view h_v_Sc_ICMOBillList as
select m.HInterID as hmainid,
       coalesce(s.HEntryID, 0) as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       dept.HName as 生产车间,
       m.HPlanQty as 数量,
       coalesce(s.HRelationQty, m.HRelationQty) as 关联数量,
       coalesce(s.HRelationQty, m.HRelationQty) as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from Sc_ICMOBillMain m
  left join Sc_ICMOBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 生产派工单
create or replace view h_v_Sc_ICMOSortBillHisList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       s.HMasterDate as 日期,
       ''::varchar as HBillType,
       ''::varchar as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 本日计划数,
       m.HRelationQty as HRelationQty,
       s.HQty as 数量,
       m.HRelationQty as 关联数量,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_ICMOSortBillMain m
  join Sc_ICMOSortBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 模具设计计划单
create or replace view h_v_Sc_MouldDesignPlanBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       0::numeric as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_MouldDesignPlanBillMain m
  join Sc_MouldDesignPlanBillSub s on s.HInterID = m.HInterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 模具设计申请单
create or replace view h_v_Sc_MouldDesignRequestBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       dept.HName as 申请部门,
       0::numeric as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_MouldDesignRequestBillMain m
  join Sc_MouldDesignRequestBillSub s on s.HInterID = m.HInterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 模具点检计划表
create or replace view h_v_Sc_MouldDotCheckPlanBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       0::numeric as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_MouldDotCheckPlanBillMain m
  join Sc_MouldDotCheckPlanBillSub s on s.HInterID = m.HInterID;

-- 模具外加工计划单
create or replace view h_v_Sc_MouldEntrustOutPlanBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_MouldEntrustOutPlanBillMain m
  join Sc_MouldEntrustOutPlanBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 模具保养计划表
create or replace view h_v_Sc_MouldMaintainPlanBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_MouldMaintainPlanBillMain m
  join Sc_MouldMaintainPlanBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID;

-- 模具加工计划单
create or replace view h_v_Sc_MouldPlanBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_MouldPlanBillMain m
  join Sc_MouldPlanBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 模具入库单 (also read by ClsIF_Mould_View.GetMouldLife: a mould's life)
create or replace view h_v_Sc_MouldStockBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HDesignLife as 设计寿命,
       s.HUseLife as 使用寿命,
       s.HLeaveLife as 剩余寿命,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_MouldStockBillMain m
  join Sc_MouldStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 模具领用单
create or replace view h_v_Sc_MouldProdOutBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_MouldStockBillMain m
  join Sc_MouldStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
 where m.HBillType = '3796';

-- 生产投料单
create or replace view h_v_Sc_PPBomBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQtyMust as 应发数量,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_PPBomBillMain m
  join Sc_PPBomBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 生产投料单
create or replace view h_v_Sc_PPBomBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQtyMust as 应发数量,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_PPBomBillMain m
  join Sc_PPBomBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 工序派工单
create or replace view h_v_Sc_ProcPlanSortBill_add as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       s.HMasterDate as 日期,
       ''::varchar as HBillType,
       ''::varchar as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 本日计划数,
       m.HRelationQty as HRelationQty,
       s.HQty as 数量,
       m.HRelationQty as 关联数量,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_ProcPlanSortBillMain m
  join Sc_ProcPlanSortBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = m.HProcID;

-- 工序流转卡
create or replace view h_v_Sc_ProcessExchangeList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       s.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_ProcessExchangeBillMain m
  join Sc_ProcessExchangeBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = s.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 工序流转卡
create or replace view h_v_Sc_ProcessExchangeBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       s.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_ProcessExchangeBillMain m
  join Sc_ProcessExchangeBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = s.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 工序计划单 (also read by ClsSc_ProcProdMoveBill and ClsGy_WorkTypeSub: the next step of a plan)
create or replace view h_v_Sc_ProcessPlanList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 计划数量,
       dept.HName as 加工车间,
       m.HBillNo as 工序计划单号,
       s.HProcID as hprocid,
       s.HCenterID as HCenterID,
       s.HSourceID as HSourceID,
       s.HCenterID as HWorkCenterID,
       0::bigint as HWorkTypeID,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       s.HDeptID as hdeptid,
       dept.HName as 部门,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_ProcessPlanMain m
  join Sc_ProcessPlanSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Department dept on dept.HItemID = s.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 工序汇报单
create or replace view h_v_Sc_ProcessReportList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_ProcessReportMain m
  join Sc_ProcessReportSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 工序派工单
create or replace view h_v_Sc_ProcessSendWorkList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_ProcessSendWorkMain m
  join Sc_ProcessSendWorkSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 工序出站汇报单
create or replace view h_v_Sc_StationOutBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       dept.HName as 车间,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_StationOutBillMain m
  join Sc_StationOutBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 排程派工单
create or replace view h_v_Sc_WorkBillAutoSortBillList_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       s.HMasterDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       ''::varchar as 审核人,
       ''::varchar as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.Hdeleteman as 作废人,
       m.Hdeleteman as HDeleteMan,
       m.HMaker as 制单人,
       m.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 本日计划数,
       s.HRelationQty as HRelationQty,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Sc_WorkBillAutoSortBillMain m
  join Sc_WorkBillAutoSortBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = m.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = m.HProcID;

-- 委外订单
create or replace view h_v_WW_EntrustOrderBill_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from WW_EntrustOrderBillMain m
  join WW_EntrustOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 委外待接收工单
create or replace view h_v_WW_EntrustWorkOrderBill_Source as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HSupID as hsupid,
       sup.HName as 供应商,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       s.HProcID as hprocid,
       pro.HName as 工序,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from WW_EntrustWorkOrderBillMain m
  join WW_EntrustWorkOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Supplier sup on sup.HItemID = m.HSupID
  left join Gy_Department dept on dept.HItemID = m.HDeptID
  left join Gy_Process pro on pro.HItemID = s.HProcID;

-- 清关发票
create or replace view h_v_Xs_ClearCustInvoiceBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       m.HTO as 客户,
       0::numeric as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_ClearCustInvoiceBillMain m
  join Xs_ClearCustInvoiceBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID;

-- 销售合同
create or replace view h_v_Xs_ContractBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_ContractBillMain m
  join Xs_ContractBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 报关单
create or replace view h_v_Xs_CustomsBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_CustomsBillMain m
  join Xs_CustomsBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID;

-- 报关发票
create or replace view h_v_Xs_CustomsInvoiceBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       ''::varchar as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       m.HConsignee as 客户,
       0::numeric as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HRemark as 表头备注,
       m.HRemark as 备注
  from Xs_CustomsInvoiceBillMain m
  join Xs_CustomsInvoiceBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID;

-- 订舱单
create or replace view h_v_Xs_OrderCabinBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_OrderCabinBillMain m
  join Xs_OrderCabinBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID;

-- 放舱通知单
create or replace view h_v_Xs_PutCabinBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       s.HCloseMan as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_PutCabinBillMain m
  join Xs_PutCabinBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID;

-- 销售退货单
create or replace view h_v_Xs_SeDownStockBillList_Lite as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeDownStockBillMain m
  join Xs_SeDownStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 销售订单
create or replace view h_v_Xs_SeOrderBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOrderBillMain m
  join Xs_SeOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 销售订单
create or replace view h_v_Xs_SeOrderBillList_A3 as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOrderBillMain m
  join Xs_SeOrderBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 退货通知单
create or replace view h_v_Xs_SeOutStockbackBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOutStockBackBillMain m
  join Xs_SeOutStockBackBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 发货通知单
create or replace view h_v_Xs_SeOutStockBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       case when m.HCloseType = 1 and coalesce(m.HCloseMan, '') = '' then '自动关闭'::varchar else m.HCloseMan end as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HCusID as hcusid,
       cus.HName as 客户,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SeOutStockBillMain m
  join Xs_SeOutStockBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Customer cus on cus.HItemID = m.HCusID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

-- 销售计划
create or replace view h_v_Xs_SellPlanBillList as
select m.HInterID as hmainid,
       s.HEntryID as hsubid,
       m.HBillNo as 单据号,
       m.HDate as 日期,
       m.HBillType as HBillType,
       m.HBillType as 单据类型,
       m.HChecker as 审核人,
       m.HCheckDate as 审核日期,
       m.HCloseMan as 关闭人,
       case when s.HCloseType = 1 and coalesce(s.HCloseMan, '') = '' then '自动关闭'::varchar else s.HCloseMan end as 行关闭人,
       m.HDeleteMan as 作废人,
       m.HDeleteMan as HDeleteMan,
       m.HMaker as 制单人,
       s.HMaterID as hmaterid,
       mat.HNumber as hmaternumber,
       mat.HNumber as 物料代码,
       mat.HName as 物料名称,
       mat.HModel as 规格型号,
       s.HQty as 数量,
       s.HRelationQty as 关联数量,
       s.HRelationQty as HRelationQty,
       m.HDeptID as hdeptid,
       dept.HName as 部门,
       m.HRemark as 表头备注,
       s.HRemark as 备注
  from Xs_SellPlanBillMain m
  join Xs_SellPlanBillSub s on s.HInterID = m.HInterID
  left join Gy_Material mat on mat.HItemID = s.HMaterID
  left join Gy_Department dept on dept.HItemID = m.HDeptID;

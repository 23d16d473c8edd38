-- The source-bill lists of the linked systems: the K3 bills (and those of the OBDAREX system,
-- which the stand-in keeps in the same K3 stand-in database) as the lists and frmHlpBillList read them:
-- hmainid/hsubid/单据号 for the picked lines, the columns the lists filter, order and group by.
-- Over the K3 database (k3.*, db/05_k3_link.sql) and the barcodes made here (Gy_BarCodeBill).
-- One view of lines a kind of K3 bill; each list is the lines of its bill type (FTranType or FType)
-- and direction (FROB -1: red / return bills).

create view h_v_K3_StockBillLines as
select b.FInterID as hmainid, e.FEntryID as hsubid, b.FBillNo as 单据号, b.FDate as 日期, e.FItemID as hmaterid,
    i.FNumber as hmaternumber, i.FNumber as 物料代码, i.FName as 物料名称, i.FModel as 规格型号, e.FQty as 数量,
    e.FBatchNo as 批次, d.FName as 部门, s.FName as 供应商, s.FName as 供应商名称, c.FName as 客户, b.FCustID as HCusID,
    case b.FStatus when 0 then '计划' when 1 then '下达' when 3 then '结案' else '确认' end as 状态, (select sum(g.HQty) from Gy_BarCodeBill g where g.HSourceInterID = b.FInterID and g.HSourceEntryID = e.FEntryID) as 已生成条码数量,
    b.FTranType, b.FROB
from k3.ICStockBill b join k3.ICStockBillEntry e on e.FInterID = b.FInterID left join k3.t_ICItem i on i.FItemID = e.FItemID
    left join k3.t_Department d on d.FItemID = b.FDeptID left join k3.t_Supplier s on s.FItemID = b.FSupplyID
    left join k3.t_Organization c on c.FItemID = b.FCustID;

create view h_v_K3_POInStockLines as
select b.FInterID as hmainid, e.FEntryID as hsubid, b.FBillNo as 单据号, b.FDate as 日期, e.FItemID as hmaterid,
    i.FNumber as hmaternumber, i.FNumber as 物料代码, i.FName as 物料名称, i.FModel as 规格型号, e.FQty as 数量,
    e.FBatchNo as 批次, d.FName as 部门, s.FName as 供应商, s.FName as 供应商名称, c.FName as 客户, b.FCustID as HCusID,
    case b.FStatus when 0 then '计划' when 1 then '下达' when 3 then '结案' else '确认' end as 状态, (select sum(g.HQty) from Gy_BarCodeBill g where g.HSourceInterID = b.FInterID and g.HSourceEntryID = e.FEntryID) as 已生成条码数量,
    b.FTranType, b.FROB
from k3.POInStock b join k3.POInStockEntry e on e.FInterID = b.FInterID left join k3.t_ICItem i on i.FItemID = e.FItemID
    left join k3.t_Department d on d.FItemID = b.FDeptID left join k3.t_Supplier s on s.FItemID = b.FSupplyID
    left join k3.t_Organization c on c.FItemID = b.FCustID;

create view h_v_K3_POOrderLines as
select b.FInterID as hmainid, e.FEntryID as hsubid, b.FBillNo as 单据号, b.FDate as 日期, e.FItemID as hmaterid,
    i.FNumber as hmaternumber, i.FNumber as 物料代码, i.FName as 物料名称, i.FModel as 规格型号, e.FQty as 数量,
    e.FBatchNo as 批次, d.FName as 部门, s.FName as 供应商, s.FName as 供应商名称, c.FName as 客户, b.FCustID as HCusID,
    case b.FStatus when 0 then '计划' when 1 then '下达' when 3 then '结案' else '确认' end as 状态, (select sum(g.HQty) from Gy_BarCodeBill g where g.HSourceInterID = b.FInterID and g.HSourceEntryID = e.FEntryID) as 已生成条码数量,
    b.FTranType, b.FROB
from k3.POOrder b join k3.POOrderEntry e on e.FInterID = b.FInterID left join k3.t_ICItem i on i.FItemID = e.FItemID
    left join k3.t_Department d on d.FItemID = b.FDeptID left join k3.t_Supplier s on s.FItemID = b.FSupplyID
    left join k3.t_Organization c on c.FItemID = b.FCustID;

create view h_v_K3_SEOrderLines as
select b.FInterID as hmainid, e.FEntryID as hsubid, b.FBillNo as 单据号, b.FDate as 日期, e.FItemID as hmaterid,
    i.FNumber as hmaternumber, i.FNumber as 物料代码, i.FName as 物料名称, i.FModel as 规格型号, e.FQty as 数量,
    e.FBatchNo as 批次, d.FName as 部门, s.FName as 供应商, s.FName as 供应商名称, c.FName as 客户, b.FCustID as HCusID,
    case b.FStatus when 0 then '计划' when 1 then '下达' when 3 then '结案' else '确认' end as 状态, (select sum(g.HQty) from Gy_BarCodeBill g where g.HSourceInterID = b.FInterID and g.HSourceEntryID = e.FEntryID) as 已生成条码数量,
    b.FTranType, b.FROB
from k3.SEOrder b join k3.SEOrderEntry e on e.FInterID = b.FInterID left join k3.t_ICItem i on i.FItemID = e.FItemID
    left join k3.t_Department d on d.FItemID = b.FDeptID left join k3.t_Supplier s on s.FItemID = b.FSupplyID
    left join k3.t_Organization c on c.FItemID = b.FCustID;

create view h_v_K3_SEOutStockLines as
select b.FInterID as hmainid, e.FEntryID as hsubid, b.FBillNo as 单据号, b.FDate as 日期, e.FItemID as hmaterid,
    i.FNumber as hmaternumber, i.FNumber as 物料代码, i.FName as 物料名称, i.FModel as 规格型号, e.FQty as 数量,
    e.FBatchNo as 批次, d.FName as 部门, s.FName as 供应商, s.FName as 供应商名称, c.FName as 客户, b.FCustID as HCusID,
    case b.FStatus when 0 then '计划' when 1 then '下达' when 3 then '结案' else '确认' end as 状态, (select sum(g.HQty) from Gy_BarCodeBill g where g.HSourceInterID = b.FInterID and g.HSourceEntryID = e.FEntryID) as 已生成条码数量,
    b.FTranType, b.FROB
from k3.SEOutStock b join k3.SEOutStockEntry e on e.FInterID = b.FInterID left join k3.t_ICItem i on i.FItemID = e.FItemID
    left join k3.t_Department d on d.FItemID = b.FDeptID left join k3.t_Supplier s on s.FItemID = b.FSupplyID
    left join k3.t_Organization c on c.FItemID = b.FCustID;

create view h_v_K3_PPBOMLines as
select b.FInterID as hmainid, e.FEntryID as hsubid, b.FBillNo as 单据号, b.FDate as 日期, e.FItemID as hmaterid,
    i.FNumber as hmaternumber, i.FNumber as 物料代码, i.FName as 物料名称, i.FModel as 规格型号, e.FQtyMust as 数量, e.FQtyMust as 应发数量, e.FQtySupply as 已申请数量, e.FQtyPick as 已领数量,
    e.FBatchNo as 批次, d.FName as 部门, s.FName as 供应商, s.FName as 供应商名称, c.FName as 客户, b.FCustID as HCusID,
    case b.FStatus when 0 then '计划' when 1 then '下达' when 3 then '结案' else '确认' end as 状态, (select sum(g.HQty) from Gy_BarCodeBill g where g.HSourceInterID = b.FInterID and g.HSourceEntryID = e.FEntryID) as 已生成条码数量,
    b.FType, b.FROB
from k3.PPBOM b join k3.PPBOMEntry e on e.FInterID = b.FInterID left join k3.t_ICItem i on i.FItemID = e.FItemID
    left join k3.t_Department d on d.FItemID = b.FDeptID left join k3.t_Supplier s on s.FItemID = b.FSupplyID
    left join k3.t_Organization c on c.FItemID = b.FCustID;

create view h_v_K3_ICMOList as
select b.FInterID as hmainid, 0 as hsubid, b.FBillNo as 单据号, b.FCheckDate as 日期, b.FItemID as hmaterid,
    i.FNumber as hmaternumber, i.FNumber as 物料代码, i.FName as 物料名称, i.FModel as 规格型号, b.Fauxqty as 数量,
    b.Fauxqty as 任务数量, b.FStockQty as 入库数量, b.FGMPBatchNo as 批次, d.FName as 部门, c.FName as 客户,
    case b.FStatus when 0 then '计划' when 1 then '下达' when 3 then '结案' else '确认' end as 状态, (select sum(g.HQty) from Gy_BarCodeBill g where g.HSourceInterID = b.FInterID and g.HSourceEntryID = 0) as 已生成条码数量
from k3.ICMO b left join k3.t_ICItem i on i.FItemID = b.FItemID left join k3.t_Department d on d.FItemID = b.FWorkShop
    left join k3.t_Organization c on c.FItemID = b.FCustID;

create view h_v_Cg_POInStockBillList_Source as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = 1;

create view h_v_K3_EntrustInBackBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '5' and FROB = -1;

create view h_v_K3_EntrustInBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '5' and FROB = 1;

create view h_v_K3_EntrustOutBackBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '28' and FROB = -1;

create view h_v_K3_EntrustOutBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '28' and FROB = 1;

create view h_v_K3_ICMOBackBillList_Lite as select * from h_v_K3_ICMOList;

create view h_v_K3_ICMOBillList as select * from h_v_K3_ICMOList;

create view h_v_K3_ICMOBillList_Lite as select * from h_v_K3_ICMOList;

create view h_v_K3_ICMOBillList_Source as select * from h_v_K3_ICMOList;

create view h_v_K3_ICMOBillList_add as select * from h_v_K3_ICMOList;

create view h_v_K3_ICMOBillList_add2 as select * from h_v_K3_ICMOList;

create view h_v_K3_ICMOProcByMaterType as select * from h_v_K3_ICMOList;

create view h_v_K3_MateOutBackBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '24' and FROB = -1;

create view h_v_K3_MateOutBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '24' and FROB = 1;

create view h_v_K3_MoveStockBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '41' and FROB = 1;

create view h_v_K3_OtherInBackBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '10' and FROB = -1;

create view h_v_K3_OtherInBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '10' and FROB = 1;

create view h_v_K3_OtherOutBackBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '29' and FROB = -1;

create view h_v_K3_OtherOutBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '29' and FROB = 1;

create view h_v_K3_POInStockBackBillList_Lite as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = -1;

create view h_v_K3_POInStockBillList_Lite as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = 1;

create view h_v_K3_POOrderBackBillList_Lite as select * from h_v_K3_POOrderLines where FTranType = '71' and FROB = -1;

create view h_v_K3_POOrderBillList as select * from h_v_K3_POOrderLines where FTranType = '71' and FROB = 1;

create view h_v_K3_POOrderBillList_Lite as select * from h_v_K3_POOrderLines where FTranType = '71' and FROB = 1;

create view h_v_K3_POStockInBackBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '1' and FROB = -1;

create view h_v_K3_PPBomBackList_Lite as select * from h_v_K3_PPBOMLines where FType = '0' and FROB = -1;

create view h_v_K3_PPBomList as select * from h_v_K3_PPBOMLines where FType = '0' and FROB = 1;

create view h_v_K3_PPBomList_Lite as select * from h_v_K3_PPBOMLines where FType = '0' and FROB = 1;

create view h_v_K3_PoinStockList_Source as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = 1;

create view h_v_K3_ProductInBackBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '2' and FROB = -1;

create view h_v_K3_ProductInBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '2' and FROB = 1;

create view h_v_K3_SEOrderBillList_Lite as select * from h_v_K3_SEOrderLines where FTranType = '81' and FROB = 1;

create view h_v_K3_SEOrderBillList_Red_Lite as select * from h_v_K3_SEOrderLines where FTranType = '81' and FROB = -1;

create view h_v_K3_SEOrder_PD as select * from h_v_K3_SEOrderLines where FTranType = '81' and FROB = 1;

create view h_v_K3_STJGOutBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '137' and FROB = 1;

create view h_v_K3_SeOutStockBackBillList_Lite as select * from h_v_K3_SEOutStockLines where FTranType = '83' and FROB = -1;

create view h_v_K3_SeOutStockBillList_Lite as select * from h_v_K3_SEOutStockLines where FTranType = '83' and FROB = 1;

create view h_v_K3_UnCheckPOInStockBillList_Lite as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = 1;

create view h_v_K3_WWOrderBackBillList_Lite as select * from h_v_K3_POOrderLines where FTranType = '1007105' and FROB = -1;

create view h_v_K3_WWOrderBillList_Lite as select * from h_v_K3_POOrderLines where FTranType = '1007105' and FROB = 1;

create view h_v_K3_WWPPBomBackList_Lite as select * from h_v_K3_PPBOMLines where FType = '1' and FROB = -1;

create view h_v_K3_WWPPBomList_Lite as select * from h_v_K3_PPBOMLines where FType = '1' and FROB = 1;

create view h_v_K3_XCMoveStockBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '41' and FROB = 1;

create view h_v_KF_POStockInBillList_K3 as select * from h_v_K3_StockBillLines where FTranType = '1' and FROB = 1;

create view h_v_KF_POStockInBillList_OBDAREX as select * from h_v_K3_StockBillLines where FTranType = '1' and FROB = 1;

create view h_v_Kf_EntrustInBillList_K3 as select * from h_v_K3_StockBillLines where FTranType = '5' and FROB = 1;

create view h_v_Kf_MateOutBillList_K3 as select * from h_v_K3_StockBillLines where FTranType = '24' and FROB = 1;

create view h_v_Kf_MateOutBillList_OBDAREX as select * from h_v_K3_StockBillLines where FTranType = '24' and FROB = 1;

create view h_v_Kf_MoveStockBillList_K3 as select * from h_v_K3_StockBillLines where FTranType = '41' and FROB = 1;

create view h_v_Kf_ProductInBillList_K3 as select * from h_v_K3_StockBillLines where FTranType = '2' and FROB = 1;

create view h_v_Kf_ProductInBillList_OBDAREX as select * from h_v_K3_StockBillLines where FTranType = '2' and FROB = 1;

create view h_v_Kf_SeOutBillList_K3 as select * from h_v_K3_StockBillLines where FTranType = '21' and FROB = 1;

create view h_v_OBDAREX_ICMOBillList as select * from h_v_K3_ICMOList;

create view h_v_OBDAREX_ICMOBillList_Lite as select * from h_v_K3_ICMOList;

create view h_v_OBDAREX_MateOutBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '24' and FROB = 1;

create view h_v_OBDAREX_MoveStockBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '41' and FROB = 1;

create view h_v_OBDAREX_POInStockBackBillList_Lite as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = -1;

create view h_v_OBDAREX_POInStockBillList_Lite as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = 1;

create view h_v_OBDAREX_POOrderBackBillList_Lite as select * from h_v_K3_POOrderLines where FTranType = '71' and FROB = -1;

create view h_v_OBDAREX_POOrderBillList as select * from h_v_K3_POOrderLines where FTranType = '71' and FROB = 1;

create view h_v_OBDAREX_PPBomList as select * from h_v_K3_PPBOMLines where FType = '0' and FROB = 1;

create view h_v_OBDAREX_PPBomList_Lite as select * from h_v_K3_PPBOMLines where FType = '0' and FROB = 1;

create view h_v_OBDAREX_PoinStockList as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = 1;

create view h_v_OBDAREX_ProductInBillList_Lite as select * from h_v_K3_StockBillLines where FTranType = '2' and FROB = 1;

create view h_v_OBDAREX_SeOutStockBackBillList_Lite as select * from h_v_K3_SEOutStockLines where FTranType = '83' and FROB = -1;

create view h_v_OBDAREX_SeOutStockBillList_Lite as select * from h_v_K3_SEOutStockLines where FTranType = '83' and FROB = 1;

create view h_v_OBDAREX_WWOrderBillList as select * from h_v_K3_POOrderLines where FTranType = '1007105' and FROB = 1;

create view h_v_OBDAREX_WWPPBomBackList_Lite as select * from h_v_K3_PPBOMLines where FType = '1' and FROB = -1;

create view h_v_OBDAREX_WWPPBomList as select * from h_v_K3_PPBOMLines where FType = '1' and FROB = 1;

create view h_v_OBDAREX_WWPPBomList_Lite as select * from h_v_K3_PPBOMLines where FType = '1' and FROB = 1;

create view h_v_Sc_ICMOBillList_K3 as select * from h_v_K3_ICMOList;

create view h_v_Sup_POInStockBillList_K3 as select * from h_v_K3_POInStockLines where FTranType = '72' and FROB = 1;

create view h_v_Xs_SeOrderBillList_K3 as select * from h_v_K3_SEOrderLines where FTranType = '81' and FROB = 1;

create view h_v_Xs_SeOutStockBackBillList_K3 as select * from h_v_K3_SEOutStockLines where FTranType = '83' and FROB = -1;

create view h_v_Xs_SeOutStockBillList_K3 as select * from h_v_K3_SEOutStockLines where FTranType = '83' and FROB = 1;

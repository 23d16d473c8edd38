-- Warehouse (Kf): views and procedures (as PL/pgSQL functions) of the stock bills.

-- Stock on hand by material, warehouse and batch (即时库存), over Kf_ICInventory.
create view h_v_KF_ICInventoryList as
select i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo as 批次, sum(i.HQty) as 即时库存
from Kf_ICInventory i
group by i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo;

-- Stock of a material in a warehouse, all batches.
create function h_p_Kf_Get_ICInventoryQty(p_HMaterID bigint, p_HWHID bigint)
returns table(HQty numeric) language sql as $$
    select coalesce(sum(i.HQty), 0) from Kf_ICInventory i where i.HMaterID = p_HMaterID and i.HWHID = p_HWHID;
$$;

-- Audit (p_Type 2) or unaudit (p_Type 1) of a stock bill posts its lines to the stock
-- (Kf_ICInventory) or takes them back: receipts add to the line's HWHID, issues (the out types
-- below) take from it, a move (1207) takes from HSCWHID and adds to HWHID. Nothing is posted, and
-- HBack is 'N' with the first short line's message, when a warehouse would be left short.
create function h_p_Kf_ICStockBill_CheckKF(p_HInterID bigint, p_Type integer)
returns table(HBack varchar, HRemark varchar) language plpgsql as $$
declare sType varchar; iSign integer := case when p_Type = 1 then -1 else 1 end; r record;
begin
    select m.HBillType into sType from Kf_ICStockBillMain m where m.HInterID = p_HInterID;
    if sType in ('1204','1205','1206','1211','1213','1231','1233','1239','1245','1246','1248') then
        iSign := -iSign;
    end if;
    create temp table if not exists t_StockPost (HMaterID bigint, HWHID bigint, HSPID bigint, HBatchNo varchar, HQty numeric) on commit drop;
    delete from t_StockPost;
    insert into t_StockPost
    select s.HMaterID, s.HWHID, s.HSPID, s.HBatchNo, iSign * s.HQty from Kf_ICStockBillSub s where s.HInterID = p_HInterID
    union all
    select s.HMaterID, s.HSCWHID, s.HSCSPID, s.HBatchNo, -iSign * s.HQty from Kf_ICStockBillSub s where s.HInterID = p_HInterID and sType = '1207';
    for r in
        select d.HMaterID, d.HWHID, d.HBatchNo, sum(d.HQty) as HQty,
               (select coalesce(sum(i.HQty), 0) from Kf_ICInventory i
                 where i.HMaterID = d.HMaterID and i.HWHID = d.HWHID and i.HBatchNo = d.HBatchNo) as HStockQty
        from t_StockPost d group by d.HMaterID, d.HWHID, d.HBatchNo order by d.HMaterID
    loop
        if r.HStockQty + r.HQty < 0 then
            return query select 'N'::varchar, ('物料' || r.HMaterID || '库存不足：库存' || r.HStockQty || '，需' || -r.HQty)::varchar;
            return;
        end if;
    end loop;
    insert into Kf_ICInventory(HMaterID, HWHID, HSPID, HBatchNo, HQty)
    select d.HMaterID, d.HWHID, d.HSPID, d.HBatchNo, d.HQty from t_StockPost d;
    return query select 'Y'::varchar, '过账成功'::varchar;
end $$;

-- Relation quantities: a stock bill's lines (Kf_ICStockBillSub, HSourceInterID/HSourceEntryID)
-- add their HQty to the source lines' HRelationQty (_Add), or take it back (_Del).
-- Receiving notice (收料通知单) and return notice (退料通知单) lines: Cg_POInStockBillSub.
create function h_p_Cg_UpDatePOInStockRelation_Add(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Cg_POInStockBillSub', 'Kf_ICStockBillSub', p_HInterID, 1, false);
$$;

create function h_p_Cg_UpDatePOInStockRelation_Del(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Cg_POInStockBillSub', 'Kf_ICStockBillSub', p_HInterID, -1, false);
$$;

create function h_p_Cg_UpDatePOInStockRelation_Back_Add(p_HInterID bigint) returns void language sql as $$
    select h_p_Cg_UpDatePOInStockRelation_Add(p_HInterID);
$$;

create function h_p_Cg_UpDatePOInStockRelation_Back_Del(p_HInterID bigint) returns void language sql as $$
    select h_p_Cg_UpDatePOInStockRelation_Del(p_HInterID);
$$;

-- Delivery notice (发货通知单) lines: Xs_SeOutStockBillSub. These and the return notices are drawn on
-- by stock bills (Kf_ICStockBillSub) and by expense bills (CB_ItemMoneyBillSub): the lines of the
-- key are posted from both tables (bill IDs come from one sequence, so only one holds them).
create function h_p_Xs_UpDateSeOutStockRelation_Add(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Xs_SeOutStockBillSub', 'Kf_ICStockBillSub', p_HInterID, 1, false);
    select h_Relation_Post('Xs_SeOutStockBillSub', 'CB_ItemMoneyBillSub', p_HInterID, 1, false);
$$;

create function h_p_Xs_UpDateSeOutStockRelation_Del(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Xs_SeOutStockBillSub', 'Kf_ICStockBillSub', p_HInterID, -1, false);
    select h_Relation_Post('Xs_SeOutStockBillSub', 'CB_ItemMoneyBillSub', p_HInterID, -1, false);
$$;

-- Sales return notice (退货通知单) lines: Xs_SeOutStockBackBillSub.
create function h_p_Xs_UpDateSeOutStockRelation_Back_Add(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Xs_SeOutStockBackBillSub', 'Kf_ICStockBillSub', p_HInterID, 1, false);
    select h_Relation_Post('Xs_SeOutStockBackBillSub', 'CB_ItemMoneyBillSub', p_HInterID, 1, false);
$$;

create function h_p_Xs_UpDateSeOutStockRelation_Back_Del(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Xs_SeOutStockBackBillSub', 'Kf_ICStockBillSub', p_HInterID, -1, false);
    select h_Relation_Post('Xs_SeOutStockBackBillSub', 'CB_ItemMoneyBillSub', p_HInterID, -1, false);
$$;

-- Deleting an outsourced-process receipt (1232) takes its quantities back from the issue lines
-- (1233, Kf_ICStockBillSub) it was received against.
create function h_p_Kf_EntrustProcInUpdateToProcOutDelete(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Kf_ICStockBillSub', 'Kf_ICStockBillSub', p_HInterID, -1, false);
$$;

-- Deleting an outsourced-process issue (1233) takes its quantities back from the process report
-- lines (Sc_ProcessReportSub) it was issued against.
create function h_p_Kf_EntrustProcInUpdateToProcessReportListDelete(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Sc_ProcessReportSub', 'Kf_ICStockBillSub', p_HInterID, -1, false);
$$;

-- Material requisitions, a row a line, for the requisition picker (ClsKf_MateOutRequestBill_View).
create view h_v_Kf_MateOutRequestBillList as
select m.HInterID as hmainid, s.HEntryID as hsubid, m.HBillNo as 单据号, m.HBillType, m.HDate as 日期,
       s.HMaterID, s.HQty as 数量, m.HCloseMan as 关闭人
from Kf_MateOutRequestBillMain m
join Kf_MateOutRequestBillSub s on s.HInterID = m.HInterID;

-- Splits HSplitQty off line (HMainID, HSubID) of a stock bill into a new bill p_NewID numbered
-- p_BillNo (a copy of the header, made by p_User, with that one line); the line keeps the rest.
-- The split must leave something on both sides.
create function h_p_Kf_ICStockBill_Split(p_HMainID bigint, p_HSubID bigint, p_BillNo varchar, p_SplitQty numeric, p_NewID bigint, p_User varchar)
returns void language plpgsql as $$
declare m Kf_ICStockBillMain; s Kf_ICStockBillSub;
begin
    select * into m from Kf_ICStockBillMain where HInterID = p_HMainID;
    select * into s from Kf_ICStockBillSub where HInterID = p_HMainID and HEntryID = p_HSubID;
    if s.HInterID is null then
        raise exception '单据%的第%行不存在', p_HMainID, p_HSubID;
    end if;
    if p_SplitQty <= 0 or p_SplitQty >= s.HQty then
        raise exception '拆分数量%须大于0且小于行数量%', p_SplitQty, s.HQty;
    end if;
    m.HInterID := p_NewID; m.HBillNo := p_BillNo; m.HMaker := p_User; m.HMakeDate := getdate();
    insert into Kf_ICStockBillMain select (m).*;
    s.HInterID := p_NewID; s.HEntryID := 1; s.HQty := p_SplitQty; s.HMoney := s.HPrice * p_SplitQty;
    insert into Kf_ICStockBillSub select (s).*;
    update Kf_ICStockBillSub set HQty = HQty - p_SplitQty, HMoney = HPrice * (HQty - p_SplitQty)
    where HInterID = p_HMainID and HEntryID = p_HSubID;
end $$;

-- Gives line (HMainID, HSubID) a new price (and money), recording who changed the bill.
create function h_p_Kf_ICStockBill_ChangePrice(p_HMainID bigint, p_HSubID bigint, p_Price numeric, p_User varchar)
returns void language sql as $$
    update Kf_ICStockBillSub set HPrice = p_Price, HMoney = HQty * p_Price where HInterID = p_HMainID and HEntryID = p_HSubID;
    update Kf_ICStockBillMain set HUpDater = p_User, HUpDateDate = getdate() where HInterID = p_HMainID;
$$;

-- Audit (p_Type 1) or unaudit (any other) of a virtual-warehouse bill posts its lines to the
-- virtual stock (Kf_VirtualICInventory) or takes them back: a receipt (1235) adds to HWHID, an
-- issue (1236) takes from HWHID, a move (1237) takes from HSCWHID and adds to HWHID. Nothing is
-- posted, and HBack is 'N', when a warehouse would be left short.
create function h_p_Kf_VirtualStockBillSub_CheckKF(p_HInterID bigint, p_Type integer)
returns table(HBack varchar, HRemark varchar) language plpgsql as $$
declare sType varchar; iSign integer := case when p_Type = 1 then 1 else -1 end; r record;
begin
    select m.HBillType into sType from Kf_VirtualStockBillMain m where m.HInterID = p_HInterID;
    create temp table if not exists t_VirtualPost (HMaterID bigint, HWHID bigint, HBatchNo varchar, HQty numeric) on commit drop;
    delete from t_VirtualPost;
    insert into t_VirtualPost
    select s.HMaterID, s.HWHID, s.HBatchNo, iSign * s.HQty * case when sType = '1236' then -1 else 1 end
    from Kf_VirtualStockBillSub s where s.HInterID = p_HInterID
    union all
    select s.HMaterID, s.HSCWHID, s.HBatchNo, -iSign * s.HQty
    from Kf_VirtualStockBillSub s where s.HInterID = p_HInterID and sType = '1237';
    for r in
        select d.HMaterID, d.HWHID, d.HBatchNo, sum(d.HQty) as HQty,
               (select coalesce(sum(i.HQty), 0) from Kf_VirtualICInventory i
                 where i.HMaterID = d.HMaterID and i.HWHID = d.HWHID and i.HBatchNo = d.HBatchNo) as HStockQty
        from t_VirtualPost d group by d.HMaterID, d.HWHID, d.HBatchNo
    loop
        if r.HStockQty + r.HQty < 0 then
            return query select 'N'::varchar, ('物料' || r.HMaterID || '虚仓库存不足：库存' || r.HStockQty || '，需' || -r.HQty)::varchar;
            return;
        end if;
    end loop;
    insert into Kf_VirtualICInventory(HMaterID, HWHID, HBatchNo, HQty)
    select d.HMaterID, d.HWHID, d.HBatchNo, d.HQty from t_VirtualPost d;
    return query select 'Y'::varchar, '过账成功'::varchar;
end $$;

-- A handheld virtual-warehouse bill's lines from its scans (KF_PonderationBillMain_Temp rows of
-- the bill's HInterID and type): a line per material, warehouses, batch and source line with the
-- scanned quantity, and the barcodes under it (Kf_VirtualStockBillSub_WMS). Lines of an earlier
-- copy of the bill are replaced.
create function h_p_Kf_VirtualStockBillSub_FromScans(p_HInterID bigint, p_BillType varchar)
returns void language plpgsql as $$
begin
    delete from Kf_VirtualStockBillSub where HInterID = p_HInterID;
    delete from Kf_VirtualStockBillSub_WMS where HInterID = p_HInterID and HBillType = p_BillType;
    insert into Kf_VirtualStockBillSub(HInterID, HEntryID, HMaterID, HWHID, HSPID, HSCWHID, HSCSPID, HBatchNo,
                                       HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HQtyMust, HQty)
    select p_HInterID, row_number() over (order by t.HMaterID, t.HWhID, t.HSCWHID, t.HBatchNo, t.HSourceInterID, t.HSourceEntryID),
           t.HMaterID, t.HWhID, max(t.HStockPlaceID), t.HSCWHID, max(t.HOutStockPlaceID), t.HBatchNo,
           t.HSourceInterID, t.HSourceEntryID, max(t.HSourceBillType), max(t.HSourceBillNo), sum(t.HQty), sum(t.HQty)
    from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBillType = p_BillType and t.HQty <> 0
    group by t.HMaterID, t.HWhID, t.HSCWHID, t.HBatchNo, t.HSourceInterID, t.HSourceEntryID;
    insert into Kf_VirtualStockBillSub_WMS(HInterID, HEntryID, HBillType, HMaterID, HProcID, HWhID, HGroupID, HQty, HBarCode,
                                           HAddr, HMaker, HMakeDate, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo)
    select p_HInterID, s.HEntryID, p_BillType, t.HMaterID, t.HProcID, t.HWhID, t.HGroupID, t.HQty, t.HBarCode,
           t.HAddr, t.HMaker, t.HMakeDate, t.HSourceInterID, t.HSourceEntryID, t.HSourceBillType, t.HSourceBillNo
    from KF_PonderationBillMain_Temp t
    join Kf_VirtualStockBillSub s on s.HInterID = p_HInterID and s.HMaterID = t.HMaterID and s.HWHID = t.HWhID
         and s.HSCWHID = t.HSCWHID and s.HBatchNo = t.HBatchNo and s.HSourceInterID = t.HSourceInterID and s.HSourceEntryID = t.HSourceEntryID
    where t.HInterID = p_HInterID and t.HBillType = p_BillType and t.HQty <> 0;
end $$;

create function h_p_Kf_VirtualStockInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Kf_VirtualStockBillSub_FromScans(p_HInterID, '1235');
$$;

create function h_p_Kf_VirtualStockOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Kf_VirtualStockBillSub_FromScans(p_HInterID, '1236');
$$;

create function h_p_Kf_VirtualStockMoveBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Kf_VirtualStockBillSub_FromScans(p_HInterID, '1237');
$$;

-- A handheld stock bill's lines from its scans (KF_PonderationBillMain_Temp rows of the bill's
-- HInterID and type), as h_p_Kf_VirtualStockBillSub_FromScans does for the virtual warehouse:
-- a line per material, warehouses, batch and source line, and the barcodes under it
-- (Kf_ICStockBillSub_WMS). Lines of an earlier copy of the bill are replaced.
create function h_p_Kf_ICStockBillSub_FromScans(p_HInterID bigint, p_BillType varchar)
returns void language plpgsql as $$
begin
    delete from Kf_ICStockBillSub where HInterID = p_HInterID;
    delete from Kf_ICStockBillSub_WMS where HInterID = p_HInterID and HBillType = p_BillType;
    insert into Kf_ICStockBillSub(HInterID, HEntryID, HMaterID, HWHID, HSPID, HSCWHID, HSCSPID, HBatchNo,
                                  HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HQtyMust, HQty)
    select p_HInterID, row_number() over (order by t.HMaterID, t.HWhID, t.HSCWHID, t.HBatchNo, t.HSourceInterID, t.HSourceEntryID),
           t.HMaterID, t.HWhID, max(t.HStockPlaceID), t.HSCWHID, max(t.HOutStockPlaceID), t.HBatchNo,
           t.HSourceInterID, t.HSourceEntryID, max(t.HSourceBillType), max(t.HSourceBillNo), sum(t.HQty), sum(t.HQty)
    from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBillType = p_BillType and t.HQty <> 0
    group by t.HMaterID, t.HWhID, t.HSCWHID, t.HBatchNo, t.HSourceInterID, t.HSourceEntryID;
    insert into Kf_ICStockBillSub_WMS(HInterID, HEntryID, HBillType, HMaterID, HProcID, HWhID, HGroupID, HQty, HBarCode,
                                      HAddr, HMaker, HMakeDate, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo)
    select p_HInterID, s.HEntryID, p_BillType, t.HMaterID, t.HProcID, t.HWhID, t.HGroupID, t.HQty, t.HBarCode,
           t.HAddr, t.HMaker, t.HMakeDate, t.HSourceInterID, t.HSourceEntryID, t.HSourceBillType, t.HSourceBillNo
    from KF_PonderationBillMain_Temp t
    join Kf_ICStockBillSub s on s.HInterID = p_HInterID and s.HMaterID = t.HMaterID and s.HWHID = t.HWhID
         and s.HSCWHID = t.HSCWHID and s.HBatchNo = t.HBatchNo and s.HSourceInterID = t.HSourceInterID and s.HSourceEntryID = t.HSourceEntryID
    where t.HInterID = p_HInterID and t.HBillType = p_BillType and t.HQty <> 0;
end $$;

-- A move (1207) scanned against move requests.
create function h_p_Kf_MoveStockBillSub_Insert_MoveStockRequest(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1207');
$$;

-- Move request lines (Kf_MoveStockRequestBillSub) take the quantities moved against them.
create function h_p_Kf_UpDateMoveStockRequestRelation_Add(p_HInterID bigint) returns void language sql as $$
    select h_Relation_Post('Kf_MoveStockRequestBillSub', 'Kf_ICStockBillSub', p_HInterID, 1, false);
$$;

-- No stock may be left negative (不能出现负库存): HBack 1 when none of the stock of the bill's
-- materials, warehouses and batches is below zero, else 0 with the first such one.
create function h_p_KF_ICInventoryBarCodeQtyCtrl(p_HInterID bigint)
returns table(HBack integer, HRemark varchar) language plpgsql as $$
declare r record;
begin
    for r in
        select i.HMaterID, i.HWHID, i.HBatchNo, sum(i.HQty) as HQty
        from Kf_ICInventory i
        where exists (select 1 from Kf_ICStockBillSub s where s.HInterID = p_HInterID and s.HMaterID = i.HMaterID
                      and i.HWHID in (s.HWHID, s.HSCWHID) and s.HBatchNo = i.HBatchNo)
        group by i.HMaterID, i.HWHID, i.HBatchNo having sum(i.HQty) < 0
        order by i.HMaterID
    loop
        return query select 0, ('物料' || r.HMaterID || '在仓库' || r.HWHID || '的库存为' || r.HQty || '，不能出现负库存')::varchar;
        return;
    end loop;
    return query select 1, ''::varchar;
end $$;

-- A red (returned) sales issue scanned against sales return notices: the same lines as a blue
-- one (HRedBlueFlag on the header tells them apart), and the notice lines take the quantities.
create function h_p_Kf_SellOutBillSub_Red_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Kf_ICStockBillSub_FromScans(p_HInterID, '1205');
$$;

create function h_p_Xs_UpDateSeOutStockBackRelation_Add(p_HInterID bigint) returns void language sql as $$
    select h_p_Xs_UpDateSeOutStockRelation_Back_Add(p_HInterID);
$$;

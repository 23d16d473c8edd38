-- Handheld scanning by barcode stock and first-in-first-out (KF_PonderationBillMain_Temp_Ctl/_View and
-- their audit forms): stock kept by barcode, FIFO picking lists (Kf_ICInventory_FIFO_Tmp), change-box
-- and complement source bills, and the customer checks of barcodes.

-- Stock by barcode, as far as it can be told here: a barcode (Gy_BarCodeBill, its material, batch and
-- quantity) is in stock where its material's batch is in stock (Kf_ICInventory), at most that much.
create function IFBarCode_Stock()
returns table(HItemID bigint, HBarCode varchar, HMaterID bigint, HBatchNo varchar, HWHID bigint, HSPID bigint, HQty numeric)
language sql stable as $$
    select b.HItemID, b.HBarCode, b.HMaterID, coalesce(b.HBatchNo, ''), i.HWHID, i.HSPID, least(b.HQty, i.HQty)
    from Gy_BarCodeBill b
    join (select k.HMaterID, k.HWHID, k.HSPID, k.HBatchNo, sum(k.HQty) as HQty from Kf_ICInventory k
          group by k.HMaterID, k.HWHID, k.HSPID, k.HBatchNo having sum(k.HQty) > 0) i
      on i.HMaterID = b.HMaterID and i.HBatchNo = coalesce(b.HBatchNo, '')
    where b.HBarCode <> '' and b.HQty > 0;
$$;

-- The barcode stock lists, p_Where (' and ...', on the list's columns) narrowing them: by material and
-- warehouse (_Mater_Main), by barcode (_Mater_Sub), by stock place (_SP_Main), by material and batch
-- in a stock place (_SP_Sub).
create function h_p_KF_ICInventory_BarCodeMater_Main(p_Where varchar)
returns table(HMaterID bigint, HMaterNumber varchar, HMaterName varchar, HWHID bigint, HBarCodeCount bigint, HQty numeric)
language plpgsql as $$
begin
    return query execute 'select * from (select s.HMaterID, max(m.HNumber)::varchar as HMaterNumber, max(m.HName)::varchar as HMaterName,
                                 s.HWHID, count(distinct s.HBarCode) as HBarCodeCount, sum(s.HQty) as HQty
                          from IFBarCode_Stock() s left join Gy_Material m on m.HItemID = s.HMaterID
                          group by s.HMaterID, s.HWHID) x where true ' || coalesce(p_Where, '') || ' order by HMaterID, HWHID';
end $$;

create function h_p_KF_ICInventory_BarCodeMater_Sub(p_Where varchar)
returns table(HBarCode varchar, HMaterID bigint, HMaterNumber varchar, HMaterName varchar, HWHID bigint, HSPID bigint,
              HBatchNo varchar, HQty numeric)
language plpgsql as $$
begin
    return query execute 'select * from (select s.HBarCode, s.HMaterID, m.HNumber::varchar as HMaterNumber, m.HName::varchar as HMaterName,
                                 s.HWHID, s.HSPID, s.HBatchNo, s.HQty
                          from IFBarCode_Stock() s left join Gy_Material m on m.HItemID = s.HMaterID) x where true '
                         || coalesce(p_Where, '') || ' order by HMaterID, HBatchNo, HBarCode';
end $$;

create function h_p_KF_ICInventory_BarCodeSP_Main(p_Where varchar)
returns table(HWHID bigint, HSPID bigint, HSPName varchar, HBarCodeCount bigint, HQty numeric)
language plpgsql as $$
begin
    return query execute 'select * from (select s.HWHID, s.HSPID, max(p.HName)::varchar as HSPName,
                                 count(distinct s.HBarCode) as HBarCodeCount, sum(s.HQty) as HQty
                          from IFBarCode_Stock() s left join Gy_StockPlace p on p.HItemID = s.HSPID
                          group by s.HWHID, s.HSPID) x where true ' || coalesce(p_Where, '') || ' order by HWHID, HSPID';
end $$;

create function h_p_KF_ICInventory_BarCodeSP_Sub(p_Where varchar)
returns table(HWHID bigint, HSPID bigint, HMaterID bigint, HMaterNumber varchar, HMaterName varchar, HBatchNo varchar,
              HBarCodeCount bigint, HQty numeric)
language plpgsql as $$
begin
    return query execute 'select * from (select s.HWHID, s.HSPID, s.HMaterID, max(m.HNumber)::varchar as HMaterNumber,
                                 max(m.HName)::varchar as HMaterName, s.HBatchNo, count(distinct s.HBarCode) as HBarCodeCount, sum(s.HQty) as HQty
                          from IFBarCode_Stock() s left join Gy_Material m on m.HItemID = s.HMaterID
                          group by s.HWHID, s.HSPID, s.HMaterID, s.HBatchNo) x where true ' || coalesce(p_Where, '')
                         || ' order by HWHID, HSPID, HMaterID, HBatchNo';
end $$;

-- The lines of the K3 source bill of kind p_SourceBillType numbered p_SourceBillNo (whole, or a part of
-- it, as IFK3_SourceBill_ToScanList finds it): what is left of each; none when the number is not one bill.
create function IFK3_SourceBill_Lines(p_SourceBillNo varchar, p_SourceBillType varchar)
returns table(HSourceInterID bigint, HSourceEntryID bigint, HSourceBillNo varchar, HMaterID bigint, HQty numeric)
language plpgsql as $$
declare
    k record;
    v_IDs bigint[];
    v_Where varchar := '($2 not in (''71'', ''1007105'') or b.FTranType::varchar = $2)';
begin
    select * into k from IFK3_SourceKind(p_SourceBillType);
    if k.K3Main is null then return; end if;
    execute format('select array_agg(b.FInterID) from k3.%s b where b.FBillNo = $1 and %s', k.K3Main, v_Where)
    into v_IDs using p_SourceBillNo, p_SourceBillType;
    if v_IDs is null then
        execute format('select array_agg(b.FInterID) from k3.%s b where b.FBillNo like ''%%'' || $1 || ''%%'' and %s', k.K3Main, v_Where)
        into v_IDs using p_SourceBillNo, p_SourceBillType;
    end if;
    if coalesce(array_length(v_IDs, 1), 0) <> 1 then return; end if;
    return query execute format('select b.FInterID::bigint, e.FEntryID::bigint, b.FBillNo::varchar, e.FItemID::bigint,
                                        (e.%s - coalesce(e.FStockQty, 0))::numeric
                                 from k3.%s b join k3.%s e on e.FInterID = b.FInterID where b.FInterID = $1 order by e.FEntryID',
                                k.K3Qty, k.K3Main, k.K3Entry)
    using v_IDs[1];
end $$;

-- The FIFO picking list of bill p_HInterID / p_HBillNo for the K3 source bill's lines, from warehouse
-- p_HWHID: for each material, its stock oldest batch first (batch, then the older barcode) until what
-- the source wants (HSumQtyMust, summed over its lines) is covered. p_ByBarCode: a line per barcode, HQty
-- what may be scanned of it; else a line per stock place and batch, HQty 0 (open), HSumQtyMust what
-- is to be taken there. The lines carry the material's first source line. 1 when the number is not
-- one bill, else 9.
create function IFFIFO_List_Add(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_HWHID bigint, p_ByBarCode boolean)
returns integer language plpgsql as $$
begin
    if not exists (select 1 from IFK3_SourceBill_Lines(p_SourceBillNo, p_SourceBillType)) then return 1; end if;
    if p_ByBarCode then
        insert into Kf_ICInventory_FIFO_Tmp(HInterID, HBillNo, HBillType, HMaterID, HQty, HWHID, HSPID, HSumQtyMust, HSourceInterID,
                                            HSourceEntryID, HSourceBillType, HSourceBillNo, HBatchNo, HBarCode)
        select p_HInterID, p_HBillNo, p_HBillType, n.HMaterID, least(s.HQty, n.HNeed - s.HBefore), s.HWHID, s.HSPID, n.HNeed,
               n.HSourceInterID, n.HSourceEntryID, p_SourceBillType, n.HSourceBillNo, s.HBatchNo, s.HBarCode
        from (select l.HMaterID, sum(l.HQty) as HNeed, min(l.HSourceInterID) as HSourceInterID, min(l.HSourceEntryID) as HSourceEntryID,
                     min(l.HSourceBillNo) as HSourceBillNo
              from IFK3_SourceBill_Lines(p_SourceBillNo, p_SourceBillType) l group by l.HMaterID) n
        join lateral (select b.*, sum(b.HQty) over (order by b.HBatchNo, b.HItemID, b.HSPID) - b.HQty as HBefore
                      from IFBarCode_Stock() b where b.HMaterID = n.HMaterID and b.HWHID = p_HWHID) s on s.HBefore < n.HNeed;
    else
        insert into Kf_ICInventory_FIFO_Tmp(HInterID, HBillNo, HBillType, HMaterID, HQty, HWHID, HSPID, HSumQtyMust, HSourceInterID,
                                            HSourceEntryID, HSourceBillType, HSourceBillNo, HBatchNo, HBarCode)
        select p_HInterID, p_HBillNo, p_HBillType, n.HMaterID, 0, p_HWHID, s.HSPID, least(s.HQty, n.HNeed - s.HBefore),
               n.HSourceInterID, n.HSourceEntryID, p_SourceBillType, n.HSourceBillNo, s.HBatchNo, ''
        from (select l.HMaterID, sum(l.HQty) as HNeed, min(l.HSourceInterID) as HSourceInterID, min(l.HSourceEntryID) as HSourceEntryID,
                     min(l.HSourceBillNo) as HSourceBillNo
              from IFK3_SourceBill_Lines(p_SourceBillNo, p_SourceBillType) l group by l.HMaterID) n
        join lateral (select i.HSPID, i.HBatchNo, i.HQty, sum(i.HQty) over (order by i.HBatchNo, i.HSPID) - i.HQty as HBefore
                      from (select k.HSPID, k.HBatchNo, sum(k.HQty) as HQty from Kf_ICInventory k
                            where k.HMaterID = n.HMaterID and k.HWHID = p_HWHID group by k.HSPID, k.HBatchNo having sum(k.HQty) > 0) i) s
          on s.HBefore < n.HNeed;
    end if;
    return 9;
end $$;

-- A handheld bill started from a K3 source bill, picked first-in-first-out from warehouse p_HWHID: its
-- source lines on the scan list (as h_p_OBDAREX_SourceBill_Check_Add) and its FIFO list by barcode,
-- which AddNew_FIFO scans against. 1 when the number is not one bill; 9 when added.
create function h_p_K3_SourceBill_Check_FIFO_Add(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_HWHID bigint)
returns table(HBack integer) language plpgsql as $$
declare r integer;
begin
    r := IFK3_SourceBill_ToScanList(false, false, p_HInterID, p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, '0');
    if r = 9 then
        r := IFFIFO_List_Add(p_HInterID, p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, p_HWHID, true);
    end if;
    return query select r;
end $$;

-- The same for the second linked system, by bill number only (no interior id is given: the bill's scan
-- lines' one, if any): its FIFO list by stock place and batch, which AddNew_sQty_FIFO scans against.
create function h_p_OBDAREX_SourceBill_Check_FIFO_Add(p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_HWHID bigint)
returns table(HBack integer) language sql as $$
    select IFFIFO_List_Add(coalesce((select max(t.HInterID) from KF_PonderationBillMain_Temp t
                                     where t.HBillNo = p_HBillNo and t.HBillType = p_HBillType), 0),
                           p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, p_HWHID, false);
$$;

-- The bill's scans against its FIFO list (lines not struck off, HlineStatus 0): 1 and why when a
-- barcode scanned is not on the list or is scanned beyond what the list gives of it; else 0.
create function h_p_Kf_ICInventory_FIFO_Tmp_Check(p_HInterID bigint, p_BillType varchar)
returns table(HBack integer, HRemark varchar) language sql as $$
    select coalesce(max(1), 0), coalesce(max(e.HRemark), '正常！')::varchar from (
        select case when f.HBarCode is null then '条码' || t.HBarCode || '不在先进先出清单上！'
                    else '条码' || t.HBarCode || '扫描数量超过先进先出清单数量！' end as HRemark
        from (select t.HBarCode, sum(t.HQty) as HQty from KF_PonderationBillMain_Temp t
              where t.HInterID = p_HInterID and t.HBillType = p_BillType and t.HBarCode <> '' group by t.HBarCode) t
        left join (select f.HBarCode, sum(f.HQty) as HQty from Kf_ICInventory_FIFO_Tmp f
                   where f.HInterID = p_HInterID and f.HBillType = p_BillType and f.HlineStatus = 0 group by f.HBarCode) f
          on f.HBarCode = t.HBarCode
        where f.HBarCode is null or t.HQty > f.HQty
        limit 1) e;
$$;

-- The FIFO list of a bill (by interior id, or _Bill by number), lines not struck off, with what has been
-- scanned of each barcode on the bill (HScanQty).
create function h_p_KF_PonderationBillMain_Temp_FIFO(p_HInterID bigint, p_BillType varchar)
returns table(HInterID bigint, HBillNo varchar, HMaterID bigint, HWHID bigint, HSPID bigint, HBatchNo varchar, HBarCode varchar,
              HQty numeric, HSumQtyMust numeric, HSourceInterID bigint, HSourceEntryID bigint, HSourceBillNo varchar, HScanQty numeric)
language sql as $$
    select f.HInterID, f.HBillNo, f.HMaterID, f.HWHID, f.HSPID, f.HBatchNo, f.HBarCode, f.HQty, f.HSumQtyMust, f.HSourceInterID,
           f.HSourceEntryID, f.HSourceBillNo,
           coalesce((select sum(t.HQty) from KF_PonderationBillMain_Temp t where t.HInterID = f.HInterID and t.HBillType = f.HBillType
                     and t.HBarCode = f.HBarCode and f.HBarCode <> ''), 0)
    from Kf_ICInventory_FIFO_Tmp f where f.HInterID = p_HInterID and f.HBillType = p_BillType and f.HlineStatus = 0
    order by f.HMaterID, f.HBatchNo, f.HBarCode;
$$;

create function h_p_KF_PonderationBillMain_Temp_FIFO_Bill(p_HBillNo varchar, p_BillType varchar)
returns table(HInterID bigint, HBillNo varchar, HMaterID bigint, HWHID bigint, HSPID bigint, HBatchNo varchar, HBarCode varchar,
              HQty numeric, HSumQtyMust numeric, HSourceInterID bigint, HSourceEntryID bigint, HSourceBillNo varchar, HScanQty numeric)
language sql as $$
    select q.* from (select distinct f.HInterID from Kf_ICInventory_FIFO_Tmp f
                     where f.HBillNo = p_HBillNo and f.HBillType = p_BillType and f.HlineStatus = 0) b
    cross join lateral h_p_KF_PonderationBillMain_Temp_FIFO(b.HInterID, p_BillType) q;
$$;

-- The bill's scans (all types of interior id p_HInterID) still in stock once matched in full: 0 when
-- each material and batch scanned out of a warehouse (and stock place, if given) is held there at least
-- as much (Kf_ICInventory); else 1.
create function h_p_Kf_CheckStockBill_ICInventory(p_HInterID bigint)
returns table(HBack integer, HRemark varchar) language sql as $$
    select case when count(*) = 0 then 0 else 1 end,
           case when count(*) = 0 then '' else '库存不足！' end::varchar
    from (select t.HMaterID, t.HWhID, t.HStockPlaceID, t.HBatchNo, sum(t.HQty) as HQty from KF_PonderationBillMain_Temp t
          where t.HInterID = p_HInterID and t.HQty > 0 and t.HWhID <> 0
          group by t.HMaterID, t.HWhID, t.HStockPlaceID, t.HBatchNo) t
    where t.HQty > coalesce((select sum(i.HQty) from Kf_ICInventory i where i.HMaterID = t.HMaterID and i.HWHID = t.HWhID
                             and (t.HStockPlaceID = 0 or i.HSPID = t.HStockPlaceID) and i.HBatchNo = t.HBatchNo), 0);
$$;

-- A change-box (换箱) handheld bill: the K3 source bill's lines on the scan list as for
-- h_p_OBDAREX_SourceBill_Check_Add, tied to the change-box bill p_InterID / p_BillNo (HRelationInterID,
-- HRelationBillNo) and its maker. 1 when the number is not one bill; 9 when added.
create function h_p_K3_SourceBill_Check_ChangeBox_Add(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_RedBlueFlag varchar, p_InterID bigint, p_BillNo varchar, p_Maker varchar)
returns table(HBack integer) language plpgsql as $$
declare r integer;
begin
    r := IFK3_SourceBill_ToScanList(false, false, p_HInterID, p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, p_RedBlueFlag);
    if r = 9 then
        update KF_PonderationBillMain_Temp t set HRelationInterID = p_InterID, HRelationBillNo = p_BillNo, HMaker = p_Maker
        where t.HInterID = p_HInterID and t.HBillType = p_HBillType and t.HRelationInterID = 0;
    end if;
    return query select r;
end $$;

-- The handheld (and audit) bills of a type being scanned, as h_p_KF_GetPonderationBillMain_TempList,
-- with the change-box bill each is tied to.
create function h_p_KF_GetPonderationBillMain_TempList_ChangeBox(p_BillType varchar, p_Where varchar)
returns table(HInterID bigint, HBillNo varchar, HBillType varchar, HMaker varchar, HMakeDate timestamp, HQtyMust numeric, HQty numeric,
              HRelationInterID bigint, HRelationBillNo varchar)
language plpgsql as $$
begin
    return query execute 'select t.HInterID, max(t.HBillNo)::varchar, t.HBillType::varchar, max(t.HMaker)::varchar, max(t.HMakeDate)::timestamp,
                                 sum(t.HQtyMust)::numeric, sum(t.HQty)::numeric, max(t.HRelationInterID)::bigint, max(t.HRelationBillNo)::varchar
                          from KF_PonderationBillMain_Temp t where t.HBillType = $1 ' || coalesce(p_Where, '') ||
                         ' group by t.HInterID, t.HBillType order by t.HInterID'
    using p_BillType;
end $$;

create function h_p_KF_GetPonderationBillMain_Audit_TempList_ChangeBox(p_BillType varchar, p_Where varchar)
returns table(HInterID bigint, HBillNo varchar, HBillType varchar, HMaker varchar, HMakeDate timestamp, HQtyMust numeric, HQty numeric,
              HRelationInterID bigint, HRelationBillNo varchar)
language plpgsql as $$
begin
    return query execute 'select t.HInterID, max(t.HBillNo)::varchar, t.HBillType::varchar, max(t.HMaker)::varchar, max(t.HMakeDate)::timestamp,
                                 sum(t.HQtyMust)::numeric, sum(t.HQty)::numeric, max(t.HRelationInterID)::bigint, max(t.HRelationBillNo)::varchar
                          from KF_PonderationBillMain_Audit_Temp t where t.HBillType = $1 ' || coalesce(p_Where, '') ||
                         ' group by t.HInterID, t.HBillType order by t.HInterID'
    using p_BillType;
end $$;

-- A complement issue (补料) from a production BOM (copied here by h_p_WMS_ERPSourceBillToLocal): its
-- lines on the scan list as h_p_IF_SourceBill_Check_Add does (2: not one bill; 1: on the list already;
-- 9: added), by p_Maker, each wanting what p_PPQty more of the BOM's production order's product takes
-- of it (the line's quantity for the order's quantity, in proportion; p_PPQty 0: what is left of the
-- line). 1 too when the plan mode chosen is not the production order's (K3 ICMO.FPlanMode).
create function h_p_WMS_PPBOMComplementQTY(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_RedBlueFlag varchar, p_Maker varchar, p_PPQty numeric, p_PlanMode bigint)
returns table(HBack integer) language plpgsql as $$
declare
    r integer;
    v_IDs bigint[];
    v_PlanMode numeric;
    v_Qty numeric;
begin
    select array_agg(m.HInterID) into v_IDs from Sc_ppbomBillmain m where m.HBillNo = p_SourceBillNo;
    if v_IDs is null then
        select array_agg(m.HInterID) into v_IDs from Sc_ppbomBillmain m where m.HBillNo like '%' || p_SourceBillNo || '%';
    end if;
    if coalesce(array_length(v_IDs, 1), 0) = 1 then
        select i.FPlanMode, i.Fauxqty into v_PlanMode, v_Qty from k3.PPBOM b join k3.ICMO i on i.FInterID = b.FICMOInterID where b.FInterID = v_IDs[1];
        if v_PlanMode <> p_PlanMode then return query select 1; return; end if;
    end if;
    select c.HBack into r from h_p_IF_SourceBill_Check_Add(p_HInterID, p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, p_RedBlueFlag) c;
    if r = 9 then
        update KF_PonderationBillMain_Temp t set HMaker = p_Maker,
               HQtyMust = case when p_PPQty > 0 and coalesce(v_Qty, 0) > 0 then s.HQtyMust * p_PPQty / v_Qty else t.HQtyMust end
        from Sc_PPBomBillSub s
        where t.HInterID = p_HInterID and t.HBillType = p_HBillType and s.HInterID = t.HSourceInterID and s.HEntryID = t.HSourceEntryID;
    end if;
    return query select r;
end $$;

-- A barcode checked against a customer's own number for the product (sCPStr, read off the customer's
-- label): HBack 0 when the barcode's material carries that number for the customer (Gy_CusNumberRelation);
-- else 1 and why.
create function h_p_CheakBarCodeAndCP(p_HCusID bigint, p_CPStr varchar, p_BarCode varchar)
returns table(HBack integer, HBackRemark varchar) language sql as $$
    select case when r.HMaterID is not null then 0 else 1 end,
           case when b.HBarCode is null then '条码不存在！'
                when r.HMaterID is null then '条码物料与客户料号不符！' else '' end::varchar
    from (select 1) x
    left join Gy_BarCodeBill b on b.HBarCode = p_BarCode
    left join lateral (select c.HMaterID from Gy_CusNumberRelation c where c.HCusID = p_HCusID and c.HMaterID = b.HMaterID
                       and c.HCusRelationNumber = p_CPStr limit 1) r on true
    limit 1;
$$;

-- The barcodes scanned on a handheld bill with the customer of each one's source delivery notice
-- (K3 SEOutStock), so a bill gathering several notices shows whether they are for more than one customer.
create view h_v_K3_GetCusAndBarCodeList as
select t.HInterID, t.HBillNo, t.HBillType, t.HBarCode, t.HMaterID, t.HQty, t.HSourceInterID, t.HSourceEntryID, t.HSourceBillNo,
       t.HSourceBillType, coalesce(s.FCustID, 0) as HCusID
from KF_PonderationBillMain_Temp t
left join k3.SEOutStock s on s.FInterID = t.HSourceInterID and t.HSourceBillType = '83'
where t.HBarCode <> '';

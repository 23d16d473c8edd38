-- Weighing / scanning (KF_PonderationBillMain_Temp_Ctl): a handheld bill started from a K3 source
-- bill, and barcodes scanned into it.

-- The K3 source-bill kinds (K3 FTranType) a handheld bill is scanned against: the K3 tables, and the
-- local tables the source is copied into (the warehouse bills' relation procedures post to them).
create function IFK3_SourceKind(p_Type varchar)
returns table(K3Main varchar, K3Entry varchar, K3Qty varchar, LocalMain varchar, LocalSub varchar, LocalQty varchar)
language sql immutable as $$
    select a, b, c, d, e, f from (values
        ('72', 'POInStock', 'POInStockEntry', 'FQty', 'Cg_POInStockBillMain', 'Cg_POInStockBillSub', 'HQty'),
        ('71', 'POOrder', 'POOrderEntry', 'FQty', 'Cg_POOrderBillMain', 'Cg_POOrderBillSub', 'HQty'),
        ('1007105', 'POOrder', 'POOrderEntry', 'FQty', 'WW_EntrustOrderBillMain', 'WW_EntrustOrderBillSub', 'HQty'),
        ('83', 'SEOutStock', 'SEOutStockEntry', 'FQty', 'Xs_SeOutStockBillMain', 'Xs_SeOutStockBillSub', 'HQty'),
        ('88', 'PPBOM', 'PPBOMEntry', 'FQtyMust', 'Sc_ppbomBillmain', 'Sc_PPBomBillSub', 'HQtyMust')
    ) k(t, a, b, c, d, e, f) where k.t = p_Type;
$$;

-- The K3 source bills of kind p_BillType numbered p_BillNo (or a part of it), copied into the local
-- tables with their K3 ids (header and lines), unless they are there already.
create function h_p_WMS_ERPSourceBillToLocal(p_BillNo varchar, p_BillType varchar)
returns void language plpgsql as $$
declare k record;
begin
    select * into k from IFK3_SourceKind(p_BillType);
    if k.K3Main is null then return; end if;
    execute format('insert into %s(HInterID, HBillNo) select b.FInterID, b.FBillNo from k3.%s b
                    where b.FBillNo like ''%%'' || $1 || ''%%'' and ($2 not in (''71'', ''1007105'') or b.FTranType::varchar = $2)
                      and not exists (select 1 from %s m where m.HInterID = b.FInterID)', k.LocalMain, k.K3Main, k.LocalMain)
    using p_BillNo, p_BillType;
    execute format('insert into %s(HInterID, HEntryID, HMaterID, %s) select e.FInterID, e.FEntryID, e.FItemID, e.%s
                    from k3.%s b join k3.%s e on e.FInterID = b.FInterID
                    where b.FBillNo like ''%%'' || $1 || ''%%'' and ($2 not in (''71'', ''1007105'') or b.FTranType::varchar = $2)
                      and not exists (select 1 from %s s where s.HInterID = e.FInterID and s.HEntryID = e.FEntryID)',
                   k.LocalSub, k.LocalQty, k.K3Qty, k.K3Main, k.K3Entry, k.LocalSub)
    using p_BillNo, p_BillType;
end $$;

-- The source bill scanned for handheld bill p_HInterID: its lines put on the bill's scan list as
-- source lines (HQtyMust what is left of the line, HQty 0). HBack 9 when added; 1 when the source
-- is on the list already; 2 when the number given (whole, or a part of it) is not one source bill.
create function h_p_IF_SourceBill_Check_Add(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar,
    p_SourceBillNo varchar, p_SourceBillType varchar, p_RedBlueFlag varchar)
returns table(HBack integer) language plpgsql as $$
declare
    k record;
    v_IDs bigint[];
begin
    select * into k from IFK3_SourceKind(p_SourceBillType);
    if k.LocalMain is null then return query select 2; return; end if;
    execute format('select array_agg(HInterID) from %s where HBillNo = $1', k.LocalMain) into v_IDs using p_SourceBillNo;
    if v_IDs is null then
        execute format('select array_agg(HInterID) from %s where HBillNo like ''%%'' || $1 || ''%%''', k.LocalMain) into v_IDs using p_SourceBillNo;
    end if;
    if coalesce(array_length(v_IDs, 1), 0) <> 1 then return query select 2; return; end if;
    if exists (select 1 from KF_PonderationBillMain_Temp t where t.HInterID = p_HInterID and t.HBillType = p_HBillType
               and t.HSourceInterID = v_IDs[1]) then
        return query select 1; return;
    end if;
    execute format('insert into KF_PonderationBillMain_Temp(HInterID, HBillNo, HBillType, HMaterID, HQtyMust, HQty, HSourceInterID,
                        HSourceEntryID, HSourceBillNo, HSourceBillType, HRedBlueFlag, HMakeDate)
                    select $1, $2, $3, s.HMaterID, s.%s - coalesce(s.HRelationQty, 0), 0, s.HInterID, s.HEntryID, m.HBillNo, $4,
                           case when $5 in (''1'', ''True'') then 1 else 0 end, getdate()
                    from %s m join %s s on s.HInterID = m.HInterID where m.HInterID = $6', k.LocalQty, k.LocalMain, k.LocalSub)
    using p_HInterID, p_HBillNo, p_HBillType, p_SourceBillType, p_RedBlueFlag, v_IDs[1];
    return query select 9;
end $$;

-- A barcode scanned into handheld bill p_HInterID, in warehouse p_HWhID, against a source line: its
-- material and batch, and what is left of its quantity (as h_p_IF_IsBarCode gives it).
create function h_p_KF_PonderationBillMain_Temp_Add(p_HInterID bigint, p_HWhID bigint, p_HBillType varchar, p_HBarCode varchar,
    p_HSourceInterID bigint, p_HSourceEntryID bigint, p_HSourceBillType varchar, p_HMaker varchar)
returns void language sql as $$
    insert into KF_PonderationBillMain_Temp(HInterID, HBillType, HBarCode, HMaterID, HBatchNo, HQty, HWhID, HSourceInterID,
                                            HSourceEntryID, HSourceBillType, HMaker, HMakeDate)
    select p_HInterID, p_HBillType, b.HBarCode, b.HMaterID, coalesce(b.HBatchNo, ''),
           b.HQty - coalesce((select sum(t.HQty) from KF_PonderationBillMain_Temp t where t.HBarCode = b.HBarCode), 0), p_HWhID, p_HSourceInterID,
           p_HSourceEntryID, p_HSourceBillType, p_HMaker, getdate()
    from Gy_BarCodeBill b
    where b.HBarCode = p_HBarCode;
$$;

-- Stock of a scanned barcode's material (Gy_BarCodeBill.HMaterID): here (Kf_ICInventory, HQty), in a
-- warehouse, stock place (0: any) and batch; no row for a barcode not on record.
create function h_p_KF_ICInventory_WMS(p_BarCode varchar, p_HWHID bigint, p_HSPID bigint, p_HAuxPropID bigint,
    p_BatchNo varchar, p_MTONo varchar)
returns table(HQty numeric) language sql as $$
    select coalesce((select sum(i.HQty) from Kf_ICInventory i where i.HMaterID = b.HMaterID and i.HWHID = p_HWHID
                     and (p_HSPID = 0 or i.HSPID = p_HSPID) and i.HBatchNo = p_BatchNo), 0)
    from Gy_BarCodeBill b where b.HBarCode = p_BarCode;
$$;

-- ... and in K3 (k3.ICInventory, all batches) in the warehouse.
create function h_p_IF_ICInventory(p_BarCode varchar, p_HWHID bigint, p_HSPID bigint)
returns table(HQty numeric) language sql as $$
    select coalesce((select sum(i.FQty) from k3.ICInventory i where i.FItemID = b.HMaterID and i.FStockID = p_HWHID), 0)
    from Gy_BarCodeBill b where b.HBarCode = p_BarCode;
$$;

-- Where the barcode's material (and batch) is in stock here: the given warehouse and stock place, or
-- (0) the one holding the most; HKFQty its stock there. No row when it is in stock nowhere.
create function h_p_KF_ICInventory_WMS_GetWHAndSP(p_HInterID bigint, p_BillType varchar, p_BarCode varchar,
    p_HWHID bigint, p_HSPID bigint)
returns table(HWhID bigint, HSPID bigint, HKFQty numeric) language sql as $$
    select i.HWHID, i.HSPID, sum(i.HQty)
    from Gy_BarCodeBill b join Kf_ICInventory i on i.HMaterID = b.HMaterID and i.HBatchNo = coalesce(b.HBatchNo, '')
    where b.HBarCode = p_BarCode and (p_HWHID = 0 or i.HWHID = p_HWHID) and (p_HSPID = 0 or i.HSPID = p_HSPID)
    group by i.HWHID, i.HSPID having sum(i.HQty) > 0
    order by sum(i.HQty) desc limit 1;
$$;

-- ... and its K3 stock in that warehouse (HKFQty).
create function h_p_IF_ICInventory_WMS_GetWHAndSP(p_HInterID bigint, p_BillType varchar, p_BarCode varchar,
    p_HWHID bigint, p_HSPID bigint)
returns table(HWhID bigint, HSPID bigint, HKFQty numeric) language sql as $$
    select p_HWHID, p_HSPID, q.HQty from h_p_IF_ICInventory(p_BarCode, p_HWHID, p_HSPID) q;
$$;

-- A row when the barcode's material is in stock here anywhere.
create function h_p_KF_ICInventory_WMS_GetWHAndSPAndBC(p_HInterID bigint, p_BarCode varchar)
returns table(HWhID bigint, HSPID bigint, HKFQty numeric) language sql as $$
    select * from h_p_KF_ICInventory_WMS_GetWHAndSP(p_HInterID, '', p_BarCode, 0, 0);
$$;

-- Stock of a material in a warehouse, by stock place and batch.
create function h_p_KF_ICInventoryByMaterID(p_HMaterID bigint, p_HWhID bigint)
returns table(HMaterID bigint, HWHID bigint, HSPID bigint, HBatchNo varchar, HQty numeric) language sql as $$
    select i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo, sum(i.HQty) from Kf_ICInventory i
    where i.HMaterID = p_HMaterID and i.HWHID = p_HWhID
    group by i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo;
$$;

-- A barcode of p_Qty scanned for the bill: a row (HQtyMust, what its source lines of the barcode's
-- material still want) when p_Qty is more than that; none when it fits.
create function h_p_Kf_CheckBarCodeQty(p_HInterID bigint, p_BillType varchar, p_BatchNo varchar, p_BarCode varchar, p_Qty numeric)
returns table(HQtyMust numeric) language sql as $$
    select q.HQtyMust from (
        select sum(t.HQtyMust) - sum(t.HQty) as HQtyMust
        from KF_PonderationBillMain_Temp t join Gy_BarCodeBill b on b.HBarCode = p_BarCode and b.HMaterID = t.HMaterID
        where t.HInterID = p_HInterID and t.HBillType = p_BillType) q
    where p_Qty > q.HQtyMust;
$$;

-- The bill's lines as its save will make them (h_p_Kf_ICStockBillSub_FromScans): a line per material,
-- warehouses, batch and source line, with the quantity wanted and scanned.
create function h_p_KF_PonderationBillMain_Temp_Sub(p_HInterID bigint, p_BillType varchar)
returns table(HMaterID bigint, HWhID bigint, HSCWHID bigint, HBatchNo varchar, HSourceInterID bigint, HSourceEntryID bigint,
              HSourceBillNo varchar, HQtyMust numeric, HQty numeric) language sql as $$
    select t.HMaterID, max(t.HWhID), max(t.HSCWHID), t.HBatchNo, t.HSourceInterID, t.HSourceEntryID, max(t.HSourceBillNo),
           sum(t.HQtyMust), sum(t.HQty)
    from KF_PonderationBillMain_Temp t where t.HInterID = p_HInterID and t.HBillType = p_BillType
    group by t.HMaterID, t.HBatchNo, t.HSourceInterID, t.HSourceEntryID;
$$;

-- The handheld bills of a type being scanned (not yet saved), with p_Where (' and ...', on the scan
-- lines' columns) narrowing them.
create function h_p_KF_GetPonderationBillMain_TempList(p_BillType varchar, p_Where varchar)
returns table(HInterID bigint, HBillNo varchar, HBillType varchar, HMaker varchar, HMakeDate timestamp, HQtyMust numeric, HQty numeric)
language plpgsql as $$
begin
    return query execute 'select t.HInterID, max(t.HBillNo)::varchar, t.HBillType::varchar, max(t.HMaker)::varchar, max(t.HMakeDate)::timestamp,
                                 sum(t.HQtyMust)::numeric, sum(t.HQty)::numeric
                          from KF_PonderationBillMain_Temp t where t.HBillType = $1 ' || coalesce(p_Where, '') ||
                         ' group by t.HInterID, t.HBillType order by t.HInterID'
    using p_BillType;
end $$;

-- A barcode scanned into handheld bill p_HInterID against the given source line (no warehouse).
create function h_p_KF_PonderationBillMain_Temp_Add_Select(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar,
    p_HBarCode varchar, p_HMaker varchar, p_HSourceInterID bigint, p_HSourceEntryID bigint)
returns void language sql as $$
    insert into KF_PonderationBillMain_Temp(HInterID, HBillNo, HBillType, HBarCode, HMaterID, HBatchNo, HQty, HSourceInterID,
                                            HSourceEntryID, HSourceBillNo, HSourceBillType, HMaker, HMakeDate)
    select p_HInterID, p_HBillNo, p_HBillType, b.HBarCode, b.HMaterID, coalesce(b.HBatchNo, ''),
           b.HQty - coalesce((select sum(t.HQty) from KF_PonderationBillMain_Temp t where t.HBarCode = b.HBarCode), 0),
           p_HSourceInterID, p_HSourceEntryID,
           (select max(t.HSourceBillNo) from KF_PonderationBillMain_Temp t where t.HInterID = p_HInterID and t.HBillType = p_HBillType
            and t.HSourceInterID = p_HSourceInterID and t.HSourceEntryID = p_HSourceEntryID),
           (select max(t.HSourceBillType) from KF_PonderationBillMain_Temp t where t.HInterID = p_HInterID and t.HBillType = p_HBillType
            and t.HSourceInterID = p_HSourceInterID and t.HSourceEntryID = p_HSourceEntryID),
           p_HMaker, getdate()
    from Gy_BarCodeBill b where b.HBarCode = p_HBarCode;
$$;

-- A barcode scanned into an issue (or red) bill from/to the given warehouses and stock places, against
-- the bill's first source line of the barcode's material that still wants some (else its first one).
create function h_p_KF_PonderationBillMain_Temp_Add_Sell(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar,
    p_HBarCode varchar, p_HWhID bigint, p_HSPID bigint, p_HSCWHID bigint, p_HSCSPID bigint, p_HMaker varchar, p_HRedBlueFlag integer)
returns void language sql as $$
    insert into KF_PonderationBillMain_Temp(HInterID, HBillNo, HBillType, HBarCode, HMaterID, HBatchNo, HQty, HWhID, HStockPlaceID,
                                            HSCWHID, HOutStockPlaceID, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType,
                                            HRedBlueFlag, HMaker, HMakeDate)
    select p_HInterID, p_HBillNo, p_HBillType, b.HBarCode, b.HMaterID, coalesce(b.HBatchNo, ''),
           b.HQty - coalesce((select sum(t.HQty) from KF_PonderationBillMain_Temp t where t.HBarCode = b.HBarCode), 0),
           p_HWhID, p_HSPID, p_HSCWHID, p_HSCSPID, coalesce(s.HSourceInterID, 0), coalesce(s.HSourceEntryID, 0),
           coalesce(s.HSourceBillNo, ''), coalesce(s.HSourceBillType, ''), p_HRedBlueFlag, p_HMaker, getdate()
    from Gy_BarCodeBill b
    left join lateral (select t.HSourceInterID, t.HSourceEntryID, max(t.HSourceBillNo) as HSourceBillNo, max(t.HSourceBillType) as HSourceBillType
                       from KF_PonderationBillMain_Temp t
                       where t.HInterID = p_HInterID and t.HBillType = p_HBillType and t.HMaterID = b.HMaterID and t.HSourceInterID <> 0
                       group by t.HSourceInterID, t.HSourceEntryID
                       order by (sum(t.HQtyMust) - sum(t.HQty) > 0) desc, t.HSourceInterID, t.HSourceEntryID limit 1) s on true
    where b.HBarCode = p_HBarCode;
$$;

-- A quantity of a material without barcode (常规) on the bill, against the bill's first source line of it.
create function h_p_KF_PonderationBillMain_Temp_Add_ChangGui(p_HInterID bigint, p_HBillType varchar, p_HMaterID bigint, p_Qty numeric)
returns void language sql as $$
    insert into KF_PonderationBillMain_Temp(HInterID, HBillNo, HBillType, HMaterID, HQty, HWhID, HSourceInterID, HSourceEntryID,
                                            HSourceBillNo, HSourceBillType, HMakeDate)
    select p_HInterID, coalesce(s.HBillNo, ''), p_HBillType, p_HMaterID, p_Qty, coalesce(s.HWhID, 0), coalesce(s.HSourceInterID, 0),
           coalesce(s.HSourceEntryID, 0), coalesce(s.HSourceBillNo, ''), coalesce(s.HSourceBillType, ''), getdate()
    from (select 1) x
    left join lateral (select * from KF_PonderationBillMain_Temp t where t.HInterID = p_HInterID and t.HBillType = p_HBillType
                       and t.HMaterID = p_HMaterID order by t.HItemID limit 1) s on true;
$$;

-- A counted quantity of a material (stock count), with its barcode, in the warehouse, stock place and
-- batch of the bill's first line of the material.
create function h_p_KF_PonderationBillMain_Temp_Add_Check(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar,
    p_HMaterID bigint, p_HQty numeric, p_HBarCode varchar, p_HMaker varchar, p_HRedBlueFlag integer)
returns void language sql as $$
    insert into KF_PonderationBillMain_Temp(HInterID, HBillNo, HBillType, HMaterID, HQty, HBarCode, HWhID, HStockPlaceID, HBatchNo,
                                            HMaker, HMakeDate, HRedBlueFlag)
    select p_HInterID, p_HBillNo, p_HBillType, p_HMaterID, p_HQty, p_HBarCode, coalesce(s.HWhID, 0), coalesce(s.HStockPlaceID, 0),
           coalesce(s.HBatchNo, ''), p_HMaker, getdate(), p_HRedBlueFlag
    from (select 1) x
    left join lateral (select * from KF_PonderationBillMain_Temp t where t.HInterID = p_HInterID and t.HBillType = p_HBillType
                       and t.HMaterID = p_HMaterID order by t.HItemID limit 1) s on true;
$$;

-- The quantity of a scan line (bill, material, warehouses, batch, source line and barcode) raised by
-- p_Qty (_Add: a new line if there is none) or lowered (_Clear: the line goes at 0).
create function h_p_KF_PonderationBillMain_Temp_Add_BatchNo(p_HInterID bigint, p_HBillType varchar, p_HMaterID bigint,
    p_HAuxPropID bigint, p_HMTONo varchar, p_HWhID bigint, p_HSPID bigint, p_HSCWhID bigint, p_HSCSPID bigint, p_HBatchNo varchar,
    p_HSourceInterID bigint, p_HSourceEntryID bigint, p_HBarCode varchar, p_Qty numeric)
returns void language plpgsql as $$
begin
    update KF_PonderationBillMain_Temp t set HQty = t.HQty + p_Qty
    where t.HInterID = p_HInterID and t.HBillType = p_HBillType and t.HMaterID = p_HMaterID and t.HAuxPropID = p_HAuxPropID
      and t.HMTONo = p_HMTONo and t.HWhID = p_HWhID and t.HStockPlaceID = p_HSPID and t.HSCWHID = p_HSCWhID
      and t.HOutStockPlaceID = p_HSCSPID and t.HBatchNo = p_HBatchNo and t.HSourceInterID = p_HSourceInterID
      and t.HSourceEntryID = p_HSourceEntryID and t.HBarCode = p_HBarCode;
    if not found then
        insert into KF_PonderationBillMain_Temp(HInterID, HBillType, HMaterID, HAuxPropID, HMTONo, HWhID, HStockPlaceID, HSCWHID,
                                                HOutStockPlaceID, HBatchNo, HSourceInterID, HSourceEntryID, HBarCode, HQty, HMakeDate)
        values (p_HInterID, p_HBillType, p_HMaterID, p_HAuxPropID, p_HMTONo, p_HWhID, p_HSPID, p_HSCWhID, p_HSCSPID, p_HBatchNo,
                p_HSourceInterID, p_HSourceEntryID, p_HBarCode, p_Qty, getdate());
    end if;
end $$;

create function h_p_KF_PonderationBillMain_Temp_Clear_BatchNo(p_HInterID bigint, p_HBillType varchar, p_HMaterID bigint,
    p_HAuxPropID bigint, p_HMTONo varchar, p_HWhID bigint, p_HSPID bigint, p_HSCWhID bigint, p_HSCSPID bigint, p_HBatchNo varchar,
    p_HSourceInterID bigint, p_HSourceEntryID bigint, p_HBarCode varchar, p_Qty numeric)
returns void language plpgsql as $$
begin
    update KF_PonderationBillMain_Temp t set HQty = t.HQty - p_Qty
    where t.HInterID = p_HInterID and t.HBillType = p_HBillType and t.HMaterID = p_HMaterID and t.HAuxPropID = p_HAuxPropID
      and t.HMTONo = p_HMTONo and t.HWhID = p_HWhID and t.HStockPlaceID = p_HSPID and t.HSCWHID = p_HSCWhID
      and t.HOutStockPlaceID = p_HSCSPID and t.HBatchNo = p_HBatchNo and t.HSourceInterID = p_HSourceInterID
      and t.HSourceEntryID = p_HSourceEntryID and t.HBarCode = p_HBarCode;
    delete from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBillType = p_HBillType and t.HMaterID = p_HMaterID and t.HBarCode = p_HBarCode
      and t.HBatchNo = p_HBatchNo and t.HSourceInterID = p_HSourceInterID and t.HSourceEntryID = p_HSourceEntryID and t.HQty <= 0;
end $$;

-- The older callers without HMTONo.
create function h_p_KF_PonderationBillMain_Temp_Add_BatchNo(p_HInterID bigint, p_HBillType varchar, p_HMaterID bigint,
    p_HAuxPropID bigint, p_HWhID bigint, p_HSPID bigint, p_HSCWhID bigint, p_HSCSPID bigint, p_HBatchNo varchar,
    p_HSourceInterID bigint, p_HSourceEntryID bigint, p_HBarCode varchar, p_Qty numeric)
returns void language sql as $$
    select h_p_KF_PonderationBillMain_Temp_Add_BatchNo(p_HInterID, p_HBillType, p_HMaterID, p_HAuxPropID, ''::varchar, p_HWhID, p_HSPID,
        p_HSCWhID, p_HSCSPID, p_HBatchNo, p_HSourceInterID, p_HSourceEntryID, p_HBarCode, p_Qty);
$$;

create function h_p_KF_PonderationBillMain_Temp_Clear_BatchNo(p_HInterID bigint, p_HBillType varchar, p_HMaterID bigint,
    p_HAuxPropID bigint, p_HWhID bigint, p_HSPID bigint, p_HSCWhID bigint, p_HSCSPID bigint, p_HBatchNo varchar,
    p_HSourceInterID bigint, p_HSourceEntryID bigint, p_HBarCode varchar, p_Qty numeric)
returns void language sql as $$
    select h_p_KF_PonderationBillMain_Temp_Clear_BatchNo(p_HInterID, p_HBillType, p_HMaterID, p_HAuxPropID, ''::varchar, p_HWhID, p_HSPID,
        p_HSCWhID, p_HSCSPID, p_HBatchNo, p_HSourceInterID, p_HSourceEntryID, p_HBarCode, p_Qty);
$$;

-- Stock count (盘点) on the handheld: the book stock of a warehouse (and stock place; 0: all) put on
-- the count bill as lines to count (HQtyMust the book quantity, HQty 0).
create function h_p_Kf_CheckStock_Add(p_HInterID bigint, p_HBillNo varchar, p_BillType varchar, p_HWHID bigint, p_HSPID bigint)
returns void language sql as $$
    insert into KF_PonderationBillMain_Temp(HInterID, HBillNo, HBillType, HMaterID, HWhID, HStockPlaceID, HBatchNo, HQtyMust, HQty, HMakeDate)
    select p_HInterID, p_HBillNo, p_BillType, i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo, sum(i.HQty), 0, getdate()
    from Kf_ICInventory i where i.HWHID = p_HWHID and (p_HSPID = 0 or i.HSPID = p_HSPID)
    group by i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo;
$$;

-- The count against the book: per material, warehouse, stock place and batch, the book quantity
-- (HQtyMust), the counted one (HQty) and the difference (HDiffQty, counted less book).
create function h_p_KF_PonderationBillMain_Temp_CheckStock(p_HInterID bigint, p_BillType varchar)
returns table(HMaterID bigint, HWhID bigint, HStockPlaceID bigint, HBatchNo varchar, HQtyMust numeric, HQty numeric, HDiffQty numeric)
language sql as $$
    select t.HMaterID, t.HWhID, t.HStockPlaceID, t.HBatchNo, sum(t.HQtyMust), sum(t.HQty), sum(t.HQty) - sum(t.HQtyMust)
    from KF_PonderationBillMain_Temp t where t.HInterID = p_HInterID and t.HBillType = p_BillType
    group by t.HMaterID, t.HWhID, t.HStockPlaceID, t.HBatchNo
    order by t.HMaterID, t.HWhID, t.HStockPlaceID, t.HBatchNo;
$$;

-- The scan lines of every bill of a type (offline scanning), and with their warehouse and stock
-- place names.
create view h_v_KF_PonderationBillMain_Temp_OffLine as
select t.* from KF_PonderationBillMain_Temp t;

create view h_v_KF_PonderationBillMain_Temp_Wh_SP as
select t.*, w.HName as HWhName, p.HName as HSPName
from KF_PonderationBillMain_Temp t left join Gy_Warehouse w on w.HItemID = t.HWhID left join Gy_StockPlace p on p.HItemID = t.HStockPlaceID;

-- First-in-first-out picking lines of a bill (Kf_ICInventory_FIFO_Tmp), and as the newer screen reads them.
create view h_v_Kf_ICInventory_FIFO_Tmp as
select f.* from Kf_ICInventory_FIFO_Tmp f;

create view h_v_Kf_ICInventory_FIFO_Tmp_New as
select f.* from Kf_ICInventory_FIFO_Tmp f;

-- A K3 source bill of kind p_SourceBillType, by its number (whole, or a part of it), read straight from
-- K3 (the OBDAREX lists read the same stand-in) and put on handheld bill p_HInterID's scan list
-- (p_Audit: the audit scan list KF_PonderationBillMain_Audit_Temp) as source lines: HQtyMust what is
-- left of the line; HQty 0, or (p_Scanned) that too. 9 when added; 1 when the number is not one bill.
create function IFK3_SourceBill_ToScanList(p_Audit boolean, p_Scanned boolean, p_HInterID bigint, p_HBillNo varchar,
    p_HBillType varchar, p_SourceBillNo varchar, p_SourceBillType varchar, p_RedBlueFlag varchar)
returns integer language plpgsql as $$
declare
    k record;
    v_IDs bigint[];
    v_Where varchar := '($2 not in (''71'', ''1007105'') or b.FTranType::varchar = $2)';
begin
    select * into k from IFK3_SourceKind(p_SourceBillType);
    if k.K3Main is null then return 1; end if;
    execute format('select array_agg(b.FInterID) from k3.%s b where b.FBillNo = $1 and %s', k.K3Main, v_Where)
    into v_IDs using p_SourceBillNo, p_SourceBillType;
    if v_IDs is null then
        execute format('select array_agg(b.FInterID) from k3.%s b where b.FBillNo like ''%%'' || $1 || ''%%'' and %s', k.K3Main, v_Where)
        into v_IDs using p_SourceBillNo, p_SourceBillType;
    end if;
    if coalesce(array_length(v_IDs, 1), 0) <> 1 then return 1; end if;
    execute format('insert into %s(HInterID, HBillNo, HBillType, HMaterID, HQtyMust, HQty, HSourceInterID, HSourceEntryID, HSourceBillNo,
                                   HSourceBillType, HRedBlueFlag, HMakeDate)
                    select $1, $3, $4, e.FItemID, e.%s - coalesce(e.FStockQty, 0), case when $7 then e.%s - coalesce(e.FStockQty, 0) else 0 end,
                           b.FInterID, e.FEntryID, b.FBillNo, $5, case when $6 in (''1'', ''True'') then 1 else 0 end, getdate()
                    from k3.%s b join k3.%s e on e.FInterID = b.FInterID where b.FInterID = $2',
                   case when p_Audit then 'KF_PonderationBillMain_Audit_Temp' else 'KF_PonderationBillMain_Temp' end,
                   k.K3Qty, k.K3Qty, k.K3Main, k.K3Entry)
    using p_HInterID, v_IDs[1], p_HBillNo, p_HBillType, p_SourceBillType, p_RedBlueFlag, p_Scanned;
    return 9;
end $$;

-- The audit (稽核) scan list of a bill started from a K3 source bill: its lines to scan, or (_Audit_Add,
-- added directly) already counted in full.
create function h_p_K3_SourceBill_Check_Add(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_RedBlueFlag varchar) returns table(HBack integer) language sql as $$
    select IFK3_SourceBill_ToScanList(true, false, p_HInterID, p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, p_RedBlueFlag);
$$;

create function h_p_K3_SourceBill_Audit_Add(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_RedBlueFlag varchar) returns table(HBack integer) language sql as $$
    select IFK3_SourceBill_ToScanList(true, true, p_HInterID, p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, p_RedBlueFlag);
$$;

-- A handheld bill started from a source bill of the second linked system (OBDAREX; purchasing: _CG).
create function h_p_OBDAREX_SourceBill_Check_Add(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_RedBlueFlag varchar) returns table(HBack integer) language sql as $$
    select IFK3_SourceBill_ToScanList(false, false, p_HInterID, p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, p_RedBlueFlag);
$$;

create function h_p_OBDAREX_SourceBill_Check_Add_CG(p_HInterID bigint, p_HBillNo varchar, p_HBillType varchar, p_SourceBillNo varchar,
    p_SourceBillType varchar, p_RedBlueFlag varchar) returns table(HBack integer) language sql as $$
    select IFK3_SourceBill_ToScanList(false, false, p_HInterID, p_HBillNo, p_HBillType, p_SourceBillNo, p_SourceBillType, p_RedBlueFlag);
$$;

-- The audit (稽核) screens' forms of the stock and list procedures above.
create function h_p_KF_ICInventory_WMS(p_BarCode varchar, p_HWHID bigint, p_HSPID bigint, p_BatchNo varchar)
returns table(HQty numeric) language sql as $$
    select * from h_p_KF_ICInventory_WMS(p_BarCode, p_HWHID, p_HSPID, 0, p_BatchNo, '');
$$;

create function h_p_k3_icinventory(p_BarCode varchar, p_HWHID bigint, p_HSPID bigint)
returns table(HQty numeric) language sql as $$
    select * from h_p_IF_ICInventory(p_BarCode, p_HWHID, p_HSPID);
$$;

create function h_p_KF_ICInventory_WMS_GetWHAndSP_Audit(p_HInterID bigint, p_BillType varchar, p_BarCode varchar, p_HWHID bigint, p_HSPID bigint)
returns table(HWhID bigint, HSPID bigint, HKFQty numeric) language sql as $$
    select * from h_p_KF_ICInventory_WMS_GetWHAndSP(p_HInterID, p_BillType, p_BarCode, p_HWHID, p_HSPID);
$$;

create function h_p_K3_ICInventory_WMS_GetWHAndSP_Audit(p_HInterID bigint, p_BillType varchar, p_BarCode varchar, p_HWHID bigint, p_HSPID bigint)
returns table(HWhID bigint, HSPID bigint, HKFQty numeric) language sql as $$
    select * from h_p_IF_ICInventory_WMS_GetWHAndSP(p_HInterID, p_BillType, p_BarCode, p_HWHID, p_HSPID);
$$;

-- Stock of a material in every warehouse.
create function h_p_KF_ICInventoryByMaterID(p_HMaterID bigint)
returns table(HMaterID bigint, HWHID bigint, HSPID bigint, HBatchNo varchar, HQty numeric) language sql as $$
    select i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo, sum(i.HQty) from Kf_ICInventory i where i.HMaterID = p_HMaterID
    group by i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo;
$$;

-- Stock of a barcode's material in a warehouse (stock place 0: all), by stock place and batch.
create function h_p_KF_ICInventoryByBarCodeList(p_BarCode varchar, p_HWHID bigint, p_HSPID bigint)
returns table(HBarCode varchar, HMaterID bigint, HWHID bigint, HSPID bigint, HBatchNo varchar, HQty numeric) language sql as $$
    select b.HBarCode, i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo, sum(i.HQty)
    from Gy_BarCodeBill b join Kf_ICInventory i on i.HMaterID = b.HMaterID
    where b.HBarCode = p_BarCode and i.HWHID = p_HWHID and (p_HSPID = 0 or i.HSPID = p_HSPID)
    group by b.HBarCode, i.HMaterID, i.HWHID, i.HSPID, i.HBatchNo;
$$;

-- The barcode is on record here (a row), or not (none).
create function h_p_KF_CheckInfoByBarCode_Audit(p_HInterID bigint, p_BarCode varchar)
returns table(HBarCode varchar, HMaterID bigint, HQty numeric) language sql as $$
    select b.HBarCode, b.HMaterID, b.HQty from Gy_BarCodeBill b where b.HBarCode = p_BarCode;
$$;

create function h_p_KF_PonderationBillMain_Audit_Temp_CheckStock(p_HInterID bigint, p_BillType varchar)
returns table(HMaterID bigint, HWhID bigint, HStockPlaceID bigint, HBatchNo varchar, HQtyMust numeric, HQty numeric, HDiffQty numeric)
language sql as $$
    select t.HMaterID, t.HWhID, t.HStockPlaceID, t.HBatchNo, sum(t.HQtyMust), sum(t.HQty), sum(t.HQty) - sum(t.HQtyMust)
    from KF_PonderationBillMain_Audit_Temp t where t.HInterID = p_HInterID and t.HBillType = p_BillType
    group by t.HMaterID, t.HWhID, t.HStockPlaceID, t.HBatchNo
    order by t.HMaterID, t.HWhID, t.HStockPlaceID, t.HBatchNo;
$$;

create function h_p_KF_GetPonderationBillMain_Audit_TempList(p_BillType varchar, p_Where varchar)
returns table(HInterID bigint, HBillNo varchar, HBillType varchar, HMaker varchar, HMakeDate timestamp, HQtyMust numeric, HQty numeric)
language plpgsql as $$
begin
    return query execute 'select t.HInterID, max(t.HBillNo)::varchar, t.HBillType::varchar, max(t.HMaker)::varchar, max(t.HMakeDate)::timestamp,
                                 sum(t.HQtyMust)::numeric, sum(t.HQty)::numeric
                          from KF_PonderationBillMain_Audit_Temp t where t.HBillType = $1 ' || coalesce(p_Where, '') ||
                         ' group by t.HInterID, t.HBillType order by t.HInterID'
    using p_BillType;
end $$;

create view h_v_KF_PonderationBillMain_Audit_Temp_OffLine as
select t.* from KF_PonderationBillMain_Audit_Temp t;

create view h_v_KF_PonderationBillMain_Audit_Temp_Wh_SP as
select t.*, w.HName as HWhName, p.HName as HSPName
from KF_PonderationBillMain_Audit_Temp t left join Gy_Warehouse w on w.HItemID = t.HWhID left join Gy_StockPlace p on p.HItemID = t.HStockPlaceID;

-- The scans of a barcode already on this bill (none: it may be scanned), as h_p_WMS_CheckBarCodeInTemp;
-- the warehouses and red flag the caller sends change nothing here (no stock is kept by barcode).
create function h_p_WMS_CheckBarCodeInTemp2(p_HInterID bigint, p_BarCode varchar, p_BillType varchar, p_HWhID bigint, p_HSPID bigint,
    p_HSCWHID bigint, p_HSCSPID bigint, p_HRedBlueFlag varchar)
returns table(HItemID bigint, HQty numeric) language sql as $$
    select t.HItemID, t.HQty from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBarCode = p_BarCode and t.HBillType = p_BillType and t.HQty <> 0;
$$;

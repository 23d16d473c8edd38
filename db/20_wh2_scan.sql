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
    select p_HInterID, p_HBillType, b.HBarCode, b.HMaterID, b.HBatchNo,
           b.HQty - coalesce((select sum(t.HQty) from KF_PonderationBillMain_Temp t where t.HBarCode = b.HBarCode), 0), p_HWhID, p_HSourceInterID,
           p_HSourceEntryID, p_HSourceBillType, p_HMaker, getdate()
    from Gy_BarCodeBill b
    where b.HBarCode = p_HBarCode;
$$;

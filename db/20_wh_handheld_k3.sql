-- Warehouse (Kf): a stock bill saved from the handheld (AddBill_PDA*) handed on to the linked K3
-- system (k3.*, db/05_k3_link.sql), in the order its save calls them:
--   _Insert                 the local bill (Kf_ICStockBillMain/Sub of HInterID) written as a K3 stock bill
--                           (ICStockBill/ICStockBillEntry) of the kind's FTranType and FROB, numbered as
--                           the local bill, taking the next K3 FInterID; an earlier K3 copy of the same
--                           bill (a handheld resubmit) is replaced; line FEntryID = local HEntryID;
--   _UpdateBillRelateData   the K3 lines' links to the K3 source lines they were scanned against
--                           (the local lines' HSourceInterID/HSourceEntryID are the K3 source's ids,
--                           as the K3 source-bill lists give them);
--   _Check                  the K3 bill audited by HBillerID;
--   _UpdateStock            K3 stock on hand (ICInventory): FDCStockID takes the quantity, FSCStockID
--                           gives it (times FROB);
--   _UpdateOrderStock       the K3 source lines' executed quantity (FStockQty), and the source bill
--                           closed (FStatus 3) once all its lines are done.
-- Each called name is a thin function over the generic one with its bill kind (db/20_k3_lists.sql).
-- They run inside the save's transaction, so a failure rolls the local save back with them.

-- The K3 stock bill of local stock bill HInterID (same bill number, kind p_TranType).
create function IFK3_StockBillID(p_HInterID bigint, p_TranType integer) returns bigint language sql stable as $$
    select b.FInterID from k3.ICStockBill b join Kf_ICStockBillMain m on m.HBillNo = b.FBillNo
    where m.HInterID = p_HInterID and b.FTranType = p_TranType
    order by b.FInterID desc limit 1;
$$;

create function h_p_IFK3_ToERP_StockBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint,
    p_TranType integer, p_ROB integer) returns void language plpgsql as $$
declare
    k bigint;
    v_Out boolean := p_TranType in (21, 24, 28, 29);
    v_Move boolean := p_TranType = 41;
begin
    delete from k3.ICStockBillEntry where FInterID in
        (select FInterID from k3.ICStockBill where FBillNo = p_HBillNo and FTranType = p_TranType);
    delete from k3.ICStockBill where FBillNo = p_HBillNo and FTranType = p_TranType;
    -- (past the lines' FInterIDs too, as lines may stand in K3 without their header)
    select greatest((select max(FInterID) from k3.ICStockBill), (select max(FInterID) from k3.ICStockBillEntry), 0) + 1 into k;
    insert into k3.ICStockBill(FInterID, FBillNo, FBrNo, FTranType, FCancellation, FStatus, FUpStockWhenSave, FROB,
                               FHookStatus, Fdate, FDeptID, FSupplyID, FEmpID, FManagerID, FFManagerID, FSManagerID,
                               FBillerID, FNote, FExplanation)
    select k, p_HBillNo, '0', p_TranType, 0, 0, 0, p_ROB, 0, m.HDate, m.HDeptID, m.HSupID, m.HEmpID, m.HManagerID,
           m.HKeeperID, m.HSecManagerID, p_HBillerID, m.HRemark, m.HExplanation
    from Kf_ICStockBillMain m where m.HInterID = p_HInterID;
    insert into k3.ICStockBillEntry(FInterID, FEntryID, FBrNo, FItemID, FAuxPropID, FBatchNo, FUnitID, FQtyMust, FQty,
                                    FAuxQtyMust, Fauxqty, Fauxprice, Famount, Fnote, FDCStockID, FDCSPID, FSCStockID, FSCSPID)
    select k, s.HEntryID, '0', s.HMaterID, s.HPropertyID, s.HBatchNo, s.HUnitID, s.HQtyMust, s.HQty, s.HQtyMust, s.HQty,
           s.HPrice, s.HMoney, s.HRemark,
           case when v_Out then 0 else s.HWHID end, case when v_Out then 0 else s.HSPID end,
           case when v_Out then s.HWHID when v_Move then s.HSCWHID else 0 end,
           case when v_Out then s.HSPID when v_Move then s.HSCSPID else 0 end
    from Kf_ICStockBillSub s where s.HInterID = p_HInterID;
end $$;

-- p_Source: the K3 source bill table (its lines in p_Source || 'Entry'; ICMO has none: FEntryID 0),
-- p_SourceTranType its K3 kind; no source (null): nothing to link.
create function h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID bigint, p_TranType integer,
    p_Source varchar, p_SourceTranType integer) returns void language plpgsql as $$
begin
    if p_Source is null then return; end if;
    execute format('update k3.ICStockBillEntry e set FSourceTranType = $3, FSourceInterId = s.HSourceInterID,
                        FSourceEntryID = s.HSourceEntryID, FSourceBillNo = b.FBillNo
                    from Kf_ICStockBillSub s join k3.%s b on b.FInterID = s.HSourceInterID
                    where e.FInterID = $1 and s.HInterID = $2 and s.HEntryID = e.FEntryID', p_Source)
    using IFK3_StockBillID(p_HInterID, p_TranType), p_HInterID, p_SourceTranType;
end $$;

create function h_p_IFK3_ToERP_StockBill_Check(p_HInterID bigint, p_HBillerID bigint, p_TranType integer)
returns void language sql as $$
    update k3.ICStockBill set FStatus = 1, FCheckerID = p_HBillerID, FCheckDate = getdate()
    where FInterID = IFK3_StockBillID(p_HInterID, p_TranType);
$$;

create function h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID bigint, p_TranType integer)
returns void language plpgsql as $$
declare k bigint := IFK3_StockBillID(p_HInterID, p_TranType);
begin
    create temp table if not exists t_K3StockPost (FItemID bigint, FStockID bigint, FBatchNo varchar, FQty numeric) on commit drop;
    delete from t_K3StockPost;
    insert into t_K3StockPost
    select FItemID, FStockID, FBatchNo, sum(FQty) from (
        select e.FItemID, e.FDCStockID as FStockID, coalesce(e.FBatchNo, '') as FBatchNo, e.FQty * b.FROB as FQty
        from k3.ICStockBillEntry e join k3.ICStockBill b on b.FInterID = e.FInterID
        where e.FInterID = k and coalesce(e.FDCStockID, 0) <> 0
        union all
        select e.FItemID, e.FSCStockID, coalesce(e.FBatchNo, ''), -e.FQty * b.FROB
        from k3.ICStockBillEntry e join k3.ICStockBill b on b.FInterID = e.FInterID
        where e.FInterID = k and coalesce(e.FSCStockID, 0) <> 0) x
    group by FItemID, FStockID, FBatchNo;
    insert into k3.ICInventory(FItemID, FStockID, FBatchNo, FQty)
    select t.FItemID, t.FStockID, t.FBatchNo, 0 from t_K3StockPost t
    where not exists (select 1 from k3.ICInventory i where i.FItemID = t.FItemID and i.FStockID = t.FStockID and i.FBatchNo = t.FBatchNo);
    update k3.ICInventory i set FQty = coalesce(i.FQty, 0) + t.FQty
    from t_K3StockPost t where i.FItemID = t.FItemID and i.FStockID = t.FStockID and i.FBatchNo = t.FBatchNo;
end $$;

create function h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID bigint, p_TranType integer)
returns void language plpgsql as $$
declare
    k bigint := IFK3_StockBillID(p_HInterID, p_TranType);
    v_ROB integer;
    r record;
    t varchar;
begin
    select FROB into v_ROB from k3.ICStockBill where FInterID = k;
    for r in select distinct FSourceTranType from k3.ICStockBillEntry where FInterID = k and coalesce(FSourceInterId, 0) <> 0 loop
        t := case r.FSourceTranType when 72 then 'POInStock' when 71 then 'POOrder' when 1007105 then 'POOrder'
                                    when 83 then 'SEOutStock' when 88 then 'PPBOM' when 85 then 'ICMO' end;
        if t = 'ICMO' then
            update k3.ICMO m set FStockQty = coalesce(m.FStockQty, 0) + q.FQty,
                   FStatus = case when coalesce(m.FStockQty, 0) + q.FQty >= m.Fauxqty then 3 else m.FStatus end
            from (select FSourceInterId, sum(FQty) * v_ROB as FQty from k3.ICStockBillEntry
                  where FInterID = k and FSourceTranType = 85 group by FSourceInterId) q
            where m.FInterID = q.FSourceInterId;
        else
            execute format('update k3.%s e set FStockQty = coalesce(e.FStockQty, 0) + q.FQty
                            from (select FSourceInterId, FSourceEntryID, sum(FQty) * $2 as FQty from k3.ICStockBillEntry
                                  where FInterID = $1 and FSourceTranType = $3 group by FSourceInterId, FSourceEntryID) q
                            where e.FInterID = q.FSourceInterId and e.FEntryID = q.FSourceEntryID', t || 'Entry')
            using k, v_ROB, r.FSourceTranType;
            execute format('update k3.%s b set FStatus = 3
                            where b.FInterID in (select FSourceInterId from k3.ICStockBillEntry where FInterID = $1 and FSourceTranType = $2)
                              and not exists (select 1 from k3.%s e where e.FInterID = b.FInterID and coalesce(e.FStockQty, 0) < e.%s)',
                           t, t || 'Entry', case t when 'PPBOM' then 'FQtyMust' else 'FQty' end)
            using k, r.FSourceTranType;
        end if;
    end loop;
end $$;

-- POStockInBill: FTranType 1, FROB 1.
create function h_p_IFK3_ToERP_POStockInBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 1, 1); $$;
create function h_p_IFK3_ToERP_POStockInBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 1, 'POInStock', 72); $$;
create function h_p_IFK3_ToERP_POStockInBill_UpdateBillRelateData_POOrder(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 1, 'POOrder', 71); $$;
create function h_p_IFK3_ToERP_POStockInBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 1); $$;
create function h_p_IFK3_ToERP_POStockInBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 1); $$;
create function h_p_IFK3_ToERP_POStockInBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 1); $$;

-- POStockInBackBill: FTranType 1, FROB -1.
create function h_p_IFK3_ToERP_POStockInBackBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 1, -1); $$;
create function h_p_IFK3_ToERP_POStockInBackBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 1, null, null); $$;
create function h_p_IFK3_ToERP_POStockInBackBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 1); $$;
create function h_p_IFK3_ToERP_POStockInBackBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 1); $$;
create function h_p_IFK3_ToERP_POStockInBackBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 1); $$;

-- ProdInBill: FTranType 2, FROB 1.
create function h_p_IFK3_ToERP_ProdInBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 2, 1); $$;
create function h_p_IFK3_ToERP_ProdInBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 2, 'ICMO', 85); $$;
create function h_p_IFK3_ToERP_ProdInBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 2); $$;
create function h_p_IFK3_ToERP_ProdInBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 2); $$;
create function h_p_IFK3_ToERP_ProdInBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 2); $$;

-- ProductInBackBill: FTranType 2, FROB -1.
create function h_p_IFK3_ToERP_ProductInBackBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 2, -1); $$;
create function h_p_IFK3_ToERP_ProductInBackBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 2, null, null); $$;
create function h_p_IFK3_ToERP_ProductInBackBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 2); $$;
create function h_p_IFK3_ToERP_ProductInBackBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 2); $$;
create function h_p_IFK3_ToERP_ProductInBackBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 2); $$;

-- EntrustInBill: FTranType 5, FROB 1.
create function h_p_IFK3_ToERP_EntrustInBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 5, 1); $$;
create function h_p_IFK3_ToERP_EntrustInBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 5, 'POInStock', 72); $$;
create function h_p_IFK3_ToERP_EntrustInBill_UpdateBillRelateData_WWOrder(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 5, 'POOrder', 1007105); $$;
create function h_p_IFK3_ToERP_EntrustInBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 5); $$;
create function h_p_IFK3_ToERP_EntrustInBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 5); $$;
create function h_p_IFK3_ToERP_EntrustInBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 5); $$;

-- EntrustInBackBill: FTranType 5, FROB -1.
create function h_p_IFK3_ToERP_EntrustInBackBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 5, -1); $$;
create function h_p_IFK3_ToERP_EntrustInBackBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 5, null, null); $$;
create function h_p_IFK3_ToERP_EntrustInBackBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 5); $$;
create function h_p_IFK3_ToERP_EntrustInBackBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 5); $$;
create function h_p_IFK3_ToERP_EntrustInBackBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 5); $$;

-- OtherInBill: FTranType 10, FROB 1.
create function h_p_IFK3_ToERP_OtherInBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 10, 1); $$;
create function h_p_IFK3_ToERP_OtherInBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 10, null, null); $$;
create function h_p_IFK3_ToERP_OtherInBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 10); $$;
create function h_p_IFK3_ToERP_OtherInBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 10); $$;
create function h_p_IFK3_ToERP_OtherInBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 10); $$;

-- OtherInBackBill: FTranType 10, FROB -1.
create function h_p_IFK3_ToERP_OtherInBackBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 10, -1); $$;
create function h_p_IFK3_ToERP_OtherInBackBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 10, null, null); $$;
create function h_p_IFK3_ToERP_OtherInBackBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 10); $$;
create function h_p_IFK3_ToERP_OtherInBackBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 10); $$;
create function h_p_IFK3_ToERP_OtherInBackBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 10); $$;

-- SellOutBill: FTranType 21, FROB 1.
create function h_p_IFK3_ToERP_SellOutBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 21, 1); $$;
create function h_p_IFK3_ToERP_SellOutBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 21, 'SEOutStock', 83); $$;
create function h_p_IFK3_ToERP_SellOutBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 21); $$;
create function h_p_IFK3_ToERP_SellOutBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 21); $$;
create function h_p_IFK3_ToERP_SellOutBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 21); $$;

-- SellOutBackBill: FTranType 21, FROB -1.
create function h_p_IFK3_ToERP_SellOutBackBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 21, -1); $$;
create function h_p_IFK3_ToERP_SellOutBackBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 21, null, null); $$;
create function h_p_IFK3_ToERP_SellOutBackBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 21); $$;
create function h_p_IFK3_ToERP_SellOutBackBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 21); $$;
create function h_p_IFK3_ToERP_SellOutBackBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 21); $$;

-- MateOutBill: FTranType 24, FROB 1.
create function h_p_IFK3_ToERP_MateOutBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 24, 1); $$;
create function h_p_IFK3_ToERP_MateOutBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 24, 'PPBOM', 88); $$;
create function h_p_IFK3_ToERP_MateOutBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 24); $$;
create function h_p_IFK3_ToERP_MateOutBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 24); $$;
create function h_p_IFK3_ToERP_MateOutBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 24); $$;

-- MateOutBackBill: FTranType 24, FROB -1.
create function h_p_IFK3_ToERP_MateOutBackBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 24, -1); $$;
create function h_p_IFK3_ToERP_MateOutBackBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 24, null, null); $$;
create function h_p_IFK3_ToERP_MateOutBackBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 24); $$;
create function h_p_IFK3_ToERP_MateOutBackBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 24); $$;
create function h_p_IFK3_ToERP_MateOutBackBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 24); $$;

-- EntrustOutBill: FTranType 28, FROB 1.
create function h_p_IFK3_ToERP_EntrustOutBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 28, 1); $$;
create function h_p_IFK3_ToERP_EntrustOutBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 28, 'PPBOM', 88); $$;
create function h_p_IFK3_ToERP_EntrustOutBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 28); $$;
create function h_p_IFK3_ToERP_EntrustOutBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 28); $$;
create function h_p_IFK3_ToERP_EntrustOutBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 28); $$;

-- EntrustOutBackBill: FTranType 28, FROB -1.
create function h_p_IFK3_ToERP_EntrustOutBackBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 28, -1); $$;
create function h_p_IFK3_ToERP_EntrustOutBackBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 28, null, null); $$;
create function h_p_IFK3_ToERP_EntrustOutBackBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 28); $$;
create function h_p_IFK3_ToERP_EntrustOutBackBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 28); $$;
create function h_p_IFK3_ToERP_EntrustOutBackBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 28); $$;

-- OtherOutBill: FTranType 29, FROB 1.
create function h_p_IFK3_ToERP_OtherOutBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 29, 1); $$;
create function h_p_IFK3_ToERP_OtherOutBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 29, null, null); $$;
create function h_p_IFK3_ToERP_OtherOutBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 29); $$;
create function h_p_IFK3_ToERP_OtherOutBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 29); $$;
create function h_p_IFK3_ToERP_OtherOutBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 29); $$;

-- OtherOutBackBill: FTranType 29, FROB -1.
create function h_p_IFK3_ToERP_OtherOutBackBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 29, -1); $$;
create function h_p_IFK3_ToERP_OtherOutBackBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 29, null, null); $$;
create function h_p_IFK3_ToERP_OtherOutBackBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 29); $$;
create function h_p_IFK3_ToERP_OtherOutBackBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 29); $$;
create function h_p_IFK3_ToERP_OtherOutBackBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 29); $$;

-- MoveStockBill: FTranType 41, FROB 1.
create function h_p_IFK3_ToERP_MoveStockBill_Insert(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 41, 1); $$;
create function h_p_IFK3_ToERP_MoveStockBill_Insert_SeOutStock(p_HInterID bigint, p_HBillNo varchar, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Insert(p_HInterID, p_HBillNo, p_HBillerID, 41, 1); $$;
create function h_p_IFK3_ToERP_MoveStockBill_UpdateBillRelateData(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 41, 'PPBOM', 88); $$;
create function h_p_IFK3_ToERP_MoveStockBill_UpdateBillRelateData_SeOutStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateBillRelateData(p_HInterID, 41, 'SEOutStock', 83); $$;
create function h_p_IFK3_ToERP_MoveStockBill_Check(p_HInterID bigint, p_HBillerID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_Check(p_HInterID, p_HBillerID, 41); $$;
create function h_p_IFK3_ToERP_MoveStockBill_UpdateStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateStock(p_HInterID, 41); $$;
create function h_p_IFK3_ToERP_MoveStockBill_UpdateOrderStock(p_HInterID bigint) returns void language sql as $$ select h_p_IFK3_ToERP_StockBill_UpdateOrderStock(p_HInterID, 41); $$;

-- Moulds, check tools, engineering data: the handheld saves (AddBill_PDA). A handheld bill's
-- barcodes are scanned into the handheld's scan lines (KF_PonderationBillMain_Temp, by the bill's
-- HInterID and type, through ClsKF_PonderationBillMain_Temp_Ctl, as for the warehouse's handheld
-- bills); AddBill_PDA deletes the header, runs the bill's h_p_*BillSub_Insert with the bill's
-- HInterID and number, then writes the header. Each of these procedures makes the bill's lines
-- from its scans: a line per material, warehouses, places, batch and source line, with the
-- scanned quantity. Lines of an earlier copy of the bill are replaced.

-- The mould stock bills (Sc_MouldStockBillSub), one bill type each.
create function h_p_Sc_MouldStockBillSub_FromScans(p_HInterID bigint, p_BillType varchar)
returns void language plpgsql as $$
begin
    delete from Sc_MouldStockBillSub where HInterID = p_HInterID;
    insert into Sc_MouldStockBillSub(HInterID, HEntryID, HMaterID, HWHID, HSPID, HSCWHID, HSCSPID, HBatchNo,
                                     HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HQtyMust, HQty)
    select p_HInterID, row_number() over (order by min(t.HItemID)),
           t.HMaterID, t.HWhID, t.HStockPlaceID, t.HSCWHID, t.HOutStockPlaceID, t.HBatchNo,
           t.HSourceInterID, t.HSourceEntryID, max(t.HSourceBillType), max(t.HSourceBillNo), sum(t.HQty), sum(t.HQty)
    from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBillType = p_BillType and t.HQty <> 0
    group by t.HMaterID, t.HWhID, t.HStockPlaceID, t.HSCWHID, t.HOutStockPlaceID, t.HBatchNo, t.HSourceInterID, t.HSourceEntryID;
end $$;

create function h_p_Sc_MouldProdInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3795');   -- 模具入库
$$;
create function h_p_Sc_MouldProdOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3796');   -- 模具领用
$$;
create function h_p_Sc_MouldProdBackBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3803');   -- 模具退库
$$;
create function h_p_Sc_MouldProdMoveBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3814');   -- 模具调拨
$$;
create function h_p_Sc_MouldRepairOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3825');   -- 改制出库
$$;
create function h_p_Sc_MouldRepairInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3826');   -- 改制入库
$$;
create function h_p_Sc_MouldOtherInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3827');   -- 其他入库
$$;
create function h_p_Sc_MouldOtherOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3828');   -- 其他出库
$$;
create function h_p_Sc_MouldBorrowInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3829');   -- 暂借入库
$$;
create function h_p_Sc_MouldBorrowOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3830');   -- 暂借出库
$$;
create function h_p_Sc_MouldScrapInBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3831');   -- 报废入库
$$;
create function h_p_Sc_MouldScrapOutBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3832');   -- 处理出库
$$;
-- ClsSc_MouldProdOutInBill (改制领用, 3896).
create function h_p_Sc_MouldStockBillSub_Insert(p_HInterID bigint, p_HBillNo varchar) returns void language sql as $$
    select h_p_Sc_MouldStockBillSub_FromScans(p_HInterID, '3896');
$$;

-- The mould issue, receipt, transfer and rework-issue handhelds (3796, 3795, 3814, 3896) write their header
-- in the F columns (FInterID, FBillNo, FTranType, Fdate, FDeptID, FFManagerID, FSManagerID); the bill's own
-- columns, by which ShowBill, the delete of a resend and the stock view find it, take the same values.
create function Sc_MouldStockBillMain_FromF() returns trigger language plpgsql as $$
begin
    if new.HInterID is null and coalesce(new.FInterID, 0) <> 0 then
        new.HInterID := new.FInterID;
        new.HBillNo := new.FBillNo;
        new.HBillType := new.FTranType;
        new.HBillSubType := new.FTranType;
        new.HDate := new.Fdate;
        new.HYear := extract(year from new.Fdate);
        new.HPeriod := extract(month from new.Fdate);
        new.HDeptID := new.FDeptID;
        new.HKeeperID := new.FFManagerID;
        new.HManagerID := new.FSManagerID;
        new.HMakeDate := getdate();
    end if;
    return new;
end $$;
create trigger Sc_MouldStockBillMain_FromF before insert on Sc_MouldStockBillMain
    for each row execute function Sc_MouldStockBillMain_FromF();

-- The check-tool life change (4116): a line per scanned check tool (its material and check tool).
create function h_p_Sc_CheckToolsLifeChangeBillSub_Insert(p_HInterID bigint, p_HBillNo varchar)
returns void language plpgsql as $$
begin
    delete from Sc_CheckToolsLifeChangeBillSub where HInterID = p_HInterID;
    insert into Sc_CheckToolsLifeChangeBillSub(HInterID, HEntryID, HMaterID, HCheckToolsID, HSourceInterID, HSourceEntryID,
                                               HSourceBillType, HSourceBillNo)
    select p_HInterID, row_number() over (order by min(t.HItemID)), t.HMaterID, t.HMaterID, t.HSourceInterID, t.HSourceEntryID,
           max(t.HSourceBillType), max(t.HSourceBillNo)
    from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBillType = '4116' and t.HQty <> 0
    group by t.HMaterID, t.HSourceInterID, t.HSourceEntryID;
end $$;

-- The mould lists (模治具清单, 3896) and their changes (3835): a line per scanned material with its
-- warehouse, process and quantity.
create function h_p_Gy_MouldProdBillofMaterBillSub_Insert(p_HInterID bigint, p_HBillNo varchar)
returns void language plpgsql as $$
begin
    delete from Gy_MouldProdBillofMaterBillSub where HInterID = p_HInterID;
    insert into Gy_MouldProdBillofMaterBillSub(HInterID, HEntryID, HMaterID, HWhID, HProcID, HQty,
                                               HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo)
    select p_HInterID, row_number() over (order by min(t.HItemID)), t.HMaterID, t.HWhID, t.HProcID, sum(t.HQty),
           t.HSourceInterID, t.HSourceEntryID, max(t.HSourceBillType), max(t.HSourceBillNo)
    from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBillType = '3896' and t.HQty <> 0
    group by t.HMaterID, t.HWhID, t.HProcID, t.HSourceInterID, t.HSourceEntryID;
end $$;

create function h_p_Gy_MouldProdBOMChangeBillSub_Insert(p_HInterID bigint, p_HBillNo varchar)
returns void language plpgsql as $$
begin
    delete from Gy_MouldProdBOMChangeBillSub where HInterID = p_HInterID;
    insert into Gy_MouldProdBOMChangeBillSub(HInterID, HEntryID, HMaterID, HWhID, HProcID, HMustQty, HQty,
                                             HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo)
    select p_HInterID, row_number() over (order by min(t.HItemID)), t.HMaterID, t.HWhID, t.HProcID, sum(t.HQty), sum(t.HQty),
           t.HSourceInterID, t.HSourceEntryID, max(t.HSourceBillType), max(t.HSourceBillNo)
    from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBillType = '3835' and t.HQty <> 0
    group by t.HMaterID, t.HWhID, t.HProcID, t.HSourceInterID, t.HSourceEntryID;
end $$;

-- Job 7 (moulds, check tools, engineering data): procedures.

-- Routing (and SOP) approval with use: the checker and the user who puts it in use, with the time, and the use flag.
-- ClsGy_RoutingBill and ClsGy_SOPBill both call it with their own bill's key.
create or replace function h_p_Gy_RoutingCheckAndUsed(p_HInterID bigint, p_HUser varchar) returns void language sql as $$
    update Gy_RoutingBillMain set HChecker = p_HUser, HCheckDate = getdate(), HUseFlag = 1, HUseMan = p_HUser, HUseDate = getdate()
     where HInterID = p_HInterID;
    update Gy_SOPBillMain set HChecker = p_HUser, HCheckDate = getdate(), HUseFlag = 1, HUseMan = p_HUser, HUseDate = getdate()
     where HInterID = p_HInterID;
$$;

-- Takes the approval and the use back.
create or replace function h_p_Gy_RoutingUsed_Back(p_HInterID bigint) returns void language sql as $$
    update Gy_RoutingBillMain set HChecker = '', HCheckDate = null, HUseFlag = 0, HUseMan = '', HUseDate = null
     where HInterID = p_HInterID;
    update Gy_SOPBillMain set HChecker = '', HCheckDate = null, HUseFlag = 0, HUseMan = '', HUseDate = null
     where HInterID = p_HInterID;
$$;

-- A scanned mould barcode: its material, batch and quantity from the barcode record, with the price of the
-- material's latest mould stock line and the amount (quantity x price). No row for an unknown barcode.
create or replace function h_p_Sc_MouldProdInInfoByBarCode(p_HBarCode varchar)
returns table(HMaterID bigint, HBatchNo varchar, HQty numeric, HPrice numeric, HAmount numeric) language sql as $$
    select b.HMaterID, b.HBatchNo, b.HQty, coalesce(p.HPrice, 0), b.HQty * coalesce(p.HPrice, 0)
      from Gy_BarCodeBill b
      left join lateral (select s.HPrice from Sc_MouldStockBillSub s where s.HMaterID = b.HMaterID
                          order by s.HInterID desc, s.HEntryID desc limit 1) p on true
     where b.HBarCode = p_HBarCode
     order by b.HItemID desc limit 1;
$$;

create or replace function h_p_Sc_MouldProdOutInfoByBarCode(p_HBarCode varchar)
returns table(HMaterID bigint, HBatchNo varchar, HQty numeric, HPrice numeric, HAmount numeric) language sql as $$
    select * from h_p_Sc_MouldProdInInfoByBarCode(p_HBarCode);
$$;

create or replace function h_p_Sc_MouldProdMoveInfoByBarCode(p_HBarCode varchar)
returns table(HMaterID bigint, HBatchNo varchar, HQty numeric, HPrice numeric, HAmount numeric) language sql as $$
    select * from h_p_Sc_MouldProdInInfoByBarCode(p_HBarCode);
$$;

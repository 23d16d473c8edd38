-- Moulds, check tools, engineering data: procedures.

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

-- On approval of a mould maintenance plan (ClsSc_MouldMaintainPlanBill.CheckBill) or a material waste request
-- (ClsSc_MateWasterRequestBill.CheckBill): raises the stock transfer bill (调拨单, type 1207, in Kf_ICStockBillMain/Sub)
-- with the given ID, number and maker, one line for each line of the approved bill (its source), and adds the moved
-- quantity to the source lines' relation quantity.
create or replace function h_p_Kf_MoveStockBill_Add(p_HSourceInterID bigint, p_HInterID bigint, p_HBillNo varchar, p_HMaker varchar)
returns void language plpgsql as $$
declare
    v_BillType varchar;
    v_BillNo varchar;
begin
    select m.HBillType, m.HBillNo into v_BillType, v_BillNo from Sc_MouldMaintainPlanBillMain m where m.HInterID = p_HSourceInterID;
    if v_BillNo is not null then
        insert into Kf_ICStockBillSub (HInterID, HEntryID, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HMaterID, HUnitID, HQtyMust, HQty)
        select p_HInterID, row_number() over (order by s.HEntryID), s.HInterID, s.HEntryID, v_BillType, v_BillNo, s.HMaterID, s.HUnitID, s.HQty, s.HQty
          from Sc_MouldMaintainPlanBillSub s where s.HInterID = p_HSourceInterID;
        update Sc_MouldMaintainPlanBillSub set HRelationQty = coalesce(HRelationQty, 0) + HQty where HInterID = p_HSourceInterID;
    else
        select m.HBillType, m.HBillNo into v_BillType, v_BillNo from Sc_MateWasterRequestBillMain m where m.HInterID = p_HSourceInterID;
        if v_BillNo is null then
            return;
        end if;
        insert into Kf_ICStockBillSub (HInterID, HEntryID, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo, HMaterID, HUnitID, HBatchNo, HQtyMust, HQty, HPrice, HMoney)
        select p_HInterID, row_number() over (order by s.HEntryID), s.HInterID, s.HEntryID, v_BillType, v_BillNo, s.HMaterID, s.HUnitID, s.HBatchNo, s.HQty, s.HQty, s.HPrice, s.HMoney
          from Sc_MateWasterRequestBillSub s where s.HInterID = p_HSourceInterID;
        update Sc_MateWasterRequestBillSub set HRelationQty = coalesce(HRelationQty, 0) + HQty where HInterID = p_HSourceInterID;
    end if;
    insert into Kf_ICStockBillMain (HInterID, HBillType, HBillSubType, HBillNo, HDate, HYear, HPeriod, HMaker, HMakeDate, HMainSourceBillType, HBillStatus)
    values (p_HInterID, '1207', '1207', p_HBillNo, cast(getdate() as date), extract(year from getdate()), extract(month from getdate()),
            p_HMaker, getdate(), v_BillType, 1);
end $$;

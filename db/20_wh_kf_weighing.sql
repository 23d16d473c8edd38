-- Weighing / scanning (KF_Ponderation*): views over the scan-line tables.

-- The scan lines of a bill (source lines have HQty 0 and carry HQtyMust; scans carry HQty).
create view h_v_KF_PonderationBillMain_Temp as
select t.* from KF_PonderationBillMain_Temp t;

-- The scan lines one by one, for the latest-scans list (HQty <> 0, newest first).
create view h_v_KF_PonderationBillMainDetails_Temp as
select t.* from KF_PonderationBillMain_Temp t;

-- Per source line of a bill: the quantity required and the quantity scanned.
create view h_v_KF_PonderationBillMain_Temp_Sum as
select t.HInterID, t.HBillType, t.HMaterID, t.HSourceInterID, t.HSourceEntryID,
       max(t.HSourceBillNo) as HSourceBillNo, sum(t.HQtyMust) as HQtyMust, sum(t.HQty) as HQty
from KF_PonderationBillMain_Temp t
group by t.HInterID, t.HBillType, t.HMaterID, t.HSourceInterID, t.HSourceEntryID;

create view h_v_KF_PonderationBillMain_Audit_Temp as
select t.* from KF_PonderationBillMain_Audit_Temp t;

create view h_v_KF_PonderationBillMain_Audit_Temp_Sum as
select t.HInterID, t.HBillType, t.HMaterID, t.HSourceInterID, t.HSourceEntryID,
       max(t.HSourceBillNo) as HSourceBillNo, sum(t.HQtyMust) as HQtyMust, sum(t.HQty) as HQty
from KF_PonderationBillMain_Audit_Temp t
group by t.HInterID, t.HBillType, t.HMaterID, t.HSourceInterID, t.HSourceEntryID;

-- What is left of a barcode's quantity (Gy_BarCodeBill.HQty) once its scans on every bill are
-- taken off; no row for a barcode that is not on record.
create function h_p_IF_IsBarCode(p_BarCode varchar, p_Qty numeric)
returns table(HBarCode varchar, HQty numeric) language sql as $$
    select b.HBarCode, b.HQty - coalesce((select sum(t.HQty) from KF_PonderationBillMain_Temp t where t.HBarCode = b.HBarCode), 0)
    from Gy_BarCodeBill b where b.HBarCode = p_BarCode;
$$;

-- The scans of a barcode already on this bill (none: it may be scanned).
create function h_p_WMS_CheckBarCodeInTemp(p_HInterID bigint, p_BarCode varchar, p_BillType varchar)
returns table(HItemID bigint, HQty numeric) language sql as $$
    select t.HItemID, t.HQty from KF_PonderationBillMain_Temp t
    where t.HInterID = p_HInterID and t.HBarCode = p_BarCode and t.HBillType = p_BillType and t.HQty <> 0;
$$;

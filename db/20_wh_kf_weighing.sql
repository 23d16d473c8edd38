-- Weighing / scanning (KF_Ponderation*): views over the scan-line tables.

-- The scan lines of a bill (source lines have HQty 0 and carry HQtyMust; scans carry HQty).
create view h_v_KF_PonderationBillMain_Temp as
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

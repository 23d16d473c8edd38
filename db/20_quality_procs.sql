-- Procedures of quality, equipment, service, projects and MI.

-- h_p_Xs_UpDateSeOrderRelation_Add / _Del, which the MI lists call too: db/20_trade_procs.sql.

-- h_p_QC_NoPassProdCheckBillToProcExch(HInterID, HFlag): the bad quantity of nonconformity review
-- HInterID is posted to the process-card line it was raised on (HProcExchInterID/HProcExchEntryID),
-- HRelationQty_Bad: added with HFlag 1 (saved), taken back with HFlag -1 (DeleteBill).
CREATE OR REPLACE FUNCTION h_p_QC_NoPassProdCheckBillToProcExch(HInterID bigint, HFlag integer)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ProcessExchangeBillSub e
       SET HRelationQty_Bad = coalesce(e.HRelationQty_Bad, 0) + HFlag * coalesce(m.HBadQty, 0)
      FROM QC_NoPassProdCheckBillMain m
     WHERE m.HInterID = h_p_QC_NoPassProdCheckBillToProcExch.HInterID
       AND e.HInterID = m.HProcExchInterID AND e.HEntryID = m.HProcExchEntryID;
END $$;

-- h_p_QC_NoPassProdCheckBill_Check(HInterID): after CheckBill stamped the checker, the bill is
-- checked (HBillStatus 2); _AbandonCheck puts it back to saved (HBillStatus 1).
CREATE OR REPLACE FUNCTION h_p_QC_NoPassProdCheckBill_Check(HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE QC_NoPassProdCheckBillMain m SET HBillStatus = 2
     WHERE m.HInterID = h_p_QC_NoPassProdCheckBill_Check.HInterID;
END $$;

CREATE OR REPLACE FUNCTION h_p_QC_NoPassProdCheckBill_AbandonCheck(HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE QC_NoPassProdCheckBillMain m SET HBillStatus = 1
     WHERE m.HInterID = h_p_QC_NoPassProdCheckBill_AbandonCheck.HInterID;
END $$;

-- h_p_QC_NoPassProdCheckBill_UnCheck(HInterID): the station-in scans of a later operation of the
-- same process card (a later line than the review's); any row refuses the un-check.
CREATE OR REPLACE FUNCTION h_p_QC_NoPassProdCheckBill_UnCheck(HInterID bigint)
RETURNS TABLE(HStationInID bigint, HBillNo varchar) LANGUAGE sql AS $$
    SELECT i.HInterID, i.HBillNo
      FROM QC_NoPassProdCheckBillMain m
      JOIN Sc_StationInBillMain i ON i.HProcExchInterID = m.HProcExchInterID AND i.HProcExchEntryID > m.HProcExchEntryID
     WHERE m.HInterID = $1 AND m.HProcExchInterID <> 0
$$;

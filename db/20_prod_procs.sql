-- Stand-in for the production database: procedures of Production (Sc, MES), job 6, as PL/pgSQL
-- functions of the same names (see README: a procedure returns TABLE(...) with the columns its
-- callers read, or void). Plainest working forms: what the names, the callers and their comments say.

-- ---------------------------------------------------------------- stations (MES)
-- A station-in bill (Sc_StationInBillMain: own and outsourced, 3790/3792) against a line of a process
-- exchange (flow) card: its HQty is counted in the line's HRelationQty_In; flag 1 adds, -1 takes back.
CREATE OR REPLACE FUNCTION h_p_Mes_ProcessExchangeRelationQty_In(p_HInterID bigint, p_Flag integer)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ProcessExchangeBillSub s SET HRelationQty_In = coalesce(s.HRelationQty_In, 0) + p_Flag * coalesce(m.HQty, 0)
    FROM Sc_StationInBillMain m
    WHERE m.HInterID = p_HInterID AND s.HInterID = m.HProcExchInterID AND s.HEntryID = m.HProcExchEntryID;
END $$;

-- A station-out bill (Sc_StationOutBillMain): its HQty in the line's HRelationQty_Out, its bad and
-- scrap counts in HRelationQty_Bad.
CREATE OR REPLACE FUNCTION h_p_Mes_ProcessExchangeRelationQty_Out(p_HInterID bigint, p_Flag integer)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ProcessExchangeBillSub s SET HRelationQty_Out = coalesce(s.HRelationQty_Out, 0) + p_Flag * coalesce(m.HQty, 0),
        HRelationQty_Bad = coalesce(s.HRelationQty_Bad, 0) + p_Flag * (coalesce(m.HBadCount, 0) + coalesce(m.HWasterQty, 0))
    FROM Sc_StationOutBillMain m
    WHERE m.HInterID = p_HInterID AND s.HInterID = m.HProcExchInterID AND s.HEntryID = m.HProcExchEntryID;
END $$;

-- On audit (1) / unaudit (-1) of a station-out bill the line's reported quantity follows its HQty.
CREATE OR REPLACE FUNCTION h_p_Mes_ProcessExchangeRelationQty_Check_Out(p_HInterID bigint, p_Flag integer)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ProcessExchangeBillSub s SET HReportQty = coalesce(s.HReportQty, 0) + p_Flag * coalesce(m.HQty, 0)
    FROM Sc_StationOutBillMain m
    WHERE m.HInterID = p_HInterID AND s.HInterID = m.HProcExchInterID AND s.HEntryID = m.HProcExchEntryID;
END $$;

-- On audit of a station-in bill: the flow card keeps no audited in-quantity of its own, so nothing
-- moves (the audit itself is the HChecker the caller sets).
CREATE OR REPLACE FUNCTION h_p_Mes_ProcessExchangeRelationQty_Check_In(p_HInterID bigint, p_Flag integer)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
END $$;

-- Outsourced station-in / station-out against a line of an outsourcing work order: HInQty / HOutQty.
CREATE OR REPLACE FUNCTION h_p_WW_EntrustWorkOrderRelationQty_In(p_HInterID bigint, p_Flag integer)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE WW_EntrustWorkOrderBillSub s SET HInQty = coalesce(s.HInQty, 0) + p_Flag * coalesce(m.HQty, 0)
    FROM Sc_StationInBillMain m
    WHERE m.HInterID = p_HInterID AND s.HInterID = m.HWWWorkOrderInterID AND s.HEntryID = m.HWWWorkOrderEntryID;
END $$;

CREATE OR REPLACE FUNCTION h_p_WW_EntrustWorkOrderRelationQty_Out(p_HInterID bigint, p_Flag integer)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE WW_EntrustWorkOrderBillSub s SET HOutQty = coalesce(s.HOutQty, 0) + p_Flag * coalesce(m.HQty, 0)
    FROM Sc_StationOutBillMain m
    WHERE m.HInterID = p_HInterID AND s.HInterID = m.HWWWorkOrderInterID AND s.HEntryID = m.HWWWorkOrderEntryID;
END $$;

-- Quantity control of a station-in bill, run after its row is written and before its quantity is
-- counted on the flow-card line: the line's quantity already taken in plus this bill's may not pass
-- the line's quantity. HBack 2 refuses (HBackRemark says why), 0 lets it through. A bill with no
-- flow-card line has nothing to control.
CREATE OR REPLACE FUNCTION h_p_MES_StationInBill_QtyCtrl(p_HInterID bigint)
RETURNS TABLE(HBack integer, HBackRemark varchar) LANGUAGE plpgsql AS $$
DECLARE m record; s record;
BEGIN
    SELECT * INTO m FROM Sc_StationInBillMain WHERE HInterID = p_HInterID;
    IF NOT FOUND THEN
        RETURN QUERY SELECT 2, '进站单不存在！'::varchar; RETURN;
    END IF;
    SELECT * INTO s FROM Sc_ProcessExchangeBillSub WHERE HInterID = m.HProcExchInterID AND HEntryID = m.HProcExchEntryID;
    IF NOT FOUND THEN
        RETURN QUERY SELECT 0, ''::varchar; RETURN;
    END IF;
    IF coalesce(s.HRelationQty_In, 0) + coalesce(m.HQty, 0) > coalesce(s.HQty, 0) THEN
        RETURN QUERY SELECT 2, ('进站数量超出流转卡数量！流转卡数量：' || coalesce(s.HQty, 0)::varchar
            || '，已进站：' || coalesce(s.HRelationQty_In, 0)::varchar || '，本次：' || coalesce(m.HQty, 0)::varchar)::varchar;
        RETURN;
    END IF;
    RETURN QUERY SELECT 0, ''::varchar;
END $$;

-- Outsourced station-out without lot: the quantity sent out may not pass what came in on the flow-card
-- line and is not yet out. 'OK' lets it through, other text is the reason.
CREATE OR REPLACE FUNCTION h_p_MES_StationEntrustInBill_NoLot_CheckQty(p_HInterID bigint, p_HQty numeric, p_HPieceQty numeric)
RETURNS TABLE(HBack varchar) LANGUAGE plpgsql AS $$
DECLARE s record;
BEGIN
    SELECT b.* INTO s FROM Sc_StationOutBillMain m JOIN Sc_ProcessExchangeBillSub b
        ON b.HInterID = m.HProcExchInterID AND b.HEntryID = m.HProcExchEntryID WHERE m.HInterID = p_HInterID;
    IF FOUND AND p_HQty > coalesce(s.HRelationQty_In, 0) - coalesce(s.HRelationQty_Out, 0) THEN
        RETURN QUERY SELECT ('数量超出可出站数量：' || (coalesce(s.HRelationQty_In, 0) - coalesce(s.HRelationQty_Out, 0))::varchar)::varchar;
        RETURN;
    END IF;
    RETURN QUERY SELECT 'OK'::varchar;
END $$;

-- May a station bill be deleted: not once audited. HType names the kind (text with 出 / Out: a
-- station-out bill; otherwise station-in). 'OK' or the reason.
CREATE OR REPLACE FUNCTION h_p_Sc_StationDelete(p_HInterID bigint, p_HType varchar)
RETURNS TABLE(HBack varchar) LANGUAGE plpgsql AS $$
DECLARE sChecker varchar;
BEGIN
    IF p_HType LIKE '%出%' OR lower(p_HType) LIKE '%out%' THEN
        SELECT HChecker INTO sChecker FROM Sc_StationOutBillMain WHERE HInterID = p_HInterID;
    ELSE
        SELECT HChecker INTO sChecker FROM Sc_StationInBillMain WHERE HInterID = p_HInterID;
    END IF;
    IF coalesce(sChecker, '') <> '' THEN
        RETURN QUERY SELECT '单据已审核，不能删除！'::varchar; RETURN;
    END IF;
    RETURN QUERY SELECT 'OK'::varchar;
END $$;

-- Has an outsourced station bill gone on to invoicing (开票)? Audited bills with a price are taken as
-- invoiced. 'OK' when it has not.
CREATE OR REPLACE FUNCTION h_p_Sc_StationCheckIsKP(p_HInterID bigint)
RETURNS TABLE(HBack varchar) LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Sc_StationOutBillMain WHERE HInterID = p_HInterID AND coalesce(HChecker, '') <> '' AND coalesce(HMoney, 0) <> 0) THEN
        RETURN QUERY SELECT '单据已开票，不能操作！'::varchar; RETURN;
    END IF;
    RETURN QUERY SELECT 'OK'::varchar;
END $$;

CREATE OR REPLACE FUNCTION h_p_Sc_StationInBill_CheckIsKP(p_HInterID bigint)
RETURNS TABLE(HBack varchar) LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Sc_StationInBillMain WHERE HInterID = p_HInterID AND coalesce(HChecker, '') <> '' AND coalesce(HMoney, 0) <> 0) THEN
        RETURN QUERY SELECT '单据已开票，不能操作！'::varchar; RETURN;
    END IF;
    RETURN QUERY SELECT 'OK'::varchar;
END $$;

-- IPQC2: 'no' when the station-out bill has bad or scrap quantity but no MRB review; there is no
-- review table here, so any bad quantity answers 'no'.
CREATE OR REPLACE FUNCTION h_p_MES_CheckHaveNoPass(p_HInterID bigint)
RETURNS TABLE(HBack varchar) LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Sc_StationOutBillMain WHERE HInterID = p_HInterID AND coalesce(HBadCount, 0) + coalesce(HWasterQty, 0) > 0) THEN
        RETURN QUERY SELECT 'no'::varchar; RETURN;
    END IF;
    RETURN QUERY SELECT 'yes'::varchar;
END $$;

-- Before station-out: is the flow card the main lot, and does its process call for an IPQC check
-- (its key process flag).
CREATE OR REPLACE FUNCTION h_p_MES_IPQCCheckByStationOut(p_HInterID bigint)
RETURNS TABLE(HIsMainLot varchar, HIPQCCheck sqlbit) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT (CASE WHEN coalesce(e.HPrevMainSourceInterID, 0) = 0 THEN '是' ELSE '否' END)::varchar,
        (CASE WHEN s.HKeyProc = '是' THEN 1 ELSE 0 END)::sqlbit
    FROM Sc_StationOutBillMain m
    JOIN Sc_ProcessExchangeBillMain e ON e.HInterID = m.HProcExchInterID
    JOIN Sc_ProcessExchangeBillSub s ON s.HInterID = m.HProcExchInterID AND s.HEntryID = m.HProcExchEntryID
    WHERE m.HInterID = p_HInterID;
END $$;

-- ---------------------------------------------------------------- process report
-- A process report's lines against process-plan lines: their HQty in the plan lines' HRelationQty.
CREATE OR REPLACE FUNCTION h_p_Sc_UpDateProcessPlanRelation_Add(p_HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ProcessPlanSub p SET HRelationQty = coalesce(p.HRelationQty, 0) + r.HQty
    FROM (SELECT HProcPlanInterID, HProcPlanEntryID, sum(coalesce(HQty, 0)) HQty FROM Sc_ProcessReportSub
          WHERE HInterID = p_HInterID GROUP BY HProcPlanInterID, HProcPlanEntryID) r
    WHERE p.HInterID = r.HProcPlanInterID AND p.HEntryID = r.HProcPlanEntryID;
END $$;

CREATE OR REPLACE FUNCTION h_p_Sc_UpDateProcessPlanRelation_Del(p_HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ProcessPlanSub p SET HRelationQty = coalesce(p.HRelationQty, 0) - r.HQty
    FROM (SELECT HProcPlanInterID, HProcPlanEntryID, sum(coalesce(HQty, 0)) HQty FROM Sc_ProcessReportSub
          WHERE HInterID = p_HInterID GROUP BY HProcPlanInterID, HProcPlanEntryID) r
    WHERE p.HInterID = r.HProcPlanInterID AND p.HEntryID = r.HProcPlanEntryID;
END $$;

-- ... or against work orders: their HQty in the work order's HRelationQty.
CREATE OR REPLACE FUNCTION h_p_Sc_UpDateICMOBillStatusRelation_Add(p_HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ICMOBillMain i SET HRelationQty = coalesce(i.HRelationQty, 0) + r.HQty
    FROM (SELECT HICMOInterID, sum(coalesce(HQty, 0)) HQty FROM Sc_ProcessReportSub
          WHERE HInterID = p_HInterID GROUP BY HICMOInterID) r
    WHERE i.HInterID = r.HICMOInterID;
END $$;

CREATE OR REPLACE FUNCTION h_p_Sc_UpDateICMOBillStatusRelation_Del(p_HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ICMOBillMain i SET HRelationQty = coalesce(i.HRelationQty, 0) - r.HQty
    FROM (SELECT HICMOInterID, sum(coalesce(HQty, 0)) HQty FROM Sc_ProcessReportSub
          WHERE HInterID = p_HInterID GROUP BY HICMOInterID) r
    WHERE i.HInterID = r.HICMOInterID;
END $$;

-- May a process-report line still be changed: 99 yes; otherwise the reason (audited, closed).
CREATE OR REPLACE FUNCTION h_p_Sc_CheckProcessReportStatus(p_HMainID bigint, p_HSubID bigint)
RETURNS TABLE(HBack integer, HBackRemark varchar) LANGUAGE plpgsql AS $$
DECLARE m record;
BEGIN
    SELECT * INTO m FROM Sc_ProcessReportMain WHERE HInterID = p_HMainID;
    IF NOT FOUND THEN
        RETURN;
    END IF;
    IF coalesce(m.HChecker, '') <> '' THEN
        RETURN QUERY SELECT 1, '单据已审核，不能修改！'::varchar; RETURN;
    END IF;
    IF coalesce(m.HCloseMan, '') <> '' THEN
        RETURN QUERY SELECT 2, '单据已关闭，不能修改！'::varchar; RETURN;
    END IF;
    RETURN QUERY SELECT 99, ''::varchar;
END $$;

-- Stand-in for the production database: procedures of Production (Sc, MES), as PL/pgSQL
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

-- ---------------------------------------------------------------- flow cards, work orders, plans
-- May a flow card (process exchange) be deleted: not once a station bill counts on one of its lines.
CREATE OR REPLACE FUNCTION h_p_Mes_ProcExchDeleteCtrl(p_HInterID bigint)
RETURNS TABLE(HBack integer, HBackRemark varchar) LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Sc_ProcessExchangeBillSub WHERE HInterID = p_HInterID
               AND (coalesce(HRelationQty_In, 0) <> 0 OR coalesce(HRelationQty_Out, 0) <> 0 OR coalesce(HRelationQty_WWOrder, 0) <> 0))
       OR EXISTS (SELECT 1 FROM Sc_StationInBillMain WHERE HProcExchInterID = p_HInterID)
       OR EXISTS (SELECT 1 FROM Sc_StationOutBillMain WHERE HProcExchInterID = p_HInterID) THEN
        RETURN QUERY SELECT 1, '流转卡已有进出站记录，不能删除！'::varchar; RETURN;
    END IF;
    RETURN QUERY SELECT 0, ''::varchar;
END $$;

-- May a work order be deleted: not once a flow card, process plan, report or feeding list refers to it.
CREATE OR REPLACE FUNCTION h_p_Mes_ICMODeleteCtrl(p_HInterID bigint)
RETURNS TABLE(HBack integer, HBackRemark varchar) LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Sc_ProcessExchangeBillMain WHERE HICMOInterID = p_HInterID AND coalesce(HDeleteMan, '') = '')
       OR EXISTS (SELECT 1 FROM Sc_ProcessPlanMain WHERE HICMOInterID = p_HInterID AND coalesce(HDeleteMan, '') = '')
       OR EXISTS (SELECT 1 FROM Sc_ProcessReportSub WHERE HICMOInterID = p_HInterID)
       OR EXISTS (SELECT 1 FROM Sc_ICMOBillMain WHERE HInterID = p_HInterID AND coalesce(HRelationQty, 0) <> 0) THEN
        RETURN QUERY SELECT 1, '生产任务单已被下游单据引用，不能删除！'::varchar; RETURN;
    END IF;
    RETURN QUERY SELECT 0, ''::varchar;
END $$;

-- A rework operation plan (返工工序) being deleted: the process-plan lines its lines came from no
-- longer count its quantities.
CREATE OR REPLACE FUNCTION h_p_Sc_ProcessPlanUpdateToPlanDelete(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('Sc_ProcessPlanSub', 'Sc_ProcessBackPlanSub', p_HInterID, -1, false);
$$;

-- ---------------------------------------------------------------- daily plans (ICMO / process-plan sort)
-- Plan begin / end date of a daily plan row (of either kind).
CREATE OR REPLACE FUNCTION h_p_K3_SetICMOSortBillBeginDate(p_HInterID bigint, p_Date timestamp)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ICMOSortBillMain SET HPlanBeginDate = p_Date WHERE HInterID = p_HInterID;
    UPDATE Sc_ProcPlanSortBillMain SET HPlanBeginDate = p_Date WHERE HInterID = p_HInterID;
END $$;

CREATE OR REPLACE FUNCTION h_p_K3_SetICMOSortBillEndDate(p_HInterID bigint, p_Date timestamp)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ICMOSortBillMain SET HPlanEndDate = p_Date WHERE HInterID = p_HInterID;
    UPDATE Sc_ProcPlanSortBillMain SET HPlanEndDate = p_Date WHERE HInterID = p_HInterID;
END $$;

-- A daily plan row is closed when closed itself or when its department's day is closed (日计划结案).
CREATE OR REPLACE FUNCTION h_p_Sc_GetICMOSortClose(p_HInterID bigint)
RETURNS TABLE(HInterID bigint) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT m.HInterID FROM Sc_ICMOSortBillMain m WHERE m.HInterID = p_HInterID
        AND (coalesce(m.HCloseMan, '') <> '' OR EXISTS (SELECT 1 FROM Sc_ICMOSortCloseBillMain c
             WHERE c.HDeptID = m.HDeptID AND c.HDate::date = m.HDate::date));
END $$;

-- Released (planned) and split quantities of a work order on a resource, over its undeleted daily plans.
CREATE OR REPLACE FUNCTION h_p_Sc_SetSourceRelationQty(p_HICMOInterID bigint, p_HSourceID bigint)
RETURNS TABLE(RelationQty numeric, SplitRelationQty numeric) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT coalesce(sum(HPlanQty), 0), coalesce(sum(HSplitPlanQty), 0) FROM Sc_ICMOSortBillMain
        WHERE HICMOInterID = p_HICMOInterID AND HSourceID = p_HSourceID AND coalesce(HDeleteMan, '') = '';
END $$;

-- Scheduled (put in) quantities of a work order on a resource, over the undeleted scheduling rows.
CREATE OR REPLACE FUNCTION h_p_Sc_SetSourceStockInQty(p_HICMOInterID bigint, p_HSourceID bigint)
RETURNS TABLE(RelationQty numeric, SplitRelationQty numeric) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT coalesce(sum(q.HWorkQty), 0), coalesce(sum(q.HSplitRelationQty), 0) FROM (
        SELECT a.HWorkQty, a.HSplitRelationQty FROM Sc_WorkBillAutoSortBillMain a
         WHERE a.HICMOInterID = p_HICMOInterID AND a.HSourceID = p_HSourceID AND coalesce(a.Hdeleteman, '') = ''
        UNION ALL
        SELECT b.HWorkQty, b.HSplitRelationQty FROM Sc_WorkBillMonthSortBillMain b
         WHERE b.HICMOInterID = p_HICMOInterID AND b.HSourceID = p_HSourceID AND coalesce(b.Hdeleteman, '') = '') q;
END $$;

-- Standard output of a material on a resource (the latest standard-work-quantity bill); the process
-- is not kept on that bill.
CREATE OR REPLACE FUNCTION h_p_Sc_SetSourceWorkQty(p_HMaterID bigint, p_HProcID bigint, p_HSourceID bigint)
RETURNS TABLE(HWorkQty numeric) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT coalesce(HStdQty, 0) FROM Sc_StdWorkQtyBillMain
        WHERE HMaterID = p_HMaterID AND HSourceID = p_HSourceID AND coalesce(HDeleteMan, '') = ''
        ORDER BY HInterID DESC LIMIT 1;
END $$;

CREATE OR REPLACE FUNCTION h_p_Sc_SetSourceWorkQty_New(p_HMaterID bigint, p_HProcID bigint, p_HSourceID bigint)
RETURNS TABLE(HWorkQty numeric) LANGUAGE sql AS $$
    SELECT * FROM h_p_Sc_SetSourceWorkQty(p_HMaterID, p_HProcID, p_HSourceID)
$$;

CREATE OR REPLACE FUNCTION h_p_Sc_SetLineSourceWorkQty_New(p_HMaterID bigint, p_HProcID bigint, p_HSourceID bigint)
RETURNS TABLE(HWorkQty numeric) LANGUAGE sql AS $$
    SELECT * FROM h_p_Sc_SetSourceWorkQty(p_HMaterID, p_HProcID, p_HSourceID)
$$;

-- Work-order status on the scheduling rows of a work order on a resource, and on its production-status
-- row (Sc_ICMOBillStatus_Tmp) of the given day: material ready (备料) and start (开工).
CREATE OR REPLACE FUNCTION h_p_Sc_SetICMOStatus_ReadyMater(p_HSourceID bigint, p_HICMOInterID bigint, p_Date timestamp, p_HStatus bigint, p_User varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ICMOBillStatus_Tmp SET HICMOStatus = p_HStatus
     WHERE HSourceID = p_HSourceID AND HICMOInterID = p_HICMOInterID AND HDate::date = p_Date::date;
    UPDATE Sc_WorkBillAutoSortBillMain SET HICMOStatus = p_HStatus WHERE HSourceID = p_HSourceID AND HICMOInterID = p_HICMOInterID;
    UPDATE Sc_WorkBillMonthSortBillMain SET HICMOStatus = p_HStatus WHERE HSourceID = p_HSourceID AND HICMOInterID = p_HICMOInterID;
END $$;

CREATE OR REPLACE FUNCTION h_p_Sc_SetICMOStatus_ReadyStart(p_HSourceID bigint, p_HICMOInterID bigint, p_Date timestamp, p_HStatus bigint, p_User varchar)
RETURNS void LANGUAGE sql AS $$
    SELECT h_p_Sc_SetICMOStatus_ReadyMater(p_HSourceID, p_HICMOInterID, p_Date, p_HStatus, p_User)
$$;

-- Clears a department's scheduling rows that are not locked: with a date, the scheduling (排程)
-- rows; without, the monthly ones (the monthly bill calls it with two arguments).
CREATE OR REPLACE FUNCTION h_p_Sc_DeleteWorkAutoBillList(p_User varchar, p_HDeptID bigint, p_Date varchar DEFAULT NULL)
RETURNS TABLE(HBack integer) LANGUAGE plpgsql AS $$
BEGIN
    IF p_Date IS NULL THEN
        DELETE FROM Sc_WorkBillMonthSortBillSub s USING Sc_WorkBillMonthSortBillMain m
         WHERE s.HInterID = m.HInterID AND m.HDeptID = p_HDeptID AND coalesce(m.HLocked, 0) = 0;
        DELETE FROM Sc_WorkBillMonthSortBillMain WHERE HDeptID = p_HDeptID AND coalesce(HLocked, 0) = 0;
    ELSE
        DELETE FROM Sc_WorkBillAutoSortBillSub s USING Sc_WorkBillAutoSortBillMain m
         WHERE s.HInterID = m.HInterID AND m.HDeptID = p_HDeptID AND coalesce(m.HLocked, 0) = 0;
        DELETE FROM Sc_WorkBillAutoSortBillMain WHERE HDeptID = p_HDeptID AND coalesce(HLocked, 0) = 0;
    END IF;
    RETURN QUERY SELECT 0;
END $$;

-- A daily-plan change bill applied to its daily plan: the new quantity (HChangeQty) replaces the old
-- one on the plan of its work order (HSourceInterID), resource, split number and day (HSortDate), on
-- that plan's line of the day and on the work order's production-status row of the day.
CREATE OR REPLACE FUNCTION h_p_Sc_ICMOSortBill_UPDATE(p_HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    WITH p AS (UPDATE Sc_ICMOSortBillMain s SET HPlanQty = c.HChangeQty
        FROM Sc_ICMOSortChangeBillMain c
        WHERE c.HInterID = p_HInterID AND s.HICMOInterID = c.HSourceInterID AND s.HSourceID = c.HSourceID
          AND s.HSplitNo = c.HSplitNO AND s.HDate::date = c.HSortDate::date
        RETURNING s.HInterID, c.HChangeQty, c.HSortDate)
    UPDATE Sc_ICMOSortBillSub d SET HQty = p.HChangeQty FROM p WHERE d.HInterID = p.HInterID AND d.HDate::date = p.HSortDate::date;
    UPDATE Sc_ICMOBillStatus_Tmp t SET HDatePlanQty = c.HChangeQty
    FROM Sc_ICMOSortChangeBillMain c
    WHERE c.HInterID = p_HInterID AND t.HICMOInterID = c.HSourceInterID AND t.HSourceID = c.HSourceID
      AND t.HSplitNO = c.HSplitNO AND t.HDate::date = c.HSortDate::date;
END $$;

-- ---------------------------------------------------------------- production report (barcodes)
-- A barcode checked before it is reported: first result its barcode row, second (HBack,
-- HBackRemark): 0 may be reported, 1 unknown barcode, 2 already reported.
CREATE OR REPLACE FUNCTION h_p_Sc_CheckICMOReportBill(p_HBarCode varchar)
RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE c1 refcursor; c2 refcursor; sStatus varchar; bFound boolean;
BEGIN
    OPEN c1 FOR SELECT b.HItemID, b.HBarCode, b.HBarCodeStatus, b.HQty, b.HReadyQty, b.HinitQty, b.HMaterID, b.HUnitID,
        b.HBatchNo, b.HSourceInterID, b.HSourceEntryID, b.HSourceBillNo, b.HSourceBillType
        FROM Gy_BarCodeBill b WHERE b.HBarCode = p_HBarCode;
    RETURN NEXT c1;
    SELECT b.HBarCodeStatus INTO sStatus FROM Gy_BarCodeBill b WHERE b.HBarCode = p_HBarCode;
    bFound := FOUND;
    IF NOT bFound THEN
        OPEN c2 FOR SELECT 1 HBack, '条码不存在！'::varchar HBackRemark;
    ELSIF coalesce(sStatus, '') = '汇报' THEN
        OPEN c2 FOR SELECT 2 HBack, '条码已汇报！'::varchar HBackRemark;
    ELSE
        OPEN c2 FOR SELECT 0 HBack, ''::varchar HBackRemark;
    END IF;
    RETURN NEXT c2;
END $$;

-- The handheld's scanned report rows (Sc_ICMOReportBillSub_WMS) of a work order (HSource) not yet
-- reported become the lines of report HInterID, and are marked as taken by it.
CREATE OR REPLACE FUNCTION h_p_Sc_ICMOReportBillSub_Insert(p_HInterID bigint, p_HSource bigint, p_HBillNo varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Sc_ICMOReportBillSub (HInterID, HEntryID, HBarCode, HQty, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType,
        HICMOInterID, HICMOBillNo)
    SELECT p_HInterID, row_number() OVER (ORDER BY w.HInterID), w.HBarCode, w.HQty, w.HSourceInterID, w.HSourceEntryID, w.HSourceBillNo,
        w.HSourceBillType, w.HSourceInterID, w.HSourceBillNo
    FROM Sc_ICMOReportBillSub_WMS w WHERE w.HSourceInterID = p_HSource AND coalesce(w.HRelationInterID, 0) = 0;
    UPDATE Sc_ICMOReportBillSub_WMS SET HRelationInterID = p_HInterID, HRelationBillNo = p_HBillNo
     WHERE HSourceInterID = p_HSource AND coalesce(HRelationInterID, 0) = 0;
END $$;

-- After a report is saved: a line whose barcode is unknown, or whose barcode has been reported beyond
-- its quantity, refuses it (first column 2, second the reason).
CREATE OR REPLACE FUNCTION h_p_Sc_ICMOReportBill_Check(p_HInterID bigint, p_Maker varchar)
RETURNS TABLE(HBack integer, HBackRemark varchar) LANGUAGE plpgsql AS $$
DECLARE sBarCode varchar;
BEGIN
    SELECT s.HBarCode INTO sBarCode FROM Sc_ICMOReportBillSub s LEFT JOIN Gy_BarCodeBill b ON b.HBarCode = s.HBarCode
     WHERE s.HInterID = p_HInterID AND b.HBarCode IS NULL LIMIT 1;
    IF FOUND THEN
        RETURN QUERY SELECT 2, ('条码不存在：' || coalesce(sBarCode, ''))::varchar; RETURN;
    END IF;
    SELECT b.HBarCode INTO sBarCode FROM Gy_BarCodeBill b JOIN Sc_ICMOReportBillSub s ON s.HBarCode = b.HBarCode
     WHERE s.HInterID = p_HInterID AND coalesce(b.HinitQty, 0) > 0 AND b.HQty > b.HinitQty LIMIT 1;
    IF FOUND THEN
        RETURN QUERY SELECT 2, ('条码汇报数量超出条码数量：' || sBarCode)::varchar; RETURN;
    END IF;
    RETURN QUERY SELECT 0, ''::varchar;
END $$;

-- Splits (拆) a reported barcode: a new report HInterID / HBillNo of the given status (合格 / 不合格)
-- with the barcode's line at the given quantity, the header taken from the source report.
CREATE OR REPLACE FUNCTION h_p_Sc_CaiICMOReportBill(p_HBarCode varchar, p_HInterID bigint, p_HQty numeric, p_Status varchar,
    p_HBillNo varchar, p_HSourceInterID bigint)
RETURNS TABLE(HInterID bigint) LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Sc_ICMOReportBillMain (HBillType, HBillSubType, HInterID, HBillNo, HDate, HMaker, HMakeDate, HYear, HPeriod, HRemark,
        HEmpID, HGroupID, HDeptID, HCheckType, HWorkShift)
    SELECT m.HBillType, m.HBillSubType, p_HInterID, p_HBillNo, getdate(), m.HMaker, getdate(), m.HYear, m.HPeriod, m.HRemark,
        m.HEmpID, m.HGroupID, m.HDeptID, p_Status, m.HWorkShift
    FROM Sc_ICMOReportBillMain m WHERE m.HInterID = p_HSourceInterID;
    INSERT INTO Sc_ICMOReportBillSub (HInterID, HEntryID, HBarCode, HQty, HSourceInterID, HSourceEntryID, HSourceBillNo, HSourceBillType,
        HICMOInterID, HICMOBillNo, HMaterID, HUnitID)
    SELECT p_HInterID, 1, s.HBarCode, p_HQty, s.HSourceInterID, s.HSourceEntryID, s.HSourceBillNo, s.HSourceBillType,
        s.HICMOInterID, s.HICMOBillNo, s.HMaterID, s.HUnitID
    FROM Sc_ICMOReportBillSub s WHERE s.HInterID = p_HSourceInterID AND s.HBarCode = p_HBarCode LIMIT 1;
    RETURN QUERY SELECT p_HInterID;
END $$;

-- Is a work order finished on the handheld's report rows: HBool non-empty when what they report
-- reaches its planned quantity.
CREATE OR REPLACE FUNCTION h_p_Sc_ICMOReportBill_WMSQty(p_HInterID bigint)
RETURNS TABLE(HBool varchar, HQty numeric, HPlanQty numeric) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT (CASE WHEN coalesce(i.HPlanQty, 0) > 0 AND q.n >= i.HPlanQty THEN '是' ELSE '' END)::varchar, q.n, i.HPlanQty
    FROM Sc_ICMOBillMain i,
         (SELECT coalesce(sum(w.HQty), 0) n FROM Sc_ICMOReportBillSub_WMS w WHERE w.HSourceInterID = p_HInterID) q
    WHERE i.HInterID = p_HInterID;
END $$;

-- ---------------------------------------------------------------- others
-- Standard work quantity saved: the earlier bills for the same work order, resource and group give way
-- to it (marked deleted).
CREATE OR REPLACE FUNCTION h_p_Sc_StdWorkQtyBill_Check(p_HInterID bigint, p_Maker varchar, p_HICMOBillNo varchar, p_HSourceID bigint,
    p_HGroupID bigint, p_Date varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_StdWorkQtyBillMain SET HDeleteMan = p_Maker, HDeleteDate = getdate()
     WHERE HInterID <> p_HInterID AND HICMOBillNo = p_HICMOBillNo AND HSourceID = p_HSourceID AND HGroupID = p_HGroupID
       AND coalesce(HDeleteMan, '') = '';
END $$;

-- Process stock-take lines come from the handheld's count rows, which this database does not keep:
-- the lines a resubmission brings replace nothing here.
CREATE OR REPLACE FUNCTION h_p_Sc_WIPStockCheckBillSub_Insert(p_HInterID bigint, p_HBillNo varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
END $$;

-- Audit of a pack-union bill: the pack barcode becomes a barcode of its own holding the packed
-- quantity, and its lines are marked packed.
CREATE OR REPLACE FUNCTION h_p_WMS_PackUnionToBarCode(p_HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Gy_BarCodeBill (HBarCode, HBarCodeType, HMaterID, HUnitID, HQty, HinitQty, HSourceInterID, HSourceBillType, HStopflag)
    SELECT m.HBarCode_Pack, '箱码', m.HMaterID, m.HUnitID, (SELECT coalesce(sum(s.HQty), 0) FROM Sc_PackUnionBillSub s WHERE s.HInterID = m.HInterID),
        (SELECT coalesce(sum(s.HQty), 0) FROM Sc_PackUnionBillSub s WHERE s.HInterID = m.HInterID), m.HInterID, m.HBillType, 0
    FROM Sc_PackUnionBillMain m
    WHERE m.HInterID = p_HInterID AND NOT EXISTS (SELECT 1 FROM Gy_BarCodeBill b WHERE b.HBarCode = m.HBarCode_Pack);
    UPDATE Sc_PackUnionBillSub SET HStatus = 1 WHERE HInterID = p_HInterID;
END $$;

-- h_p_Kf_MoveStockBill_Add (audit of a scrap request, ClsSc_MateWasterRequestBill.CheckBill) is written
-- once, with the mould maintenance plan it also serves, in db/20_eng_procs.sql.

-- A process-plan change bill applied to the plan: each change line replaces the plan line it comes
-- from (HSourceInterID / HSourceEntryID).
CREATE OR REPLACE FUNCTION Sc_ProcessPlanChange_update(p_HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Sc_ProcessPlanSub p SET HProcNo = c.HProcNo, HProcID = c.HProcID, HProcNumber = c.HProcNumber, HWorkRemark = c.HWorkRemark,
        HCenterID = c.HCenterID, HDeptID = c.HDeptID, HDeptNumber = c.HDeptNumber, HGroupID = c.HGroupID, HGroupNumber = c.HGroupNumber,
        HWorkerID = c.HWorkerID, HWorkerNumber = c.HWorkerNumber, HSourceID = c.HSourceID, HQty = c.HQty, HTimeUnit = c.HTimeUnit,
        HPlanWorkTimes = c.HPlanWorkTimes, HPlanBeginDate = c.HPlanBeginDate, HPlanEndDate = c.HPlanEndDate, HRemark = c.HRemark
    FROM Sc_ProcessPlanChangeSub c
    WHERE c.HInterID = p_HInterID AND p.HInterID = c.HSourceInterID AND p.HEntryID = c.HSourceEntryID;
END $$;

-- ---------------------------------------------------------------- feeding lists (PPBOM)
-- A feeding list (投料单, 3720) of a work order from its BOM: each BOM line's quantity per unit times
-- the planned quantity, plus its waste rate (HWasteRate, in per cent).
CREATE OR REPLACE FUNCTION h_p_Sc_AddPPBomByICMO(p_HICMOInterID bigint, p_HInterID bigint, p_HBillNo varchar, p_Maker varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Sc_ppbomBillmain (HInterID, HBillType, HBillNo, HDate, HDeptID, HMaker, HICMOInterID)
    SELECT p_HInterID, '3720', p_HBillNo, getdate(), i.HDeptID, p_Maker, i.HInterID FROM Sc_ICMOBillMain i WHERE i.HInterID = p_HICMOInterID;
    INSERT INTO Sc_PPBomBillSub (HInterID, HEntryID, HMaterID, HQtyMust, HQty, HSourceInterID, HSourceEntryID)
    SELECT p_HInterID, row_number() OVER (ORDER BY b.HEntryID), b.HMaterID,
        round(i.HPlanQty * coalesce(b.HQty, 0) / coalesce(nullif(m.HQty, 0), 1) * (1 + coalesce(b.HWasteRate, 0) / 100.0), 10), 0, i.HInterID, b.HEntryID
    FROM Sc_ICMOBillMain i JOIN Gy_ICBomBillMain m ON m.HInterID = i.HBomID JOIN Gy_ICBomBillSub b ON b.HInterID = m.HInterID
    WHERE i.HInterID = p_HICMOInterID;
END $$;

-- Feeding quantities of a department's daily plans (called with exec, as a procedure): per plan and
-- feeding-list line, the unit usage (DWYL), planned feed (JHTLS = 本日计划 x DWYL), picked (LLS) and
-- not yet issued (WFS / YFSL).
CREATE OR REPLACE FUNCTION h_v_Sc_GetICMOSortPPBOMQty(p_HDeptID bigint)
RETURNS TABLE(SCRWDH varchar, TLDH varchar, RQ varchar, MainWLDM varchar, MainWLMC varchar, MainGGXH varchar,
    WLDM varchar, WLMC varchar, GGXH varchar, JLDW varchar, DWYL numeric, JHTLS numeric, BLS numeric, LLS numeric,
    WFS numeric, YFSL numeric, FAuxQty numeric, FqtyPick numeric, OrderAmount numeric, StockAmount numeric) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY
    SELECT s.HICMOBillNo, p.HBillNo, to_char(s.HDate, 'YYYY-MM-DD')::varchar, pm.HNumber, pm.HName, pm.HModel,
        cm.HNumber, cm.HName, cm.HModel, u.HName,
        (ps.HQtyMust / coalesce(nullif(i.HPlanQty, 0), 1))::numeric,
        (s.HSplitPlanQty * ps.HQtyMust / coalesce(nullif(i.HPlanQty, 0), 1))::numeric,
        0::numeric, coalesce(ps.HRelationQty, 0)::numeric,
        (ps.HQtyMust - coalesce(ps.HRelationQty, 0))::numeric, (ps.HQtyMust - coalesce(ps.HRelationQty, 0))::numeric,
        ps.HQtyMust::numeric, coalesce(ps.HRelationQty, 0)::numeric, i.HPlanQty::numeric, 0::numeric
    FROM Sc_ICMOSortBillMain s
    JOIN Sc_ICMOBillMain i ON i.HInterID = s.HICMOInterID
    JOIN Sc_ppbomBillmain p ON p.HICMOInterID = s.HICMOInterID
    JOIN Sc_PPBomBillSub ps ON ps.HInterID = p.HInterID
    LEFT JOIN Gy_Material pm ON pm.HItemID = i.HMaterID
    LEFT JOIN Gy_Material cm ON cm.HItemID = ps.HMaterID
    LEFT JOIN Gy_Unit u ON u.HItemID = cm.HUnitID
    WHERE s.HDeptID = p_HDeptID AND coalesce(s.HDeleteMan, '') = ''
    ORDER BY s.HDate, s.HICMOBillNo, ps.HEntryID;
END $$;

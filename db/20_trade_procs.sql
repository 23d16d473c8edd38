-- Procedures of sales; purchasing, supplier, outsourcing; payables, receivables, costing.

-- Relation quantities. A bill's lines point at the source lines they were drawn from
-- (HSourceInterID/HSourceEntryID); saving the bill adds the lines' HQty and HMoney to the source lines'
-- HRelationQty and HRelationMoney (_Add), deleting it takes them back (_Del). A return notice drawn
-- from an order (_Back_) posts the other way: it gives back what the order had delivered.

-- h_p_Xs_UpDateSeOrderRelation_Add / _Del: delivery notice (Xs_SeOutStockBillSub) -> sales order lines;
-- an order line delivered in full is closed (HCloseType), and opened again when it no longer is.
-- The MI lists call the pair too.
CREATE OR REPLACE FUNCTION h_p_Xs_UpDateSeOrderRelation_Add(HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Xs_SeOrderBillSub o
       SET HRelationQty = coalesce(o.HRelationQty, 0) + s.HQty,
           HRelationMoney = coalesce(o.HRelationMoney, 0) + s.HMoney,
           HCloseType = CASE WHEN coalesce(o.HRelationQty, 0) + s.HQty >= coalesce(o.HQty, 0) THEN 1 ELSE 0 END
      FROM (SELECT d.HSourceInterID, d.HSourceEntryID, sum(coalesce(d.HQty, 0)) HQty, sum(coalesce(d.HMoney, 0)) HMoney
              FROM Xs_SeOutStockBillSub d
             WHERE d.HInterID = h_p_Xs_UpDateSeOrderRelation_Add.HInterID
             GROUP BY d.HSourceInterID, d.HSourceEntryID) s
     WHERE o.HInterID = s.HSourceInterID AND o.HEntryID = s.HSourceEntryID;
END $$;

CREATE OR REPLACE FUNCTION h_p_Xs_UpDateSeOrderRelation_Del(HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Xs_SeOrderBillSub o
       SET HRelationQty = coalesce(o.HRelationQty, 0) - s.HQty,
           HRelationMoney = coalesce(o.HRelationMoney, 0) - s.HMoney,
           HCloseType = CASE WHEN coalesce(o.HRelationQty, 0) - s.HQty >= coalesce(o.HQty, 0) THEN 1 ELSE 0 END
      FROM (SELECT d.HSourceInterID, d.HSourceEntryID, sum(coalesce(d.HQty, 0)) HQty, sum(coalesce(d.HMoney, 0)) HMoney
              FROM Xs_SeOutStockBillSub d
             WHERE d.HInterID = h_p_Xs_UpDateSeOrderRelation_Del.HInterID
             GROUP BY d.HSourceInterID, d.HSourceEntryID) s
     WHERE o.HInterID = s.HSourceInterID AND o.HEntryID = s.HSourceEntryID;
END $$;

-- Sales return notice (Xs_SeOutStockBackBillSub) -> sales order lines: _Back_Add takes the returned
-- quantity off the order lines, _Back_Del gives it back; closed as above.
CREATE OR REPLACE FUNCTION h_p_Xs_UpDateSeOrderRelation_Back_Add(p_HInterID bigint)
RETURNS void LANGUAGE sql AS $$
    UPDATE Xs_SeOrderBillSub o
       SET HRelationQty = coalesce(o.HRelationQty, 0) - s.HQty,
           HRelationMoney = coalesce(o.HRelationMoney, 0) - s.HMoney,
           HCloseType = CASE WHEN coalesce(o.HRelationQty, 0) - s.HQty >= coalesce(o.HQty, 0) THEN 1 ELSE 0 END
      FROM (SELECT HSourceInterID, HSourceEntryID, sum(coalesce(HQty, 0)) HQty, sum(coalesce(HMoney, 0)) HMoney
              FROM Xs_SeOutStockBackBillSub WHERE HInterID = p_HInterID
             GROUP BY HSourceInterID, HSourceEntryID) s
     WHERE o.HInterID = s.HSourceInterID AND o.HEntryID = s.HSourceEntryID;
$$;

CREATE OR REPLACE FUNCTION h_p_Xs_UpDateSeOrderRelation_Back_Del(p_HInterID bigint)
RETURNS void LANGUAGE sql AS $$
    UPDATE Xs_SeOrderBillSub o
       SET HRelationQty = coalesce(o.HRelationQty, 0) + s.HQty,
           HRelationMoney = coalesce(o.HRelationMoney, 0) + s.HMoney,
           HCloseType = CASE WHEN coalesce(o.HRelationQty, 0) + s.HQty >= coalesce(o.HQty, 0) THEN 1 ELSE 0 END
      FROM (SELECT HSourceInterID, HSourceEntryID, sum(coalesce(HQty, 0)) HQty, sum(coalesce(HMoney, 0)) HMoney
              FROM Xs_SeOutStockBackBillSub WHERE HInterID = p_HInterID
             GROUP BY HSourceInterID, HSourceEntryID) s
     WHERE o.HInterID = s.HSourceInterID AND o.HEntryID = s.HSourceEntryID;
$$;

-- Sales invoices (Xs_InvoiceBillSub, both 1404 and 1406) -> sales out-stock lines (Kf_ICStockBillSub).
CREATE OR REPLACE FUNCTION h_p_Kf_UpDateSellOutRelation_Add(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('Kf_ICStockBillSub', 'Xs_InvoiceBillSub', p_HInterID, 1, true);
$$;

CREATE OR REPLACE FUNCTION h_p_Kf_UpDateSellOutRelation_Del(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('Kf_ICStockBillSub', 'Xs_InvoiceBillSub', p_HInterID, -1, true);
$$;

-- Purchase invoices (Cg_InvoiceBillSub, ordinary and special) -> purchase in-stock lines (Kf_ICStockBillSub).
CREATE OR REPLACE FUNCTION h_p_Kf_UpDatePOStockInRelation_Add(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('Kf_ICStockBillSub', 'Cg_InvoiceBillSub', p_HInterID, 1, true);
$$;

CREATE OR REPLACE FUNCTION h_p_Kf_UpDatePOStockInRelation_Del(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('Kf_ICStockBillSub', 'Cg_InvoiceBillSub', p_HInterID, -1, true);
$$;

-- Receiving notice (Cg_POInStockBillSub, 收料通知单) -> purchase order lines; the return notice
-- (退料通知单, same line table) posts the other way (_Back_).
CREATE OR REPLACE FUNCTION h_p_Cg_UpDatePOOrderRelation_Add(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('Cg_POOrderBillSub', 'Cg_POInStockBillSub', p_HInterID, 1, true);
$$;

CREATE OR REPLACE FUNCTION h_p_Cg_UpDatePOOrderRelation_Del(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('Cg_POOrderBillSub', 'Cg_POInStockBillSub', p_HInterID, -1, true);
$$;

CREATE OR REPLACE FUNCTION h_p_Cg_UpDatePOOrderRelation_Back_Add(p_HInterID bigint)
RETURNS void LANGUAGE sql AS $$
    SELECT h_p_Cg_UpDatePOOrderRelation_Del(p_HInterID);
$$;

CREATE OR REPLACE FUNCTION h_p_Cg_UpDatePOOrderRelation_Back_Del(p_HInterID bigint)
RETURNS void LANGUAGE sql AS $$
    SELECT h_p_Cg_UpDatePOOrderRelation_Add(p_HInterID);
$$;

-- The same notices drawn from an outsourcing order (委外订单) -> WW_EntrustOrderBillSub.
CREATE OR REPLACE FUNCTION h_p_WW_UpDateEntrustOrderRelation_Add(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('WW_EntrustOrderBillSub', 'Cg_POInStockBillSub', p_HInterID, 1, true);
$$;

CREATE OR REPLACE FUNCTION h_p_WW_UpDateEntrustOrderRelation_Del(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('WW_EntrustOrderBillSub', 'Cg_POInStockBillSub', p_HInterID, -1, true);
$$;

CREATE OR REPLACE FUNCTION h_p_WW_UpDateEntrustOrderRelation_Back_Add(p_HInterID bigint)
RETURNS void LANGUAGE sql AS $$
    SELECT h_p_WW_UpDateEntrustOrderRelation_Del(p_HInterID);
$$;

CREATE OR REPLACE FUNCTION h_p_WW_UpDateEntrustOrderRelation_Back_Del(p_HInterID bigint)
RETURNS void LANGUAGE sql AS $$
    SELECT h_p_WW_UpDateEntrustOrderRelation_Add(p_HInterID);
$$;

-- Deleting a sales-plan execution bill takes its lines' quantity and money back from the plan lines
-- (Xs_SellPlanBillSub) they executed.
CREATE OR REPLACE FUNCTION h_p_Xs_SellPlanExecuteUpdateToPlanDelete(p_HInterID bigint) RETURNS void LANGUAGE sql AS $$
    select h_Relation_Post('Xs_SellPlanBillSub', 'Xs_SellPlanExecuteBillSub', p_HInterID, -1, true);
$$;

-- Deleting an outsourcing work order (委外加工单) takes its lines' quantity back from the process-card
-- lines (Sc_ProcessExchangeBillSub) they were drawn from, HRelationQty_WWOrder.
CREATE OR REPLACE FUNCTION h_p_WW_EntrustWorkOrderToProcExch_Del(p_HInterID bigint)
RETURNS void LANGUAGE sql AS $$
    UPDATE Sc_ProcessExchangeBillSub o
       SET HRelationQty_WWOrder = coalesce(o.HRelationQty_WWOrder, 0) - s.HQty
      FROM (SELECT HSourceInterID, HSourceEntryID, sum(coalesce(HQty, 0)) HQty
              FROM WW_EntrustWorkOrderBillSub WHERE HInterID = p_HInterID
             GROUP BY HSourceInterID, HSourceEntryID) s
     WHERE o.HInterID = s.HSourceInterID AND o.HEntryID = s.HSourceEntryID;
$$;

-- A sales order line's price changed (ChangePrice): the line's price and money, and who changed it.
CREATE OR REPLACE FUNCTION h_p_Xs_SeOrderBill_ChangePrice(p_HInterID bigint, p_HEntryID bigint, p_HPrice numeric, p_HUser varchar)
RETURNS void LANGUAGE sql AS $$
    UPDATE Xs_SeOrderBillSub SET HPrice = p_HPrice, HMoney = coalesce(HQty, 0) * p_HPrice
     WHERE HInterID = p_HInterID AND HEntryID = p_HEntryID;
    UPDATE Xs_SeOrderBillMain SET HUpDater = p_HUser, HUpDateDate = getdate() WHERE HInterID = p_HInterID;
$$;

-- The sign-off chain of a sample requirement sheet (Xs_SeSampleBill_Extend): manager (HManager),
-- accounts manager (HAccManager), general manager (HLstManager), production (HProdMan), in that
-- order. h_p_GetNextChecker_SeSample(HBillNo) sets HStatus to the first step not yet signed
-- (1..4; 5 when all are signed) and answers 99 with the step's name; 0 and a message when the sheet
-- is not there.
CREATE OR REPLACE FUNCTION h_p_GetNextChecker_SeSample(p_HBillNo varchar)
RETURNS TABLE(HCode bigint, HMessage varchar) LANGUAGE plpgsql AS $$
DECLARE
    r Xs_SeSampleBill_Extend;
    n bigint;
BEGIN
    SELECT * INTO r FROM Xs_SeSampleBill_Extend WHERE HBillNo = p_HBillNo AND coalesce(HBacker, '') = '' LIMIT 1;
    IF NOT FOUND THEN
        RETURN QUERY SELECT 0::bigint, ('单据' || p_HBillNo || '不存在！')::varchar;
        RETURN;
    END IF;
    n := CASE WHEN coalesce(r.HManager, '') = '' THEN 1 WHEN coalesce(r.HAccManager, '') = '' THEN 2
              WHEN coalesce(r.HLstManager, '') = '' THEN 3 WHEN coalesce(r.HProdMan, '') = '' THEN 4 ELSE 5 END;
    UPDATE Xs_SeSampleBill_Extend SET HStatus = n WHERE HBillNo = p_HBillNo AND coalesce(HBacker, '') = '';
    RETURN QUERY SELECT 99::bigint, (ARRAY['HManager', 'HAccManager', 'HLstManager', 'HProdMan', ''])[n]::varchar;
END $$;

-- h_p_Xs_SeSampleBill_Extend_Check(HBillNo, money, step, note, checker): the step (one of the four
-- column names above) is signed by the checker with the note and today's date; a money other than 0
-- is the received money (HReceiveMoney). Answers one message row; none for a step not in the chain.
CREATE OR REPLACE FUNCTION h_p_Xs_SeSampleBill_Extend_Check(p_HBillNo varchar, p_HMoney numeric, p_HCheckItem varchar, p_HNote varchar, p_HChecker varchar)
RETURNS TABLE(HMessage varchar) LANGUAGE plpgsql AS $$
DECLARE
    c varchar := lower(p_HCheckItem);
BEGIN
    IF c NOT IN ('hmanager', 'haccmanager', 'hlstmanager', 'hprodman') THEN
        RETURN;
    END IF;
    EXECUTE format('UPDATE Xs_SeSampleBill_Extend SET %I = $1, %I = getdate(), %I = $2,
                    HReceiveMoney = CASE WHEN $3 <> 0 THEN $3 ELSE HReceiveMoney END
                    WHERE HBillNo = $4 AND coalesce(HBacker, '''') = ''''', c, c || 'date', c || 'note')
        USING p_HChecker, p_HNote, p_HMoney, p_HBillNo;
    RETURN QUERY SELECT '审核成功！'::varchar;
END $$;

-- Price-change request (Cg_PORequestPriceBill): approving it writes its prices in as the supplier's
-- current purchase prices (the price list stands in the approved, open lines of these bills, as no
-- price table of the linked system is at hand); withdrawing the approval takes them out again.
-- h_p_K3_POPriceNew(HSupID, HMaterID): the current price, from the last approved open line.
CREATE OR REPLACE FUNCTION h_p_K3_POPriceNew(p_HSupID bigint, p_HMaterID bigint)
RETURNS TABLE(HPrice numeric) LANGUAGE sql AS $$
    SELECT s.HPrice FROM Cg_PORequestPriceBillMain m JOIN Cg_PORequestPriceBillSub s ON s.HInterID = m.HInterID
     WHERE m.HSupID = p_HSupID AND s.HMaterID = p_HMaterID AND coalesce(m.HChecker, '') <> '' AND coalesce(s.HCloseType, 0) = 0
     ORDER BY m.HCheckDate DESC, m.HInterID DESC LIMIT 1;
$$;

CREATE OR REPLACE FUNCTION h_p_K3_Cg_PORequestPriceBill_WriteInK3(p_HUser varchar, p_HInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM Cg_PORequestPriceBillMain WHERE HInterID = p_HInterID AND coalesce(HChecker, '') <> '') THEN
        RAISE EXCEPTION '单据已审核，不能再次审核！';
    END IF;
    UPDATE Cg_PORequestPriceBillMain SET HChecker = p_HUser, HCheckDate = getdate(), HBillStatus = 2 WHERE HInterID = p_HInterID;
END $$;

CREATE OR REPLACE FUNCTION h_p_Cg_PORequestPriceBill_Back(p_HUser varchar, p_HInterID bigint, p_HRemark varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Cg_PORequestPriceBillMain WHERE HInterID = p_HInterID AND coalesce(HChecker, '') <> '') THEN
        RAISE EXCEPTION '单据未审核，不能反审核！';
    END IF;
    UPDATE Cg_PORequestPriceBillMain SET HChecker = '', HCheckDate = NULL, HBillStatus = 1 WHERE HInterID = p_HInterID;
END $$;

-- A feeding list (投料单, 3720) of an outsourcing order line from the line's BOM (HBomID): each BOM
-- line's quantity per unit times the order line's quantity; its lines point back at the order line.
CREATE OR REPLACE FUNCTION h_p_Sc_AddPPBomByWWOrder(p_HSourceInterID bigint, p_HSourceEntryID bigint, p_HInterID bigint, p_HBillNo varchar, p_Maker varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Sc_ppbomBillmain (HInterID, HBillType, HBillNo, HDate, HDeptID, HMaker)
    SELECT p_HInterID, '3720', p_HBillNo, getdate(), m.HDeptID, p_Maker FROM WW_EntrustOrderBillMain m WHERE m.HInterID = p_HSourceInterID;
    INSERT INTO Sc_PPBomBillSub (HInterID, HEntryID, HMaterID, HQtyMust, HQty, HSourceInterID, HSourceEntryID)
    SELECT p_HInterID, row_number() OVER (ORDER BY b.HEntryID), b.HMaterID,
        round(w.HQty * coalesce(b.HQty, 0) / coalesce(nullif(m.HQty, 0), 1) * (1 + coalesce(b.HWasteRate, 0) / 100.0), 10), 0, w.HInterID, w.HEntryID
    FROM WW_EntrustOrderBillSub w JOIN Gy_ICBomBillMain m ON m.HInterID = w.HBomID JOIN Gy_ICBomBillSub b ON b.HInterID = m.HInterID
    WHERE w.HInterID = p_HSourceInterID AND w.HEntryID = p_HSourceEntryID;
END $$;

-- h_p_CB_GetMaterPriceCost(HMaterID): a product's material cost (CB_MaterMoneyCost) and its material,
-- labour and outsourcing cost together (with CB_PayMoneyCost and CB_EntrustMoneyCost); no row when
-- the product has no material cost.
CREATE OR REPLACE FUNCTION h_p_CB_GetMaterPriceCost(p_HMaterID bigint)
RETURNS TABLE(材料成本 numeric, 料工费 numeric) LANGUAGE sql AS $$
    SELECT c.m, c.m + coalesce((SELECT sum(HMoney) FROM CB_PayMoneyCost WHERE HMaterID = p_HMaterID), 0)
                    + coalesce((SELECT sum(HMoney) FROM CB_EntrustMoneyCost WHERE HMaterID = p_HMaterID), 0)
      FROM (SELECT sum(coalesce(HMoney, 0)) m FROM CB_MaterMoneyCost WHERE HMaterID = p_HMaterID HAVING count(*) > 0) c;
$$;

-- h_p_CB_ItemMoneyBill_Split(HInterID, HEntryID, HBillNo, qty, new ID, user): the quantity is split
-- off line HEntryID into a new cost bill (the new ID, number HBillNo, the same header) with one line;
-- the old line keeps the rest. Refused when the quantity is not less than the line's.
CREATE OR REPLACE FUNCTION h_p_CB_ItemMoneyBill_Split(p_HInterID bigint, p_HEntryID bigint, p_HBillNo varchar, p_HQty numeric, p_HNewID bigint, p_HUser varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM CB_ItemMoneyBillSub WHERE HInterID = p_HInterID AND HEntryID = p_HEntryID AND HQty > p_HQty AND p_HQty > 0) THEN
        RAISE EXCEPTION '拆分数量必须大于0且小于原数量！';
    END IF;
    INSERT INTO CB_ItemMoneyBillMain
    SELECT (jsonb_populate_record(m, jsonb_build_object('hinterid', p_HNewID, 'hbillno', p_HBillNo, 'hmaker', p_HUser,
            'hmakedate', getdate(), 'hchecker', '', 'hcheckdate', NULL))).*
      FROM CB_ItemMoneyBillMain m WHERE m.HInterID = p_HInterID;
    INSERT INTO CB_ItemMoneyBillSub
    SELECT (jsonb_populate_record(s, jsonb_build_object('hinterid', p_HNewID, 'hentryid', 1, 'hqty', p_HQty,
            'hmoney', p_HQty * coalesce(s.HPrice, 0)))).*
      FROM CB_ItemMoneyBillSub s WHERE s.HInterID = p_HInterID AND s.HEntryID = p_HEntryID;
    UPDATE CB_ItemMoneyBillSub SET HQty = HQty - p_HQty, HMoney = (HQty - p_HQty) * coalesce(HPrice, 0)
     WHERE HInterID = p_HInterID AND HEntryID = p_HEntryID;
END $$;

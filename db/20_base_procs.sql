-- Procedures of the base-data records (ClsGy_*_Ctl and kin).

-- h_p_Gy_UpdateNumber(table, new code + '.', old code + '.'): after a record's code changed
-- (ModifyByID), the codes of its children in the same table (which start with the parent's code
-- + '.') get the new code in place of the old one: with '01.' -> '02.', '01.003' becomes '02.003'.
CREATE OR REPLACE FUNCTION h_p_Gy_UpdateNumber(HTableName varchar, HNewNumber varchar, HOldNumber varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    IF coalesce(HOldNumber, '') IN ('', '.') OR HNewNumber = HOldNumber THEN
        RETURN;
    END IF;
    EXECUTE format('update %s set HNumber = $1 || substr(HNumber, length($2) + 1) where left(HNumber, length($2)) = $2',
                   HTableName)
    USING HNewNumber, HOldNumber;
END $$;

-- Auto-stop after approval (CheckBill of the relation and price lists): the approved row stays in
-- force and the other rows of the same key (the same user and object, the same price key) are
-- stopped (HStopflag=1), so one row of a key is in force at a time.
CREATE OR REPLACE FUNCTION h_p_Gy_StopOthers(HTableName varchar, HItemID bigint, HKeys varchar[])
RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    sOn varchar := '';
    k varchar;
BEGIN
    FOREACH k IN ARRAY HKeys LOOP
        sOn := sOn || format(' and o.%s is not distinct from n.%s', k, k);
    END LOOP;
    EXECUTE format('update %s o set HStopflag=1 from %s n where n.HItemID=$1 and o.HItemID<>$1%s', HTableName, HTableName, sOn)
    USING HItemID;
END $$;

CREATE OR REPLACE FUNCTION h_p_Gy_UserDeptRelationStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_UserDeptRelation', HItemID, array['HUserID','HDeptID']) $$;
CREATE OR REPLACE FUNCTION h_p_Gy_UserCustomerRelationStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_UserCustomerRelation', HItemID, array['HUserID','HCusID']) $$;
CREATE OR REPLACE FUNCTION h_p_Gy_UserEmployeeRelationStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_UserEmployeeRelation', HItemID, array['HUserID','HEmpID']) $$;
CREATE OR REPLACE FUNCTION h_p_Gy_UserGroupRelationStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_UserGroupRelation', HItemID, array['HUserID','HGroupID']) $$;
CREATE OR REPLACE FUNCTION h_p_Gy_UserMaterRelationStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_UserMaterRelation', HItemID, array['HUserID','HMaterID']) $$;
CREATE OR REPLACE FUNCTION h_p_Gy_UserStockRelationStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_UserStockRelation', HItemID, array['HUserID','HWHID']) $$;
CREATE OR REPLACE FUNCTION h_p_Gy_UserSupplierRelationStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_UserSupplierRelation', HItemID, array['HUserID','HSupID']) $$;
-- A department belongs to one cost center; a cost item to one account.
CREATE OR REPLACE FUNCTION h_p_Gy_CostCenterDeptRelationStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_CostCenterDeptRelation', HItemID, array['HDeptID']) $$;
CREATE OR REPLACE FUNCTION h_p_Gy_CostItemAccountStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_CostItemAccount', HItemID, array['HCostItemID']) $$;
-- One process price in force per material, process and resource.
CREATE OR REPLACE FUNCTION h_p_Gy_ProcPriceStopflag(HItemID bigint) RETURNS void LANGUAGE sql AS
$$ SELECT h_p_Gy_StopOthers('Gy_ProcPrice', HItemID, array['HMaterID','HProcID','HSourceID']) $$;

-- Price of a material from a supplier (Gy_MatePriceSup) or for a customer (Gy_MatePriceCus), as
-- 单价: of the approved rows (HCheckDate set by CheckBill) of the material and the partner
-- (HRelationID) in force today, the one of the latest begin date; no row when there is none.
CREATE OR REPLACE FUNCTION h_p_Gy_GetMatePrice_Sup(HMaterID bigint, HSupID bigint)
RETURNS TABLE(单价 numeric) LANGUAGE sql AS $$
    SELECT p.HPrice FROM Gy_MatePriceSup p
    WHERE p.HMaterID = $1 AND p.HRelationID = $2 AND p.HCheckDate IS NOT NULL
      AND coalesce(p.HBeginDate, '1900-01-01') <= getdate() AND (p.HEndDate IS NULL OR p.HEndDate >= cast(getdate() as date))
    ORDER BY p.HBeginDate DESC NULLS LAST, p.HItemID DESC LIMIT 1
$$;
CREATE OR REPLACE FUNCTION h_p_Gy_GetMatePrice_Cus(HMaterID bigint, HCusID bigint)
RETURNS TABLE(单价 numeric) LANGUAGE sql AS $$
    SELECT p.HPrice FROM Gy_MatePriceCus p
    WHERE p.HMaterID = $1 AND p.HRelationID = $2 AND p.HCheckDate IS NOT NULL
      AND coalesce(p.HBeginDate, '1900-01-01') <= getdate() AND (p.HEndDate IS NULL OR p.HEndDate >= cast(getdate() as date))
    ORDER BY p.HBeginDate DESC NULLS LAST, p.HItemID DESC LIMIT 1
$$;

-- Stock on hand of a material (all warehouses, Kf_ICInventory), as text in sSQL; HWHID 0 = all
-- warehouses, else that one.
CREATE OR REPLACE FUNCTION h_p_Kf_GetMaterStockQty(HMaterID bigint, HWHID bigint)
RETURNS TABLE(sSQL varchar) LANGUAGE plpgsql AS $$
BEGIN
    RETURN QUERY SELECT cast(coalesce(sum(i.HQty), 0) as varchar) FROM Kf_ICInventory i
    WHERE i.HMaterID = $1 AND ($2 = 0 OR i.HWHID = $2);
END $$;
CREATE OR REPLACE FUNCTION h_p_IF_GetMaterStockQty(HMaterID bigint, HWHID bigint)
RETURNS TABLE(sSQL varchar) LANGUAGE sql AS $$ SELECT * FROM h_p_Kf_GetMaterStockQty($1, $2) $$;

-- Bar-code printing: before printing (Set_BPrintQty) a bar code that is missing or already
-- printed is refused ('1' and the message), else '0'; after printing (Set_EPrintQty) its print
-- count goes up by one.
CREATE OR REPLACE FUNCTION h_p_Gy_BarCodeBPrintQty(HBarCode varchar)
RETURNS TABLE(HBack varchar, HRemark varchar) LANGUAGE sql AS $$
    SELECT CASE WHEN b.HItemID IS NULL THEN '1' WHEN coalesce(b.HPrintQty, 0) > 0 THEN '1' ELSE '0' END,
           CASE WHEN b.HItemID IS NULL THEN '条码不存在：' || $1 WHEN coalesce(b.HPrintQty, 0) > 0 THEN '条码已打印：' || $1 ELSE '' END
    FROM (SELECT 1) x LEFT JOIN Gy_BarCodeBill b ON b.HBarCode = $1
    LIMIT 1
$$;
CREATE OR REPLACE FUNCTION h_p_Gy_BarCodePrintQty_Update(HBarCode varchar) RETURNS void LANGUAGE sql AS $$
    UPDATE Gy_BarCodeBill SET HPrintQty = coalesce(HPrintQty, 0) + 1 WHERE HBarCode = $1
$$;

-- A group's pay for a year and period: its piece-work money (group settlements, Pay_GroupBalBill),
-- its members' work hours (work-hour bills, Pay_WorkTimesBill), and the money per hour.
CREATE OR REPLACE FUNCTION h_p_Pay_GetAvgMoney(HYear bigint, HPeriod bigint, HGroupID bigint)
RETURNS TABLE(HSumMoney numeric, HSumWorkTimes numeric, HRate numeric) LANGUAGE sql AS $$
    SELECT m.s, t.s, CASE WHEN t.s = 0 THEN 0 ELSE round(m.s / t.s, 6) END
    FROM (SELECT coalesce(sum(s.HMoney), 0) s FROM Pay_GroupBalBillMain h JOIN Pay_GroupBalBillSub s ON s.HInterID = h.HInterID
          WHERE h.HYear = $1 AND h.HPeriod = $2 AND h.HGroupID = $3) m,
         (SELECT coalesce(sum(s.HBaseTimes + s.HOverTimes), 0) s FROM Pay_WorkTimesBillMain h JOIN Pay_WorkTimesBillSub s ON s.HInterID = h.HInterID
          WHERE h.HYear = $1 AND h.HPeriod = $2 AND h.HGroupID = $3) t
$$;

-- A stock place is in the warehouse of its group (Gy_StockPlaceGroup.HWHID): its Ctl writes the
-- group only, so its HWhID, by which the pickers and lookups find a warehouse's places, follows the
-- group as saved and as changed (the place's group, or the group's warehouse).
CREATE OR REPLACE FUNCTION Gy_StockPlace_WhID() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
    NEW.HWhID := coalesce((SELECT g.HWHID FROM Gy_StockPlaceGroup g WHERE g.HItemID = NEW.HSPGroupID), 0);
    RETURN NEW;
END $$;
CREATE TRIGGER Gy_StockPlace_WhID BEFORE INSERT OR UPDATE OF HSPGroupID ON Gy_StockPlace
    FOR EACH ROW EXECUTE FUNCTION Gy_StockPlace_WhID();
CREATE OR REPLACE FUNCTION Gy_StockPlaceGroup_WhID() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Gy_StockPlace SET HWhID = NEW.HWHID WHERE HSPGroupID = NEW.HItemID;
    RETURN NULL;
END $$;
CREATE TRIGGER Gy_StockPlaceGroup_WhID AFTER UPDATE OF HWHID ON Gy_StockPlaceGroup
    FOR EACH ROW EXECUTE FUNCTION Gy_StockPlaceGroup_WhID();

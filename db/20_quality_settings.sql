-- Views and procedures of the system settings, imports and info boards.

-- h_p_Xt_UserRelationSupplierStopflag(HItemID): after row HItemID is approved (CheckBill), the other
-- rows for the same material, process and supplier are stopped, so LoadProcPrice finds one price.
CREATE OR REPLACE FUNCTION h_p_Xt_UserRelationSupplierStopflag(HItemID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Xt_UserRelationSupplier o SET HStopflag = 1
      FROM Xt_UserRelationSupplier r
     WHERE r.HItemID = h_p_Xt_UserRelationSupplierStopflag.HItemID
       AND o.HItemID <> r.HItemID AND o.HMaterID = r.HMaterID AND o.HProcID = r.HProcID AND o.HSupID = r.HSupID;
END $$;

-- h_v_Gy_DataInTmp_DuSubsidyItem: the import template of the deduction/subsidy items: the column
-- caption (HName) and column number (HColName) of the sheet, and the field it goes to (HFieldName).
CREATE OR REPLACE VIEW h_v_Gy_DataInTmp_DuSubsidyItem AS
SELECT HItemID, HNumber, HName, HSno AS HColName, HSQLColumnName AS HFieldName, HCaption, HTable
  FROM Gy_DuSubsidyItem
 WHERE HStopflag = 0;

-- h_v_Sc_LEDBoardDisplay: the LED board: the scheduled daily quantities of the work orders, from
-- today on, by production line (resource), date and priority.
CREATE OR REPLACE VIEW h_v_Sc_LEDBoardDisplay AS
SELECT m.HInterID, s.HEntryID,
       coalesce(r.HName, '') AS 产线,
       cast(s.HDate AS date) AS 日期,
       m.HYX AS 优先级,
       m.HICMOBillNo AS 任务单号,
       coalesce(t.HNumber, m.HMaterNumber) AS 物料代码,
       coalesce(t.HName, '') AS 物料名称,
       s.HQty AS 计划数量,
       s.HRelationQty AS 完成数量
  FROM Sc_WorkBillAutoSortBillMain m
  JOIN Sc_WorkBillAutoSortBillSub s ON s.HInterID = m.HInterID
  LEFT JOIN Gy_Source r ON r.HItemID = m.HSourceID
  LEFT JOIN Gy_Material t ON t.HItemID = m.HMaterID
 WHERE s.HDate >= cast(getdate() AS date) AND coalesce(s.HCloseType, 0) = 0;

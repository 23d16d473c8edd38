-- CRM, HR and payroll, OA and office: the procedures their classes call, as
-- PL/pgSQL functions of the same names (see README: void = no result table).

-- h_p_Crm_SellChanceBill_Add(HICMOID, HInterID, HBillNo, HMaker): ClsCrm_ClueBill.ProcessPlanBill_Add
-- turns clue HICMOID into sell chance HInterID / HBillNo (bill type 4001), made by HMaker. One row:
-- 9 on success; otherwise another code and the reason (the caller rolls back and shows it).
CREATE OR REPLACE FUNCTION h_p_Crm_SellChanceBill_Add(p_ClueID varchar, p_InterID bigint, p_BillNo varchar, p_Maker varchar)
RETURNS TABLE(HBack integer, HBackNote varchar) LANGUAGE plpgsql AS $$
DECLARE c Crm_ClueBillMain%ROWTYPE;
BEGIN
    SELECT * INTO c FROM Crm_ClueBillMain WHERE HInterID = cast(nullif(p_ClueID, '') as bigint);
    IF NOT FOUND THEN
        RETURN QUERY SELECT 0, cast('线索单不存在！' as varchar); RETURN;
    END IF;
    IF EXISTS (SELECT 1 FROM Crm_SellChanceBillMain WHERE HSourceInterID = cast(c.HInterID as varchar)) THEN
        RETURN QUERY SELECT 1, cast('线索已转为销售机会！' as varchar); RETURN;
    END IF;
    INSERT INTO Crm_SellChanceBillMain (HInterID, HBillType, HBillNo, HDate, HYear, HPeriod, HMaker, HMakeDate,
        HCusID, HCusName, HChanceName, HExplanation, HRemark, HSourceInterID, HSourceEntryID)
    VALUES (p_InterID, '4001', p_BillNo, cast(getdate() as date), extract(year from getdate()), extract(month from getdate()),
        p_Maker, getdate(), c.HCusID, c.HCusName, c.HClueContext, c.HClueContext, c.HRemark, cast(c.HInterID as varchar), '0');
    RETURN QUERY SELECT 9, cast('' as varchar);
END $$;

-- h_p_Crm_SellChanceChangeBill_Add(HICMOID, HInterID, HBillNo, HMaker): ClsCrm_SellChanceBill.ProcessPlanBill_Add
-- makes change bill HInterID / HBillNo (type 4011) for sell chance HICMOID, with its name,
-- customer and present status. 9 on success, otherwise a code and the reason.
CREATE OR REPLACE FUNCTION h_p_Crm_SellChanceChangeBill_Add(p_ChanceID varchar, p_InterID bigint, p_BillNo varchar, p_Maker varchar)
RETURNS TABLE(HBack integer, HBackNote varchar) LANGUAGE plpgsql AS $$
DECLARE c Crm_SellChanceBillMain%ROWTYPE;
BEGIN
    SELECT * INTO c FROM Crm_SellChanceBillMain WHERE HInterID = cast(nullif(p_ChanceID, '') as bigint);
    IF NOT FOUND THEN
        RETURN QUERY SELECT 0, cast('销售机会不存在！' as varchar); RETURN;
    END IF;
    INSERT INTO Crm_SellChanceChangeBillMain (HInterID, HBillType, HBillNo, HDate, HYear, HPeriod, HMaker, HMakeDate,
        HChanceName, HCusID, HCusName, HSellStatus, HSourceInterID, HSourceEntryID)
    VALUES (p_InterID, '4011', p_BillNo, cast(getdate() as date), extract(year from getdate()), extract(month from getdate()),
        p_Maker, getdate(), c.HChanceName, c.HCusID, c.HCusName, c.HSellStatus, c.HInterID, 0);
    RETURN QUERY SELECT 9, cast('' as varchar);
END $$;

-- h_p_Crm_SellChanceChangeBill_UPDATE(HInterID, HStatus): ClsCrm_SellChanceChangeBill.CheckBill_UpDate
-- sets the status of the change bill and of the sell chance it was made for.
CREATE OR REPLACE FUNCTION h_p_Crm_SellChanceChangeBill_UPDATE(p_InterID bigint, p_Status varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Crm_SellChanceChangeBillMain SET HSellStatus = p_Status WHERE HInterID = p_InterID;
    UPDATE Crm_SellChanceBillMain s SET HSellStatus = p_Status
      FROM Crm_SellChanceChangeBillMain m
     WHERE m.HInterID = p_InterID AND s.HInterID = m.HSourceInterID;
END $$;

-- h_p_Gy_Employee_Add(HInterID): ClsHR_EmpEngageRequestBill.InPutBill makes the employee of an
-- engage request (numbered with the request's bill number), once.
CREATE OR REPLACE FUNCTION h_p_Gy_Employee_Add(p_InterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO Gy_Employee (HNumber, HName, HShortNumber, HLevel, HParentID, HEndflag, HStopflag, HRemark,
        HSex, HMarr, HBirthDay, HAge, HBlighty, HNation, HBlightyType, HGovStatus, HBloodType, HStature, HAvoird,
        HKnowLev, HProTitleID, HGradSchool, HGradDate, HEngLev, HCompLev, HSpec, HEmail, HNowAdd, HHomeAdd,
        HIDCard, HPostalCode, HLinkPhone, HOldCompany, HInsuranceStatus, HInsuranceDate, HInsuranceNo,
        HContractBDate, HContractYear, HContractEDate, HJobCardEDate, HJobCardNo, HCheckCardEDate,
        HStayCardEDate, HHealthCardEDate, HArchivesNo, HInComDate)
    SELECT m.HBillNo, m.HName, m.HBillNo, 1, 0, 1, 0, m.HRemark,
        m.HSex, m.HMarr, coalesce(to_char(m.HBirthday, 'YYYY-MM-DD'), ''), m.HAge, m.HBlighty, m.HNation, m.HBlightyType,
        m.HGovStatus, m.HBloodType, m.HStature, m.HAvoird, m.HKnowLev, cast(m.HProTitleID as varchar), m.HGradSchool,
        m.HGradDate, m.HEngLev, m.HCompLev, m.HSpec, m.HEmail, m.HNowAdd, m.HHomeAdd, m.HIDCard, m.HPostalCode,
        m.HLinkPhone, m.HOldCompany, m.HInsuranceStatus, m.HInsuranceDate, m.HInsuranceNo, m.HContractBDate,
        m.HContractYear, m.HContractEDate, m.HJobCardEDate, m.HJobCardNo, m.HCheckCardEDate, m.HStayCardEDate,
        m.HHealthCardEDate, m.HArchivesNo, m.HDate
      FROM HR_EmpEngageRequestBillMain m
     WHERE m.HInterID = p_InterID
       AND NOT EXISTS (SELECT 1 FROM Gy_Employee e WHERE e.HNumber = m.HBillNo);
END $$;

-- h_p_Gy_Employee_Update(HInterID): ClsHR_EmpChangeBill.CheckBill moves each employee of the
-- change bill's lines to the line's new department, group and post.
CREATE OR REPLACE FUNCTION h_p_Gy_Employee_Update(p_InterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Gy_Employee e SET HDeptID = s.HDeptID, HGroupID = s.HGroupID, HPostID = s.HPostID
      FROM HR_EmpChangeBillSub s
     WHERE s.HInterID = p_InterID AND e.HItemID = s.HEmpID;
END $$;

-- h_p_Gy_Employee_DimissionUpdate(HInterID): ClsHR_EmpDimissionBill.DimissionBill: the employee
-- of the dimission request has left on its date, for its reason, and is stopped.
CREATE OR REPLACE FUNCTION h_p_Gy_Employee_DimissionUpdate(p_InterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Gy_Employee e SET HDimissionDate = m.HDimissionDate, HDimissionReason = m.HDimissionType, HStopflag = 1
      FROM HR_EmpDimissionBillMain m
     WHERE m.HInterID = p_InterID AND e.HItemID = m.HEmpID;
END $$;

-- h_p_Gy_ProcPrice_Update(HInterID): ClsPay_ProcPriceRequestBill.CheckBill writes each line's
-- price and quota (单价, 定额) into the process price of its material, process and source:
-- the existing row is updated, a missing one added.
CREATE OR REPLACE FUNCTION h_p_Gy_ProcPrice_Update(p_InterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Gy_ProcPrice p SET HPrice = s.HPrice, HFixPrice = s.HFixPrice, HBeginDate = s.HBeginDate,
           HEndDate = s.HEndDate, HCostFlag = s.HCostFlag, HChecker = m.HChecker, HCheckDate = m.HCheckDate
      FROM Pay_ProcPriceRequestBillSub s JOIN Pay_ProcPriceRequestBillMain m ON m.HInterID = s.HInterID
     WHERE s.HInterID = p_InterID AND p.HMaterID = s.HMaterID AND p.HProcID = s.HProcID AND p.HSourceID = s.HSourceID;
    INSERT INTO Gy_ProcPrice (HMaterID, HProcID, HSourceID, HDeptID, HPrice, HFixPrice, HBeginDate, HEndDate,
        HCostFlag, HChecker, HCheckDate, HMaker, HMakeDate)
    SELECT s.HMaterID, s.HProcID, s.HSourceID, m.HDeptID, s.HPrice, s.HFixPrice, s.HBeginDate, s.HEndDate,
        s.HCostFlag, m.HChecker, m.HCheckDate, m.HMaker, getdate()
      FROM Pay_ProcPriceRequestBillSub s JOIN Pay_ProcPriceRequestBillMain m ON m.HInterID = s.HInterID
     WHERE s.HInterID = p_InterID
       AND NOT EXISTS (SELECT 1 FROM Gy_ProcPrice p
                        WHERE p.HMaterID = s.HMaterID AND p.HProcID = s.HProcID AND p.HSourceID = s.HSourceID);
END $$;

-- h_p_Pay_GetErrWorkTimesSendBillCheckFlow(HInterID): ClsPay_ErrWorkTimesSendBill.UpdateNowStatus,
-- when the dispatch is finished (完工): the bill goes to approval (HBillStatus 2, submitted) if it
-- is still only saved.
CREATE OR REPLACE FUNCTION h_p_Pay_GetErrWorkTimesSendBillCheckFlow(p_InterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE Pay_ErrWorkTimesSendBillMain SET HBillStatus = 2
     WHERE HInterID = p_InterID AND coalesce(HBillStatus, 0) <= 1 AND coalesce(HChecker, '') = '';
END $$;

-- h_p_OA_FileBill_Del(HFileInterID): ClsOA_FileChangeRequestBill.CheckBill: the company file
-- (OA_ComFileBill) that the approved change request replaces is removed.
CREATE OR REPLACE FUNCTION h_p_OA_FileBill_Del(p_FileInterID bigint)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM OA_ComFileBillSub WHERE HInterID = p_FileInterID;
    DELETE FROM OA_ComFileBillMain WHERE HInterID = p_FileInterID;
END $$;

-- h_p_OA_EmpMessageBill_Read(HInterID, user): ClsOA_EmpMessageBill.ShowBill marks the message read
-- when its receiver opens it (the sender's opening it does not).
CREATE OR REPLACE FUNCTION h_p_OA_EmpMessageBill_Read(p_InterID bigint, p_User varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE OA_EmpMessageBillMain SET HReadFlag = 1, HReadDate = getdate()
     WHERE HInterID = p_InterID AND coalesce(HReadFlag, 0) = 0
       AND p_User = ANY (regexp_split_to_array(HReceiveMan, '\s*[,;，；]\s*'));
END $$;

-- h_p_OA_WorkLinkBill_Read(HInterID, user): ClsOA_WorkLinkBill.ShowBill records in the bill's send
-- status (OA_WorkLinkBillSub2) that the user has read it: the first reading is kept.
CREATE OR REPLACE FUNCTION h_p_OA_WorkLinkBill_Read(p_InterID bigint, p_User varchar)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE OA_WorkLinkBillSub2 SET HReadFlag = 1, HReadDate = getdate()
     WHERE HInterID = p_InterID AND HReceiveMan = p_User AND coalesce(HReadFlag, 0) = 0;
    IF NOT EXISTS (SELECT 1 FROM OA_WorkLinkBillSub2 WHERE HInterID = p_InterID AND HReceiveMan = p_User) THEN
        INSERT INTO OA_WorkLinkBillSub2 (HInterID, HEntryID, HReceiveMan, HReadFlag, HReadDate)
        SELECT p_InterID, coalesce(max(HEntryID), 0) + 1, p_User, 1, getdate()
          FROM OA_WorkLinkBillSub2 WHERE HInterID = p_InterID;
    END IF;
END $$;

-- CRM, HR and payroll, OA and office: the views their classes select from.

-- ClsCrm_LinkNoteBill.ShowBillMainBySource: the sell chance a link note is drawn from, with its
-- customer's code and name.
create or replace view h_v_Crm_SellChanceBillMain as
select m.*, coalesce(c.HNumber, '') HCusNumber, coalesce(c.HName, m.HCusName) 客户
  from Crm_SellChanceBillMain m
  left join Gy_Customer c on c.HItemID = m.HCusID;

-- ClsCrm_CustomerFile_View: the customer files (picker columns; GetInfo reads HMainID and 姓名;
-- GetInfoByNumber / GetInfoByName look up HNumber / HName).
create or replace view h_v_Crm_CustomerFileList as
select m.HInterID HMainID, m.HCusID, m.HCusName 客户名称, m.HShortName 客户简称,
       coalesce(s.HName, '') 客户分类, m.HName 姓名, m.HNumber 客户代码, m.HBillNo 单据号, m.HNumber, m.HName
  from Crm_CustomerFileMain m
  left join Gy_ComSort s on s.HItemID = m.HComSortID;

-- ClsCrm_LinkManBill_View: the contacts, by their customer (picker columns and those GetInfo reads;
-- GetInfoByName looks up HName).
create or replace view h_v_Crm_LinkManBillList as
select m.HInterID HMainID, m.HCusID, m.HName 姓名, m.HCallName 称呼, m.HEngName 英文名,
       coalesce(c.HName, '') 客户, m.HLinkPhone 办公电话, m.HMovePhone 手机, m.HQQ QQ, m.HEmail 邮箱,
       m.HFax 传真, m.HCusFrom 客户来源, m.HFstLinkMan 首要联系人, m.HHomePhone 家庭电话,
       m.HManager 负责人, m.HDept 部门, m.HLead 上级, m.HPost 职务, m.HName
  from Crm_LinkManBillMain m
  left join Gy_Customer c on c.HItemID = m.HCusID;

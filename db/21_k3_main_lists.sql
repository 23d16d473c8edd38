-- A list kept with the K3 lists (src/Cls_S_SourceBillLists.cs) that shows this database's own bills.

-- 倒箱单 (Cls_S_KF_ChangeBoxBillList): the box-change bills, as the other box-change list shows them.
create view h_v_KF_ChangeBoxBillList_Source as
select * from h_v_IF_ChangeBoxBillList_Source;

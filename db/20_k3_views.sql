-- Views of the linked-system interface over the K3 database (k3.*, db/05_k3_link.sql).

-- h_v_K3_User: K3's users (ClsK3_User_View): ID, code (shown as the position) and name.
create view h_v_K3_User as
select FUserID as HItemID, FDescription as HNumber, FName as HName from k3.t_User;

-- h_v_k3_RoutingList: a K3 routing with one row an operation (ClsK3_RoutingBill.ShowBill).
create view h_v_k3_RoutingList as
select r.FInterID as HInterID, r.FBillNo as 单据号, r.FName as 工艺名称, r.FItemID as HMaterID,
    o.FEntryID as hsubid, o.FEntryID as HEntryID, o.FOperID as HProcID, p.FNumber as 工序代码, p.FName as 工序名称,
    o.FWorkCenterID as HCenterID, w.FNumber as 工作中心代码, w.FName as 工作中心名称, o.FOperSN as 工序号,
    o.FRunTime as 运行时间, o.FQty as 加工数量, o.FNote as 备注, o.FTimeUnit as HTimeUnit,
    u.FNumber as 时间单位代码, u.FName as 时间单位
from k3.t_Routing r join k3.t_RoutingOper o on o.FInterID = r.FInterID
    left join k3.t_Item p on p.FItemID = o.FOperID left join k3.t_Item w on w.FItemID = o.FWorkCenterID
    left join k3.t_Item u on u.FItemID = o.FTimeUnit;

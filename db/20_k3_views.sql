-- Views of the linked-system interface (job 17) over the K3 database (k3.*, db/05_k3_link.sql).

-- h_v_K3_User: K3's users (ClsK3_User_View): ID, code (shown as the position) and name.
create view h_v_K3_User as
select FUserID as HItemID, FDescription as HNumber, FName as HName from k3.t_User;

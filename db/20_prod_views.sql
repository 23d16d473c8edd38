-- Stand-in for the production database: views of Production (Sc, MES), job 6, with the columns the
-- code selects, filters, orders by and reads, built on the tables.

-- Scheduling (排程派工) and monthly scheduling: the main rows, with the audit columns these tables
-- do not keep, and FKFQty (the work order's outstanding quantity) read as HOrderNeedQty.
create view h_v_Sc_WorkBillAutoSortBillMain as
select m.*, 0 HBillStatus, 0::bigint HCheckItemNowID, 0::bigint HCheckItemNextID, 0::bigint HCheckFlowID,
    ''::varchar HChecker, null::timestamp HCheckDate, ''::varchar HBacker, null::timestamp HBackDate,
    ''::varchar HCloseMan, null::timestamp HCloseDate, null::timestamp HDeleteDate,
    ''::varchar HUpDater, null::timestamp HUpDateDate, m.HOrderNeedQty FKFQty
from Sc_WorkBillAutoSortBillMain m;

create view h_v_Sc_WorkBillAutoSortBillMain_ICMO as
select * from h_v_Sc_WorkBillAutoSortBillMain;

create view h_v_Sc_WorkBillMonthSortBillMain as
select m.*, 0 HBillStatus, 0::bigint HCheckItemNowID, 0::bigint HCheckItemNextID, 0::bigint HCheckFlowID,
    ''::varchar HChecker, null::timestamp HCheckDate, ''::varchar HBacker, null::timestamp HBackDate,
    ''::varchar HCloseMan, null::timestamp HCloseDate, null::timestamp HDeleteDate,
    ''::varchar HUpDater, null::timestamp HUpDateDate, ''::varchar Horderlev, m.HOrderNeedQty FKFQty
from Sc_WorkBillMonthSortBillMain m;

create view h_v_Sc_WorkBillMonthSortBillMain_ICMO as
select * from h_v_Sc_WorkBillMonthSortBillMain;

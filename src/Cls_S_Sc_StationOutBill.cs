/*
 * Sets up the process station-out report list over h_v_Sc_StationOutBillList, with no extra
 * filter, sorted by ascending bill number then hsubid, and 车间 as key column.
 */
namespace DAL
{
    public class Cls_S_Sc_StationOutBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_StationOutBill()
        {
            ViewName = "h_v_Sc_StationOutBillList";
            mvarReportTitle = "工序出站汇报单";
            mvarItemKey = "3791";

            sCondtion = "  ";

            sOrderSql = "  order by 单据号,hsubid ";

            sKeyCol = "车间";
        }
    }
}

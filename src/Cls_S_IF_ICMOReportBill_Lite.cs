/*
 * Reads every column of h_v_IF_ICMOReportBillList_Lite, with no extra condition and no set order.
 */
namespace DAL
{
    public class Cls_S_IF_ICMOReportBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_ICMOReportBill_Lite()
        {
            ViewName = "h_v_IF_ICMOReportBillList_Lite";

            sShowItemSql = " * ";

            sCondtion = "";
            sOrderSql = "";
        }


    }
}

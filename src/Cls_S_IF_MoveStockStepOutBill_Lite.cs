/*
 * Shows at most ten rows, with all columns, of h_v_IF_MoveStockStepOutBillList_Lite, sorted by
 * bill number descending and then by hmaternumber.
 */
namespace DAL
{
    public class Cls_S_IF_MoveStockStepOutBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_MoveStockStepOutBill_Lite()
        {
            ViewName = "h_v_IF_MoveStockStepOutBillList_Lite";

            sShowItemSql = " top 10 * ";

            sCondtion = "";

            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }


    }
}

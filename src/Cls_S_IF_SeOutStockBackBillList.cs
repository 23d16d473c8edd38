/*
 * Sets up the return notice source list over h_v_IF_SeOutStockBackBillList_Source, with no extra
 * filter, newest bill numbers first, and 客户 as key column.
 */
namespace DAL
{
    public class Cls_S_IF_SeOutStockBackBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_SeOutStockBackBillList()
        {
            ViewName = "h_v_IF_SeOutStockBackBillList_Source";

            mvarReportTitle = "退货通知单";

            mvarItemKey = "1403";

            sCondtion = "  ";

            sOrderSql = "  order by 单据号 desc,hsubid " ;

            sKeyCol = "客户";
        }
    }
}

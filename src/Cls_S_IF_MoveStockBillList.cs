/*
 * Sets up the direct transfer source list over h_v_IF_MoveStockBillList_Source, with no extra
 * filter, newest bill numbers first, and 部门 as key column.
 */
namespace DAL
{
    public class Cls_S_IF_MoveStockBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_MoveStockBillList()
        {
            ViewName = "h_v_IF_MoveStockBillList_Source";

            mvarReportTitle = "直接调拨单";

            mvarItemKey = "1207";

            sCondtion = "  ";

            sOrderSql = "  order by 单据号 desc,hsubid ";

            sKeyCol = "部门";
        }


    }
}

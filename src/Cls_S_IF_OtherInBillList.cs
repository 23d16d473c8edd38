/*
 * Sets up the other stock-in source list over h_v_IF_OtherInBillList_Source, with no extra filter,
 * newest bill numbers first, and 部门 as key column.
 */
namespace DAL
{
    public class Cls_S_IF_OtherInBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_OtherInBillList()
        {
            ViewName = "h_v_IF_OtherInBillList_Source";

            mvarReportTitle = "其他入库单";

            mvarItemKey = "1203";

            sCondtion = "  ";

            sOrderSql = "  order by 单据号 desc,hsubid " ;

            sKeyCol = "部门";
        }


    }
}

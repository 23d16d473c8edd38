/*
 * Sets up the purchase return source list over h_v_IF_POStockInBackBillList_Source, with no extra
 * filter, sorted by bill number descending then hsubid, keyed on 部门.
 */
namespace DAL
{
    public class Cls_S_IF_POStockInBackBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_POStockInBackBillList()
        {
            ViewName = "h_v_IF_POStockInBackBillList_Source";

            mvarReportTitle = "采购退料单";

            mvarItemKey = "1239";

            sCondtion = "  ";

            sOrderSql = "  order by 单据号 desc,hsubid " ;

            sKeyCol = "部门";
        }


    }
}

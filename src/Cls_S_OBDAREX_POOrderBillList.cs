/*
 * Configures the purchase order list from h_v_OBDAREX_POOrderBillList. Its condition is only
 * spaces, it is ordered by bill number descending, then hsubid, and keyed on 供应商.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_POOrderBillList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_POOrderBillList()
            : base()
        {
            ViewName = "h_v_OBDAREX_POOrderBillList";
            mvarReportTitle = "采购订单";
            mvarItemKey = "71";
            sCondtion = "    ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol="供应商";
        }
    }
}

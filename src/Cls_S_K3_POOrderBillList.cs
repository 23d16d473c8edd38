/*
 * Configures the purchase order list from h_v_K3_POOrderBillList. Its condition is only spaces, so
 * no rows are filtered, and the key column is 单据号.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_K3_POOrderBillList : Cls_S_Xt_BaseBill
    {

        public Cls_S_K3_POOrderBillList()
            : base()
        {
            ViewName = "h_v_K3_POOrderBillList";
            mvarReportTitle = "采购订单";
            mvarItemKey = "71";
            sCondtion = "    ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol="单据号";
        }
    }
}

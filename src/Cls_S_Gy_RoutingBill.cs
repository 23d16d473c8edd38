/*
 * Configures the routing bill list from h_v_Gy_RoutingBillList. It keeps only rows with a
 * non-empty 审核人, ordered by bill number descending, then hsubid.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Gy_RoutingBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Gy_RoutingBill()
            : base()
        {
            ViewName = "h_v_Gy_RoutingBillList";
            mvarReportTitle = "工艺路线";
            mvarItemKey = "3301";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="单据号";
        }
    }
}

/*
 * Configures the outsourcing order list from h_v_OBDAREX_WWOrderBillList. It keeps rows with 数量
 * above 已生成条码数量, so 100 ordered with 100 barcodes drops out.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_WWOrderBillList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_WWOrderBillList()
            : base()
        {
            ViewName = "h_v_OBDAREX_WWOrderBillList";

            mvarReportTitle = "委外订单";
            mvarItemKey = "1007105";
            sCondtion = "  and 数量>isnull(已生成条码数量,0)   ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol="供应商";
        }
    }
}

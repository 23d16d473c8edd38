/*
 * Configures the sales plan list: view, title, key, a filter keeping audited rows whose 数量 exceeds
 * 关联数量, and ordering.
 */
using SQLHelper;
using Pub_Class;    //ClsPub

namespace DAL
{
    public class Cls_S_Xs_SellPlanBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Xs_SellPlanBill()
        {
            ViewName = "h_v_Xs_SellPlanBillList";
            mvarReportTitle = "销售计划";
            mvarItemKey = "1415";
            sCondtion = " and 数量>关联数量  and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
        }
    }
}

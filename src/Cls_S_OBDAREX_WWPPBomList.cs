/*
 * Configures the outsourcing feeding list from h_v_OBDAREX_WWPPBomList. It keeps rows whose 数量
 * exceeds 已生成条码数量, with null treated as 0.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_WWPPBomList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_WWPPBomList()
            : base()
        {
            ViewName = "h_v_OBDAREX_WWPPBomList";

            mvarReportTitle = "委外订单投料单";
            mvarItemKey = "88";
            sCondtion = "  and 数量>isnull(已生成条码数量,0)   ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol="供应商";
        }
    }
}

/*
 * Configures the CLD production feeding list. It keeps rows where 应发数量 exceeds both 已申请数量 and 已领数量
 * and 状态 equals 下达.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_PPBomList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_PPBomList()
            : base()
        {
            ViewName = "h_v_OBDAREX_PPBomList";

            mvarReportTitle = "CLD生产投料单";
            mvarItemKey = "88";
            sCondtion = "   and 应发数量>已申请数量 and 应发数量>已领数量 and 状态='下达' ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol="单据号";
        }
    }
}

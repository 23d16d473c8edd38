/*
 * Configures the base picker for BOM issue rows with status 下达 where 应发数量 exceeds both 已申请数量 and
 * 已领数量, keyed on 单据号.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_PPBomList:Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_PPBomList()
        {
            ViewName = "h_v_K3_PPBomList";
            mvarReportTitle = "KD生产投料单";
            mvarItemKey = "88";
            sCondtion = "   and 应发数量>已申请数量 and 应发数量>已领数量 and 状态='下达' ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "单据号";
        }
    }
}

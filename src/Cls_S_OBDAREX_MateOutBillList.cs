/*
 * Configures the CLD production material requisition list from h_v_Kf_MateOutBillList_OBDAREX,
 * with a blank condition, bill number descending, and key column 部门.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_MateOutBillList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_MateOutBillList()
            : base()
        {
            ViewName = "h_v_Kf_MateOutBillList_OBDAREX";

            mvarReportTitle = "CLD生产领料单";
            mvarItemKey = "24";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol="部门";
        }
    }
}

/*
 * Configures the mould design plan list from h_v_Sc_MouldDesignPlanBillList. Its condition is only
 * spaces, so no rows are filtered, and the key column is 单据号.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Sc_MouldDesignPlanBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_MouldDesignPlanBill()
            : base()
        {
            ViewName = "h_v_Sc_MouldDesignPlanBillList";
            mvarReportTitle = "模具设计计划单";
            mvarItemKey = "3810";
            sCondtion = "   ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            sKeyCol="单据号";

        }
    }
}

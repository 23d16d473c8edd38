/*
 * Configures the mould processing plan list from h_v_Sc_MouldPlanBillList, with no filtering,
 * ordered by bill number descending, then hsubid.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Sc_MouldPlanBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_MouldPlanBill()
            : base()
        {
            ViewName = "h_v_Sc_MouldPlanBillList";
            mvarReportTitle = "模具加工计划单";
            mvarItemKey = "3808";
            sCondtion = "    ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="单据号";
        }
    }
}

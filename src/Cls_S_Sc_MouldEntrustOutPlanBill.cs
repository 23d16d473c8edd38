/*
 * Configures the mould outsourced processing plan list from h_v_Sc_MouldEntrustOutPlanBillList,
 * with a blank condition and newest bill number first.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Sc_MouldEntrustOutPlanBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_MouldEntrustOutPlanBill()
            : base()
        {
            ViewName = "h_v_Sc_MouldEntrustOutPlanBillList";
            mvarReportTitle = "模具外加工计划单";
            mvarItemKey = "3809";
            sCondtion = "    ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="单据号";

        }
    }
}

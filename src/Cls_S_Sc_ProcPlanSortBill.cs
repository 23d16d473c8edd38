/*
 * Configures a list over the view h_v_Sc_ProcPlanSortBill_add, ordered by bill number descending,
 * then hsubid, keyed on the 部门 column.
 */
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class Cls_S_Sc_ProcPlanSortBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ProcPlanSortBill()
        {
            ViewName = "h_v_Sc_ProcPlanSortBill_add";
            mvarReportTitle = "工序派工单";
            mvarItemKey = "3713";
            sCondtion = "   ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            sKeyCol = "部门";
            
        }
    }
}

/*
 * Configures the base picker for process-plan rows that have a 审核人 and whose 计划数量 still exceeds
 * 关联数量. Rows are sorted newest bill number first and keyed on the 加工车间 column.
 */
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Sc_ProcessPlan : Cls_S_Xt_BaseBill
    {

        public Cls_S_Sc_ProcessPlan()
        {
            ViewName = "h_v_Sc_ProcessPlanList";
            mvarReportTitle = "工序计划单";
            mvarItemKey = "3715";
            sCondtion = "  and 计划数量>关联数量  and isnull(审核人,'')<>''   ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            sKeyCol = "加工车间";
        }
    }
}

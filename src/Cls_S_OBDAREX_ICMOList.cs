/*
 * Configures the KD production task list. It keeps rows whose 任务数量 exceeds 已生成条码数量 (null counts as
 * 0) and whose 状态 is neither 结案 nor 计划.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_ICMOList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_ICMOList()
            : base()
        {
            ViewName = "h_v_OBDAREX_ICMOBillList";
            mvarReportTitle = "KD生产任务单";
            mvarItemKey = "85";
            sCondtion = " and 任务数量>isnull(已生成条码数量,0)  and 状态<>'结案' and 状态<>'计划' ";
            sOrderSql = "   order by 单据号  ";
            sKeyCol="部门";
        }
    }
}

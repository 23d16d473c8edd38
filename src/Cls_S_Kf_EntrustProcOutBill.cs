/*
 * Lists 委外工序出库单 lines that have a 审核人 and whose 实发数量 is still above 关联数量, with newest bill first.
 * Refresh is overridden but only passes the filter on to the base class.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Kf_EntrustProcOutBill : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_Kf_EntrustProcOutBill()
        {
            ViewName = "h_v_Kf_EntrustProcOutBillList";
            mvarReportTitle = "委外工序出库单";
            mvarItemKey = "1233";
            sCondtion = "   and 实发数量>关联数量 and 审核人<>'' ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
        }

        #endregion

        #region   重写刷新方法
        /// <summary>
        /// 重写刷新方法
        /// </summary>
        public override bool Refresh(string sWhere)
        {

            return base.Refresh(sWhere);
        }


        #endregion
    }
}

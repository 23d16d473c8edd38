/*
 * Configures the 模具保养计划表 list over h_v_Sc_MouldMaintainPlanBillList under item key 3818. It is
 * unfiltered, shows newest bill numbers first, and is keyed by 单据号.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 模具保养计划表
    /// </summary>
    public class Cls_S_Sc_MouldMaintainPlanBill : Cls_S_Xt_BaseBill
    {
        #region 声明变量       
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_Sc_MouldMaintainPlanBill()
        {

            ViewName = "h_v_Sc_MouldMaintainPlanBillList";
            mvarReportTitle = "模具保养计划表";
            mvarItemKey = "3818";
            // Nothing is filtered, the same as in the 点检 plan list.
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "单据号";
        }
    }
}

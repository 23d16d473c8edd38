/*
 * Configures the 委外待接收工单 list over h_v_WW_EntrustWorkOrderBill_Source under item key 9988. It has
 * no filter, shows newest bills first then hsubid, and is keyed by 单据类型.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 委外待接收工单（充当委外工单）
    /// </summary>
    public class Cls_S_WW_EntrustWorkOrderBill : Cls_S_Xt_BaseBill
    {
       
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_WW_EntrustWorkOrderBill()
        {

            ViewName = "h_v_WW_EntrustWorkOrderBill_Source";
            mvarReportTitle = "委外待接收工单";
            mvarItemKey = "9988";
            // Spaces only, so no approval or quantity check applies.
            sCondtion = "   ";
            sOrderSql = " order by 单据号 desc,hsubid ";

            sKeyCol = "单据类型";
        }
    }
}

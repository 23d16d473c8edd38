/*
 * Configures the 工序流转卡 list over h_v_Sc_ProcessExchangeBillList under item key 3772. It is
 * unfiltered, sorts by descending bill numbers then hsubid, and uses 单据号 as the key column.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 工序流转卡
    /// </summary>
    public class Cls_S_Sc_ProcessExchangeBill : Cls_S_Xt_BaseBill
    {
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_Sc_ProcessExchangeBill()
        {

            ViewName = "h_v_Sc_ProcessExchangeBillList";
            mvarReportTitle = "工序流转卡";
            mvarItemKey = "3772";
            // Whitespace only, so no predicate is added.
            sCondtion = "   ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";

            sKeyCol = "单据号";
        }
    }
}

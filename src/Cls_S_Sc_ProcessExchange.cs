/*
 * Sets up the 工序流转卡 list over h_v_Sc_ProcessExchangeList with item key 3772. It has no filter,
 * shows newest bill numbers first, and is keyed by 工序.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 工序流转卡-非单据列表
    /// </summary>
    public class Cls_S_Sc_ProcessExchange : Cls_S_Xt_BaseBill
    {
        
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_Sc_ProcessExchange()
        {
           
            ViewName = "h_v_Sc_ProcessExchangeList";
            mvarReportTitle = "工序流转卡";
            mvarItemKey = "3772";
            sCondtion = "   ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";

            // Uses the same item key and sort as Cls_S_Sc_ProcessExchangeBill, which keys on 单据号
            // instead.
            sKeyCol = "工序";
        }
    }
}

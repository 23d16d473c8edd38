/*
 * Sets up the 委外订单 list over its _Source view with item key 1601 and no filter of its own. Rows
 * are sorted newest bill first, then by hsubid.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 委外订单列表
    /// </summary>
    public class Cls_S_IF_EntrustOrderBillList : Cls_S_Xt_BaseBill
    {
        
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_EntrustOrderBillList()
        {

            ViewName = "h_v_IF_EntrustOrderBillList_Source";
            mvarReportTitle = "委外订单";
            mvarItemKey = "1601";
            sCondtion = "    ";
            sOrderSql = "  order by 单据号 desc,hsubid ";

            // The key column is 单据号 here, while Cls_S_WW_EntrustOrderBill, which shares key 1601,
            // uses 供应商.
            sKeyCol = "单据号";
        }
    }
}

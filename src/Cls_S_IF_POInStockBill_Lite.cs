/*
 * Sets the short 收料通知单 list to read h_v_IF_POInStockBillList_Lite, capped at one hundred rows,
 * unfiltered, and ordered by 单据号 descending then hmaternumber.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 收料通知单列表-简
    /// </summary>
    public class Cls_S_IF_POInStockBill_Lite : Cls_S_Xt_BaseBill
    {

        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_POInStockBill_Lite()
        {
            ViewName = "h_v_IF_POInStockBillList_Lite";
            sShowItemSql = " top 100 * ";//缺省的一些参数
            // Empty, so no predicate is added.
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

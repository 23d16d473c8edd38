/*
 * Configures the short 发货通知单 list: view h_v_IF_SeOutStockBillList_Lite, ten rows, an empty
 * condition, sorted by descending 单据号 then hmaternumber.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 发货通知单
    /// </summary>
    public class Cls_S_IF_SeOutStockBill_Lite : Cls_S_Xt_BaseBill
    {
        #region 声明变量        
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_SeOutStockBill_Lite()
        {
            ViewName = "h_v_IF_SeOutStockBillList_Lite";
            // The order here is descending, while Cls_S_IF_SeOutStockBill sorts ascending.
            sShowItemSql = " top 10 * ";//缺省的一些参数
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

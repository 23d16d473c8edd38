/*
 * Configures the short 出仓通知 list over h_v_Xs_SeDownStockBillList_Lite: at most ten rows, no
 * filter, newest bill numbers first, then hmaternumber.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>  
    /// 出仓通知-简
    /// </summary>
    public class Cls_S_Xs_SeDownStockBill_Lite : Cls_S_Xt_BaseBill
    {

        #region 声明变量        
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_Xs_SeDownStockBill_Lite()
        {

            ViewName = "h_v_Xs_SeDownStockBillList_Lite";
            // No title, item key or key column is assigned here.
            sShowItemSql = " top 10 * ";//缺省的一些参数
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

/*
 * Configures the 收料通知单 list over the _Source view. It shares item key 1103 and key column 供应商 with
 * Cls_S_IF_POInStockBill but applies no filter.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 收料通知单列表
    /// </summary>
    public class Cls_S_IF_POInStockBillList : Cls_S_Xt_BaseBill
    {
        
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_POInStockBillList()
        {

            ViewName = "h_v_IF_POInStockBillList_Source";
            mvarReportTitle = "收料通知单";
            mvarItemKey = "1103";
            // Spaces only, so approval and closing are not checked here, unlike in
            // Cls_S_IF_POInStockBill.
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc,hsubid ";

            sKeyCol = "供应商";
        }
    }
}

/*
 * Sets up the 模具入库单 list over h_v_Sc_MouldStockBillList, unfiltered and sorted by HMaterID
 * descending; HMaterID is also the key column.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 模具入库单
    /// </summary>
    public class Cls_S_Sc_MouldProdInBill : Cls_S_Xt_BaseBill
    {
       
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_Sc_MouldProdInBill()
        {
            
            ViewName = "h_v_Sc_MouldStockBillList";
            mvarReportTitle = "模具入库单";
            mvarItemKey = "";
            sCondtion = "    ";
            // Unlike the bill lists here, the order is by HMaterID rather than 单据号.
            sOrderSql = " order by HMaterID desc ";
            sKeyCol = "HMaterID";
        }
    }
}

/*
 * Sets up the 发货通知单 list over h_v_IF_SeOutStockBillList with item key 1402. It keeps approved,
 * open lines only, keyed by 客户.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 发货通知单 
    /// </summary>
    public class Cls_S_IF_SeOutStockBill : Cls_S_Xt_BaseBill
    {
        #region 声明变量
        #endregion
        /// <summary>
        ///  构造函数，装载默认值
        /// </summary>
        public Cls_S_IF_SeOutStockBill()
        {

            ViewName = "h_v_IF_SeOutStockBillList";
            mvarReportTitle = "发货通知单";
            mvarItemKey = "1402";
            sCondtion = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            // Unlike most lists here, 单据号 sorts ascending, so the oldest bill numbers come first.
            sOrderSql = "  order by 单据号,hsubid ";

            sKeyCol = "客户";
        }
    }
}

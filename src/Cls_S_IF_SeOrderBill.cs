/*
 * Fills both inherited query sets for the 销售订单 list with identical values: view
 * h_v_IF_SeOrderBillList, item key 1401, the approved-and-open filter, descending bill order, and
 * key column 客户.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 销售订单
    /// </summary>
    public class Cls_S_IF_SeOrderBill : Cls_S_Xt_BaseBill
    {
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_IF_SeOrderBill()
        {

            ViewName = "h_v_IF_SeOrderBillList";
            mvarReportTitle = "销售订单";
            mvarItemKey = "1401";
            // A row passes only when 审核人 is non-empty and both 关闭人 and 行关闭人 are empty or NULL.
            sCondtion = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";

            sKeyCol = "客户";

            #region 子表1
            // Every value in this second set matches the first.
            ViewName2 = "h_v_IF_SeOrderBillList";
            mvarReportTitle2 = "销售订单";
            mvarItemKey2 = "1401";
            sCondtion2 = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql2 = "  order by 单据号 desc,hsubid  ";

            sKeyCol2 = "客户";
            #endregion
        }
    }
}

/*
 * Fills two inherited query sets for the 报关发票 list. Both read h_v_Xs_CustomsInvoiceBillList with
 * item key 1471, key column 客户 and descending bill order, differing only in filter.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 报关发票
    /// </summary>
    public class Cls_S_Xs_CustomsInvoiceBill : Cls_S_Xt_BaseBill
    {

        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_Xs_CustomsInvoiceBill()
        {

            ViewName = "h_v_Xs_CustomsInvoiceBillList";
            mvarReportTitle = "报关发票";
            mvarItemKey = "1471";
            // First set: 审核人 filled, 关闭人 and 作废人 empty, and 关联数量 < 数量. For example, 数量 6 with 关联数量
            // 2 passes.
            sCondtion = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(作废人,'')='' and 关联数量<数量  ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";

            sKeyCol = "客户";

            #region 拷贝
            ViewName2 = "h_v_Xs_CustomsInvoiceBillList";
            mvarReportTitle2 = "报关发票";
            mvarItemKey2 = "1471";
            // Second set: 关联数量 > 0 with no 关闭人 check, so a line with 6 of 6 linked shows here but
            // not in the first set.
            sCondtion2 = " and isnull(审核人,'')<>'' and isnull(作废人,'')='' and 关联数量>0 ";
            sOrderSql2 = "  order by 单据号 desc,hsubid  ";

            sKeyCol2 = "客户";
            #endregion
        }
    }
}

/*
 * Fills two inherited query sets for the 清关发票 list over h_v_Xs_ClearCustInvoiceBillList, item key
 * 1473, keyed by 客户. The first set takes approved lines with empty 关闭人 and 作废人 that are not yet
 * fully linked. The second takes approved lines with empty 作废人 and any linked quantity.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Xs_ClearCustInvoiceBill : Cls_S_Xt_BaseBill
    {
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_Xs_ClearCustInvoiceBill()
        {

            ViewName = "h_v_Xs_ClearCustInvoiceBillList";
            mvarReportTitle = "清关发票";
            mvarItemKey = "1473";
            // Example: 数量 10 with 关联数量 4 passes; 10 with 10 fails.
            sCondtion = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(作废人,'')='' and 关联数量<数量  ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";

            sKeyCol = "客户";

            #region 拷贝
            ViewName2 = "h_v_Xs_ClearCustInvoiceBillList";
            mvarReportTitle2 = "清关发票";
            mvarItemKey2 = "1473";
            // 关闭人 is not checked here, so a line with 关闭人 set still passes if 关联数量 is above zero.
            // A line with 关联数量 4 of 10 appears in both sets.
            sCondtion2 = " and isnull(审核人,'')<>'' and isnull(作废人,'')='' and 关联数量>0 ";
            sOrderSql2 = "  order by 单据号 desc,hsubid  ";

            sKeyCol2 = "客户";
            #endregion
        }
    }
}

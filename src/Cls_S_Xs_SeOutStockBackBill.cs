/*
 * Sets up the base list for 退货通知单 lines that have a non-empty 审核人, with newest bill first, then
 * hsubid, and 客户 as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Xs_SeOutStockBackBill : Cls_S_Xt_BaseBill
    {
          #region    构造函数
        public Cls_S_Xs_SeOutStockBackBill()
        {
            ViewName = "h_v_Xs_SeOutStockbackBillList";
            mvarReportTitle = "退货通知单";
            mvarItemKey = "1403";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";

            sKeyCol = "客户";
        }

        #endregion
    }
 
}

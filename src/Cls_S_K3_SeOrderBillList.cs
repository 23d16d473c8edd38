/*
 * Sets up the base list for KD sales orders from h_v_Xs_SeOrderBillList_K3, unfiltered, with
 * newest bill number first and 客户 as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_SeOrderBillList : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_K3_SeOrderBillList()
        {
            ViewName = "h_v_Xs_SeOrderBillList_K3";
            mvarReportTitle = "KD销售订单";
            mvarItemKey = "81";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "客户";
        }

        #endregion
    }
}

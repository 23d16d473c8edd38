/*
 * Fills both field sets of the base class. The first lists KD delivery bills from
 * h_v_Xs_SeOutStockBillList_K3; the second lists KD return bills from
 * h_v_Xs_SeOutStockBackBillList_K3. Both are unfiltered, show newest bill number first and use 客户
 * as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_SeOutStockBillList : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_K3_SeOutStockBillList()
        {
            ViewName = "h_v_Xs_SeOutStockBillList_K3";
            mvarReportTitle = "KD销售发货单";
            mvarItemKey = "83";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "客户";


            ViewName2 = "h_v_Xs_SeOutStockBackBillList_K3";
            mvarReportTitle2 = "KD销售退货单";
            mvarItemKey2 = "82";
            sCondtion2 = "  ";
            sOrderSql2 = "  order by 单据号 desc ";
            sKeyCol2 = "客户";
        }

        #endregion
    }
}

/*
 * Lists only the first 10 rows of h_v_K3_SeOutStockBillList_Lite, ordered by bill number
 * descending and then hmaternumber, with no extra condition.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_SeOutStockBill_Lite : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_K3_SeOutStockBill_Lite()
        {
            ViewName = "h_v_K3_SeOutStockBillList_Lite";
            sShowItemSql = " top 10 * ";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }

        #endregion
    }
}

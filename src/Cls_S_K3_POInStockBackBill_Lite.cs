/*
 * Sets up a list from h_v_K3_POInStockBackBillList_Lite with a larger cap: ' top 100 * ' allows a
 * hundred rows, unfiltered, newest bills first.
 */
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;


namespace DAL
{
    public class Cls_S_K3_POInStockBackBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_POInStockBackBill_Lite()
            : base()
        {
            ViewName = "h_v_K3_POInStockBackBillList_Lite";
            sShowItemSql = " top 100 * ";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

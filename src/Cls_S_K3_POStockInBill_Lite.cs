/*
 * Sets up a list from h_v_K3_POInStockBillList_Lite: ' top 100 * ' allows a hundred rows, with no
 * filter, ordered by bill number descending, then hmaternumber.
 */
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;


namespace DAL
{
    public class Cls_S_K3_POStockInBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_POStockInBill_Lite()
            : base()
        {
            ViewName = "h_v_K3_POInStockBillList_Lite";
            sShowItemSql = " top 100 * ";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

/*
 * Sets up a list from h_v_K3_XCMoveStockBillList_Lite, capped at thirty rows by ' top 30 * ',
 * unfiltered, bill number descending, then hmaternumber.
 */
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;


namespace DAL
{
    public class Cls_S_K3_XCMoveStockBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_XCMoveStockBill_Lite()
            : base()
        {
            ViewName = "h_v_K3_XCMoveStockBillList_Lite";
            sShowItemSql = " top 30 * ";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

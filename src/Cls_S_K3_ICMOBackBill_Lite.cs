/*
 * Sets up a short list from h_v_K3_ICMOBackBillList_Lite: at most ten rows, no extra condition,
 * ordered by bill number descending, then hmaternumber.
 */
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;


namespace DAL
{
    public class Cls_S_K3_ICMOBackBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_ICMOBackBill_Lite()
            : base()
        {
            ViewName = "h_v_K3_ICMOBackBillList_Lite";
            sShowItemSql = " top 10 * ";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

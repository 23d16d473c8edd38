/*
 * Sets up a short list from the red-variant view h_v_K3_SEOrderBillList_Red_Lite, capped at ten
 * rows, unfiltered, newest bill number first.
 */
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;


namespace DAL
{
    public class Cls_S_K3_SEOrderBill_Red_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_SEOrderBill_Red_Lite()
            : base()
        {
            ViewName = "h_v_K3_SEOrderBillList_Red_Lite";
            sShowItemSql = " top 10 * ";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

/*
 * Sets up a short list from h_v_K3_EntrustInBackBillList_Lite: ' top 10 * ' caps it at ten rows,
 * with no filter and newest bills first.
 */
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;


namespace DAL
{
    public class Cls_S_K3_EntrustInBackBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_EntrustInBackBill_Lite()
            : base()
        {
            ViewName = "h_v_K3_EntrustInBackBillList_Lite";
            sShowItemSql = " top 10 * ";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

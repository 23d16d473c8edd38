/*
 * Sets up a short list from h_v_KF_ChangeBoxBillList_Lite: ten rows at most, no filter, ordered by
 * bill number descending, then hmaternumber.
 */
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;


namespace DAL
{
    public class Cls_S_KF_ChangeBoxBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_KF_ChangeBoxBill_Lite()
            : base()
        {
            ViewName = "h_v_KF_ChangeBoxBillList_Lite";
            sShowItemSql = " top 10 * ";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

/*
 * Points both the primary and secondary list at h_v_K3_ICMOBillList_Lite, selecting all columns
 * with no extra condition and no ordering.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_ICMOBill_Lite : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_K3_ICMOBill_Lite()
        {
            ViewName = "h_v_K3_ICMOBillList_Lite";
            sShowItemSql = " * ";
            sCondtion = "";
            sOrderSql = "";

            ViewName2 = "h_v_K3_ICMOBillList_Lite";
            sShowItemSql2 = " * ";
            sCondtion2 = "";
            sOrderSql2 = "";
        }

        #endregion
    }
}

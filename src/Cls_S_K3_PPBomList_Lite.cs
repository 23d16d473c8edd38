/*
 * Sets up a list from h_v_K3_PPBomList_Lite with ' * ', so no top limit applies. Both the filter
 * and the order clause are empty.
 */
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;


namespace DAL
{
    public class Cls_S_K3_PPBomList_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_PPBomList_Lite()
            : base()
        {
            ViewName = "h_v_K3_PPBomList_Lite";
            sShowItemSql = " * ";
            sCondtion = "";
            sOrderSql = "";
        }
    }
}

/*
 * Configures the base picker for transfer bills from h_v_Kf_MoveStockBillList_K3, with no extra
 * filter, newest bill number first, keyed on 部门.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_MoveStockBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_K3_MoveStockBill()
        {
            ViewName = "h_v_Kf_MoveStockBillList_K3";
            mvarReportTitle = "调拨单";
            mvarItemKey = "41";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol = "部门";

        }
    }
}

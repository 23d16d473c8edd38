/*
 * Configures the base picker for purchase stock-in bills from h_v_Kf_POStockInBillList, limited to
 * rows with a non-empty 审核人 and keyed on 供应商.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Kf_POStockInBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Kf_POStockInBill()
        {
            ViewName = "h_v_Kf_POStockInBillList";
            mvarReportTitle = "采购入库单";
            mvarItemKey = "1201";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";

        }
    }


}

/*
 * Configures the purchase stock-in bill list from h_v_KF_POStockInBillList_K3, with a blank
 * condition (no filtering), bill number descending, and key column 部门.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_K3_POStockInBillList : Cls_S_Xt_BaseBill
    {

        public Cls_S_K3_POStockInBillList()
            : base()
        {
            ViewName = "h_v_KF_POStockInBillList_K3";
            mvarReportTitle = "外购入库单";
            mvarItemKey = "1";
            sCondtion = "     ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol="部门";
        }
    }
}

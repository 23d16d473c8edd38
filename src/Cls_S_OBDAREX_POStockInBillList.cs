/*
 * Configures the purchase stock-in list from h_v_KF_POStockInBillList_OBDAREX, with no filtering,
 * bill number descending, then hsubid, and key column 供应商.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_POStockInBillList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_POStockInBillList()
            : base()
        {
            ViewName = "h_v_KF_POStockInBillList_OBDAREX";
            mvarReportTitle = "外购入库单";
            mvarItemKey = "1";
            sCondtion = "     ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol="供应商";
        }
    }
}

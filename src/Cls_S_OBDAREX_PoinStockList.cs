/*
 * Configures the receiving notice list from h_v_OBDAREX_PoinStockList, with a blank condition,
 * ordered by bill number descending, then hsubid, and key column 供应商.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_PoinStockList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_PoinStockList()
            : base()
        {
            ViewName = "h_v_OBDAREX_PoinStockList";
            mvarReportTitle = "收料通知单";
            mvarItemKey = "72";
            sCondtion = " ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol="供应商";
        }
    }
}

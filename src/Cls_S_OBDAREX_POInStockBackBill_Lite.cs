/*
 * Configures a lookup over h_v_OBDAREX_POInStockBackBillList_Lite that selects the top 100 rows,
 * with no extra filter, sorted by bill number descending, then material number.
 */
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// 采购入库退货查询子表（轻文本版）
    /// </summary>
    public class Cls_S_OBDAREX_POInStockBackBill_Lite : Cls_S_Xt_BaseBill 
    {
        public Cls_S_OBDAREX_POInStockBackBill_Lite()
        {
 

            ViewName = "h_v_OBDAREX_POInStockBackBillList_Lite";

            sShowItemSql = " top 100 * ";


            sCondtion = "";


            sOrderSql = " order by 单据号 desc,hmaternumber ";


        }

    }
}

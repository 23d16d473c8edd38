/*
 * Configures a lookup over h_v_OBDAREX_POOrderBackBillList_Lite that selects the top 10 rows, with
 * no extra filter, sorted by bill number descending, then material number.
 */
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// 采购订单关联查询子表（轻文本版）
    /// </summary>
    public class Cls_S_OBDAREX_POOrderBackBill_Lite : Cls_S_Xt_BaseBill 
    {
        public Cls_S_OBDAREX_POOrderBackBill_Lite()
        {
 

            ViewName = "h_v_OBDAREX_POOrderBackBillList_Lite";

            sShowItemSql = " top 10 * ";


            sCondtion = "";


            sOrderSql = " order by 单据号 desc,hmaternumber ";


        }

    }
}

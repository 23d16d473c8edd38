/*
 * Configures a lookup over h_v_OBDAREX_MateOutBillList_Lite that selects the top 30 rows, with no
 * extra filter, sorted by bill number descending, then material number.
 */
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// 领料单关联查询子表（轻文本版本）
    /// </summary>
    public class Cls_S_OBDAREX_MateOutBill_Lite : Cls_S_Xt_BaseBill 
    {
        public Cls_S_OBDAREX_MateOutBill_Lite()
        {
 
       

            ViewName = "h_v_OBDAREX_MateOutBillList_Lite";

            sShowItemSql = " top 30 * ";


            sCondtion = "";


            sOrderSql = " order by 单据号 desc,hmaternumber ";


        }

    }
}

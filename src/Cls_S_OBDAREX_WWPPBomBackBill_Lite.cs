/*
 * Configures a lookup over h_v_OBDAREX_WWPPBomBackList_Lite that selects the top 30 rows, with no
 * extra filter, sorted by bill number descending, then material number.
 */
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    ///   委外加工投料回料关联查询子表（轻文本版）
    /// </summary>
    public class Cls_S_OBDAREX_WWPPBomBackBill_Lite : Cls_S_Xt_BaseBill 
    {
        public Cls_S_OBDAREX_WWPPBomBackBill_Lite()
        {

            ViewName = "h_v_OBDAREX_WWPPBomBackList_Lite";

            sShowItemSql = " top 30 * ";


            sCondtion = "";


            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }

    }
}

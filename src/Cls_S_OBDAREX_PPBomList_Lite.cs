/*
 * Configures a lookup over h_v_OBDAREX_PPBomList_Lite that returns every row and column, with no
 * extra filter and no ordering.
 */
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    ///  BOM单据中子表内容（轻文本版）
    /// </summary>
    public class Cls_S_OBDAREX_PPBomList_Lite : Cls_S_Xt_BaseBill 
    {
        public Cls_S_OBDAREX_PPBomList_Lite()
        {

          ViewName = "h_v_OBDAREX_PPBomList_Lite";

            sShowItemSql = " * ";


            sCondtion = "";


            sOrderSql = "";


        }

    }
}

/*
 * Configures both the primary and the second query of the base class on
 * h_v_OBDAREX_ICMOBillList_Lite, each returning all columns with no extra filter or ordering.
 */
using SQLHelper;
using System.Windows.Forms;

namespace DAL 
{
    /// <summary>
    /// 生产任务单关联查询子表（轻文本版本）
    /// </summary>
    public class Cls_S_OBDAREX_ICMOBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_OBDAREX_ICMOBill_Lite()
        {
 
         
          ViewName ="h_v_OBDAREX_ICMOBillList_Lite";

            sShowItemSql = " * ";


            sCondtion = "";

			
            sOrderSql ="";


			ViewName2 = "h_v_OBDAREX_ICMOBillList_Lite";

			sShowItemSql2 = " * ";


			sCondtion2 = "";


			sOrderSql2 = "";
        }

    }
}

/*
 * Configures the short 采购入库退单 list from its Lite view, with up to one hundred rows, no filter, and
 * newest bill numbers first.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 采购入库退单
    /// </summary>
    public class Cls_S_IF_POInStockBackBill_Lite : Cls_S_Xt_BaseBill
    {

        #region 声明变量        
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_POInStockBackBill_Lite()
        {
            ViewName = "h_v_IF_POInStockBackBillList_Lite";
            // The cap is one hundred rows, larger than the ten that most Lite lists here use.
            sShowItemSql = " top 100 * ";//缺省的一些参数
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

/*
 * Sets the short 采购入库 list to read h_v_IF_POStockInBillList_Lite, returning up to one hundred rows
 * unfiltered, ordered by descending 单据号 then hmaternumber.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 采购入库
    /// </summary>
    public class Cls_S_IF_POStockInBill_Lite : Cls_S_Xt_BaseBill
    {

        #region 声明变量        
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_IF_POStockInBill_Lite()
        {
            ViewName = "h_v_IF_POStockInBillList_Lite";
            sShowItemSql = " top 100 * ";//缺省的一些参数
            // The empty condition adds nothing.
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

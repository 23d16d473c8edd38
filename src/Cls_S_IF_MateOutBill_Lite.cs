/*
 * Sets the short 材料出库 list to read h_v_IF_MateOutBillList_Lite, returning at most thirty rows with
 * no filter, newest bill numbers first, then hmaternumber.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// 材料出库
    /// </summary>
    public class Cls_S_IF_MateOutBill_Lite : Cls_S_Xt_BaseBill
    {

        #region 声明变量        
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_IF_MateOutBill_Lite()
        {

            ViewName = "h_v_IF_MateOutBillList_Lite";
            // The cap is thirty here rather than the ten that most other Lite lists use.
            sShowItemSql = " top 30 * ";//缺省的一些参数
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

/*
 * Configures an uncapped short 生产任务单 list over h_v_IF_XFICMOBillList_Lite: all columns, no filter,
 * no sort.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产任务单-简
    /// </summary>
    public class Cls_S_IF_XFICMOBill_Lite : Cls_S_Xt_BaseBill
    {

        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_XFICMOBill_Lite()
        {


            ViewName = "h_v_IF_XFICMOBillList_Lite";
            sShowItemSql = " * ";//缺省的一些参数
            sCondtion = "";
            // Without an order by, row order is not guaranteed.
            sOrderSql = "";
        }
    }
}

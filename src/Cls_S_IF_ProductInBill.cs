/*
 * Sets up the 待检入库单 list over h_v_IF_ProductInBillList with item key 1202, newest bills first, and
 * key column 客户.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    public class Cls_S_IF_ProductInBill : Cls_S_Xt_BaseBill
    {

        #region 声明变量
        
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_IF_ProductInBill()
        {

            ViewName = "h_v_IF_ProductInBillList";
            mvarReportTitle = "待检入库单";
            mvarItemKey = "1202";
            // Only approval is checked. The closing columns are not tested here, unlike in most
            // other bill lists.
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";

            sKeyCol = "客户";
        }
    }
}

/*
 * Sets up the 退料通知单 list over h_v_IF_POInStockBackBillList for item key 1105. It keeps approved
 * rows that are open at both bill and line level, keyed by 供应商.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    public class Cls_S_IF_POInStockBackBill : Cls_S_Xt_BaseBill
    {
        
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_IF_POInStockBackBill()
        {

            ViewName = "h_v_IF_POInStockBackBillList";
            mvarReportTitle = "退料通知单";
            mvarItemKey = "1105";
            // The fragment begins with 'and', so it is only valid SQL when it follows another
            // predicate.
            sCondtion = "   and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql = " order by 单据号 desc,hsubid ";

            sKeyCol = "供应商";
        }
    }
}

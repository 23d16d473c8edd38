/*
 * Sets up the 委外订单 list over h_v_WW_EntrustOrderBill_Source with item key 1601. It keeps approved
 * lines that are open at both bill and line level, in descending bill order, keyed by 供应商.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 委外订单
    /// </summary>
    public class Cls_S_WW_EntrustOrderBill : Cls_S_Xt_BaseBill
    {
       
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_WW_EntrustOrderBill()
        {
            
            ViewName = "h_v_WW_EntrustOrderBill_Source";
            mvarReportTitle = "委外订单";
            mvarItemKey = "1601";
            // Example: 审核人 filled with both close columns NULL passes, since isnull turns NULL
            // into ''.
            sCondtion = "   and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')=''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";
        }
    }
}

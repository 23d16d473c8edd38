/*
 * Sets up the 采购申请单 list over h_v_IF_PORequestBillList under item key 1101. It keeps approved,
 * open lines that still have unlinked quantity, keyed by HBillType.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 采购请购单
    /// </summary>
    public class Cls_S_IF_PORequestBill : Cls_S_Xt_BaseBill
    {
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_IF_PORequestBill()
        {

            ViewName = "h_v_IF_PORequestBillList";
            mvarReportTitle = "采购申请单";
            mvarItemKey = "1101";
            // Example: 数量 8 with 关联数量 NULL gives 8 > 0, so the line stays. With 关联数量 8 the test is
            // 8 > 8, which is false, so the line drops.
            sCondtion = "   and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' and isnull(数量,0)>isnull(关联数量,0) ";
            sOrderSql = " order by 单据号 desc,hsubid ";

            sKeyCol = "HBillType";
        }
    }
}

/*
 * Sets up the base list for 委外调整单 rows that have a non-empty 审核人, with newest bill first, then
 * hsubid, and 客户 as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Kf_EntrustCheckStockBill : Cls_S_Xt_BaseBill
    {
         #region    构造函数
        public Cls_S_Kf_EntrustCheckStockBill()
        {
            ViewName = "h_v_Kf_EntrustCheckStockBillList";
            mvarReportTitle = "委外调整单";
            mvarItemKey = "1222";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "客户";
        }

        #endregion

    }
}

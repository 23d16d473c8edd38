/*
 * Configures the pending-inspection stock-in list from h_v_Kf_ProductInBillList. It keeps only
 * rows with a non-empty 审核人, with key column 客户 and newest bills first.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Kf_ProductInBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Kf_ProductInBill()
            : base()
        {
            ViewName = "h_v_Kf_ProductInBillList";
            mvarReportTitle = "待检入库单";
            mvarItemKey = "1202";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="客户";
        }
    }
}

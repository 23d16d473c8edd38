/*
 * Configures the base picker for delivery notices that are approved and not closed at header or
 * line level. Rows are sorted in ascending bill number order and keyed on 客户.
 */
using DBUtility;
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
    public class Cls_S_Xs_SeOutStockBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Xs_SeOutStockBill()
        {
            ViewName = "h_v_Xs_SeOutStockBillList";
            mvarReportTitle = "发货通知单";
            mvarItemKey = "1402";
            sCondtion = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql = "  order by 单据号,hsubid ";
            sKeyCol = "客户";
        }
    }
}

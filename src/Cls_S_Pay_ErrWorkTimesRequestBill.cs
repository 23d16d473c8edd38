/*
 * Configures the abnormal work-hours request list from h_v_Pay_ErrWorkTimesRequestBillList. Only
 * rows with a non-empty 审核人 pass, ordered by bill number descending, then hsubid.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Pay_ErrWorkTimesRequestBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Pay_ErrWorkTimesRequestBill()
            : base()
        {
            ViewName = "h_v_Pay_ErrWorkTimesRequestBillList";
            mvarReportTitle = "异常工时申请单";
            mvarItemKey = "2231";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="单据号";
        }
    }
}

/*
 * Configures the customer complaint handling bill list from h_v_Crm_CusAppealDisposeBillList. It
 * keeps only audited rows (non-empty 审核人) and uses key column 产品名称.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Crm_CusAppealDisposeBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Crm_CusAppealDisposeBill()
            : base()
        {
            ViewName = "h_v_Crm_CusAppealDisposeBillList";
            mvarReportTitle = "客户投诉处理单";
            mvarItemKey = "3032";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="产品名称";
        }
    }
}

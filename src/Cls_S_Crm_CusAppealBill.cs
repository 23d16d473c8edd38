/*
 * Configures the base bill lister for customer complaint bills: view h_v_Crm_CusAppealBillList,
 * only rows with a non-empty 审核人, newest bill number first.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Crm_CusAppealBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Crm_CusAppealBill()
            : base()
        {
            ViewName = "h_v_Crm_CusAppealBillList";
            mvarReportTitle = "客户投诉单";
            mvarItemKey = "3030";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="单据号";
        }
    }
}

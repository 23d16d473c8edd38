/*
 * Configures the base picker to list 市场活动 bills that have a non-empty 审核人, newest bill number
 * first, keyed on HMainID.
 */
using DBUtility;
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
    public class Cls_S_Crm_CampaignBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Crm_CampaignBill()
        {
            ViewName = "h_v_Crm_CampaignBillList";
            mvarReportTitle = "市场活动";
            mvarItemKey = "4006";
            sCondtion = "   and isnull(审核人,'')<>'' ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "HMainID";

        }
    }
}

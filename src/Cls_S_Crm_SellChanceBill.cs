/*
 * Sets up the base list for 销售机会 rows that have a non-empty 审核人, sorted by ascending bill number
 * with hmainid as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Crm_SellChanceBill : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_Crm_SellChanceBill()
        {
            ViewName = "h_v_Crm_SellChanceBillList";
            mvarReportTitle = "销售机会";
            mvarItemKey = "4001";
            sCondtion = " and isnull(审核人,'')<>'' ";
            sOrderSql = "   order by 单据号  ";

            sKeyCol = "hmainid";
        }

        #endregion
    }
}

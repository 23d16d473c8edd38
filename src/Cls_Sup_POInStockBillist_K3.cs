/*
 * Sets up a list from view h_v_Sup_POInStockBillList_K3, sorted by 单据号 descending then hsubid,
 * with 供应商 as key column.
 */
using DBUtility;
using SQLHelper;
namespace DAL
{
    public class Cls_Sup_POInStockBillist_K3 : Cls_S_Xt_BaseBill
    {
        public Cls_Sup_POInStockBillist_K3()
        {
            ViewName = "h_v_Sup_POInStockBillList_K3";
            mvarReportTitle = "收料通知单";
            mvarItemKey = "72";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";
        }
    }
}

/*
 * Sets up the base list for 退料通知单 rows from h_v_Cg_POInStockBackBillList that have a non-empty
 * 审核人, with newest bill number first and 供应商 as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Cg_POInStockBackBill : Cls_S_Xt_BaseBill
    {
          #region    构造函数
        public Cls_S_Cg_POInStockBackBill()
        {
              ViewName = "h_v_Cg_POInStockBackBillList";
            mvarReportTitle = "退料通知单";
            mvarItemKey = "1105";
            sCondtion = "   and isnull(审核人,'')<>'' ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";
        }

        #endregion
    }
}

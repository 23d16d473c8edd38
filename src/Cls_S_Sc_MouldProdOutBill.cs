/*
 * Configures the mould requisition list from h_v_Sc_MouldProdOutBillList, with an empty condition,
 * bill number descending, then hsubid, and key column 单据号.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Sc_MouldProdOutBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_MouldProdOutBill()
            : base()
        {
            ViewName = "h_v_Sc_MouldProdOutBillList";
            mvarReportTitle = "模具领用单";
            mvarItemKey = "3796";
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="单据号";
        }

    }
}

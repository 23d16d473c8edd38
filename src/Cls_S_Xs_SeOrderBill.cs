/*
 * Configures both picker sets for sales orders. The first set reads h_v_Xs_SeOrderBillList and
 * also excludes line-closed rows. The second set, used by Refresh2, Refresh_A3 and
 * DisSourceBillList2, reads the _A3 view under item key A3_Order and checks only approval and
 * header closing.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Xs_SeOrderBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Xs_SeOrderBill()
        {
            ViewName = "h_v_Xs_SeOrderBillList";
            mvarReportTitle = "销售订单";
            mvarItemKey = "1401";
            sCondtion = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            sKeyCol = "客户";

            ViewName2 = "h_v_Xs_SeOrderBillList_A3";
            mvarReportTitle2 = "销售订单";
            mvarItemKey2 = "A3_Order";
            sCondtion2 = " and isnull(审核人,'')<>'' and isnull(关闭人,'')=''  ";
            sOrderSql2 = "  order by 单据号 desc,hsubid  ";
            sKeyCol2 = "客户";
        }
    }
}

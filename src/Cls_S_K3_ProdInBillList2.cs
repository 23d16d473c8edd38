/*
 * Configures the KD product stock-in list from h_v_Kf_ProductInBillList_K3, with a blank condition
 * and key column 部门. It orders by bill number descending only.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_K3_ProdInBillList2 : Cls_S_Xt_BaseBill
    {

        public Cls_S_K3_ProdInBillList2()
            : base()
        {
            ViewName = "h_v_Kf_ProductInBillList_K3";

            mvarReportTitle = "KD产品入库单";
            mvarItemKey = "2";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol="部门";
        }
    }
}

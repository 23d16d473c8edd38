/*
 * Configures the CLD product stock-in list from h_v_Kf_ProductInBillList_OBDAREX, unfiltered,
 * ordered by bill number descending only, with key column 部门.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_OBDAREX_ProdInBillList : Cls_S_Xt_BaseBill
    {

        public Cls_S_OBDAREX_ProdInBillList()
            : base()
        {
            ViewName = "h_v_Kf_ProductInBillList_OBDAREX";

            mvarReportTitle = "CLD产品入库单";
            mvarItemKey = "2";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol="部门";
        }
    }
}

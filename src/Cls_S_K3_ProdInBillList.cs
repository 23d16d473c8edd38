/*
 * Sets up the base list for product inbound bills from h_v_Kf_ProductInBillList_K3, unfiltered,
 * with newest bill number first and 部门 as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_ProdInBillList : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_K3_ProdInBillList()
        {
            ViewName = "h_v_Kf_ProductInBillList_K3";
            mvarReportTitle = "产品入库单";
            mvarItemKey = "2";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "部门";
        }

        #endregion
    }
}

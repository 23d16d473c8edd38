/*
 * Sets up the base list for KD sales outbound bills from h_v_Kf_SeOutBillList_K3, unfiltered, with
 * newest bill number first and 客户 as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_SeOutBillList : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_K3_SeOutBillList()
        {
            ViewName = "h_v_Kf_SeOutBillList_K3";
            mvarReportTitle = "KD销售出库单";
            mvarItemKey = "21";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "客户";
        }

        #endregion
    }
}

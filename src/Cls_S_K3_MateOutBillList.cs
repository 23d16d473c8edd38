/*
 * Sets up the base list for KD production material-issue bills from h_v_Kf_MateOutBillList_K3,
 * unfiltered, with newest bill number first and 部门 as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_MateOutBillList : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_K3_MateOutBillList()
        {
            ViewName = "h_v_Kf_MateOutBillList_K3";
            mvarReportTitle = "KD生产领料单";
            mvarItemKey = "24";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "部门";
        }

        #endregion
    }
}

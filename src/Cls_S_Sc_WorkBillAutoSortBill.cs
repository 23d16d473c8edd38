/*
 * Fills both inherited query sets for the 排程派工单 list over h_v_Sc_WorkBillAutoSortBillList_Source,
 * item key 3749, sorted by 日期 then hsubid and keyed by 部门. The two sets differ only in their
 * filter. The two Refresh overrides pass the where text straight to the base class unchanged.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 派工单(自动排序)
    /// </summary>
    public class Cls_S_Sc_WorkBillAutoSortBill : Cls_S_Xt_BaseBill
    {
        
        #region 声明变量
        
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_Sc_WorkBillAutoSortBill()
        {
            //自动排序
            ViewName = "h_v_Sc_WorkBillAutoSortBillList_Source";
            mvarReportTitle = "排程派工单";
            mvarItemKey = "3749";
            // Keeps rows where HRelationQty is below 本日计划数 and HDeleteMan equals ''. A NULL
            // HDeleteMan fails that test because it is not wrapped in isnull.
            sCondtion = "  and HRelationQty<本日计划数 and HDeleteMan='' ";
            sOrderSql = " order by 日期,hsubid";

            sKeyCol = "部门";

            #region 子表1
            //自动排序
            ViewName2 = "h_v_Sc_WorkBillAutoSortBillList_Source";
            mvarReportTitle2 = "排程派工单";
            mvarItemKey2 = "3749";
            // Lacks the HDeleteMan test, so rows pass on the quantity check alone: HRelationQty 3
            // against 本日计划数 5 passes, while 5 against 5 does not.
            sCondtion2 = "   and HRelationQty<本日计划数  ";
            sOrderSql2 = " order by 日期,hsubid";

            sKeyCol2 = "部门";
            #endregion
        }
        /// <summary>
        /// 加载模板（筛选专用）
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public override bool Refresh(string sWhere)
        {
            // Delegates unchanged; the result is whatever the base Refresh returns.
            return base.Refresh(sWhere);
        }
        /// <summary>
        /// 加载模板（筛选专用）
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public override bool Refresh2(string sWhere)
        {
            // Delegates unchanged to the base Refresh2, returning its result.
            return base.Refresh2(sWhere);
        }
    }
}

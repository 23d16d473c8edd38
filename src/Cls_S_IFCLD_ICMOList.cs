/*
 * Points the base bill list at h_v_IFCLD_ICMOBillList_Source, with a filter that keeps only rows
 * not yet fully received and not 结案, ordered by 单据号 ascending.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产订单
    /// </summary>
    public class Cls_S_IFCLD_ICMOList : Cls_S_Xt_BaseBill
    {
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IFCLD_ICMOList()
        {
            ViewName = "h_v_IFCLD_ICMOBillList_Source";
            mvarReportTitle = "生产订单";
            mvarItemKey = "3710";
            // Example: 任务数量 100 with 入库数量 NULL counts as 0 and stays. With 入库数量 100 the row drops
            // out, as does any row whose 状态 is 结案 or NULL.
            sCondtion = " and 任务数量>isnull(入库数量,0)  and 状态<>'结案' ";
            sOrderSql = "   order by 单据号  ";

            sKeyCol = "部门";
        }
    }
}

/*
 * Mirrors the filter, sort and key column of Cls_S_IFCLD_ICMOList but reads
 * h_v_IF_ICMOBillList_Source, under item key 3710 and keyed on 部门.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产任务单
    /// </summary>
    public class Cls_S_IF_ICMOList : Cls_S_Xt_BaseBill
    {
        
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_ICMOList()
        {
            ViewName = "h_v_IF_ICMOBillList_Source";
            mvarReportTitle = "生产任务单";
            mvarItemKey = "3710";
            // Example: 任务数量 50 and 入库数量 30 keeps the row. 入库数量 50 removes it, since 50 > 50 is
            // false.
            sCondtion = " and 任务数量>isnull(入库数量,0)  and 状态<>'结案' ";
            sOrderSql = "   order by 单据号  ";

            sKeyCol = "部门";
        }
    }
}

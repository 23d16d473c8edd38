/*
 * Fills two inherited query sets for the 生产投料单 list over h_v_Sc_PPBomBillList, item key 3719, with
 * identical columns, filter and order. The first set keys on 部门 and the second on 物料代码.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产投料单列表
    /// </summary>
    public class Cls_S_Sc_PPBomBillList : Cls_S_Xt_BaseBill
    {
        #region 声明变量        
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_Sc_PPBomBillList()
        {
           
            //缺省的一些参数
            sShowItemSql = " * ";
            ViewName = "h_v_Sc_PPBomBillList";
            mvarReportTitle = "生产投料单";
            mvarItemKey = "3719";
            // There is no isnull. 应发数量 10 with 关联数量 4 stays, 10 with 10 drops, and a NULL in
            // either column drops the row.
            sCondtion = " and 应发数量>关联数量 ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "部门";

            #region 子表1
            //缺省的一些参数
            sShowItemSql2 = " * ";
            ViewName2 = "h_v_Sc_PPBomBillList";
            mvarReportTitle2 = "生产投料单";
            mvarItemKey2 = "3719";
            sCondtion2 = " and 应发数量>关联数量 ";
            sOrderSql2 = " order by 单据号 desc,hsubid ";
            // Only this value differs from the first set.
            sKeyCol2 = "物料代码";
            #endregion

        }
    }
}

/*
 * Fills both inherited query sets for the 生产任务单 list over h_v_Sc_ICMOBillList, item key 3710, with
 * identical columns, filter and order. The first set keys on 部门, the second on 物料代码.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产任务单
    /// </summary>
    public class Cls_S_Sc_ICMOList : Cls_S_Xt_BaseBill
    {
       
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数，装载默认值
        /// </summary>
        public Cls_S_Sc_ICMOList()
        {

            sShowItemSql = " * ";
            ViewName = "h_v_Sc_ICMOBillList";
            mvarReportTitle = "生产任务单";
            mvarItemKey = "3710";
            // Only approval is checked: a row with 审核人 NULL or empty is dropped, and 关闭人 is not
            // tested.
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "部门";

            #region 子表1
            sShowItemSql2 = " * ";
            ViewName2 = "h_v_Sc_ICMOBillList";
            mvarReportTitle2 = "生产任务单";
            mvarItemKey2 = "3710";
            sCondtion2 = "   and isnull(审核人,'')<>''  ";
            sOrderSql2 = " order by 单据号 desc,hsubid ";
            // The key column is the only value that differs from the first set.
            sKeyCol2 = "物料代码";

            #endregion

        }
    }
}

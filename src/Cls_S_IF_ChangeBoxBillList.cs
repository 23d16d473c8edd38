/*
 * Sets the inherited fields for the 倒箱单 list: the source view, title, item key, a blank filter and
 * descending 单据号 order.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 倒箱单列表
    /// </summary>
    public class Cls_S_IF_ChangeBoxBillList : Cls_S_Xt_BaseBill
    {
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_ChangeBoxBillList()
        {

            ViewName = "h_v_IF_ChangeBoxBillList_Source";
            mvarReportTitle = "倒箱单";
            mvarItemKey = "1240";
            // Holds only spaces, so it adds no predicate of its own.
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";

            sKeyCol = "部门";
        } 
    }
}

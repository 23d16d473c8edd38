/*
 * Configures the 采购入库单 list over h_v_IF_POStockInBillList_Source for item key 1201. It has no
 * filter, sorts newest bills first then by hsubid, and uses 部门 as the key column.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 采购入库单列表
    /// </summary>
    public class Cls_S_IF_POStockInBillList : Cls_S_Xt_BaseBill
    {
        
        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_POStockInBillList()
        {

            ViewName = "h_v_IF_POStockInBillList_Source";
            mvarReportTitle = "采购入库单";
            mvarItemKey = "1201";
            // Contains only spaces, so no approval or quantity check is made.
            sCondtion = "     ";
            sOrderSql = "  order by 单据号 desc,hsubid ";

            sKeyCol = "部门";
        }
    }
}

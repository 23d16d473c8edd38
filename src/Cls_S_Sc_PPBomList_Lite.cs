/*
 * Configures the short 生产投料单 list over h_v_Sc_PPBomBillList_Lite: all columns, no row cap, no
 * filter, descending bill numbers, then hmaternumber.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产投料单-简
    /// </summary>
    public class Cls_S_Sc_PPBomList_Lite : Cls_S_Xt_BaseBill
    {

        #region 声明变量        
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_Sc_PPBomList_Lite()
        {

            //缺省的一些参数
            sShowItemSql = " * ";
            // Unlike most Lite lists, the select list has no TOP limit.
            ViewName = "h_v_Sc_PPBomBillList_Lite";

            sCondtion = "  ";

            sOrderSql = " order by 单据号 desc,hmaternumber ";

        }
    }
}

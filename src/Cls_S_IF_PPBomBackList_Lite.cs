/*
 * Configures the short 生产领料退单 list: view h_v_IF_PPBomBackList_Lite, up to thirty rows, no filter,
 * newest bill numbers first, then hmaternumber.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产领料退单-简
    /// </summary>
    public class Cls_S_IF_PPBomBackList_Lite : Cls_S_Xt_BaseBill
    {

        #region 声明变量
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cls_S_IF_PPBomBackList_Lite()
        {


            ViewName = "h_v_IF_PPBomBackList_Lite";
            // The thirty-row cap matches the other 投料-related Lite lists here.
            sShowItemSql = " top 30 * ";//缺省的一些参数
            sCondtion = "";
            sOrderSql = " order by 单据号 desc,hmaternumber ";
        }
    }
}

/*
 * Configures the 线索 list by setting the view, title, item key, blank filter, sort and key column
 * that it inherits from Cls_S_Xt_BaseBill, all in the constructor.
 */
using DBUtility;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Crm_ClueBill : Cls_S_Xt_BaseBill
    {

        #region 声明变量

        #endregion
        /// <summary>
        ///  构造函数，装载默认值
        /// </summary>
        public Cls_S_Crm_ClueBill()
        {
            ViewName = "h_v_Crm_ClueBillList";
            mvarReportTitle = "线索";
            mvarItemKey = "4014";
            sCondtion = "  ";
            // Newest bill numbers come first, then hsubid ascending within each bill.
            sOrderSql = " order by 单据号 desc,hsubid ";

            sKeyCol = "HMainID";
        }
    }
}

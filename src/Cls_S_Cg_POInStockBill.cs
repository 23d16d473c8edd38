/*
 * Configures the base picker to list 收料通知单 rows from h_v_Cg_POInStockBillList. Only rows with a
 * non-empty 审核人 are shown, newest bill number first, with 供应商 as the key column.
 */
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Cg_POInStockBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Cg_POInStockBill()
        {
            ViewName = "h_v_Cg_POInStockBillList";
            mvarReportTitle = "收料通知单";
            mvarItemKey = "1103";
            sCondtion = "   and isnull(审核人,'')<>'' ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";

        }
    }
}

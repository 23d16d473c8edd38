/*
 * Configures the base picker to list inspection-request rows from h_v_K3_PoinStockList_Source with
 * no extra filter. Rows are sorted newest bill number first, then by hsubid, and keyed on 供应商.
 */
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;
using DBUtility;

namespace DAL
{
    public class Cls_S_K3_PoinCheckStockList : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_PoinCheckStockList()
        {
            ViewName = "h_v_K3_PoinStockList_Source";
            mvarReportTitle = "检验申请单";       
            mvarItemKey = "702";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";
        }
    }
}

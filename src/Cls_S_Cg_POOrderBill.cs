/*
 * Configures the base picker for purchase orders from h_v_Cg_POOrderBillList. It shows rows with a
 * 审核人 and no 关闭人 or 行关闭人, newest bill number first, keyed on 供应商.
 */
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Cg_POOrderBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Cg_POOrderBill()
        {
            ViewName = "h_v_Cg_POOrderBillList";
            mvarReportTitle = "采购订单";
            mvarItemKey = "1102";
            sCondtion = "   and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";

        }
    }
}

/*
 * Configures the base picker for purchase requests. It shows approved rows that are not closed at
 * header or line level and whose 数量 still exceeds 关联数量, keyed on HBillType.
 */
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Cg_PORequestBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Cg_PORequestBill()
        {
            ViewName = "h_v_Cg_PORequestBillList";
            mvarReportTitle = "采购申请单";
            mvarItemKey = "1101";
            sCondtion = "   and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' and isnull(数量,0)>isnull(关联数量,0) ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "HBillType";

        }
    }
}

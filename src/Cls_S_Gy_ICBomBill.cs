/*
 * Configures the base query for BOM lists: view h_v_Gy_ICBomBillList, key 3302, HMainID as key
 * column, only rows whose 审核人 is non-empty, newest bill number first.
 */
using SQLHelper;
using System.Windows.Forms; 

namespace DAL
{
    /// <summary>
    /// BOM物料单(子表合并版轻文本版）
    /// </summary>
    public class Cls_S_Gy_ICBomBill : Cls_S_Xt_BaseBill
    {


        public Cls_S_Gy_ICBomBill()
        {


            ViewName = "h_v_Gy_ICBomBillList";

            mvarReportTitle = "BOM";

            mvarItemKey="3302"; 

            sCondtion = "   and isnull(审核人,'')<>'' ";
            
            sOrderSql = " order by 单据号 desc,hsubid ";

            sKeyCol="HMainID";


        }
    }
}

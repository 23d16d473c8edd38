/*
 * Configures the production task list query: view h_v_Sc_ICMOBillList, key 3710, 生产车间 as key
 * column, no extra filter, newest bill number first, then hsubid.
 */
using SQLHelper;
using System.Windows.Forms;


namespace DAL
{  
    /// <summary>
    /// 生产任务单(子表合并版（轻文本版）
    /// </summary>
    public class Cls_S_Sc_ICMOBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ICMOBill()
        {
           
            ViewName = "h_v_Sc_ICMOBillList";

            mvarReportTitle="生产任务单";

            mvarItemKey="3710"; 

            sCondtion = "   ";

            sOrderSql = "  order by 单据号 desc,hsubid  ";

            sKeyCol="生产车间";


        }
    }
}

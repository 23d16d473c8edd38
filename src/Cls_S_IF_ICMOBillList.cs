/*
 * Sets up the production task line list over h_v_IF_ICMOBillList, showing only audited rows with
 * no header or line closer, newest bill numbers first.
 */
namespace DAL
{
    public class Cls_S_IF_ICMOBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_ICMOBillList()
        {
            ViewName = "h_v_IF_ICMOBillList";

            mvarReportTitle = "生产任务单";

            mvarItemKey = "85";

            // The condition begins with and, so it extends an existing WHERE; isnull counts a NULL
            // name as empty.
            sCondtion = "   and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";

            sOrderSql = "  order by 单据号 desc,hsubid  ";

            sKeyCol = "单据号";
        }
    }
}

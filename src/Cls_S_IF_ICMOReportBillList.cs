/*
 * Sets up the production report source list over h_v_IF_ICMOReportBillList_Source, with no extra
 * filter, newest bill numbers first, then hsubid, and 部门 as key column.
 */
namespace DAL
{
    public class Cls_S_IF_ICMOReportBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_ICMOReportBillList()
        {
            ViewName = "h_v_IF_ICMOReportBillList_Source";

            mvarReportTitle = "生产汇报单";

            mvarItemKey = "3711";

            sCondtion = "  ";

            sOrderSql = "  order by 单据号 desc,hsubid " ;

            sKeyCol = "部门";
        }


    }
}

/*
 * Sets up the assembly and disassembly source list over h_v_IF_PackageDismantleBillList_Source,
 * with no extra filter, newest bill numbers first, then hsubid, keyed on 部门.
 */
namespace DAL
{
    public class Cls_S_IF_PackageDismantleBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_PackageDismantleBillList()
        {
            ViewName = "h_v_IF_PackageDismantleBillList_Source";

            mvarReportTitle = "组装拆卸单";

            mvarItemKey = "1255";

            sCondtion = "  ";

            sOrderSql = "  order by 单据号 desc,hsubid " ;

            sKeyCol = "部门";
        }
    }
}

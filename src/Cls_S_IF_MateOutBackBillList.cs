/*
 * Sets up the production material-return source list over h_v_IF_MateOutBackBillList_Source, with
 * no extra filter, sorted by bill number descending then hsubid, keyed on 部门.
 */
namespace DAL
{
    public class Cls_S_IF_MateOutBackBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_IF_MateOutBackBillList()
        {
            ViewName = "h_v_IF_MateOutBackBillList_Source";

            mvarReportTitle = "生产退料单";

            mvarItemKey = "1244";

            sCondtion = "  ";

            sOrderSql = "  order by 单据号 desc,hsubid " ;

            sKeyCol = "部门";
        }


    }
}

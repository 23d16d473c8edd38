/*
 * Configures the base picker for dispatch history rows whose HRelationQty is still below 本日计划数.
 * Rows are ordered by 日期 then hsubid and keyed on 部门.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Sc_ICMOSortHisBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Sc_ICMOSortHisBill()
        {
            ViewName = "h_v_Sc_ICMOSortBillHisList_Source";
            mvarReportTitle = "生产派工单";
            mvarItemKey = "3708";
            sCondtion = "  and HRelationQty<本日计划数 ";
            sOrderSql = " order by 日期,hsubid";
            sKeyCol = "部门";
        }
    }
}

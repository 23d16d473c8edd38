/*
 * Configures the base picker to list rows from h_v_K3_ICMOBillList_Source with no extra filter, in
 * ascending bill number order, keyed on 部门.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_ICMOForProdInList : Cls_S_Xt_BaseBill
    {

        public Cls_S_K3_ICMOForProdInList()
        {
            ViewName = "h_v_K3_ICMOBillList_Source";
            mvarReportTitle = "KD生产任务单";
            mvarItemKey = "85";
            sCondtion = "   ";
            sOrderSql = "   order by 单据号  ";
            sKeyCol = "部门";
        }
    }
}

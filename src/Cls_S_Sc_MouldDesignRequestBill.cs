/*
 * Configures the mould design request list from h_v_Sc_MouldDesignRequestBillList, unfiltered,
 * ordered by bill number descending, then hsubid, and keyed on 申请部门.
 */
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Sc_MouldDesignRequestBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_MouldDesignRequestBill()
            : base()
        {
            ViewName = "h_v_Sc_MouldDesignRequestBillList";
            mvarReportTitle = "模具设计申请单";
            mvarItemKey = "3811";
            sCondtion = " ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol="申请部门";

        }
    }
}

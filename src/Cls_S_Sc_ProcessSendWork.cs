/*
 * Configures the base picker for process dispatch bills from h_v_Sc_ProcessSendWorkList, with no
 * extra filter, newest bill number first, keyed on 部门.
 */
using DBUtility;
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
    public class Cls_S_Sc_ProcessSendWork : Cls_S_Xt_BaseBill
    {

        public Cls_S_Sc_ProcessSendWork()
        {
            ViewName = "h_v_Sc_ProcessSendWorkList";
            mvarReportTitle = "工序派工单";
            mvarItemKey = "3712";
            sCondtion = "     ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "部门";
        }
    }
}

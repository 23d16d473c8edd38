/*
 * Sets up the base list for 工序汇报单 lines from h_v_Sc_ProcessReportList_Source, unfiltered, with
 * newest bill first, then hsubid, and 工序 as key column.
 */
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_Sc_ProcessReport : Cls_S_Xt_BaseBill
    {
        #region    构造函数
        public Cls_S_Sc_ProcessReport()
        {
            ViewName = "h_v_Sc_ProcessReportList_Source";
            mvarReportTitle = "工序汇报单";
            mvarItemKey = "3714";
            sCondtion = "   ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            sKeyCol = "工序";
        }

        #endregion
    }
}

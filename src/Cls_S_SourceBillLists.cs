/*
 * Declares four source-bill list definitions, each a Cls_S_Xt_BaseBill subclass. Each constructor
 * only sets the database view to read, the title, an item key string, a blank condition, a
 * newest-first order on the 单据号 column, and a key column. None of the classes adds behaviour of
 * its own.
 */
using Pub_Class;
using SQLHelper;
using DAL;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 销售订单
    /// </summary>
    public class Cls_S_K3_SeOrder_PD : Cls_S_Xt_BaseBill
    {
         /// <summary>
         /// sKeyCol is left empty here, unlike the other three lists.
         /// </summary>
         public Cls_S_K3_SeOrder_PD()
        {
            ViewName = "h_v_K3_SEOrder_PD";
            mvarReportTitle = "销售订单";
            mvarItemKey = "81";
            sCondtion     =   "  ";
            sOrderSql     =   "  order by 单据号 desc ";
            sKeyCol       = "" ;
        }
    }
    
    /// <summary>
    /// 生产计划任务
    /// </summary>
    public class Cls_S_Sc_ICMOBillList_K3 : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ICMOBillList_K3()
        {
            ViewName = "h_v_Sc_ICMOBillList_K3";
            mvarReportTitle = "生产任务单列表";
            mvarItemKey = "85";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "hmaterid";
        }
    }
    /// <summary>
    /// 委外加工入库
    /// </summary>
    public class Cls_S_K3_EntrustInBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_EntrustInBillList()
        {
            // The EntrustIn list and the ChangeBox list both use 部门 as their key column.
            ViewName = "h_v_Kf_EntrustInBillList_K3";
            mvarReportTitle = "委外加工入库单";
            mvarItemKey = "5";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "部门";
        }
    }

    /// <summary>
    /// 倒箱单
    /// </summary>
    public class Cls_S_KF_ChangeBoxBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_KF_ChangeBoxBillList()
        {
            ViewName = "h_v_KF_ChangeBoxBillList_Source";

            mvarReportTitle = "倒箱单";
            mvarItemKey = "1240";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "部门";
        }
    }






}

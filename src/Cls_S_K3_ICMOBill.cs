/*
 * Five list-query classes over database views, each of which only configures fields inherited from
 * Cls_S_Xt_BaseBill in its constructor: view name, report title, item key, an extra condition, an
 * order clause and a key column. Cls_S_K3_ICMOBill and Cls_S_Sc_ICMOSortBill also fill a second
 * set of these fields, named with the suffix 2. The condition strings that carry a filter start
 * with " and ", and each order string starts with " order by ", so they read as clause fragments.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 生产任务单
    /// </summary>
    public  class Cls_S_K3_ICMOBill :Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_ICMOBill()
	    {            
           ViewName = "h_v_K3_ICMOBillList_add";
           mvarReportTitle = "生产任务单";
           mvarItemKey = "3710";
           sCondtion = "";
           // Sorts by 单据号 descending, then by hsubid ascending within a bill.
           sOrderSql="  order by 单据号 desc,hsubid ";
           sKeyCol="批次";

           ViewName2 = "h_v_K3_ICMOBillList_add2";
           mvarReportTitle2 = "生产任务单";
           mvarItemKey2 = "3710";
           sCondtion2 = "";
           sOrderSql2 = "  order by 单据号 desc,hsubid ";
           sKeyCol2 = "批次";
	    }               

    }


    /// <summary>
    /// 生产任务单工艺路线
    /// </summary>
    public  class Cls_S_K3_ICMOProc :Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_ICMOProc()
	    {
            ViewName = "h_v_K3_ICMOProcByMaterType";
           mvarReportTitle = "生产任务单";
           mvarItemKey = "3710";
           sCondtion="  ";
           sOrderSql = "  order by 单据号 desc,hsubid ";
           sKeyCol="部门";
	    }               
    }


    /// <summary>
    /// 生产汇报单
    /// </summary>
    public  class Cls_S_Sc_ICMOReportBill:Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ICMOReportBill()
	    {            
           ViewName = "h_v_IF_ICMOReportBillList";
           mvarReportTitle = "生产汇报单";
           mvarItemKey = "3711";
           sCondtion = "     ";
           sOrderSql = " order by 单据号 desc,hsubid ";
           sKeyCol="部门";
        
	    }               
    }

    /// <summary>
    /// 生产派工单
    /// </summary>
    public  class Cls_S_Sc_ICMOSortBill:Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ICMOSortBill()
	    {            
           ViewName = "h_v_Sc_ICMOSortBillHisList_Source";
           mvarReportTitle = "生产派工单";
           mvarItemKey = "3708";
           // Lists only rows whose HRelationQty is below 本日计划数 and whose HDeleteMan is an empty
           // string; for example, HRelationQty 40 with 本日计划数 50 passes, but 50 with 50 does not.
           sCondtion = "  and HRelationQty<本日计划数 and HDeleteMan='' ";
           sOrderSql = " order by 日期,hsubid";
           sKeyCol="部门";

           ViewName2 = "h_v_Sc_ICMOSortBillHisList_Source";
           mvarReportTitle2 = "生产派工单";
           mvarItemKey2 = "3708";
           // The second set keeps only the quantity test, so rows with a HDeleteMan value are not
           // filtered out there.
           sCondtion2 = "   and HRelationQty<本日计划数  ";
           sOrderSql2 = " order by 日期,hsubid";
           sKeyCol2 = "部门";
        
	    }      
	   /// <summary>
	   /// Both overrides only call the base method, so refreshing behaves exactly as in
	   /// Cls_S_Xt_BaseBill.
	   /// </summary>
	   public override bool Refresh(string sWhere)
	   {
	       return base.Refresh(sWhere);  
	   }
	   
	   public override bool Refresh2(string sWhere)
	   {
	        return base.Refresh2(sWhere);  
	   }
    }

    
    /// <summary>
    /// 生产任务单列表；
    /// </summary>
    public  class Cls_S_K3_ICMOList :Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_ICMOList()
	    {            
           ViewName = "h_v_K3_ICMOBillList";
           mvarReportTitle = "KD生产任务单";
           mvarItemKey = "85";
           // Keeps tasks whose 任务数量 is above 入库数量, with null counted as 0, and whose 状态 is not
           // '结案'; for example, 任务数量 100 with 入库数量 null passes (100>0), but with 入库数量 100 it is
           // dropped.
           sCondtion = " and 任务数量>isnull(入库数量,0)  and 状态<>'结案' ";
           sOrderSql="   order by 单据号  ";
           sKeyCol="部门";
	    }               

    }

    /// <summary>
    /// 收料通知单列表；
    /// </summary>
    public  class Cls_S_K3_PoinStockList :Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_PoinStockList()
	    {            
           ViewName = "h_v_Cg_POInStockBillList_Source";           
           mvarReportTitle = "收料通知单";
           mvarItemKey = "72";
           sCondtion = "  ";
           sOrderSql = "  order by 单据号 desc,hsubid ";
           sKeyCol="供应商名称";
           
	    }               

    }
}

/*
 * Client for a production-line dashboard built on ClsXt_BaseBill. ShowBill reads one row of
 * Sc_WorkProcInfoBoard into omodel as trimmed strings, while AddBill and ModifyBill are turned
 * into no-ops that always report success.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsSc_WorkProcInfoBoard : ClsXt_BaseBill//这是一个看板的客户端
    {
        /// <summary>
        /// Filled only by ShowBill, and every field it receives is a string, including the
        /// quantities and rates.
        /// </summary>
        public Model.ClsSc_WorkProcInfoBoard omodel = new Model.ClsSc_WorkProcInfoBoard();
        public ClsSc_WorkProcInfoBoard()
        {
            //明细表关键字
            this.MvarItemKeySub = "Sc_WorkProcInfoBoard";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            //主表关键字
            this.MvarItemKey = "Sc_WorkProcInfoBoard";
            this.MvarReportTitle = "产线小看板";
            this.BillType = "3779";
        }
        ~ClsSc_WorkProcInfoBoard()
        {  }

        /// <summary>
        /// Returns true without touching the database or sReturn.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            return true;       
        }

        /// <summary>
        /// Returns true without touching the database or sReturn.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            return true;        
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //显示主表
                DataSet ds1 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_WorkProcInfoBoard Where HSourceID=" + lngBillKey.ToString(), "Sc_WorkProcInfoBoard");
                // The row is matched on HSourceID rather than HInterID, and only the first match
                // is used when several rows share that value.
                if (ds1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "记录未找到！";
                    return false;
                }
                else
                {

                    //显示信息
                    omodel.HCaption = ds1.Tables[0].Rows[0]["HCaption"].ToString().Trim();
                    // Values are taken with ToString().Trim(), so a DBNull column becomes an empty
                    // string instead of raising an error.
                    omodel.HDay = ds1.Tables[0].Rows[0]["HDay"].ToString().Trim();
                    omodel.HWeek = ds1.Tables[0].Rows[0]["HWeek"].ToString().Trim();
                    omodel.HTime = ds1.Tables[0].Rows[0]["HTime"].ToString().Trim();
                    omodel.HUnitPlanQty = ds1.Tables[0].Rows[0]["HUnitPlanQty"].ToString().Trim();
                    omodel.HUnitQty = ds1.Tables[0].Rows[0]["HUnitQty"].ToString().Trim();
                    omodel.HUnitDiff = ds1.Tables[0].Rows[0]["HUnitDiff"].ToString().Trim();
                    omodel.HUnitBadCount = ds1.Tables[0].Rows[0]["HUnitBadCount"].ToString().Trim();
                    omodel.HSumBadCount = ds1.Tables[0].Rows[0]["HSumBadCount"].ToString().Trim();
                    omodel.HBadRate = ds1.Tables[0].Rows[0]["HBadRate"].ToString().Trim();
                    omodel.HBillNo = ds1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    omodel.HMaterModel = ds1.Tables[0].Rows[0]["HMaterModel"].ToString().Trim();
                    omodel.HSumPlanQty = ds1.Tables[0].Rows[0]["HSumPlanQty"].ToString().Trim();
                    omodel.HSumQty = ds1.Tables[0].Rows[0]["HSumQty"].ToString().Trim();
                    omodel.HRemark = ds1.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception e)
            {
                sReturn = e.Message;
             
                // Errors put their message in sReturn and are then rethrown.
                throw e;
            }
        
        }
    
    
                

     
    }
}

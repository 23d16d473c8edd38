/*
 * Reads one bill from Pay_SumBalBillMain, with its rows from Pay_SumBalBillSub, into omodel and
 * DetailColl. The constructor sets the table keys, report title and bill type on the
 * ClsXt_BaseBill base and then calls Sub_SetSelfEntry. ShowBill is the only override in this
 * class.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model; 
namespace DAL
{
    /// <summary>
    /// One instance holds one bill; callers read omodel and DetailColl after ShowBill returns true.
    /// </summary>
    public class ClsPay_SumBalBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Header fields; ShowBill fills the back, check, make, update, close and delete dates here
        /// with trimmed text rather than converted dates.
        /// </summary>
        public ClsPay_SumBalBillMain omodel =new ClsPay_SumBalBillMain();
        public List<ClsPay_SumBalBillSub> DetailColl =new List<ClsPay_SumBalBillSub>();
        
        public ClsPay_SumBalBill()
        {
                // MvarItemKey and MvarItemKeySub name the header and detail tables; the three
                // further detail keys stay empty because this bill has one detail table.
                MvarItemKeySub = "Pay_SumBalBillSub";
                MvarItemKeySub2 = "";
                MvarItemKeySub3 = "";
                MvarItemKeySub4 = "";
                MvarItemKey = "Pay_SumBalBillMain";
                MvarReportTitle = "工资汇总结算表";
                BillType = "2210";
                HBillSubType = "2210";
                Sub_SetSelfEntry();
        }
         ~ClsPay_SumBalBill()         
        {               
                // Finalizer only drops the DetailColl reference.
                DetailColl = null;
  
                    
        }

        #region  多据体

        /// <summary>
        /// Loads the bill keyed by lngBillKey, without a transaction. When the header row is
        /// missing, it returns false with a not-found text. On an exception it stores the message
        /// in sReturn and rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsM = oCn.RunProcReturn("Select * from Pay_SumBalBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_SumBalBillMain");

                if (dsM.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(dsM.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsM.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsM.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsM.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsM.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsM.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Copied with ToString().Trim() rather than isDate, so a NULL date becomes an
                // empty string and a stored date keeps the text form the data provider gives it.
                omodel.HBackDate = dsM.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsM.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsM.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsM.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsM.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsM.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsM.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsM.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsM.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsM.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsM.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsM.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsM.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HGroupID"]);
                omodel.HEmpID = ClsPub.isLong(dsM.Tables[0].Rows[0]["HEmpID"]);
                omodel.HPayType = ClsPub.isLong(dsM.Tables[0].Rows[0]["HPayType"]);
                omodel.HExplanation = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsM.Tables[0].Rows[0]["HInnerBillNo"]);
     
                
                // DetailColl is cleared before the loop, so it ends up holding exactly this bill's
                // rows in HEntryID order, or nothing when the bill has no rows.
                DataSet ds = oCn.RunProcReturn("Select * from Pay_SumBalBillSub Where HInterID=" + lngBillKey.ToString() + "order by HEntryID", "Pay_SumBalBillSub");

                DetailColl.Clear();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsPay_SumBalBillSub mSub = new ClsPay_SumBalBillSub();

                    mSub.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    mSub.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    mSub.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    mSub.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    mSub.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    mSub.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    // Relation quantity and money are read as doubles next to the source bill keys
                    // above, which tie the row to a line of another bill.
                    mSub.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    mSub.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);

                    mSub.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    mSub.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    mSub.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    mSub.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    // Material, process and employee of the row, with times, quantity, price,
                    // money and the report and stock totals as doubles; HEmpRate alone is read
                    // through isSingle.
                    mSub.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    mSub.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    mSub.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEmpID"]);
                    mSub.HTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HTimes"]);
                    mSub.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    mSub.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                    mSub.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HMoney"]);
                    mSub.HReportQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReportQty"]);
                    mSub.HSumReportQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSumReportQty"]);
                    mSub.HSumStockQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSumStockQty"]);
                    mSub.HEmpRate = ClsPub.isSingle(ds.Tables[0].Rows[i]["HEmpRate"]);
                    // The row keeps three back-references, each an interior ID with a bill number,
                    // plus an entry ID for the HProcReport and HProcPlan sets.
                    mSub.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    mSub.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    mSub.HProcReportInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcReportInterID"]);
                    mSub.HProcReportEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcReportEntryID"]);
                    mSub.HProcReportBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HProcReportBillNo"]);
                    mSub.HProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanInterID"]);
                    mSub.HProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    mSub.HProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    
                
                    DetailColl.Add(mSub);
                }
       
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex ;
            }
        }
        #endregion

        #region 辅助函数
        public void Sub_SetSelfEntry()
        {
           
                   
             
        }
        
        #endregion
    }
}

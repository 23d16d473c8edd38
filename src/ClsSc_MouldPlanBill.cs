/*
 * Loads a mould processing plan bill from Sc_MouldPlanBillMain and its lines from
 * Sc_MouldPlanBillSub. ShowBill is the only operation: it fills the shared omodel header and the
 * DetailColl line list, which callers read afterwards. Lines arrive sorted by HEntryID, and the
 * list is cleared after each successful header lookup so it holds one bill's lines at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Pub_Class;
using Model;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Bill type 3808 reader built on ClsXt_BaseBill, which supplies the oCn connection and the key
    /// fields set in the constructor.
    /// </summary>
    public class ClsSc_MouldPlanBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill ShowBill found; it is left unchanged when the lookup fails.
        /// </summary>
        public ClsSc_MouldPlanBillMain omodel = new ClsSc_MouldPlanBillMain();
        /// <summary>
        /// Lines of that bill in HEntryID order.
        /// </summary>
        public List<ClsSc_MouldPlanBillSub> DetailColl = new List<ClsSc_MouldPlanBillSub>(); 
        
        /// <summary>
        /// MvarItemKeySub is spliced into ShowBill's line query, so changing it changes which table
        /// lines come from; the header query names its table directly. No HBillSubType is set here.
        /// </summary>
        public ClsSc_MouldPlanBill()
        {
            MvarItemKeySub = "Sc_MouldPlanBillSub";  //明细表对应类ID
            MvarItemKeySub2 = "";     //明细表对应类ID
            MvarItemKeySub3 = "";     //明细表对应类ID
            MvarItemKeySub4 = "";     //明细表对应类ID  
            MvarItemKey = "Sc_MouldPlanBillMain";
            MvarReportTitle = "模具加工计划单";
            BillType = "3808";    
        }
        /// <summary>
        /// Drops the reference to the line list when the object is finalized.
        /// </summary>
        ~ClsSc_MouldPlanBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a message if no header has this HInterID; otherwise maps the first
        /// header row and each line row and returns true. On an exception sReturn receives the
        /// message and the exception is rethrown, so a failure is never reported as false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //获取单据主表信息
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldPlanBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
 
                // Text columns use ToString().Trim(), which turns a database null into an empty
                // string; numbers, dates and bools go through the ClsPub converters.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();                
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // HDeptID, HGroupID, HMouldID and HSumTimes are specific to this plan header; the
                // two text fields after them are trimmed strings rather than isStrNull results.
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HMouldID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMouldID"]);
                omodel.HSumTimes = ClsPub.isLong(ds.Tables[0].Rows[0]["HSumTimes"]);
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                //明细表
                DataSet ds2 = oCn.RunProcReturn("Select * from " + MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", MvarItemKeySub);
                // Clearing before the loop keeps the previous bill's lines out; a failed header
                // lookup returns before this point, leaving the old lines in place.
                DetailColl.Clear();
                // Each row becomes one ClsSc_MouldPlanBillSub, so an ID with no lines yields an
                // empty DetailColl alongside a filled header.
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldPlanBillSub sDetail = new ClsSc_MouldPlanBillSub();
                    sDetail.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    sDetail.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    sDetail.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    sDetail.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    sDetail.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    sDetail.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                     
                    sDetail.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    sDetail.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    sDetail.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    sDetail.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    sDetail.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                     
                    sDetail.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    sDetail.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    sDetail.HPropertyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"]);
                    sDetail.HSecUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"]);
                    sDetail.HSecUnitRate = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitRate"]);
                    sDetail.HUnitID =ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);

                    sDetail.HBatchNo = ds2.Tables[0].Rows[i]["HBatchNo"].ToString().Trim();
                    sDetail.HDesignLife = ClsPub.isLong(ds2.Tables[0].Rows[i]["HDesignLife"]);
                    sDetail.HLeaveLife = ClsPub.isLong(ds2.Tables[0].Rows[i]["HLeaveLife"]);
                    // Besides the shared quantity fields, each plan line carries an employee ID
                    // and number, a source ID, a begin and end date, HTimes and a process ID.
                    sDetail.HEmpID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEmpID"]);
                    sDetail.HEmpNumber = ds2.Tables[0].Rows[i]["HEmpNumber"].ToString().Trim();
                    sDetail.HSourceID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceID"]);
                    sDetail.HBeginDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HBeginDate"]);
                    sDetail.HEndDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEndDate"]);
                    sDetail.HTimes = ClsPub.isLong(ds2.Tables[0].Rows[i]["HTimes"]);
                    sDetail.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    sDetail.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    // HMoney is read as a double like HPrice, so a fractional money amount
                    // survives the load.
                    sDetail.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    sDetail.HProcID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcID"]);

                    DetailColl.Add(sDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                throw Err;
            }
        }
    }
}

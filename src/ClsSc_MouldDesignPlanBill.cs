/*
 * Loads one mould design plan bill from the database into memory. The constructor stores the
 * header and detail table names, the report title and the bill type on inherited base-bill fields.
 * ShowBill reads the header row whose HInterID matches the key into omodel, then its detail rows,
 * ordered by HEntryID, into DetailColl. Both public members are reused, so each successful call
 * replaces the bill loaded before. Queries go through the inherited oCn, which must be a
 * ClsSqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Model;
using Pub_Class;
using System.Data;
using System.Windows.Forms;

namespace DAL
{
    public class ClsSc_MouldDesignPlanBill: ClsXt_BaseBill
    {
        /// <summary>
        /// One header instance kept for the object's life. ShowBill assigns its fields in place
        /// instead of replacing it, so a caller holding this reference sees each newly loaded bill.
        /// </summary>
        public Model.ClsSc_MouldDesignPlanBillMain omodel = new Model.ClsSc_MouldDesignPlanBillMain();
        /// <summary>
        /// Detail lines of the loaded bill in HEntryID order; ShowBill clears and refills this same
        /// list.
        /// </summary>
        public List<Model.ClsSc_MouldDesignPlanBillSub> DetailColl = new List<Model.ClsSc_MouldDesignPlanBillSub>();

        /// <summary>
        /// MvarItemKey and MvarItemKeySub hold the header and detail table names that ShowBill
        /// queries. The three further sub keys stay empty, since only one detail table is read.
        /// </summary>
        public ClsSc_MouldDesignPlanBill()
        {
            this.MvarItemKeySub = "Sc_MouldDesignPlanBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_MouldDesignPlanBillMain";
            this.MvarReportTitle = "模具设计计划单";
            this.BillType = "3810";

        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and merely drops the detail
        /// list reference.
        /// </summary>
        ~ClsSc_MouldDesignPlanBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true after loading the bill whose HInterID equals lngBillKey, or false with a
        /// not-found message when no header row exists; errors are rethrown. A missing header
        /// returns before anything is assigned, so omodel and DetailColl keep what an earlier call
        /// loaded.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                DataSet dstemp;
                // oCn is cast with as, so a connection that is not a ClsSqlHelper yields null and
                // a NullReferenceException here, which the catch passes on. The key is a long, so
                // for example 1025 gives the filter HInterID=1025.
                dstemp = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sc_MouldDesignPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDesignPlanBillMain");
                if (dstemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only Rows[0] is read; any further rows with the same key are ignored.
                omodel.HYear = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dstemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dstemp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dstemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // These date columns are kept as trimmed text rather than converted with isDate. A
                // DBNull value becomes an empty string, since DBNull.ToString returns one.
                omodel.HBackDate = dstemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dstemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dstemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dstemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dstemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dstemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dstemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dstemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dstemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dstemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dstemp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dstemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dstemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HDeptID"]);
                omodel.HManagerID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HManagerID"]);
                omodel.HEmpID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HEmpID"]);
                omodel.HArtManagerID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HArtManagerID"]);
                omodel.HFileQty = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HFileQty"]);
                omodel.HProjectMoney = ClsPub.isSingle(dstemp.Tables[0].Rows[0]["HProjectMoney"]);
                omodel.HPlanBeginDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HProjectNo = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HProjectNo"]);
                omodel.HProjectName = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HProjectName"]);
                omodel.HAnalyse = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HAnalyse"]);
                omodel.HKeyAolve = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HKeyAolve"]);
                omodel.HPlanResult = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HPlanResult"]);
                omodel.HAdvice = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HAdvice"]);
                omodel.HExplanation =  dstemp.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = dstemp.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();



                // Sorting by HEntryID makes the list order follow entry order: for example, stored
                // entries 3, 1, 2 are added as 1, 2, 3.
                dstemp = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sc_MouldDesignPlanBillSub Where HInterID=" + lngBillKey.ToString()+" order by HEntryID ", "Sc_MouldDesignPlanBillSub");

                // Cleared only once the header has loaded, so lines of a previous bill never mix
                // with this one. A bill with no detail rows leaves the list empty and still
                // returns true.
                DetailColl.Clear();
                for (int i = 0; i < dstemp.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldDesignPlanBillSub mdetail = new Model.ClsSc_MouldDesignPlanBillSub();
                    mdetail.HInterID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HInterID"]);
                    mdetail.HEntryID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HEntryID"]);
                    mdetail.HSourceInterID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HSourceInterID"]);
                    mdetail.HSourceEntryID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HSourceEntryID"]);
                    mdetail.HSourceBillType =  dstemp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    mdetail.HSourceBillNo =  dstemp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    mdetail.HRelationQty = ClsPub.isDoule(dstemp.Tables[0].Rows[i]["HRelationQty"]);
                    mdetail.HRelationMoney = ClsPub.isDoule(dstemp.Tables[0].Rows[i]["HRelationMoney"]);
                    mdetail.HCloseMan = ClsPub.isStrNull(dstemp.Tables[0].Rows[i]["HCloseMan"]);
                    mdetail.HCloseType = ClsPub.isBool(dstemp.Tables[0].Rows[i]["HCloseType"]);
                    mdetail.HEntryCloseDate = ClsPub.isDate(dstemp.Tables[0].Rows[i]["HEntryCloseDate"]);
                    mdetail.HRemark = dstemp.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Step, employee, planned and actual times, money and dates are read only by
                    // this plan bill. The request bill's lines stop at the shared source and close
                    // columns above.
                    mdetail.HProjectStepID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HProjectStepID"]);
                    mdetail.HEmpID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HEmpID"]);
                    mdetail.HPlanTimes = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HPlanTimes"]);
                    mdetail.HPlanMoney = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HPlanMoney"]);
                    mdetail.HSumTimes = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HSumTimes"]);
                    mdetail.HMoney = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HMoney"]);
                    mdetail.HPlanBeginDate = ClsPub.isDate(dstemp.Tables[0].Rows[i]["HPlanBeginDate"]);
                    mdetail.HPlanEndDate = ClsPub.isDate(dstemp.Tables[0].Rows[i]["HPlanEndDate"]);
                    mdetail.HBeginDate = ClsPub.isDate(dstemp.Tables[0].Rows[i]["HBeginDate"]);
                    mdetail.HEndDate = ClsPub.isDate(dstemp.Tables[0].Rows[i]["HEndDate"]);
                    DetailColl.Add(mdetail);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller's variable already holds the message
                // when the exception leaves, and a caller that catches it can still show that
                // text.
                sReturn = ex.Message;
                throw (ex);
            }


        }


    }
}

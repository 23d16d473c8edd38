/*
 * Loads one stored mould routing bill by its internal key: the single header row goes into omodel
 * and the ordered detail rows into DetailColl. The constructor first sets the table names, report
 * title and bill type on the base bill. ShowBill then runs two queries through the inherited oCn
 * connection and converts each column into the model. ShowBill must succeed before omodel and
 * DetailColl describe a bill, because both fields are public and shared with callers. Its status
 * text comes back through a ref string next to the boolean result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace DAL
{
	public class ClsGy_MouldRoutingBill : DBUtility.ClsXt_BaseBill
	{

        /// <summary>
        /// Header of the bill most recently loaded by ShowBill; the same instance is overwritten
        /// field by field on each call rather than replaced.
        /// </summary>
        public Model.ClsGy_MouldRoutingBillMain omodel = new Model.ClsGy_MouldRoutingBillMain();
        /// <summary>
        /// Detail lines of the loaded bill in HEntryID order; cleared and refilled by each ShowBill
        /// that finds a header row.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsGy_MouldRoutingBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsGy_MouldRoutingBillSub>();
  
        /// <summary>
        /// Sets the base-class keys that tie this bill to its tables: Gy_MouldRoutingBillMain for
        /// the header and Gy_MouldRoutingBillSub for the lines, with the three extra sub-table keys
        /// left empty.
        /// </summary>
        public ClsGy_MouldRoutingBill()
        {

            MvarItemKeySub = "Gy_MouldRoutingBillSub";
            MvarItemKeySub2 = ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = "";


            MvarItemKey = "Gy_MouldRoutingBillMain";

            MvarReportTitle = "模具工艺路线";
            // BillType and HBillSubType carry the same code here; the header's own HBillType and
            // HBillSubType are read separately from the database in ShowBill.
            BillType = "3898";
            HBillSubType = "3898";
            

        }
        /// <summary>
        /// Drops the detail list reference when the object is finalized.
        /// </summary>
        ~ClsGy_MouldRoutingBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a "bill not found" message when no header row has HInterID equal to
        /// lngBillKey; in that case omodel and DetailColl keep whatever an earlier call left in
        /// them. On success it returns true after replacing both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            DataSet ods;

            try
            {
                // The key is concatenated as text; for lngBillKey 1001 the statement reads "Select
                // * from Gy_MouldRoutingBillMain Where HInterID=1001".
                ods = oCn.RunProcReturn("Select * from Gy_MouldRoutingBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_MouldRoutingBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is read, so if several header rows shared the key, the first one
                // returned would win.
                this.omodel.HYear = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() become an empty string when the database
                // value is DBNull, since DBNull.ToString() returns "".
                this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = Pub_Class.ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // The audit dates (back, check, make, update, close, delete) are kept as trimmed
                // text, while HDate above goes through isDate.
                this.omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = Pub_Class.ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Routing-specific header fields: name, material and unit as both ID and number,
                // plus the use flag, user and use date as text.
                this.omodel.HName= Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HName"]);
                this.omodel.HMaterID= Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HMaterNumber= Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMaterNumber"]);
                this.omodel.HUnitID= Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"]);
                this.omodel.HUnitNumber= Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HUnitNumber"]);
                this.omodel.HUseFlag= Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HUseFlag"]);
                this.omodel.HUseMan = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HUseMan"]);
                this.omodel.HUseDate = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HUseDate"]);
            

                // Sorting by HEntryID fixes the list order; entries stored as 3, 1, 2 end up in
                // DetailColl as 1, 2, 3.
                ods = oCn.RunProcReturn("Select * from Gy_MouldRoutingBillSub Where HInterID=" + lngBillKey.ToString()
                    + " order by HEntryID ", "Gy_MouldRoutingBillSub");
                // Clearing here stops lines from a previously shown bill from piling up in front
                // of the new ones.
                this.DetailColl.Clear();
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    // A new model per row is needed because each one is added to the list by
                    // reference.
                    Model.ClsGy_MouldRoutingBillSub oModel = new Model.ClsGy_MouldRoutingBillSub();

                    oModel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);
                    oModel.HEntryID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);
                    oModel.HSourceInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);
                    oModel.HSourceEntryID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModel.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModel.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModel.HRelationQty = Pub_Class.ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);
                    oModel.HRelationMoney = Pub_Class.ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);
                    oModel.HCloseMan = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCloseMan"]);
                    oModel.HCloseType = Pub_Class.ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);
                    oModel.HEntryCloseDate = Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModel.HRemark = ods.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    // Routing step fields: process number, process and work-center IDs, time unit
                    // and unit time as long, then quantities, prices and times converted with
                    // isSingle.
                    oModel.HProcNo= Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HProcNo"]);
                    oModel.HProcID= Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HProcID"]);
                    oModel.HCenterID= Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HCenterID"]);
                    oModel.HTimeUnit = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[i]["HTimeUnit"]);
                    oModel.HUnitTime = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HUnitTime"]);
                    oModel.HWorkQty = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HWorkQty"]);
                    oModel.HSubStdEmpQty = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HSubStdEmpQty"]);
                    oModel.HSubCanUseSourceQty = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HSubCanUseSourceQty"]);
                    oModel.HMyWorkDays = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HMyWorkDays"]);
                    oModel.HMyFixWorkDays = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HMyFixWorkDays"]);
                    oModel.HFixPrice = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HFixPrice"]);
                    oModel.HProcPrice = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HProcPrice"]);
                    oModel.HBadPrice = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HBadPrice"]);
                    oModel.HWasterPrice = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HWasterPrice"]);
                    oModel.HStdFlag = Pub_Class.ClsPub.isBool(ods.Tables[0].Rows[i]["HStdFlag"]);
                    oModel.HReadyTime = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HReadyTime"]);
                    oModel.HQueueTime = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HQueueTime"]);
                    oModel.HMoveTime = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HMoveTime"]);
                    oModel.HBeginDayQty = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HBeginDayQty"]);
                    oModel.HBeginFixQty = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HBeginFixQty"]);
                    oModel.HFixWorkDays = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HFixWorkDays"]);
                    oModel.HTrunWorkDays = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HTrunWorkDays"]);
                    oModel.HReadyTimes = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HReadyTimes"]);
                    oModel.HICMOReadyTimes = Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[i]["HICMOReadyTimes"]);
                    oModel.HAutoTrunFlag = Pub_Class.ClsPub.isBool(ods.Tables[0].Rows[i]["HAutoTrunFlag"]);
                    

                    this.DetailColl.Add(oModel);

                }

                // Success message meaning the bill was displayed.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message goes into the ref string before the exception is rethrown, so the
                // caller's variable holds the error text even though it also receives the
                // exception.
                sReturn = e.Message;
                throw e;
            }

        }



	}
	 
	
}

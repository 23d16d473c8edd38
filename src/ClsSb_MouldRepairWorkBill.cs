/*
 * Loads one stored mould repair work order by its internal key into a header model and a list of
 * repair lines. The constructor points the base bill at the Sc_MouldRepairWorkBillMain and
 * Sc_MouldRepairWorkBillSub tables and sets its title and bill type. ShowBill reads the header row
 * first, stopping with false if none exists, then replaces the detail list with the lines sorted
 * by HEntryID. Callers read omodel and DetailColl only after a successful ShowBill; errors come
 * back both in the ref message and as a rethrown exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace DAL
{
	public class ClsSb_MouldRepairWorkBill : DBUtility.ClsXt_BaseBill
	{

        /// <summary>
        /// Header of the work order last loaded by ShowBill, updated in place on each call.
        /// </summary>
        public Model.ClsSb_MouldRepairWorkBillMain omodel = new Model.ClsSb_MouldRepairWorkBillMain();
        /// <summary>
        /// Repair lines of the loaded work order in HEntryID order, rebuilt by each ShowBill that
        /// finds a header row.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSb_MouldRepairWorkBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSb_MouldRepairWorkBillSub>();
  
        /// <summary>
        /// The item keys use the Sc_ table prefix, matching the table names queried in ShowBill,
        /// even though the class name starts with Sb.
        /// </summary>
        public ClsSb_MouldRepairWorkBill()
        {

            MvarItemKeySub = "Sc_MouldRepairWorkBillSub";
            MvarItemKeySub2 = ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = "";


            MvarItemKey = "Sc_MouldRepairWorkBillMain";

            MvarReportTitle = "模具维修工单";
            // Bill type and subtype share one code for this bill.
            BillType = "3807";
            HBillSubType = "3807";
            

        }
        /// <summary>
        /// Drops the detail list reference when the object is finalized.
        /// </summary>
        ~ClsSb_MouldRepairWorkBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// A missing header returns false with a "bill not found" message and leaves the previously
        /// loaded omodel and DetailColl untouched.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            DataSet ods;

            try
            {
                // For lngBillKey 42 this runs "Select * from Sc_MouldRepairWorkBillMain Where
                // HInterID=42"; only the first returned row is used.
                ods = oCn.RunProcReturn("Select * from Sc_MouldRepairWorkBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldRepairWorkBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                this.omodel.HYear = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                // DBNull columns become "" through ToString().Trim(), so these text fields are
                // never left null by this method.
                this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = Pub_Class.ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // Audit dates are stored as text rather than converted with isDate.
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

                // Repair-specific header fields: mould, equipment, repair, employee, manager,
                // department and supplier IDs as long, begin and end dates via isDate, planned and
                // actual times as double, and text fields through isStrNull.
                this.omodel.HMouldID=               Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HMouldID"]);
                this.omodel.HEquipID=               Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HEquipID"]);
                this.omodel.HRepairID=              Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HRepairID"]);
                this.omodel.HEmpID=                 Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HManagerID=             Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HDeptID=                Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HRepairBeginDate=       Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HRepairBeginDate"]);
                this.omodel.HRepairEndDate=         Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HRepairEndDate"]);
                this.omodel.HRepairContent=         Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRepairContent"]);
                this.omodel.HCycleUnit=             Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCycleUnit"]);
                this.omodel.HPlanTimes=             Pub_Class.ClsPub.isDoule(ods.Tables[0].Rows[0]["HPlanTimes"]);
                this.omodel.HTimes=                 Pub_Class.ClsPub.isDoule(ods.Tables[0].Rows[0]["HTimes"]);
                this.omodel.HExplanation=           Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo=           Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                this.omodel.HSupID=                 Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HRepairType=            Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRepairType"]);
                this.omodel.HNewModel=              Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HNewModel"]);
                // Design life is the only header field here converted with isSingle.
                this.omodel.HNewDesignLife=         Pub_Class.ClsPub.isSingle(ods.Tables[0].Rows[0]["HNewDesignLife"]);
            

                // Ordering by HEntryID keeps DetailColl indexes in entry order regardless of
                // storage order.
                ods = oCn.RunProcReturn("Select * from Sc_MouldRepairWorkBillSub Where HInterID=" + lngBillKey.ToString()
                    + " order by HEntryID ", "Sc_MouldRepairWorkBillSub");
                // Clearing first makes the list hold only this bill's lines.
                this.DetailColl.Clear();
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    // One new model per detail row, because the list keeps each instance by
                    // reference.
                    Model.ClsSb_MouldRepairWorkBillSub oModel = new Model.ClsSb_MouldRepairWorkBillSub();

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



                    // Line-specific fields: repair ID, explanation, manager ID and amount as
                    // double.
                    oModel.HRepairID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HRepairID"]);
                    oModel.HRepairExplanation = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[i]["HRepairExplanation"]);
                    oModel.HManagerID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[i]["HManagerID"]);
                    oModel.HMoney = Pub_Class.ClsPub.isDoule(ods.Tables[0].Rows[i]["HMoney"]);

                    this.DetailColl.Add(oModel);

                }

                // Success message meaning the bill was displayed.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The error text is written to the ref string before rethrowing, so the caller
                // sees the message and also receives the exception.
                sReturn = e.Message;
                throw e;
            }

        }



	}
	 
	
}

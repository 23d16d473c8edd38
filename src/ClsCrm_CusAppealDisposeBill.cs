/*
 * Reads one customer complaint disposal bill, looked up by its internal ID, into memory. The
 * header row goes into omodel, detail lines into DetailColl and employee lines into DetailEmpColl.
 * The constructor stores the table names and bill type codes in fields inherited from
 * ClsXt_BaseBill. ShowBill then runs three SELECTs against the Main, Sub and Emp tables, all
 * filtered by the same HInterID, and copies each column into the model objects through the ClsPub
 * converters. Callers should read omodel and the two lists only after ShowBill returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Sql;
using System.Data.SqlClient;
using DBUtility;
using Pub_Class;
using Model;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// Data access for the disposal bill, with one header and two child tables; the database
    /// connection oCn comes from ClsXt_BaseBill.
    /// </summary>
    public class ClsCrm_CusAppealDisposeBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last loaded bill; one instance is reused, so each load overwrites its
        /// fields one by one rather than creating a fresh object.
        /// </summary>
        public Model.ClsCrm_CusAppealDisposeBillMain omodel = new Model.ClsCrm_CusAppealDisposeBillMain();
        /// <summary>
        /// Lines from the Sub table for the current bill, in HEntryID order; ShowBill refills it on
        /// every successful load.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsCrm_CusAppealDisposeBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsCrm_CusAppealDisposeBillSub>();
        /// <summary>
        /// Lines from the Emp table for the current bill, in HEntryID order, each with its own
        /// sign-off and return fields.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsCrm_CusAppealDisposeBillEmp> DetailEmpColl = new System.Collections.Generic.List<Model.ClsCrm_CusAppealDisposeBillEmp>();
        //构造函数
        public ClsCrm_CusAppealDisposeBill()
        {
            // Sub is the first child table and Emp the second; slots 3 and 4 stay empty because
            // this bill has only two child tables.
            MvarItemKeySub = "Crm_CusAppealDisposeBillSub";
			MvarItemKeySub2 = "Crm_CusAppealDisposeBillEmp";
			MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
			// The header table name, matching the table that ShowBill queries first.
			MvarItemKey = "Crm_CusAppealDisposeBillMain";
            MvarReportTitle = "客户投诉处理单";
            // BillType and HBillSubType are both set to the same code, "3032".
            BillType = "3032";
            HBillSubType = "3032";
        }
        /// <summary>
        /// On finalization only the DetailColl reference is cleared; the other fields are left as
        /// they are.
        /// </summary>
        ~ClsCrm_CusAppealDisposeBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when no header row exists, and true once all
        /// three tables are loaded; any exception writes its message into sReturn and is then
        /// rethrown. lngBillKey is an Int64, so the text placed into each query holds only digits
        /// and an optional minus sign.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
             try
              {
                // The header query matches on HInterID alone, and only the first row of Tables[0]
                // is read below.
                DataSet objDataSet = oCn.RunProcReturn("Select * from Crm_CusAppealDisposeBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusAppealDisposeBillMain");

                // The method returns before any mapping, so on not-found omodel and both lists
                // still hold the previously loaded bill.
                if (objDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }




                //显示单据内容————————————————————————————————————————-----------___--
                this.omodel.HYear = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HYear"]);
		this.omodel.HPeriod = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HPeriod"]);
		this.omodel.HBillType = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HBillType"]);
		this.omodel.HBillSubType = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HBillSubType"]);
		this.omodel.HInterID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HInterID"]);
		this.omodel.HDate = ClsPub.isDate(objDataSet.Tables[0].Rows[0]["HDate"]);
		// Columns read with ToString().Trim() turn DBNull into an empty string, because
		// DBNull.ToString() returns "".
		this.omodel.HBillNo = objDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
		this.omodel.HBillStatus = ClsPub.isInt(objDataSet.Tables[0].Rows[0]["HBillStatus"]);
		this.omodel.HCheckItemNowID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
		this.omodel.HCheckItemNextID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
		this.omodel.HCheckFlowID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
		this.omodel.HRemark = objDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
		// Back, check, make, update, close and delete dates are kept as trimmed text, while HDate
		// and HQCResultDate go through isDate.
		this.omodel.HBackDate = objDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
		this.omodel.HBacker = objDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
		this.omodel.HCheckDate = objDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
		this.omodel.HChecker = objDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
		this.omodel.HMaker = objDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
		this.omodel.HMakeDate = objDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
		this.omodel.HUpDateDate = objDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
		this.omodel.HUpDater = objDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
		this.omodel.HCloseDate = objDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
		this.omodel.HCloseMan = objDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
		this.omodel.HCloseType = ClsPub.isBool(objDataSet.Tables[0].Rows[0]["HCloseType"]);
		this.omodel.HDeleteDate = objDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
		this.omodel.HDeleteMan = objDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
		
		// From here on the columns belong to the disposal bill itself, such as customer, material,
		// unit, quantities and QC result date.
		this.omodel.HLev = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HLev"]);
		this.omodel.HCusID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCusID"]);
		this.omodel.HMaterID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HMaterID"]);
		this.omodel.HUnitID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HUnitID"]);
		this.omodel.HMangerID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HMangerID"]);
		this.omodel.HUseTime = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HUseTime"]);
		this.omodel.HQty = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HQty"]);
		this.omodel.HPrice = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HPrice"]);
		// HMoney is copied as stored; it is not recomputed here from HQty and HPrice.
		this.omodel.HMoney = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HMoney"]);
		this.omodel.HBatchNo = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HBatchNo"]);
		this.omodel.HWorkedResult = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HWorkedResult"]);
		this.omodel.HWorkedProc = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HWorkedProc"]);
		this.omodel.HBackType = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HBackType"]);
		this.omodel.HBackReason = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HBackReason"]);
		this.omodel.HQCResultDate = ClsPub.isDate(objDataSet.Tables[0].Rows[0]["HQCResultDate"]);
		this.omodel.HSourceInterID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HSourceInterID"]);
		this.omodel.HSourceEntryID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HSourceEntryID"]);
		this.omodel.HSourceBillNo = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HSourceBillNo"]);
		this.omodel.HSourceBillType = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HSourceBillType"]);
		
		
                //显示单据子表内容————————————————————————————————————————-----------___--
                objDataSet = oCn.RunProcReturn("Select * from Crm_CusAppealDisposeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_CusAppealDisposeBillSub");
                // The list is cleared first, so calling ShowBill again replaces the lines instead
                // of adding to them.
                this.DetailColl.Clear();

                // Rows arrive sorted by HEntryID from the query, so list position follows entry
                // order; a bill with no lines leaves the list empty.
                for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                 {
                     // A new object for each row keeps list entries from sharing one instance.
                     Model.ClsCrm_CusAppealDisposeBillSub itemsub = new Model.ClsCrm_CusAppealDisposeBillSub();

					 itemsub.HInterID=ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HInterID"]);
		itemsub.HEntryID=ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HEntryID"]);
		itemsub.HSourceInterID=ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HSourceInterID"]);
		itemsub.HSourceEntryID=ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
		itemsub.HSourceBillType=objDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
		itemsub.HSourceBillNo=objDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
		itemsub.HRelationQty=ClsPub.isDoule(objDataSet.Tables[0].Rows[i]["HRelationQty"]);
		itemsub.HRelationMoney=ClsPub.isDoule(objDataSet.Tables[0].Rows[i]["HRelationMoney"]);
		itemsub.HCloseMan=ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HCloseMan"]);
		itemsub.HCloseType=ClsPub.isBool(objDataSet.Tables[0].Rows[i]["HCloseType"]);
		itemsub.HEntryCloseDate=ClsPub.isDate(objDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
		itemsub.HRemark=objDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();
		
		// Columns specific to disposal lines: bad reason, department, group, two QC result IDs,
		// disposal way, reason note, repair flag and quantity.
		itemsub.HBadReasonID = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HBadReasonID"]);
		itemsub.HDeptID = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HDeptID"]);
		itemsub.HGroupID = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HGroupID"]);
		itemsub.HQCResultID = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HQCResultID"]);
		itemsub.HQCResultID2 = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HQCResultID2"]);
		itemsub.HDisposeWayID = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HDisposeWayID"]);
		itemsub.HReasonNote = ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HReasonNote"]);
		itemsub.HCanRepair = ClsPub.isBool(objDataSet.Tables[0].Rows[i]["HCanRepair"]);
		itemsub.HQty = ClsPub.isDoule(objDataSet.Tables[0].Rows[i]["HQty"]);
		
                   
                    this.DetailColl.Add(itemsub);
                }

                //显示单据子表明细内容————————————————————————————————————————-----------___--
                objDataSet = new DataSet();
                // The second child table is read with the same HInterID filter and the same
                // HEntryID ordering.
                objDataSet = oCn.RunProcReturn("Select * from Crm_CusAppealDisposeBillEmp Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_CusAppealDisposeBillEmp");
                // Cleared for the same reason as DetailColl, so repeated loads do not pile up
                // employee lines.
                this.DetailEmpColl.Clear();

                for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCrm_CusAppealDisposeBillEmp itemsub = new Model.ClsCrm_CusAppealDisposeBillEmp();

					 itemsub.HInterID=ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HInterID"]);
		itemsub.HEntryID=ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HEntryID"]);
		itemsub.HSourceInterID=ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HSourceInterID"]);
		itemsub.HSourceEntryID=ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
		itemsub.HSourceBillType=objDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
		itemsub.HSourceBillNo=objDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
		itemsub.HRelationQty=ClsPub.isDoule(objDataSet.Tables[0].Rows[i]["HRelationQty"]);
		itemsub.HRelationMoney=ClsPub.isDoule(objDataSet.Tables[0].Rows[i]["HRelationMoney"]);
		itemsub.HCloseMan=ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HCloseMan"]);
		itemsub.HCloseType=ClsPub.isBool(objDataSet.Tables[0].Rows[i]["HCloseType"]);
		itemsub.HEntryCloseDate=ClsPub.isDate(objDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
		itemsub.HRemark=objDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();
		
		// Per-line sign-off fields: who must check, who checked and when, with a note, plus who
		// sent the line back and when, with a note.
		itemsub.HNeedCheckSubMan = ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HNeedCheckSubMan"]);
		itemsub.HCheckSubMan = ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HCheckSubMan"]);
		itemsub.HCheckSubDate = ClsPub.isDate(objDataSet.Tables[0].Rows[i]["HCheckSubDate"]);
		itemsub.HCheckSubNote = ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HCheckSubNote"]);
		itemsub.HBackSubMan = ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HBackSubMan"]);
		itemsub.HBackSubDate = ClsPub.isDate(objDataSet.Tables[0].Rows[i]["HBackSubDate"]);
		itemsub.HBackSubNote = ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HBackSubNote"]);
		
                    this.DetailEmpColl.Add(itemsub);
                }
				
				
				
                // The success message is set only after both child lists are filled.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception objErr)
            {
                // Because sReturn is a ref parameter, the caller's variable already holds the
                // message when the exception is rethrown.
                sReturn = objErr.Message;
                throw objErr;
            }
        }
    }
}

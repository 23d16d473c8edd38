/*
 * Reads one customer complaint judgement bill, looked up by its internal ID, into omodel (the
 * header) and DetailColl (its lines). The constructor stores the header and single child table
 * names, the report title and the bill type codes in inherited fields. ShowBill queries the Main
 * table, returns false if nothing matches, and then fills DetailColl from the Sub table in
 * HEntryID order.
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
    /// Data access for the judgement bill, which has one header table and one child table, using
    /// the oCn connection inherited from ClsXt_BaseBill.
    /// </summary>
    public class ClsCrm_CusAppealResultBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last loaded bill, reused across loads and overwritten field by field.
        /// </summary>
        public Model.ClsCrm_CusAppealResultBillMain omodel = new Model.ClsCrm_CusAppealResultBillMain();
        /// <summary>
        /// Sub-table lines of the current bill, refilled on each successful ShowBill.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsCrm_CusAppealResultBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsCrm_CusAppealResultBillSub>();
        //构造函数
        public ClsCrm_CusAppealResultBill()
        {
            MvarItemKeySub = "Crm_CusAppealResultBillSub";
			// Empty because this bill has no second, third or fourth child table.
			MvarItemKeySub2 = "";
			MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
			MvarItemKey = "Crm_CusAppealResultBillMain";
            MvarReportTitle = "客户投诉判定单";
            // Both type codes are set to "3033".
            BillType = "3033";
            HBillSubType = "3033";
        }
        /// <summary>
        /// On finalization only the DetailColl reference is cleared.
        /// </summary>
        ~ClsCrm_CusAppealResultBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when the header row is missing and true after the
        /// lines are loaded; exceptions put their message into sReturn and are rethrown.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
             try
              {
                // The key is an Int64, so only digits and an optional minus sign go into the query
                // text; only the first matching row is used.
                DataSet objDataSet = oCn.RunProcReturn("Select * from Crm_CusAppealResultBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusAppealResultBillMain");

                // On this early return, omodel and DetailColl keep whatever the previous load left
                // in them.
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
		// Text columns read with ToString().Trim() turn DBNull into "", while the ClsPub helpers
		// convert the typed columns.
		this.omodel.HBillNo = objDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
		this.omodel.HBillStatus = ClsPub.isInt(objDataSet.Tables[0].Rows[0]["HBillStatus"]);
		this.omodel.HCheckItemNowID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
		this.omodel.HCheckItemNextID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
		this.omodel.HCheckFlowID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
		this.omodel.HRemark = objDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
		// The audit dates (back, check, make, update, close, delete) stay as trimmed strings; only
		// HDate is converted with isDate.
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
		
		// Header columns specific to the judgement bill: manager, two employee IDs, material,
		// quantities, money, level, process and result fields.
		this.omodel.HManagerID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HManagerID"]);
		this.omodel.HArtEmpID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HArtEmpID"]);
		this.omodel.HEmpID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HEmpID"]);
		this.omodel.HUseTime = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HUseTime"]);
		this.omodel.HMaterID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HMaterID"]);
		this.omodel.HUnitID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HUnitID"]);
		this.omodel.HQty = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HQty"]);
		this.omodel.HPrice = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HPrice"]);
		this.omodel.HMoney = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HMoney"]);
		this.omodel.HLev = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HLev"]);
		this.omodel.HWorkedProc = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HWorkedProc"]);
		this.omodel.HBatchNo = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HBatchNo"]);
		this.omodel.HWorkedResult = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HWorkedResult"]);
		this.omodel.HSourceInterID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HSourceInterID"]);
		this.omodel.HSourceEntryID = ClsPub.isLong(objDataSet.Tables[0].Rows[0]["HSourceEntryID"]);
		this.omodel.HSourceBillType = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HSourceBillType"]);
		this.omodel.HSourceBillNo = ClsPub.isStrNull(objDataSet.Tables[0].Rows[0]["HSourceBillNo"]);
		// Unlike the disposal bill, this header also carries HRelationQty and HRelationMoney,
		// copied as stored.
		this.omodel.HRelationQty = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HRelationQty"]);
		this.omodel.HRelationMoney = ClsPub.isDoule(objDataSet.Tables[0].Rows[0]["HRelationMoney"]);
		
		
                //显示单据子表内容————————————————————————————————————————-----------___--
                objDataSet = oCn.RunProcReturn("Select * from Crm_CusAppealResultBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_CusAppealResultBillSub");
                // Clearing first makes a repeat call replace the lines rather than append to them.
                this.DetailColl.Clear();

                // Entry order comes from the query's ORDER BY HEntryID; with no matching rows the
                // list stays empty.
                for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                 {
                     Model.ClsCrm_CusAppealResultBillSub itemsub = new Model.ClsCrm_CusAppealResultBillSub();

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
		
		// Line columns specific to judgement: bad reason, department, group and a free-text reason
		// note.
		itemsub.HBadReasonID = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HBadReasonID"]);
		itemsub.HDeptID = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HDeptID"]);
		itemsub.HGroupID = ClsPub.isLong(objDataSet.Tables[0].Rows[i]["HGroupID"]);
		itemsub.HReasonNote = ClsPub.isStrNull(objDataSet.Tables[0].Rows[i]["HReasonNote"]);
		
                   
                    this.DetailColl.Add(itemsub);
                }

                // Success is reported only after the header and every line have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception objErr)
            {
                // sReturn is a ref parameter, so the caller sees the error text even though the
                // exception propagates.
                sReturn = objErr.Message;
                throw objErr;
            }
        }
    }
}

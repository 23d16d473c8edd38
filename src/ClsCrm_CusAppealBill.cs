/*
 * Loads one customer complaint bill, with its goods lines, for display. ShowBill reads the header
 * row of Crm_CusAppealBillMain with the given HInterID into the public omodel. It then clears
 * DetailColl and refills it from the Crm_CusAppealBillSub rows, ordered by HEntryID. A missing
 * header returns false, and any error puts its message into sReturn and is rethrown. The
 * constructor sets the inherited table keys, report title and bill type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using Model;


namespace DAL
{
    /// <summary>
    /// Crm_CusAppealBillMain 的摘要说明
    /// </summary>
    public class ClsCrm_CusAppealBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Reused across calls, so a not-found result leaves the previous bill's values here.
        /// </summary>
        public Model.ClsCrm_CusAppealBillMain omodel = new Model.ClsCrm_CusAppealBillMain();

        /// <summary>
        /// Complaint lines of the last shown bill, each holding source-bill links, material, unit,
        /// quantity, price, money, batch and return reason.
        /// </summary>
        public List<Model.ClsCrm_CusAppealBillSub> DetailColl = new List<Model.ClsCrm_CusAppealBillSub>();


        /// <summary>
        /// MvarItemKeySub names the single detail table, and the other sub-table keys are empty.
        /// </summary>
        public ClsCrm_CusAppealBill()
        {
            MvarItemKeySub = "Crm_CusAppealBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CusAppealBillMain";
            //单据名称
            MvarReportTitle = "客户投诉记录";
            //单据类型
            BillType = "3030";
        }
        ~ClsCrm_CusAppealBill()
        {
            DetailColl = null;
        }



         /// <summary>
         /// Returns true after both header and lines load. A conversion or query error is rethrown
         /// after its message is placed in sReturn, so omodel may then hold a mix of new and old
         /// values.
         /// </summary>
         public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = this.oCn.RunProcReturn("Select * from Crm_CusAppealBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusAppealBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);    
                omodel.HConText = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HConText"]); 
                // HManager is read as a long ID here, alongside the text HManagerNumber.
                omodel.HManager = ClsPub.isLong(ds.Tables[0].Rows[0]["HManager"]);
                omodel.HManagerNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HManagerNumber"]); 
                omodel.HCusNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkManID = ClsPub.isLong(ds.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HAppealType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAppealType"]); 
                // HAppealTime and HQCResultDate go through ClsPub.isDate, while the audit dates
                // below are kept as trimmed text.
                omodel.HAppealTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HAppealTime"]);
                omodel.HLev = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLev"]); 
                omodel.HWorkedResult = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HWorkedResult"]); 
                omodel.HUseTime = ClsPub.isDoule(ds.Tables[0].Rows[0]["HUseTime"]);
                omodel.HWorkedProc = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HWorkedProc"]);
                omodel.HCusFeedback = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCusFeedback"]);
                omodel.HBackCheck = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackCheck"]);         
                omodel.HQCResultDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HQCResultDate"]);  

                // Audit columns use ToString().Trim(), which turns a database NULL into an empty
                // string.
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                 //明细表
                 DataSet ds2;

                 // Lines are fetched with the same key and ordered by HEntryID, so DetailColl
                 // follows entry order.
                 ds2 = this.oCn.RunProcReturn("Select * from Crm_CusAppealBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_CusAppealBillSub");
                 // Clearing before the loop keeps lines from an earlier bill out of the list. An
                 // error part-way through leaves only the lines already added.
                 DetailColl.Clear();
                 for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                 {
                     Model.ClsCrm_CusAppealBillSub omodelSub = new Model.ClsCrm_CusAppealBillSub();

                     // The key and link fields are converted from their ToString() text, while the
                     // material and amount fields below pass the raw column value to the ClsPub
                     // converters.
                     omodelSub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"].ToString());
                     omodelSub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"].ToString());
                     omodelSub.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"].ToString());
                     omodelSub.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                     omodelSub.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                     omodelSub.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                     omodelSub.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"].ToString());
                     omodelSub.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"].ToString());
                     omodelSub.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                     omodelSub.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                     omodelSub.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                     omodelSub.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                     omodelSub.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                     omodelSub.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBatchNo"]);
                     omodelSub.HBackReason = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBackReason"]);
                     omodelSub.HRemark = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HRemark"]);
                     DetailColl.Add(omodelSub);
                 }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is copied before rethrowing, so callers that catch the exception
                // still see it in sReturn.
                sReturn = ex.Message;
                throw ex;
            }



        }


    }
}

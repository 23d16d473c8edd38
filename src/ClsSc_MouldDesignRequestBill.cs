/*
 * Loads one mould design request bill. The constructor stores the header table, detail table,
 * report title and bill type on inherited base-bill fields. ShowBill fills omodel from the header
 * row whose HInterID matches the key, then rebuilds DetailColl from the matching detail rows
 * ordered by HEntryID. The header must load first; without it nothing is changed and false is
 * returned. Both public members are reused, so each successful call replaces the previously shown
 * bill, and database access goes through the inherited oCn, which must be a ClsSqlHelper.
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
    public class ClsSc_MouldDesignRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model reused across ShowBill calls; its fields are overwritten in place, not the
        /// object itself.
        /// </summary>
        public Model.ClsSc_MouldDesignRequestBillMain omodel = new Model.ClsSc_MouldDesignRequestBillMain();
        /// <summary>
        /// Lines of the current bill, cleared and refilled by ShowBill.
        /// </summary>
        public List<Model.ClsSc_MouldDesignRequestBillSub> DetailColl = new List<Model.ClsSc_MouldDesignRequestBillSub>();

        /// <summary>
        /// Only the first sub key is set, matching the single detail table ShowBill reads;
        /// MvarItemKey names the header table.
        /// </summary>
        public ClsSc_MouldDesignRequestBill()
        {
            this.MvarItemKeySub = "Sc_MouldDesignRequestBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_MouldDesignRequestBillMain";
            this.MvarReportTitle = "模具设计申请单";
            this.BillType = "3811";

        }
        /// <summary>
        /// Finalizer: runs only at garbage collection and just releases the list reference.
        /// </summary>
        ~ClsSc_MouldDesignRequestBill()
        {
            DetailColl = null;
        }
        #region "显示单据"
        /// <summary>
        /// Returns false with a not-found message when the header query finds no row, and true once
        /// header and lines are loaded. It rethrows on any failure, such as a column absent from
        /// the result, which makes the DataRow indexer throw.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                DataSet dstemp;
                // The long key is appended as digits, so for example 42 gives Where HInterID=42. A
                // null result of the as cast would throw here and reach the catch.
                dstemp = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sc_MouldDesignRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDesignRequestBillMain");
                if (dstemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned header row is used. ClsPub helpers convert values to the
                // model's types, while columns read with ToString().Trim() turn DBNull into an
                // empty string.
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
                // Back, check, make, update, close and delete dates are held as text, not passed
                // through isDate.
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
                // The request header reads HAdvice along with the project fields, but reads no
                // HFileQty column, unlike the plan bill.
                omodel.HAdvice = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HAdvice"]);
                omodel.HProjectMoney = ClsPub.isSingle(dstemp.Tables[0].Rows[0]["HProjectMoney"]);
                omodel.HPlanBeginDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HProjectNo = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HProjectNo"]);
                omodel.HProjectName = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HProjectName"]);
                omodel.HAnalyse = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HAnalyse"]);
                omodel.HKeyAolve = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HKeyAolve"]);
                omodel.HPlanResult = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HPlanResult"]);
                omodel.HExplanation = dstemp.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = dstemp.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();


                // Lines are sorted by HEntryID, so DetailColl order follows entry order. A bill
                // with no lines gives an empty list and still returns true.
                dstemp = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sc_MouldDesignRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldDesignRequestBillSub");

                // Clearing here, after the header succeeded, keeps lines of a previously shown
                // bill out of this one.
                DetailColl.Clear();
                for (int i = 0; i < dstemp.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldDesignRequestBillSub mdetail = new Model.ClsSc_MouldDesignRequestBillSub();
                    // Each line reads only the shared columns: HSourceInterID, HSourceEntryID,
                    // source type and number, relation quantity and money, close fields and
                    // remark. The plan and dot-check bills read these same columns before their
                    // own.
                    mdetail.HInterID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HInterID"]);
                    mdetail.HEntryID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HEntryID"]);
                    mdetail.HSourceInterID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HSourceInterID"]);
                    mdetail.HSourceEntryID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HSourceEntryID"]);
                    mdetail.HSourceBillType = dstemp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    mdetail.HSourceBillNo = dstemp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    mdetail.HRelationQty = ClsPub.isDoule(dstemp.Tables[0].Rows[i]["HRelationQty"]);
                    mdetail.HRelationMoney = ClsPub.isDoule(dstemp.Tables[0].Rows[i]["HRelationMoney"]);
                    mdetail.HCloseMan = ClsPub.isStrNull(dstemp.Tables[0].Rows[i]["HCloseMan"]);
                    mdetail.HCloseType = ClsPub.isBool(dstemp.Tables[0].Rows[i]["HCloseType"]);
                    mdetail.HEntryCloseDate = ClsPub.isDate(dstemp.Tables[0].Rows[i]["HEntryCloseDate"]);
                    mdetail.HRemark = dstemp.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    DetailColl.Add(mdetail);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // sReturn is passed by ref, so the message reaches the caller's variable before
                // the exception is rethrown.
                sReturn = ex.Message;
                throw (ex);
            }


        }


        #endregion
    }

}

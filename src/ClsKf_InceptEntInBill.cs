/*
 * Loads one stored bill from the shared Kf_ICStockBillMain and Kf_ICStockBillSub tables into an
 * in-memory head model plus a list of detail lines. The constructor points the base bill class at
 * those two tables and sets this bill's type codes and report title. ShowBill then reads the head
 * row for a given HInterID into omodel and, only if it exists, rebuilds DetailColl from every
 * matching detail row. Callers read omodel and DetailColl after a successful ShowBill; both keep
 * their previous contents when the head is not found.
 */
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// Bill class built on the shared base bill type; the head and detail tables it names are the
    /// same ones ShowBill queries directly.
    /// </summary>
    public class ClsKf_InceptEntInBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Head of the most recently loaded bill; ShowBill assigns its fields in place rather than
        /// creating a new object, so code holding this reference sees each reload.
        /// </summary>
        public Model.ClsKf_InceptEntInBillMain omodel = new Model.ClsKf_InceptEntInBillMain();
        /// <summary>
        /// Lines of the most recently loaded bill, one per Kf_ICStockBillSub row with the same
        /// HInterID, in the order the query returns them.
        /// </summary>
        public List<Model.ClsKf_InceptEntInBillSub> DetailColl = new List<ClsKf_InceptEntInBillSub>();

        /// <summary>
        /// Registers Kf_ICStockBillMain as the head table and Kf_ICStockBillSub as the only detail
        /// table used, and sets BillType and HBillSubType to the same code, 1212, together with the
        /// report title.
        /// </summary>
        public ClsKf_InceptEntInBill()
        {
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "受托加工入库单";
            BillType = "1212";
            HBillSubType = "1212";
        }
        /// <summary>
        /// Finalizer that drops the reference to the detail list when the object is collected.
        /// </summary>
        ~ClsKf_InceptEntInBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Fills omodel and DetailColl for the bill whose HInterID equals lngBillKey and puts a
        /// status message in sReturn. Returns false only when no head row exists; any database or
        /// conversion error is rethrown after sReturn is set to its message, so callers must catch
        /// to see that text.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Selects by HInterID alone, with no filter on HBillType, so the head row is
                // loaded whatever type it carries; that type is copied into omodel.HBillType
                // below.
                DataSet objDataSethead = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // Returning here happens before DetailColl.Clear, so after a miss omodel and
                // DetailColl still hold the previous bill.
                if (objDataSethead.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is read; if several head rows shared one HInterID, the rest
                // would be ignored. Each column goes through a ClsPub converter that matches the
                // model field's type.
                omodel.HYear = Pub_Class.ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(objDataSethead.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(objDataSethead.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(objDataSethead.Tables[0].Rows[0]["HDate"]);
                // Columns copied with ToString().Trim() become text; a DBNull value becomes an
                // empty string, and surrounding spaces are removed before storing.
                omodel.HBillNo = objDataSethead.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(objDataSethead.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = objDataSethead.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = objDataSethead.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = objDataSethead.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = objDataSethead.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = objDataSethead.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = objDataSethead.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = objDataSethead.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = objDataSethead.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = objDataSethead.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = objDataSethead.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = objDataSethead.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // Close state and, below, the red/blue flag are converted to bool rather than kept
                // as the raw column value.
                omodel.HCloseType = ClsPub.isBool(objDataSethead.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = objDataSethead.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = objDataSethead.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(objDataSethead.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(objDataSethead.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(objDataSethead.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(objDataSethead.Tables[0].Rows[0]["HRedBlueFlag"]);

                // Detail lines are matched on the same HInterID as the head, so every line whose
                // HInterID equals lngBillKey is loaded.
                DataSet objDataSetDetail = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Clearing first keeps repeated ShowBill calls from piling up lines of earlier
                // bills; with zero detail rows the list ends up empty and the call still succeeds.
                DetailColl.Clear();
                // Each row becomes a new line object, so entries in DetailColl are not shared with
                // earlier loads.
                for (int i = 0; i < objDataSetDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_InceptEntInBillSub objItem = new ClsKf_InceptEntInBillSub();
                    objItem.HInterID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HInterID"]);
                    objItem.HEntryID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HEntryID"]);
                    // Source bill ID, entry ID, type and number are copied as stored; this method
                    // does not look up the source bill.
                    objItem.HSourceInterID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    objItem.HSourceEntryID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    objItem.HSourceBillType = objDataSetDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    objItem.HSourceBillNo = objDataSetDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    objItem.HRelationQty = ClsPub.isDoule(objDataSetDetail.Tables[0].Rows[i]["HRelationQty"]);
                    objItem.HRelationMoney = ClsPub.isDoule(objDataSetDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    objItem.HCloseMan = ClsPub.isStrNull(objDataSetDetail.Tables[0].Rows[i]["HCloseMan"]);
                    objItem.HCloseType = ClsPub.isBool(objDataSetDetail.Tables[0].Rows[i]["HCloseType"]);
                    objItem.HEntryCloseDate = ClsPub.isDate(objDataSetDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    objItem.HRemark = objDataSetDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    objItem.HMaterID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HMaterID"]);
                    objItem.HPropertyID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HPropertyID"]);
                    objItem.HSecUnitID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate goes through isSingle, while the quantities, price
                    // and money below go through isDoule.
                    objItem.HSecUnitRate = ClsPub.isSingle(objDataSetDetail.Tables[0].Rows[i]["HSecUnitRate"]);
                    objItem.HUnitID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HUnitID"]);
                    objItem.HQtyMust = ClsPub.isDoule(objDataSetDetail.Tables[0].Rows[i]["HQtyMust"]);
                    objItem.HQty = ClsPub.isDoule(objDataSetDetail.Tables[0].Rows[i]["HQty"]);
                    objItem.HPrice = ClsPub.isDoule(objDataSetDetail.Tables[0].Rows[i]["HPrice"]);
                    objItem.HMoney = ClsPub.isDoule(objDataSetDetail.Tables[0].Rows[i]["HMoney"]);
                    objItem.HWHID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HWHID"]);
                    objItem.HSCWHID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSCWHID"]);
                    objItem.HSPID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSPID"]);
                    objItem.HSCSPID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSCSPID"]);
                    objItem.HSPGroupID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSPGroupID"]);
                    objItem.HBatchNo = ClsPub.isStrNull(objDataSetDetail.Tables[0].Rows[i]["HBatchNo"]);
                    // Purchase order and sales order links are copied as ID, entry and bill number
                    // triples.
                    objItem.HPOOrderInterID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HPOOrderInterID"]);
                    objItem.HPOOrderEntryID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    objItem.HPOOrderBillNo = ClsPub.isStrNull(objDataSetDetail.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    objItem.HSeOrderInterID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSeOrderInterID"]);
                    objItem.HSeOrderEntryID = ClsPub.isLong(objDataSetDetail.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    objItem.HSeOrderBillNo = ClsPub.isStrNull(objDataSetDetail.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(objItem);
                }
                // Reached only after the head and all detail rows have been mapped.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before rethrowing, so a caller that catches the exception
                // can still read it from its own sReturn variable.
                sReturn = ex.Message;
                throw (ex);
            }
        }
    }
}

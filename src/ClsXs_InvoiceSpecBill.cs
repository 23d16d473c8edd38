/*
 * Loads one sales invoice bill of type 1406 and keeps its links to other bills up to date, on top
 * of the bill framework in ClsXt_BaseBill. The constructor gives the base class its main table
 * Xs_InvoiceBillMain, its detail table Xs_InvoiceBillSub, a report title and the bill type.
 * ShowBill fills the shared omodel from the header row and rebuilds DetailColl from the detail
 * rows with the same HInterID, so callers read both fields after it returns true. DeleteRelation
 * and AddNewRelation each pass the bill key to a stored procedure and hold no state of their own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;
using DBUtility;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Model;
namespace DAL
{
    public class ClsXs_InvoiceSpecBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill. The same instance is reused across
        /// calls, so a failed lookup leaves the previous bill's values in place.
        /// </summary>
        public Model.ClsXs_InvoiceSpecBillMain omodel = new Model.ClsXs_InvoiceSpecBillMain();
        /// <summary>
        /// Detail lines of the bill most recently loaded, in the order the detail query returns
        /// them. ShowBill empties the list before each reload.
        /// </summary>
        public List<Model.ClsXs_InvoiceSpecBillSub> DetailColl = new List<Model.ClsXs_InvoiceSpecBillSub>();

        public ClsXs_InvoiceSpecBill()
            : base()
        {
            // The Mvar keys tell the base class which tables and title belong to this bill. The
            // second to fourth detail keys are left empty, so only one detail table is named.
            MvarItemKeySub = "Xs_InvoiceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_InvoiceBillMain";
            MvarReportTitle = "销售专用发票";
            // BillType and HBillSubType are given the same code here.
            BillType = "1406";
            HBillSubType = "1406";
        }

        ~ClsXs_InvoiceSpecBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 删除销售出库关联
        /// </summary>
        public override void DeleteRelation(ref string sReturn, Int64 lngBillKey)
        {
            // The bill key is appended as text to the exec statement. sReturn is never written, so
            // a failure reaches the caller only as the rethrown exception.
            try
            {

                ((ClsSqlHelper)oCn).RunProc("exec h_p_Kf_UpDateSellOutRelation_Del "+lngBillKey.ToString());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 增加销售出库关联
        /// </summary>
        public override void AddNewRelation(ref string sReturn, Int64 lngBillKey)
        {
            // Works the same way as DeleteRelation, with the same key and the same exception path,
            // but calls the _Add procedure.
            try
            {

                ((ClsSqlHelper)oCn).RunProc("exec h_p_Kf_UpDateSellOutRelation_Add " +lngBillKey.ToString());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Returns true after loading the header and details for lngBillKey. If no header row
        /// exists, it sets a not-found message and returns false; the detail query is then skipped,
        /// and omodel and DetailColl keep their earlier contents. On any exception, sReturn
        /// receives the message and the exception is thrown again, so the caller sees both.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey,ref string sReturn)
        {
            try
            {
                DataSet osh = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xs_InvoiceBillMain Where HInterID=" +
                    lngBillKey.ToString() , "Xs_InvoiceBillMain");
                // Only the first table of the DataSet and only its first row are read. If several
                // header rows matched the key, the first one would be used.
                if (osh.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(osh.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(osh.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(osh.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(osh.Tables[0].Rows[0]["HDate"]);
                // A column read with ToString().Trim() becomes an empty string when it holds
                // DBNull, because DBNull.ToString returns an empty string. The audit dates such as
                // HCheckDate and HMakeDate are kept as text in this way.
                omodel.HBillNo = osh.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(osh.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(osh.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(osh.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(osh.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = osh.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = osh.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = osh.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = osh.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = osh.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = osh.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = osh.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = osh.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = osh.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = osh.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = osh.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(osh.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = osh.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = osh.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HHookMan = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HHookMan"]);
                omodel.HHookDate = ClsPub.isDate(osh.Tables[0].Rows[0]["HHookDate"]);
                omodel.HSellSID = ClsPub.isLong(osh.Tables[0].Rows[0]["HSellSID"]);
                omodel.HSSID = ClsPub.isLong(osh.Tables[0].Rows[0]["HSSID"]);
                omodel.HReceiveDate = ClsPub.isDate(osh.Tables[0].Rows[0]["HReceiveDate"]);
                omodel.HCusID = ClsPub.isLong(osh.Tables[0].Rows[0]["HCusID"]);
                omodel.HCurID = ClsPub.isLong(osh.Tables[0].Rows[0]["HCurID"]);
                // HExRate goes through isSingle, while the money totals below go through isDoule.
                omodel.HExRate = ClsPub.isSingle(osh.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(osh.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(osh.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(osh.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(osh.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HSumMoney = ClsPub.isDoule(osh.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HCheckMoney = ClsPub.isDoule(osh.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor = ClsPub.isDoule(osh.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney = ClsPub.isDoule(osh.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus = ClsPub.isLong(osh.Tables[0].Rows[0]["HCheckStatus"]);

                // The detail rows are fetched with the same HInterID that located the header.
                DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xs_InvoiceBillSub Where HInterID=" + 
                    lngBillKey.ToString() ,  "Xs_InvoiceBillSub");

                // Clearing first keeps lines from a previously shown bill out of the list. If the
                // bill has no detail rows, the list ends empty and the method still returns true.
                this.DetailColl.Clear();
                for (Int32 i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    // Each row gets a new model object, so the entries in DetailColl share no
                    // state with one another.
                    Model.ClsXs_InvoiceSpecBillSub om = new Model.ClsXs_InvoiceSpecBillSub();
                    om.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);
                    om.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);
                    om.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);
                    om.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);
                    om.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    om.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    om.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);
                    om.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);
                    om.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCloseMan"]);
                    om.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);
                    om.HEntryCloseDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HEntryCloseDate"]);
                    om.HRemark = ods.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    om.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HMaterID"]);
                    om.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[i]["HUnitID"]);
                    om.HQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty"]);
                    om.HPrice = ClsPub.isDoule(ods.Tables[0].Rows[i]["HPrice"]);
                    om.HMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HMoney"]);
                    // HTaxRate is read through isSingle, like HExRate in the header. The other
                    // amounts on the line go through isDoule.
                    om.HTaxRate = ClsPub.isSingle(ods.Tables[0].Rows[i]["HTaxRate"]);
                    om.HTaxMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HTaxMoney"]);
                    om.HlineTotal = ClsPub.isDoule(ods.Tables[0].Rows[i]["HlineTotal"]);
                    om.HTaxPrice = ClsPub.isDoule(ods.Tables[0].Rows[i]["HTaxPrice"]);
                    om.HDiscountRate = ClsPub.isDoule(ods.Tables[0].Rows[i]["HDiscountRate"]);
                    om.HRelTaxPrice = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelTaxPrice"]);
                    om.HlineTotalBB = ClsPub.isDoule(ods.Tables[0].Rows[i]["HlineTotalBB"]);
                    om.HMoneyBB = ClsPub.isDoule(ods.Tables[0].Rows[i]["HMoneyBB"]);
                    om.HSeOrderTaxPrice = ClsPub.isDoule(ods.Tables[0].Rows[i]["HSeOrderTaxPrice"]);
                    om.HPOOrderInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HPOOrderInterID"]);
                    om.HPOOrderEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    om.HPOOrderBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    om.HSeOrderInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSeOrderInterID"]);
                    om.HSeOrderEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    om.HSeOrderBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    this.DetailColl.Add(om);
                }

                // The success message is set only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }


    }
}

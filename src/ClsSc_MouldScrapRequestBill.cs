/*
 * Loads one mould scrap request into memory: a single header row from Sc_MouldScrapRequestBillMain
 * and its material entries from Sc_MouldScrapRequestBillSub. The constructor records the table
 * keys, report title, bill type and subtype on the ClsXt_BaseBill base. ShowBill replaces omodel's
 * fields from the header row and then rebuilds DetailColl from the entries with the same HInterID,
 * sorted by HEntryID. A not-found result returns false and leaves both fields as an earlier call
 * left them, so they should be read only after a true result.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DBUtility;
namespace DAL
{
    /// <summary>
    /// Sc_MouldScrapRequestBill
    /// </summary>
    public class ClsSc_MouldScrapRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that lives as long as the object and is overwritten by each ShowBill call
        /// that finds a header row.
        /// </summary>
        public Model.ClsSc_MouldScrapRequestBillMain omodel = new Model.ClsSc_MouldScrapRequestBillMain();
        /// <summary>
        /// Material entries of the loaded request; rebuilt from scratch each time the header is
        /// found.
        /// </summary>
        public List<Model.ClsSc_MouldScrapRequestBillSub> DetailColl = new List<Model.ClsSc_MouldScrapRequestBillSub>();

        public ClsSc_MouldScrapRequestBill()
        {
            // Detail table key, the table that ShowBill queries for entries.
            this.MvarItemKeySub = "Sc_MouldScrapRequestBillSub";
            // Only one detail table is used, so the remaining detail keys are empty.
            this.MvarItemKeySub2 = "";            
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // Main table key, the table that ShowBill queries for the header.
            this.MvarItemKey = "Sc_MouldScrapRequestBillMain";
            this.MvarReportTitle = "模具报废申请单";     
            this.BillType = "3823";


            // The subtype is given the same code as BillType.
            this.HBillSubType = "3823";
        }

        /// <summary>
        /// Finalizer that nulls the entry list when the object is collected.
        /// </summary>
        ~ClsSc_MouldScrapRequestBill()
        {
            DetailColl = null;
        }


        /// <summary>
        /// Reads the request whose HInterID equals lngBillKey. It returns false with a not-found
        /// message if no header exists, and true with a success message after the header and every
        /// entry are copied. On an exception, the message is put into sReturn and the exception is
        /// rethrown, so database or conversion errors surface as exceptions, not as false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The long key is formatted as a plain integer in the query; only the first
                // matching row is used.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldScrapRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldScrapRequestBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // No field has been assigned yet, so the previous bill's header and entries
                    // remain in place.
                    sReturn = "单据未找到！";
                    return false;
                }
                //Xt_BaseBillMain
                omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString ().Trim ();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString ().Trim ();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString ().Trim ();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString ().Trim ();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString ().Trim ();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString ().Trim ();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString ().Trim ();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString ().Trim ();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString ().Trim ();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString ().Trim ();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString ().Trim ();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString ().Trim ();
                // The close flag is converted to a bool, while the close date and the closer's
                // name above stay trimmed text.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString ().Trim ();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString ().Trim ();
                //Sc_MouldScrapRequestBillMain
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HMangerID"]);
                omodel.HWHID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                // Reason, explanation and inner bill number are read through isStrNull, unlike the
                // base text fields above, which use ToString().Trim().
                omodel.HReason = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReason"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);

                // Entry order follows HEntryID; a request with no entries still returns true, with
                // DetailColl empty.
                DataSet ds2 = oCn.RunProcReturn("Select * from Sc_MouldScrapRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldScrapRequestBillSub");
                // Emptied before refilling so that entries from a previously shown request don't
                // remain.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldScrapRequestBillSub oModelSub = new Model.ClsSc_MouldScrapRequestBillSub();
                    //XT_BaseBillSub
                    oModelSub.HInterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    oModelSub.HEntryID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    oModelSub.HSourceInterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelSub.HSourceBillType =ds2.Tables[0].Rows[i]["HSourceBillType"].ToString ().Trim ();
                    oModelSub.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString ().Trim ();
                    oModelSub.HRelationQty = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    oModelSub.HRelationMoney = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelSub.HCloseMan = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    oModelSub.HCloseType = Pub_Class.ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    oModelSub.HEntryCloseDate = Pub_Class.ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelSub.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString ().Trim ();
                    //Sc_MouldScrapRequestBillSub
                    oModelSub.HMaterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    oModelSub.HPropertyID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"]);
                    oModelSub.HSecUnitID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate and the two life values go through isSingle, while
                    // quantities, money and price go through isDoule.
                    oModelSub.HSecUnitRate = Pub_Class.ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate"]);
                    oModelSub.HUnitID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                    // HQtyMust is assigned again two lines below from the same column, so both
                    // assignments give the same value.
                    oModelSub.HQtyMust = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);
                    oModelSub.HQty = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    oModelSub.HQtyMust = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);
                    oModelSub.HMoney = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    oModelSub.HDesignLife = Pub_Class.ClsPub.isSingle(ds2.Tables[0].Rows[i]["HDesignLife"]);
                    oModelSub.HLeaveLife = Pub_Class.ClsPub.isSingle(ds2.Tables[0].Rows[i]["HLeaveLife"]);
                    // Each entry carries its own warehouse ID, read from the detail row rather
                    // than copied from the header's HWHID.
                    oModelSub.HWHID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"]);
                    oModelSub.HPrice = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    
                    DetailColl.Add(oModelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Stored before the rethrow; the ref parameter passes the message back, and header
                // fields or entries set before the failure keep their new values.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

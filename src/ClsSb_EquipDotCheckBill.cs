/*
 * Loads one equipment spot-check record into memory: a single header row from
 * Sb_EquipDotCheckBillMain and its check-item rows from Sb_EquipDotCheckBillSub. The constructor
 * sets the table keys, report title, bill type and subtype codes on the ClsXt_BaseBill base.
 * ShowBill fills omodel from the header row and then rebuilds DetailColl from the entries that
 * share the header's HInterID. If the lookup fails, the previously loaded contents remain in both
 * fields.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DBUtility;
namespace DAL
{
    /// <summary>
    /// Sb_EquipDotCheckBill
    /// </summary>
    public class ClsSb_EquipDotCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Reused header model; each ShowBill call that finds the bill overwrites every field
        /// listed below.
        /// </summary>
        public Model.ClsSb_EquipDotCheckBillMain omodel = new Model.ClsSb_EquipDotCheckBillMain();
        /// <summary>
        /// Check-item entries of the loaded record, in HEntryID order.
        /// </summary>
        public List<Model.ClsSb_EquipDotCheckBillSub> DetailColl = new List<Model.ClsSb_EquipDotCheckBillSub>();

        public ClsSb_EquipDotCheckBill()
        {
            // Detail table key, matching the table that ShowBill reads the entries from.
            this.MvarItemKeySub = "Sb_EquipDotCheckBillSub";
            // The other detail keys stay empty because only one detail table belongs to this bill.
            this.MvarItemKeySub2 = "";            
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // Main table key, matching the table that ShowBill looks the header up in.
            this.MvarItemKey = "Sb_EquipDotCheckBillMain";
            this.MvarReportTitle = "设备点检记录";     
            this.BillType = "3903";
            // Unlike the accident registration class, this constructor also sets a subtype code,
            // with the same value as BillType.
            this.HBillSubType = "3903";     
        
        }

        /// <summary>
        /// Finalizer: runs only at garbage collection and releases the entry list reference.
        /// </summary>
        ~ClsSb_EquipDotCheckBill()
        {
            DetailColl = null;
        }


        /// <summary>
        /// Returns false with a not-found message when no header row has HInterID equal to
        /// lngBillKey; otherwise it loads the header and all entries and returns true. Exceptions
        /// write their message into sReturn and are then rethrown, so failure reaches the caller
        /// either as false (bill missing) or as an exception (query or conversion error).
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Only row 0 of the result is read; the long key formats as a bare integer in the
                // SQL text.
                DataSet ds = oCn.RunProcReturn("Select * from Sb_EquipDotCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipDotCheckBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // Exits before any field is changed, leaving omodel and DetailColl as they
                    // were.
                    sReturn = "单据未找到！";
                    return false;
                }
                //Xt_BaseBillMain
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // A DBNull column turns into "" through ToString, so text fields are never null
                // after loading.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString ().Trim ();
                omodel.HDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString ().Trim ();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString ().Trim ();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString ().Trim ();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString ().Trim ();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString ().Trim ();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString ().Trim ();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString ().Trim ();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString ().Trim ();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString ().Trim ();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString ().Trim ();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString ().Trim ();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString ().Trim ();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString ().Trim ();
                //Sb_EquipDotCheckBillMain
                omodel.HEquipID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEquipID"]);
                // The planned check window is parsed into dates, while audit dates such as
                // HMakeDate further up stay text.
                omodel.HBeginDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HEndDate"]);
                omodel.HPlanNo = ds.Tables[0].Rows[0]["HPlanNo"].ToString ().Trim ();
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString ().Trim ();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString ().Trim ();

                // Entries are sorted by HEntryID; zero entry rows give an empty DetailColl and
                // still a true result.
                DataSet ds2 = oCn.RunProcReturn("Select * from Sb_EquipDotCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sb_EquipDotCheckBillSub");
                // Clearing first ensures that the list holds only this bill's entries, even if the
                // object is reused across calls.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSb_EquipDotCheckBillSub oModelSub = new Model.ClsSb_EquipDotCheckBillSub();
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
                    //Sb_EquipDotCheckBillSub
                    oModelSub.HDotCheckItem = ds2.Tables[0].Rows[i]["HDotCheckItem"].ToString ().Trim ();
                    oModelSub.HDotCheckPart = ds2.Tables[0].Rows[i]["HDotCheckPart"].ToString ().Trim ();
                    oModelSub.HClaim = ds2.Tables[0].Rows[i]["HClaim"].ToString ().Trim ();
                    oModelSub.HManagerID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HManagerID"]);
                    // The manager is stored both as an ID and as the number text read from the
                    // same row.
                    oModelSub.HManagerNumber = ds2.Tables[0].Rows[i]["HManagerNumber"].ToString ().Trim ();
                    
                    DetailColl.Add(oModelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Set before the rethrow; because sReturn is passed by ref, the caller sees the
                // message even though it also receives the exception.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

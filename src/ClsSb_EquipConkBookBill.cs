/*
 * Loads one equipment accident registration bill into memory: a single header row from
 * Sb_EquipConkBookBillMain and its entry rows from Sb_EquipConkBookBillSub. The constructor sets
 * the table keys, report title and bill type code on the shared ClsXt_BaseBill base. ShowBill then
 * overwrites omodel from the header row and rebuilds DetailColl from the entry rows that share the
 * same HInterID. Both fields only describe the requested bill after ShowBill returns true, because
 * a failed lookup leaves them holding whatever an earlier call loaded.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DBUtility;
namespace DAL
{
    /// <summary>
    /// Sb_EquipConkBookBill
    /// </summary>
    public class ClsSb_EquipConkBookBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model created once with the object and reused by every ShowBill call, which
        /// replaces its fields one by one rather than creating a new model.
        /// </summary>
        public Model.ClsSb_EquipConkBookBillMain omodel = new Model.ClsSb_EquipConkBookBillMain();
        /// <summary>
        /// Entry rows of the loaded bill in HEntryID order, emptied and refilled on each call that
        /// finds a header row.
        /// </summary>
        public List<Model.ClsSb_EquipConkBookBillSub> DetailColl = new List<Model.ClsSb_EquipConkBookBillSub>();

        public ClsSb_EquipConkBookBill()
        {
            // Detail table key, the same table name that ShowBill reads the entries from.
            this.MvarItemKeySub = "Sb_EquipConkBookBillSub";
            // The second to fourth detail keys stay empty because this bill reads only one detail
            // table.
            this.MvarItemKeySub2 = "";            
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // Main table key, the same table name that ShowBill looks the header up in.
            this.MvarItemKey = "Sb_EquipConkBookBillMain";
            this.MvarReportTitle = "设备事故登记表";     
            // Bill type code for this class; unlike the dot-check and mould scrap classes, this
            // constructor sets no HBillSubType.
            this.BillType = "3907";
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and drops the reference to
        /// the entry list.
        /// </summary>
        ~ClsSb_EquipConkBookBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Looks up the bill whose HInterID equals lngBillKey and returns true with a success
        /// message once the header and all entries are loaded. It returns false with a not-found
        /// message when no header row matches. On any exception the message is stored in sReturn
        /// and the exception is rethrown, so the caller gets the exception instead of false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Because lngBillKey is a long, the text appended to the WHERE clause is always a
                // plain integer such as 1024; if several rows match, only the first is read.
                DataSet ds = oCn.RunProcReturn("Select * from Sb_EquipConkBookBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipConkBookBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // This returns before omodel or DetailColl are touched, so they keep the
                    // previous bill's data.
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
                // ToString on a DBNull value gives an empty string, so a null HBillNo becomes ""
                // instead of throwing.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString ().Trim ();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString ().Trim ();
                // The back, check, make, update, close and delete dates are kept as text,
                // formatted by the column value's ToString, and are not parsed into dates the way
                // HDate is.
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
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString ().Trim ();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString ().Trim ();
                //Sb_EquipConkBookBillMain
                omodel.HEquipID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEquipID"]);
                omodel.HConkTypeID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HConkTypeID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HConkBeginDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HConkBeginDate"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString ().Trim ();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString ().Trim ();

                // Ordering by HEntryID keeps DetailColl in entry order; a bill with no entry rows
                // still returns true with an empty list.
                DataSet ds2 = oCn.RunProcReturn("Select * from Sb_EquipConkBookBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sb_EquipConkBookBillSub");
                // The list is cleared first so that repeated calls don't pile up entries from
                // earlier bills.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSb_EquipConkBookBillSub oModelSub = new Model.ClsSb_EquipConkBookBillSub();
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
                    //Sb_EquipConkBookBillSub
                    oModelSub.HConkReasonID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HConkReasonID"]);
                    oModelSub.HConkExplanation = ds2.Tables[0].Rows[i]["HConkExplanation"].ToString ().Trim ();
                    oModelSub.HManagerID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HManagerID"]);
                    
                    DetailColl.Add(oModelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Because sReturn is a ref parameter, the caller's variable gets the message even
                // though the exception propagates; any header fields set before the failure stay
                // in omodel.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

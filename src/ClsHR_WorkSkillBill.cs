/*
 * Loads one bill from the HR_WorkSkillBill tables, made of a header row and its detail rows, into
 * omodel and DetailColl. The constructor supplies the base class with this bill's table names, web
 * view names, report title and bill type code. ShowBill reads the header for a given HInterID,
 * returning false if none exists. It then refills DetailColl from the sub rows ordered by
 * HEntryID. State lives in the two public fields, so one instance shows one bill at a time, and
 * each successful call overwrites the last.
 */
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using DBUtility;
using System.Data;
namespace DAL
{
    public class ClsHR_WorkSkillBill : ClsXt_BaseBill
    {
        #region Add Variables for Class
        /// <summary>
        /// Reused across calls; only the properties ShowBill assigns are refreshed.
        /// </summary>
        public ClsHR_WorkSkillBillMain omodel = new ClsHR_WorkSkillBillMain();
        /// <summary>
        /// Detail lines of the currently shown bill, kept in entry order.
        /// </summary>
        public List<ClsHR_WorkSkillBillSub> DetailColl = new List<ClsHR_WorkSkillBillSub>();
        #endregion
        #region Constructor and Destructor
        public ClsHR_WorkSkillBill()
        {
            // The same table names are repeated as literals in ShowBill, so keep them in step.
            MvarItemKeyForWeb = "h_v_HR_WorkSkillBillMain_ForWeb"; MvarItemKeySubForWeb = "h_v_HR_WorkSkillBillSub_ForWeb";
            MvarItemKeySub = "HR_WorkSkillBillSub"; MvarItemKeySub2 = ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = ""; MvarItemKey = "HR_WorkSkillBillMain"; MvarReportTitle = "劳动技能";
            // Type and sub-type use one shared code.
            BillType = "2326"; HBillSubType = "2326";
        }
        /// <summary>
        /// Finalizer; it only releases the detail list reference at collection time.
        /// </summary>
        ~ClsHR_WorkSkillBill()
        {
            DetailColl = null;
        }
        #endregion
        #region AllianceOverride
        #region Public function
        /// <summary>
        /// Returns true after the header and all detail rows are mapped, and false with a not-found
        /// message when the header is absent. Exceptions are rethrown after their text is placed in
        /// sReturn.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // A key of 5 produces "...Where HInterID=5"; only the first row is mapped.
                DataSet ds = oCn.RunProcReturn("Select * from HR_WorkSkillBillMain Where HInterID=" + lngBillKey.ToString(), "HR_WorkSkillBillMain");
                // Nothing is reset on this path, so the fields still hold whatever bill was shown
                // before.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Text columns read with ToString().Trim() become "" for DBNull and lose
                // surrounding spaces.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // isBool maps the close flag; the other close and delete audit columns remain
                // strings.
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                
                // Ordering by HEntryID makes the list order match entry numbers.
                DataSet dsSub = oCn.RunProcReturn("Select * from HR_WorkSkillBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_WorkSkillBillSub");
                // Cleared only once the header has loaded and this query has returned.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    ClsHR_WorkSkillBillSub oitem = new ClsHR_WorkSkillBillSub();
                    oitem.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    oitem.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    oitem.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oitem.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oitem.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oitem.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oitem.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    oitem.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);

                    oitem.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    oitem.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    // The entry close date goes through isDate, but the card dates below are kept
                    // as strings. Card expiry comparisons done elsewhere on this list would
                    // therefore be textual.
                    oitem.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oitem.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // The skill and card columns are all read through isStrNull, with no parsing
                    // at this point.
                    oitem.HSkillName = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSkillName"]);
                    oitem.HSpecial = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSpecial"]);
                    oitem.HCard = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCard"]);
                    oitem.HLev = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HLev"]);
                    oitem.HCardDate = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCardDate"]);
                    oitem.HCardEndDate = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCardEndDate"]);
                    oitem.HSendCard = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSendCard"]);

                    // Appending in query order preserves the HEntryID sequence.
                    DetailColl.Add(oitem);

                }
                
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // sReturn is ref, so this message stays visible to the caller after the rethrow.
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion
        #endregion
    }
}

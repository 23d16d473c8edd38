/*
 * Loads one bill from the HR_RewardsPunishBill tables, made of a header row and its detail rows,
 * into memory. The constructor tells the base class which main and sub tables, web views, report
 * title and bill type code belong to this bill. ShowBill reads the header row for a given HInterID
 * into omodel. It then rebuilds DetailColl from the matching sub rows in entry order. Callers read
 * the bill from those two public fields after ShowBill returns true, and each call replaces the
 * previously shown bill in the same object.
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
    public class ClsHR_RewardsPunishBill : ClsXt_BaseBill
    {
        #region Add Variables for Class
        /// <summary>
        /// Header of the last bill ShowBill loaded. The same instance is reused across calls, so
        /// any property ShowBill does not assign keeps its value from earlier calls.
        /// </summary>
        public ClsHR_RewardsPunishBillMain omodel = new ClsHR_RewardsPunishBillMain();
        /// <summary>
        /// Detail lines of the last loaded bill, in HEntryID order. The list is emptied and
        /// refilled each time a header lookup succeeds.
        /// </summary>
        public List<ClsHR_RewardsPunishBillSub> DetailColl = new List<ClsHR_RewardsPunishBillSub>();
        #endregion
        #region Constructor and Destructor
        public ClsHR_RewardsPunishBill()
        {
            // These table names repeat the literals in the ShowBill queries. Renaming a table
            // means changing both places.
            MvarItemKeyForWeb = "h_v_HR_RewardsPunishBillMain_ForWeb"; MvarItemKeySubForWeb = "h_v_HR_RewardsPunishBillSub_ForWeb";
            MvarItemKeySub = "HR_RewardsPunishBillSub"; MvarItemKeySub2 = ""; MvarItemKeySub3 = ""; MvarItemKeySub4 = ""; MvarItemKey = "HR_RewardsPunishBillMain"; MvarReportTitle = "奖罚记录";
            // The bill type and the sub-type get the same code.
            BillType = "2325"; HBillSubType = "2325";
        }
        /// <summary>
        /// Finalizer. It only drops the detail list reference when the garbage collector finalizes
        /// the object.
        /// </summary>
        ~ClsHR_RewardsPunishBill()
        {
            DetailColl = null;
        }
        #endregion
        #region AllianceOverride
        #region Public function
        /// <summary>
        /// Returns false with a not-found message when no header row exists, and omodel and
        /// DetailColl are then left as they were. Returns true once both are filled. sReturn
        /// carries outcome text on every path, including the exception path.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The long key is formatted straight into the SQL text, so a key of 1024 gives
                // "...Where HInterID=1024". oCn comes from the base class, and only the first
                // returned row is read below.
                DataSet ds = oCn.RunProcReturn("Select * from HR_RewardsPunishBillMain Where HInterID=" + lngBillKey.ToString(), "HR_RewardsPunishBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and flag columns go through ClsPub converters. Audit columns such
                // as the check, close and delete dates stay trimmed strings rather than dates.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // DBNull.ToString() yields an empty string, so a missing bill number becomes ""
                // instead of throwing. Trim turns " 00012 " into "00012".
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
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                
                // Sorting by HEntryID makes list position follow entry number: stored entries 3,
                // 1, 2 load as 1, 2, 3.
                DataSet dsSub = oCn.RunProcReturn("Select * from HR_RewardsPunishBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_RewardsPunishBillSub");
                // Cleared only after the header has loaded, so the previous bill's lines remain if
                // the header lookup fails or this query throws.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    // A new object for each row, so each list entry is independent of the others.
                    ClsHR_RewardsPunishBillSub oitem = new ClsHR_RewardsPunishBillSub();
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
                    oitem.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oitem.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oitem.HItemNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HItemNo"]);
                    oitem.HItemType = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HItemType"]);
                    oitem.HItemDate = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HItemDate"]);
                    oitem.HPayMonth = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPayMonth"]);
                    // HMoney goes through isSingle, a different converter from the isDoule calls
                    // used for the relation quantity and money.
                    oitem.HMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HMoney"]);

                    DetailColl.Add(oitem);

                }
                
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Because sReturn is a ref parameter, the message set here reaches the caller even
                // though the exception is rethrown.
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion
        #endregion
    }
}

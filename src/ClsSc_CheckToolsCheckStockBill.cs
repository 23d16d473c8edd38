/*
 * Loads one check-tool stock-count bill, a header row plus its detail lines, from the database
 * into in-memory models, and records who checked a bill and when. ShowBill reads the header table
 * by HInterID into omodel, then reads the detail table ordered by HEntryID into DetailColl. Both
 * members are public and are overwritten on each successful ShowBill, so callers read them only
 * after a call that returns true. CheckBill is independent of ShowBill: it writes straight to the
 * header table named by MvarItemKey and does not touch omodel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// Table names, title and bill type are held in base-class fields set by the constructor;
    /// ShowBill still names its tables directly in its SQL text.
    /// </summary>
    public class ClsSc_CheckToolsCheckStockBill : ClsXt_BaseBill
	{
        /// <summary>
        /// Header of the most recently shown bill; it keeps its old values when ShowBill finds no
        /// bill.
        /// </summary>
        public ClsSc_CheckToolsStockBillMain omodel = new ClsSc_CheckToolsStockBillMain();
        /// <summary>
        /// Detail lines of the most recently shown bill, in ascending HEntryID order.
        /// </summary>
        public List<ClsSc_CheckToolsStockBillSub> DetailColl = new List<ClsSc_CheckToolsStockBillSub>();
		/// <summary>
		/// CheckBill builds its UPDATE from MvarItemKey, so renaming the header table means
		/// changing both this value and the literal table names inside ShowBill.
		/// </summary>
		public ClsSc_CheckToolsCheckStockBill()
		{            
            //单据子表1
            MvarItemKeySub = "Sc_CheckToolsStockBillSub";
            // Empty strings mark the second to fourth detail tables as not used by this bill.
            MvarItemKeySub2 = ""; 
            MvarItemKeySub3 = ""; 
            MvarItemKeySub4 = ""; 

            //单据主表
            MvarItemKey = "Sc_CheckToolsStockBillMain";

            //单据标题
            MvarReportTitle = "检具盘点单";

            BillType = "4106";          //检具盘点
            HBillSubType = "4106";
		}
        ~ClsSc_CheckToolsCheckStockBill()
		{
            DetailColl = null;
		}
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so the appended text can only be an integer.
                DataSet odsMain = oCn.RunProcReturn("Select * from Sc_CheckToolsStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsStockBillMain");
                // A missing bill is reported through the return value and sReturn, not an
                // exception; omodel and DetailColl are left as they were.
                if (odsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first matching row is read; text columns read via ToString().Trim()
                // become "" when the column is DBNull.
                omodel.HInterID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = odsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(odsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HBillSubType"]);
                // Audit fields are kept as trimmed text, so a NULL HCheckDate arrives as "" rather
                // than a date.
                omodel.HMaker = odsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = odsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = odsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = odsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                
                // Header references to warehouse, supplier, staff and department are copied as
                // numeric ids only; no names are looked up here.
                omodel.HWHID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HWHID"]);     
                omodel.HSCWHID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSCWHID"]);     
                omodel.HSupID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSupID"]);     
                omodel.HEmpID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HEmpID"]);     
                omodel.HManagerID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HManagerID"]);     
                omodel.HWHID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HWHID"]);     
                omodel.HSecManagerID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSecManagerID"]);     
                omodel.HKeeperID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HKeeperID"]);     
                omodel.HDeptID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HDeptID"]);     
                omodel.HExplanation = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HExplanation"]);     
                omodel.HInnerBillNo = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HInnerBillNo"]);     
                omodel.HRedBlueFlag = ClsPub.isBool(odsMain.Tables[0].Rows[0]["HRedBlueFlag"]); 
     
                // The ORDER BY makes list position follow entry number, e.g. entries 3, 1, 2 in
                // the table load as 1, 2, 3.
                DataSet odsSub = oCn.RunProcReturn("Select * from Sc_CheckToolsStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsStockBillSub");

                // Cleared only after the header is found, so a reload replaces the previous bill's
                // lines instead of appending to them.
                DetailColl.Clear();
                // A bill with no detail rows still returns true, with an empty DetailColl.
                for (int i = 0; i < odsSub.Tables[0].Rows.Count; i++)
                {
                    ClsSc_CheckToolsStockBillSub
                    omodelSub = new ClsSc_CheckToolsStockBillSub();

                    omodelSub.HInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HBillNo_bak = ClsPub.isStrNull(odsSub.Tables[0].Rows[i]["HBillNo_bak"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(odsSub.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(odsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HCloseType = ClsPub.isBool(odsSub.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HRemark = odsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HSourceInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = odsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = odsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    
                    omodelSub.HMaterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HMaterID"]);     
                    omodelSub.HPropertyID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HPropertyID"]);     
                    omodelSub.HSecUnitID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSecUnitID"]);     
                    omodelSub.HSecUnitRate = ClsPub.isSingle(odsSub.Tables[0].Rows[i]["HSecUnitRate"]);     
                    omodelSub.HUnitID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HUnitID"]);     
                    omodelSub.HBatchNo = ClsPub.isStrNull(odsSub.Tables[0].Rows[i]["HBatchNo"]);     
                    // Quantities, price and money pass through isDoule, so any fractional part in
                    // the stored value is kept in the model.
                    omodelSub.HQtyMust = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HQtyMust"]);     
                    omodelSub.HQty = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HQty"]);     
                    omodelSub.HPrice = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HPrice"]);     
                    omodelSub.HMoney = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HMoney"]);     
                    omodelSub.HDesignLife = ClsPub.isSingle(odsSub.Tables[0].Rows[i]["HDesignLife"]);     
                    omodelSub.HLeaveLife = ClsPub.isSingle(odsSub.Tables[0].Rows[i]["HLeaveLife"]);     
                    omodelSub.HUseLife = ClsPub.isSingle(odsSub.Tables[0].Rows[i]["HUseLife"]);     
                    omodelSub.HWHID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HWHID"]);     
                    omodelSub.HSPID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSPID"]);     
                    omodelSub.HSCWHID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSCWHID"]);     
                    omodelSub.HSCSPID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSCSPID"]);     
                    omodelSub.HSPGroupID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSPGroupID"]);     
     
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // The message is put in sReturn and the exception is then rethrown, so callers
                // must catch it as well as read sReturn.
                sReturn = Err.Message;
                throw Err;
            }
        }

        /// <summary>
        /// Sets the checker name and check date on the header row of the given bill; no detail rows
        /// or other header columns change.
        /// </summary>
        public bool CheckBill(long lngBillKey , ref string sReturn)
        {
            try
            {
                // A null user name is written as empty, and each single quote is doubled so the
                // name stays inside the SQL literal, e.g. a'b becomes a''b.
                string strCurUserName = (ClsPub.CurUserName ?? "").Replace("'", "''");
                // The date comes from the server via ClsPub.GetServerDate rather than the local
                // clock.
                string strToday = ClsPub.GetServerDate(-1);

                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + strCurUserName + "',HCheckDate='" + strToday + "' Where HInterID=" + lngBillKey.ToString());

                // Success leaves sReturn empty, unlike ShowBill, which sets a success message.
                sReturn = "";
                return true;

            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                throw Err;

            }

        }

	}
}

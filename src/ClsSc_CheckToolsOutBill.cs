/*
 * Loads a stored check-tool out bill (table Sc_CheckToolsStockBillMain plus its
 * Sc_CheckToolsStockBillSub lines) into an in-memory header object and a list of line objects, and
 * stamps a checker name and date on a bill. ShowBill reads the header row first and stops with
 * false if it is absent; only then does it replace the detail list. CheckBill writes straight to
 * the table named by MvarItemKey, so it relies on the constructor having set that key. Both
 * methods report through the ref string and also rethrow any exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using DBUtility;//Please add references
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
namespace DAL
{
    /// <summary>
    /// Bill object for bill type "4102"; the header and detail tables it works on come from the
    /// keys set in its constructor.
    /// </summary>
    public class ClsSc_CheckToolsOutBill : ClsXt_BaseBill
    {
        #region 定义字段
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill; its properties are overwritten in
        /// place on each successful load, not replaced by a new object.
        /// </summary>
        public ClsSc_CheckToolsStockBillMain omodel = new ClsSc_CheckToolsStockBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, in HEntryID order; emptied and refilled on each
        /// successful ShowBill.
        /// </summary>
        public List<ClsSc_CheckToolsStockBillSub> DetailColl = new List<ClsSc_CheckToolsStockBillSub>();
        #endregion

        #region 类属性
        public ClsSc_CheckToolsOutBill()
        {
            // Detail table name; the three extra sub-table keys below are left empty, since this
            // bill has only one detail table.
            MvarItemKeySub = "Sc_CheckToolsStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Header table name; CheckBill builds its UPDATE statement from this value.
            MvarItemKey = "Sc_CheckToolsStockBillMain";
            MvarReportTitle = "检具出库单";
            BillType = "4102";
            HBillSubType = "4102";
        }
        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSc_CheckToolsOutBill()
        {
            DetailColl = null;
        }
        #endregion 类属性结束

        #region 自定义方法
        //显示单据，数据从网络服务器读取
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDS;
                // Only the first returned row is used below; HInterID is expected to identify a
                // single bill.
                oDS = oCn.RunProcReturn("Select * from Sc_CheckToolsStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsStockBillMain");
                // On a missing bill the method returns before touching omodel or DetailColl, so
                // the caller still sees whatever the previous load left there.
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and bool columns go through the ClsPub converters, while plain
                // text columns use ToString().Trim(); for a DBNull value, ToString gives an empty
                // string.
                omodel.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HMaker = oDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit dates such as make, update, back, check, close and delete dates are kept
                // as trimmed text, not parsed into dates.
                omodel.HMakeDate = oDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();

                omodel.HCheckDate = oDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSCWHID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HSupID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HSupID"]);
                omodel.HEmpID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HManagerID"]);
                omodel.HWHID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HWHID"]);
                omodel.HSecManagerID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(oDS.Tables[0].Rows[0]["HRedBlueFlag"]);

                // Detail rows are read only after the header is found, and are sorted by HEntryID
                // so that DetailColl keeps the entry order.
                oDS = oCn.RunProcReturn("Select * from Sc_CheckToolsStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsStockBillSub");
                // Cleared only after the detail query returns, so an exception from that query
                // leaves the old lines in place.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsSc_CheckToolsStockBillSub pp = new ClsSc_CheckToolsStockBillSub();

                    pp.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HInterID"]);
                    pp.HEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HEntryID"]);
                    pp.HBillNo_bak = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HBillNo_bak"]);
                    pp.HCloseMan = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HCloseMan"]);
                    pp.HEntryCloseDate = ClsPub.isDate(oDS.Tables[0].Rows[i]["HEntryCloseDate"]);
                    pp.HCloseType = ClsPub.isBool(oDS.Tables[0].Rows[i]["HCloseType"]);
                    pp.HRemark = oDS.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    pp.HSourceInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSourceInterID"]);
                    pp.HSourceEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSourceEntryID"]);
                    pp.HSourceBillType = oDS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    pp.HSourceBillNo = oDS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    pp.HRelationQty = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HRelationQty"]);
                    pp.HRelationMoney = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HRelationMoney"]);

                    pp.HMaterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HMaterID"]);
                    pp.HPropertyID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HPropertyID"]);
                    pp.HSecUnitID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSecUnitID"]);
                    pp.HSecUnitRate = ClsPub.isSingle(oDS.Tables[0].Rows[i]["HSecUnitRate"]);
                    pp.HUnitID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HUnitID"]);

                    pp.HBatchNo = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HBatchNo"]);

                    pp.HQtyMust = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HQtyMust"]);
                    pp.HQty = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HQty"]);
                    pp.HPrice = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HPrice"]);
                    pp.HMoney = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HMoney"]);

                    pp.HDesignLife = ClsPub.isSingle(oDS.Tables[0].Rows[i]["HDesignLife"]);
                    pp.HLeaveLife = ClsPub.isSingle(oDS.Tables[0].Rows[i]["HLeaveLife"]);
                    pp.HUseLife = ClsPub.isSingle(oDS.Tables[0].Rows[i]["HUseLife"]);

                    pp.HWHID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HWHID"]);
                    pp.HSCWHID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSCWHID"]);
                    pp.HSPID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSPID"]);
                    pp.HSCSPID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSCSPID"]);
                    pp.HSPGroupID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSPGroupID"]);
                    
                    DetailColl.Add(pp);
                }

                // Success message passed back to the caller.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored in sReturn before the exception is rethrown, so a caller
                // that catches it can still read the text.
                sReturn = e.Message;
                throw (e);
            }
        }

        /// <summary>
        /// 审核单据
        /// </summary>
        /// <param name="lngBillKey">单据HInterID</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Name of the current user, recorded as the checker.
                string sName = ClsPub.CurUserName;
                string sDate = ClsPub.GetServerDate(-1);

                // A null user name is written as an empty string, and single quotes are doubled so
                // that the name stays inside its SQL literal; for example, O'Neil is written as
                // O''Neil.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + (sName ?? "").Replace("'", "''") + "',HCheckDate='" +
                            sDate + "' Where HInterID=" + lngBillKey.ToString());
                // Returns true whether or not any row matched the given HInterID.
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion 自定义方法结束

    }
}

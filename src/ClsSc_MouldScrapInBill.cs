/*
 * Loads and saves one mould scrap-in bill, stored as a header row in Sc_MouldStockBillMain and
 * detail rows in Sc_MouldStockBillSub, both keyed by HInterID. ShowBill reads the header into
 * omodel and the detail lines into DetailColl, so callers read those public fields after it
 * returns true. AddBill_PDA works the other way: the caller fills omodel first, then one
 * transaction removes any header with the same HInterID, runs a stored procedure with that ID and
 * the bill number, and inserts a new header. String values written by AddBill_PDA pass through
 * SqlStr before they are concatenated into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsSc_MouldScrapInBill:ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the bill currently held. ShowBill overwrites its fields and AddBill_PDA reads
        /// them, so it must be filled before saving.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// Detail lines of the loaded bill in HEntryID order. ShowBill clears and refills it on
        /// each successful load; AddBill_PDA never reads it.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();

        public ClsSc_MouldScrapInBill()
        {
            // The base class gets the table names and report title; only the first sub-table key
            // is set, and the other three are blank.
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具报废入库单";
            // BillType and HBillSubType carry the same code, and AddBill_PDA writes both into the
            // header row it inserts.
            BillType = "3831";
            HBillSubType = "3831";
        }

        ~ClsSc_MouldScrapInBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each quote, so O'Brien
        /// becomes O''Brien. Null becomes an empty string, so a missing field is saved as '' rather
        /// than NULL.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 显示单据
        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                // The key is a long, so it is appended as digits without quotes.
                DataSet n = (oCn as Pub_Class.ClsSqlHelper).RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                // With no header row the method reports through sReturn and returns false without
                // touching DetailColl, which keeps any lines an earlier call loaded.
                if (n.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Columns are converted by name through ClsPub helpers. Audit dates for check,
                // close, delete and update are kept as trimmed strings, while HDate goes through
                // isDate.
                omodel.HYear = ClsPub.isLong(n.Tables[0].Rows[0]["HYear"]); omodel.HPeriod = ClsPub.isLong(n.Tables[0].Rows[0]["HPeriod"]); omodel.HBillType = ClsPub.isStrNull(n.Tables[0].Rows[0]["HBillType"]); omodel.HBillSubType = ClsPub.isStrNull(n.Tables[0].Rows[0]["HBillSubType"]); omodel.HInterID = ClsPub.isLong(n.Tables[0].Rows[0]["HInterID"]); omodel.HDate = ClsPub.isDate(n.Tables[0].Rows[0]["HDate"]); omodel.HBillNo = n.Tables[0].Rows[0]["HBillNo"].ToString().Trim(); omodel.HBillStatus = ClsPub.isInt(n.Tables[0].Rows[0]["HBillStatus"]); omodel.HCheckItemNowID = ClsPub.isLong(n.Tables[0].Rows[0]["HCheckItemNowID"]); omodel.HCheckItemNextID = ClsPub.isLong(n.Tables[0].Rows[0]["HCheckItemNextID"]); omodel.HCheckFlowID = ClsPub.isLong(n.Tables[0].Rows[0]["HCheckFlowID"]); omodel.HRemark = n.Tables[0].Rows[0]["HRemark"].ToString().Trim(); omodel.HBackDate = n.Tables[0].Rows[0]["HBackDate"].ToString().Trim(); omodel.HBacker = n.Tables[0].Rows[0]["HBacker"].ToString().Trim(); omodel.HCheckDate = n.Tables[0].Rows[0]["HCheckDate"].ToString().Trim(); omodel.HChecker = n.Tables[0].Rows[0]["HChecker"].ToString().Trim(); omodel.HMaker = n.Tables[0].Rows[0]["HMaker"].ToString().Trim(); omodel.HMakeDate = n.Tables[0].Rows[0]["HMakeDate"].ToString().Trim(); omodel.HUpDateDate = n.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim(); omodel.HUpDater = n.Tables[0].Rows[0]["HUpDater"].ToString().Trim(); omodel.HCloseDate = n.Tables[0].Rows[0]["HCloseDate"].ToString().Trim(); omodel.HCloseMan = n.Tables[0].Rows[0]["HCloseMan"].ToString().Trim(); omodel.HCloseType = ClsPub.isBool(n.Tables[0].Rows[0]["HCloseType"]); omodel.HDeleteDate = n.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim(); omodel.HDeleteMan = n.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(n.Tables[0].Rows[0]["HSupID"]); omodel.HWHID = ClsPub.isLong(n.Tables[0].Rows[0]["HWHID"]); omodel.HSCWHID = ClsPub.isLong(n.Tables[0].Rows[0]["HSCWHID"]); omodel.HEmpID = ClsPub.isLong(n.Tables[0].Rows[0]["HEmpID"]); omodel.HManagerID = ClsPub.isLong(n.Tables[0].Rows[0]["HManagerID"]); omodel.HSecManagerID = ClsPub.isLong(n.Tables[0].Rows[0]["HSecManagerID"]); omodel.HKeeperID = ClsPub.isLong(n.Tables[0].Rows[0]["HKeeperID"]); omodel.HDeptID = ClsPub.isLong(n.Tables[0].Rows[0]["HDeptID"]); omodel.HExplanation = ClsPub.isStrNull(n.Tables[0].Rows[0]["HExplanation"]); omodel.HInnerBillNo = ClsPub.isStrNull(n.Tables[0].Rows[0]["HInnerBillNo"]); omodel.HRedBlueFlag = ClsPub.isBool(n.Tables[0].Rows[0]["HRedBlueFlag"]);

                DataSet m = (oCn as Pub_Class.ClsSqlHelper).RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");
                // Clearing first stops lines from a previously shown bill from piling up when the
                // same object shows several bills.
                DetailColl.Clear();
                for (int i = 0; i < m.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldStockBillSub omodelSub = new ClsSc_MouldStockBillSub();
                    omodelSub.HInterID = ClsPub.isLong(m.Tables[0].Rows[i]["HInterID"]); omodelSub.HEntryID = ClsPub.isLong(m.Tables[0].Rows[i]["HEntryID"]); omodelSub.HSourceInterID = ClsPub.isLong(m.Tables[0].Rows[i]["HSourceInterID"]); omodelSub.HSourceEntryID = ClsPub.isLong(m.Tables[0].Rows[i]["HSourceEntryID"]); omodelSub.HSourceBillType = m.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim(); omodelSub.HSourceBillNo = m.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim(); omodelSub.HRelationQty = ClsPub.isDoule(m.Tables[0].Rows[i]["HRelationQty"]); omodelSub.HRelationMoney = ClsPub.isDoule(m.Tables[0].Rows[i]["HRelationMoney"]); omodelSub.HCloseMan = ClsPub.isStrNull(m.Tables[0].Rows[i]["HCloseMan"]); omodelSub.HCloseType = ClsPub.isBool(m.Tables[0].Rows[i]["HCloseType"]); omodelSub.HEntryCloseDate = ClsPub.isDate(m.Tables[0].Rows[i]["HEntryCloseDate"]); omodelSub.HRemark = m.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Price, money, unit rate and life values go through isSingle while quantities
                    // use isDoule, so prices and amounts are held in single precision.
                    omodelSub.HMaterID = ClsPub.isLong(m.Tables[0].Rows[i]["HMaterID"]); omodelSub.HPropertyID = ClsPub.isLong(m.Tables[0].Rows[i]["HPropertyID"]); omodelSub.HSecUnitID = ClsPub.isLong(m.Tables[0].Rows[i]["HSecUnitID"]); omodelSub.HSecUnitRate = ClsPub.isSingle(m.Tables[0].Rows[i]["HSecUnitRate"]); omodelSub.HUnitID = ClsPub.isLong(m.Tables[0].Rows[i]["HUnitID"]); omodelSub.HQtyMust = ClsPub.isDoule(m.Tables[0].Rows[i]["HQtyMust"]); omodelSub.HQty = ClsPub.isDoule(m.Tables[0].Rows[i]["HQty"]); omodelSub.HPrice = ClsPub.isSingle(m.Tables[0].Rows[i]["HPrice"]); omodelSub.HMoney = ClsPub.isSingle(m.Tables[0].Rows[i]["HMoney"]); omodelSub.HWHID = ClsPub.isLong(m.Tables[0].Rows[i]["HWHID"]); omodelSub.HSCWHID = ClsPub.isLong(m.Tables[0].Rows[i]["HSCWHID"]); omodelSub.HSPID = ClsPub.isLong(m.Tables[0].Rows[i]["HSPID"]); omodelSub.HSCSPID = ClsPub.isLong(m.Tables[0].Rows[i]["HSCSPID"]); omodelSub.HSPGroupID = ClsPub.isLong(m.Tables[0].Rows[i]["HSPGroupID"]); omodelSub.HBatchNo = ClsPub.isStrNull(m.Tables[0].Rows[i]["HBatchNo"]); omodelSub.HDesignLife = ClsPub.isSingle(m.Tables[0].Rows[i]["HDesignLife"]); omodelSub.HLeaveLife = ClsPub.isSingle(m.Tables[0].Rows[i]["HLeaveLife"]); omodelSub.HUseLife = ClsPub.isSingle(m.Tables[0].Rows[i]["HUseLife"]); omodelSub.HUseLifeQty = ClsPub.isDoule(m.Tables[0].Rows[i]["HUseLifeQty"]);
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is set before rethrowing, so a caller that catches the exception
                // still finds it in sReturn.
                sReturn = e.Message;
                throw (e);
            }

        }
        #endregion

        #region PDA新增单据
        public bool AddBill_PDA( ref string sReturn)
        {
            // Everything after BeginTran runs in one transaction. The header with this HInterID is
            // deleted, the stored procedure runs with the ID and the escaped bill number, and a
            // new header is inserted, so saving an existing ID replaces its header instead of
            // colliding. HDate and HMakeDate come from the server's getdate(), HMaker from the
            // current user name, and HRedBlueFlag through BoolToString.
            try
            {
                (oCn as Pub_Class.ClsSqlHelper).BeginTran();
                (oCn as Pub_Class.ClsSqlHelper).RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                (oCn as Pub_Class.ClsSqlHelper).RunProc("EXEC h_p_Sc_MouldScrapInBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");
                (oCn as Pub_Class.ClsSqlHelper).RunProc("Insert Into Sc_MouldStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(ClsPub.CurUserName) + "',getdate(), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                sReturn = "新增单据成功！";
                (oCn as Pub_Class.ClsSqlHelper).Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rollback also undoes the delete, so a failed save leaves the old header in
                // place. The exception is rethrown after sReturn is set.
                sReturn = e.Message;
                (oCn as Pub_Class.ClsSqlHelper).RollBack();
                throw (e);
            }
        }
        #endregion
    }
}

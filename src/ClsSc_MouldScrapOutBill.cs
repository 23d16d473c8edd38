/*
 * Loads and saves a mould out bill that uses the same header and detail tables as the scrap-in
 * bill, and adds two lookups. The constructor gives this class its own bill type. AddBill_PDA
 * writes that type into each header it inserts, but ShowBill loads by HInterID alone. ShowBill
 * fills omodel and DetailColl. AddBill_PDA saves omodel in one transaction: it deletes the header
 * with the same ID, runs the out-bill stored procedure, and inserts a new header. Compared with
 * the in bill, the header here skips HSCWHID, HEmpID and HSecManagerID, and detail lines skip
 * HUseLife and HUseLifeQty. Add1 totals HUseLIfe for one material, and
 * get_MouldProdOutInfoByBarCode builds a detail line from a barcode lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsSc_MouldScrapOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill currently held. ShowBill fills it and AddBill_PDA reads it, so
        /// callers set it before saving.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// Detail lines of the loaded bill in HEntryID order, rebuilt by each successful ShowBill.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();

        /// <summary>
        /// Points the base class at the shared stock tables and sets BillType and HBillSubType to
        /// one code, which AddBill_PDA writes into each header it inserts.
        /// </summary>
        public ClsSc_MouldScrapOutBill()
        {
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具处理出库单";
            BillType = "3832";
            HBillSubType = "3832";
        }

        ~ClsSc_MouldScrapOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value fits in a quoted SQL literal. Null becomes an
        /// empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // There is no bill type filter, so any header in the shared table with this ID is
                // shown, including one saved by the in bill.
                DataSet n = (oCn as Pub_Class.ClsSqlHelper).RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                // When no header is found the method returns false with a message and leaves
                // DetailColl as it was.
                if (n.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(n.Tables[0].Rows[0]["HYear"]); omodel.HPeriod = ClsPub.isLong(n.Tables[0].Rows[0]["HPeriod"]); omodel.HBillType = ClsPub.isStrNull(n.Tables[0].Rows[0]["HBillType"]); omodel.HBillSubType = ClsPub.isStrNull(n.Tables[0].Rows[0]["HBillSubType"]); omodel.HInterID = ClsPub.isLong(n.Tables[0].Rows[0]["HInterID"]); omodel.HDate = ClsPub.isDate(n.Tables[0].Rows[0]["HDate"]); omodel.HBillNo = n.Tables[0].Rows[0]["HBillNo"].ToString().Trim(); omodel.HBillStatus = ClsPub.isInt(n.Tables[0].Rows[0]["HBillStatus"]); omodel.HCheckItemNowID = ClsPub.isLong(n.Tables[0].Rows[0]["HCheckItemNowID"]); omodel.HCheckItemNextID = ClsPub.isLong(n.Tables[0].Rows[0]["HCheckItemNextID"]); omodel.HCheckFlowID = ClsPub.isLong(n.Tables[0].Rows[0]["HCheckFlowID"]); omodel.HRemark = n.Tables[0].Rows[0]["HRemark"].ToString().Trim(); omodel.HBackDate = n.Tables[0].Rows[0]["HBackDate"].ToString().Trim(); omodel.HBacker = n.Tables[0].Rows[0]["HBacker"].ToString().Trim(); omodel.HCheckDate = n.Tables[0].Rows[0]["HCheckDate"].ToString().Trim(); omodel.HChecker = n.Tables[0].Rows[0]["HChecker"].ToString().Trim(); omodel.HMaker = n.Tables[0].Rows[0]["HMaker"].ToString().Trim(); omodel.HMakeDate = n.Tables[0].Rows[0]["HMakeDate"].ToString().Trim(); omodel.HUpDateDate = n.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim(); omodel.HUpDater = n.Tables[0].Rows[0]["HUpDater"].ToString().Trim(); omodel.HCloseDate = n.Tables[0].Rows[0]["HCloseDate"].ToString().Trim(); omodel.HCloseMan = n.Tables[0].Rows[0]["HCloseMan"].ToString().Trim(); omodel.HCloseType = ClsPub.isBool(n.Tables[0].Rows[0]["HCloseType"]); omodel.HDeleteDate = n.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim(); omodel.HDeleteMan = n.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // HSCWHID, HEmpID and HSecManagerID are not read here, so those omodel fields keep
                // whatever values they had before this call.
                omodel.HSupID = ClsPub.isLong(n.Tables[0].Rows[0]["HSupID"]); omodel.HWHID = ClsPub.isLong(n.Tables[0].Rows[0]["HWHID"]);omodel.HManagerID = ClsPub.isLong(n.Tables[0].Rows[0]["HManagerID"]); omodel.HKeeperID = ClsPub.isLong(n.Tables[0].Rows[0]["HKeeperID"]); omodel.HDeptID = ClsPub.isLong(n.Tables[0].Rows[0]["HDeptID"]); omodel.HExplanation = ClsPub.isStrNull(n.Tables[0].Rows[0]["HExplanation"]); omodel.HInnerBillNo = ClsPub.isStrNull(n.Tables[0].Rows[0]["HInnerBillNo"]); omodel.HRedBlueFlag = ClsPub.isBool(n.Tables[0].Rows[0]["HRedBlueFlag"]);

                DataSet m = (oCn as Pub_Class.ClsSqlHelper).RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");
                // Clearing first keeps lines from a previously shown bill out of the list.
                DetailColl.Clear();
                for (int i = 0; i < m.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldStockBillSub omodelSub = new ClsSc_MouldStockBillSub();
                    omodelSub.HInterID = ClsPub.isLong(m.Tables[0].Rows[i]["HInterID"]); omodelSub.HEntryID = ClsPub.isLong(m.Tables[0].Rows[i]["HEntryID"]); omodelSub.HSourceInterID = ClsPub.isLong(m.Tables[0].Rows[i]["HSourceInterID"]); omodelSub.HSourceEntryID = ClsPub.isLong(m.Tables[0].Rows[i]["HSourceEntryID"]); omodelSub.HSourceBillType = m.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim(); omodelSub.HSourceBillNo = m.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim(); omodelSub.HRelationQty = ClsPub.isDoule(m.Tables[0].Rows[i]["HRelationQty"]); omodelSub.HRelationMoney = ClsPub.isDoule(m.Tables[0].Rows[i]["HRelationMoney"]); omodelSub.HCloseMan = ClsPub.isStrNull(m.Tables[0].Rows[i]["HCloseMan"]); omodelSub.HCloseType = ClsPub.isBool(m.Tables[0].Rows[i]["HCloseType"]); omodelSub.HEntryCloseDate = ClsPub.isDate(m.Tables[0].Rows[i]["HEntryCloseDate"]); omodelSub.HRemark = m.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // HUseLife and HUseLifeQty are not read, so each new line keeps its default
                    // values for them.
                    omodelSub.HMaterID = ClsPub.isLong(m.Tables[0].Rows[i]["HMaterID"]); omodelSub.HPropertyID = ClsPub.isLong(m.Tables[0].Rows[i]["HPropertyID"]); omodelSub.HSecUnitID = ClsPub.isLong(m.Tables[0].Rows[i]["HSecUnitID"]); omodelSub.HSecUnitRate = ClsPub.isSingle(m.Tables[0].Rows[i]["HSecUnitRate"]); omodelSub.HUnitID = ClsPub.isLong(m.Tables[0].Rows[i]["HUnitID"]); omodelSub.HQtyMust = ClsPub.isDoule(m.Tables[0].Rows[i]["HQtyMust"]); omodelSub.HQty = ClsPub.isDoule(m.Tables[0].Rows[i]["HQty"]); omodelSub.HPrice = ClsPub.isSingle(m.Tables[0].Rows[i]["HPrice"]); omodelSub.HMoney = ClsPub.isSingle(m.Tables[0].Rows[i]["HMoney"]); omodelSub.HWHID = ClsPub.isLong(m.Tables[0].Rows[i]["HWHID"]); omodelSub.HSCWHID = ClsPub.isLong(m.Tables[0].Rows[i]["HSCWHID"]); omodelSub.HSPID = ClsPub.isLong(m.Tables[0].Rows[i]["HSPID"]); omodelSub.HSCSPID = ClsPub.isLong(m.Tables[0].Rows[i]["HSCSPID"]); omodelSub.HSPGroupID = ClsPub.isLong(m.Tables[0].Rows[i]["HSPGroupID"]); omodelSub.HBatchNo = ClsPub.isStrNull(m.Tables[0].Rows[i]["HBatchNo"]); omodelSub.HDesignLife = ClsPub.isSingle(m.Tables[0].Rows[i]["HDesignLife"]); omodelSub.HLeaveLife = ClsPub.isSingle(m.Tables[0].Rows[i]["HLeaveLife"]); 
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // sReturn carries the message even though the exception is rethrown.
                sReturn = e.Message;
                throw (e);
            }

        }

        #region 获取模具寿命
        /// <summary>
        /// Sums HUseLIfe over every detail row with the given material ID in Sc_MouldStockBillSub,
        /// across every bill stored there, with no bill type or date filter. For example, two rows
        /// for one material with 100 and 250 give 350. Any exception returns -1, so callers can
        /// tell a failed query from a zero total.
        /// </summary>
        public Int64 Add1(Int64 HMould)
        {
            try
            {
                DataSet n = (oCn as Pub_Class.ClsSqlHelper).RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                // SUM without GROUP BY returns one row even when no rows match, so a material with
                // no rows goes on to the next line with a NULL total and does not take this
                // branch.
                if (n.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isLong(n.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion
        #endregion

        #region PDA新增单据
        public bool AddBill_PDA(ref string sReturn)
        {
            // Inside one transaction the header with this HInterID is deleted, the out-bill stored
            // procedure runs with the ID and the escaped bill number, and a new header is
            // inserted. The column list here leaves out HSCWHID, HEmpID and HSecManagerID. Dates
            // come from getdate() and the maker from the current user name.
            try
            {
                (oCn as Pub_Class.ClsSqlHelper).BeginTran();
                (oCn as Pub_Class.ClsSqlHelper).RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                (oCn as Pub_Class.ClsSqlHelper).RunProc("EXEC h_p_Sc_MouldScrapOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");
                (oCn as Pub_Class.ClsSqlHelper).RunProc("Insert Into Sc_MouldStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(ClsPub.CurUserName) + "',getdate(), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString()  + "," + omodel.HManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                sReturn = "新增单据成功！";
                (oCn as Pub_Class.ClsSqlHelper).Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rollback also undoes the delete, so a failed save keeps the previous header. The
                // exception is then rethrown.
                sReturn = e.Message;
                (oCn as Pub_Class.ClsSqlHelper).RollBack();
                throw (e);
            }
        }
        #endregion

        /// <summary>
        /// 条码信息
        /// </summary>
        /// <param name="sBarCode"></param>
        /// <returns></returns>
        public  ClsSc_MouldStockBillSub get_MouldProdOutInfoByBarCode(string sBarCode)
        {
            // Runs the barcode stored procedure and maps its first row into a new detail line. The
            // procedure's HAmount column becomes HMoney, and the barcode itself is copied into
            // HBarCode. Only money, price, quantity, batch, material and barcode are set; all
            // other fields keep their defaults.
            try
            {
                ClsSc_MouldStockBillSub oBillSub = new ClsSc_MouldStockBillSub();
                // ClsPub.sExeReturnInfo is passed by ref, so the helper can write into that shared
                // status text.
                DataSet dsTemp = (oCn as Pub_Class.ClsSqlHelper).RunProcReturn("exec h_p_Sc_MouldProdOutInfoByBarCode '" + SqlStr(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // A null result and an empty table both give null, as does the catch path, so
                // callers check for null only.
                if (dsTemp == null || dsTemp.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                oBillSub.HMoney = ClsPub.isSingle(dsTemp.Tables[0].Rows[0]["HAmount"]);
                oBillSub.HPrice = ClsPub.isSingle(dsTemp.Tables[0].Rows[0]["HPrice"]);
                oBillSub.HQty = ClsPub.isDoule(dsTemp.Tables[0].Rows[0]["HQty"]);
                oBillSub.HBarCode = sBarCode;
                oBillSub.HBatchNo = dsTemp.Tables[0].Rows[0]["HBatchNo"].ToString();
                oBillSub.HMaterID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HMaterID"]);
                return oBillSub;
            }catch(Exception e)
            {
                // The failure text is appended rather than assigned, so earlier messages in the
                // shared field are kept.
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + e.Message;
                return null;
            }
        }
    }
}

/*
 * Loads and deletes an outsourced-process stock-out bill (委外工序出库单), whose bill type and subtype
 * are both "1233", held in the same Kf_ICStockBillMain and Kf_ICStockBillSub tables as the
 * stock-in bill. The constructor sets the base class's table keys and type codes. ShowBill copies
 * the header into omodel and each detail row into DetailColl for the caller to read. DeleteBill
 * runs a different stored procedure from the in-bill and then the inherited header and detail
 * deletes, inside one transaction on oCn that is committed only when all three succeed.
 */
using System;
using System.Collections.Generic;
using DBUtility;
//引用pub命名空间
using Pub_Class;
using System.Data;
using Model;

namespace DAL
{
    /// <summary>
    /// 委外工序出库单
    /// </summary>
    public class ClsKf_EntrustProcOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last loaded bill. ShowBill reuses this instance and overwrites its fields
        /// rather than making a new one.
        /// </summary>
        public ClsKf_EntrustProcOutBillMain omodel = new ClsKf_EntrustProcOutBillMain();
        /// <summary>
        /// 单据体
        /// </summary>
        public List<ClsKf_EntrustProcOutBillSub> DetailColl = new List<ClsKf_EntrustProcOutBillSub>();
        public ClsKf_EntrustProcOutBill()
        {
            // These keys and the table names queried in ShowBill must stay in step. Only the type
            // codes 1233 separate these bills from the 1232 in-bills stored in the same tables.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "委外工序出库单";
            BillType = "1233";
            HBillSubType = "1233";
        }
        /// <summary>
        /// Clears the detail list reference when the object is collected. Nothing is written to the
        /// database.
        /// </summary>
        ~ClsKf_EntrustProcOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Yields false only when no header row matches the key. An empty detail result still
        /// yields true, with DetailColl left empty. Only the first header row is mapped.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // With key 2002 the query text is "Select * from Kf_ICStockBillMain Where
                // HInterID=2002". Because the key is a long, it always formats as digits.
                DataSet myds = (DataSet)oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                if (myds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(myds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(myds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(myds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(myds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(myds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(myds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = myds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(myds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(myds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(myds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(myds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = myds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Null columns read with ToString().Trim() become empty strings, because
                // DBNull.Value.ToString() returns String.Empty. This is how the check, back, close
                // and delete dates are kept here as text.
                omodel.HBackDate = myds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = myds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = myds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = myds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = myds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = myds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = myds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = myds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = myds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = myds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(myds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = myds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = myds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(myds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(myds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(myds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(myds.Tables[0].Rows[0]["HEmpID"]);
                // The column HManagerID feeds the property spelled HMangerID. Both spellings must
                // be kept as they are.
                omodel.HMangerID = ClsPub.isLong(myds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(myds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(myds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(myds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(myds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(myds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(myds.Tables[0].Rows[0]["HRedBlueFlag"]);
                //单据体
                myds = (DataSet)oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Clearing first keeps repeated ShowBill calls on one object from piling up lines
                // from earlier bills.
                DetailColl.Clear();
                // Each detail row becomes one ClsKf_EntrustProcOutBillSub, kept in the order the
                // query returns the rows.
                for (int i = 0; i < myds.Tables[0].Rows.Count; i++)
                {
                    ClsKf_EntrustProcOutBillSub omodelsub = new ClsKf_EntrustProcOutBillSub();
                    omodelsub.HInterID = ClsPub.isLong(myds.Tables[0].Rows[i]["HInterID"]);
                    omodelsub.HEntryID = ClsPub.isLong(myds.Tables[0].Rows[i]["HEntryID"]);
                    omodelsub.HSourceInterID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelsub.HSourceEntryID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelsub.HSourceBillType = myds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelsub.HSourceBillNo = myds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelsub.HRelationQty = ClsPub.isDoule(myds.Tables[0].Rows[i]["HRelationQty"]);
                    omodelsub.HRelationMoney = ClsPub.isDoule(myds.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelsub.HCloseMan = ClsPub.isStrNull(myds.Tables[0].Rows[i]["HCloseMan"]);
                    omodelsub.HCloseType = ClsPub.isBool(myds.Tables[0].Rows[i]["HCloseType"]);
                    omodelsub.HEntryCloseDate = ClsPub.isDate(myds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelsub.HRemark = myds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelsub.HMaterID = ClsPub.isLong(myds.Tables[0].Rows[i]["HMaterID"]);
                    omodelsub.HPropertyID = ClsPub.isLong(myds.Tables[0].Rows[i]["HPropertyID"]);
                    omodelsub.HSecUnitID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSecUnitID"]);
                    // HSecUnitRate is read as a single, unlike the double-precision quantity,
                    // price and money fields below.
                    omodelsub.HSecUnitRate = ClsPub.isSingle(myds.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelsub.HProcID = ClsPub.isLong(myds.Tables[0].Rows[i]["HProcID"]);
                    omodelsub.HUnitID = ClsPub.isLong(myds.Tables[0].Rows[i]["HUnitID"]);
                    omodelsub.HQtyMust = ClsPub.isDoule(myds.Tables[0].Rows[i]["HQtyMust"]);
                    omodelsub.HQty = ClsPub.isDoule(myds.Tables[0].Rows[i]["HQty"]);
                    omodelsub.HPrice = ClsPub.isDoule(myds.Tables[0].Rows[i]["HPrice"]);
                    omodelsub.HMoney = ClsPub.isDoule(myds.Tables[0].Rows[i]["HMoney"]);
                    omodelsub.HWHID = ClsPub.isLong(myds.Tables[0].Rows[i]["HWHID"]);
                    omodelsub.HSCWHID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSCWHID"]);
                    omodelsub.HSPID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSPID"]);
                    omodelsub.HSCSPID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSCSPID"]);
                    omodelsub.HSPGroupID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelsub.HBatchNo = ClsPub.isStrNull(myds.Tables[0].Rows[i]["HBatchNo"]);
                    omodelsub.HPOOrderInterID = ClsPub.isLong(myds.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelsub.HPOOrderEntryID = ClsPub.isLong(myds.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelsub.HPOOrderBillNo = ClsPub.isStrNull(myds.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelsub.HSeOrderInterID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelsub.HSeOrderEntryID = ClsPub.isLong(myds.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelsub.HSeOrderBillNo = ClsPub.isStrNull(myds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(omodelsub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // sReturn receives the error text before the exception is rethrown, so the caller
                // gets both.
                sReturn = e.Message;
                throw e;
            }
        }

        /// <summary>
        /// Unlike the in-bill, this calls h_p_Kf_EntrustProcInUpdateToProcessReportListDelete. It
        /// does so before the base deletes, so the bill's rows are still present while the
        /// procedure runs. All steps run inside the same transaction.
        /// </summary>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_Kf_EntrustProcInUpdateToProcessReportListDelete " + lngBillKey.ToString());
                base.DeleteBillMain(lngBillKey);
                base.DeleteBillSub(lngBillKey);
                sReturn = "删除单据成功！";
                // The success text is assigned before Commit. A failing Commit replaces it with
                // the exception message in the catch block.
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                // A failure in the procedure or in either delete rolls back all three steps
                // together, then the exception propagates to the caller.
                oCn.RollBack();
                throw err;
            }
        }
    }
}

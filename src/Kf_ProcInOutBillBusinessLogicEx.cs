/*
 * Two stock bills, an in-process goods receipt and issue, and a building-number setting are
 * handled here. Both bill classes set their table names, report title and type code "1230" or
 * "1231" in the constructor. Their ShowBill loads one header row from Kf_ICStockBillMain into
 * omodel and every matching row from Kf_ICStockBillSub into DetailColl, both matched by HInterID.
 * ClsGy_Building_Ctl writes the Gy_Building table from its oModel inside transactions, with text
 * values quote-escaped by SqlText. After any child is added or changed, it also sets the parent
 * row's HEndflag to 0.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    #region 在制品入库单
    /// <summary>
    /// 在制品入库单
    /// </summary>
    public class ClsKf_ProcInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded by ShowBill, filled field by field and never recreated,
        /// so a column not mapped below keeps its earlier value.
        /// </summary>
        public ClsKf_ProcInBillMain omodel = new ClsKf_ProcInBillMain();
        /// <summary>单据明细集合</summary>
        public List<ClsKf_ProcInBillSub> DetailColl = new List<ClsKf_ProcInBillSub>();

        /// <summary>
        /// The inherited keys name the header table and the detail table, and the bill type "1230"
        /// separates this bill from the issue bill, which uses the same two tables.
        /// </summary>
        public ClsKf_ProcInBill()
        {
            // Only one detail table is used, so the other sub-table keys are left empty.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "在制品入库单";
            // BillType and HBillSubType share the same code for this bill.
            BillType = "1230";
            HBillSubType = "1230";
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and just drops the reference
        /// to the detail list.
        /// </summary>
        ~ClsKf_ProcInBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回值</param>
        /// <returns>True：成功 False：失败</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long turned into text, so the WHERE clause always gets a plain
                // number, e.g. 1024 gives "Where HInterID=1024".
                DataSet MyDs = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // On a miss, the method returns false before any field is touched, so omodel and
                // DetailColl still hold whatever an earlier call loaded.
                if (MyDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is read, on the assumption that HInterID is unique in the
                // header table.
                omodel.HYear = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MyDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MyDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(MyDs.Tables[0].Rows[0]["HDate"]);
                // Text columns read with ToString().Trim() come back as an empty string for DBNull
                // and lose leading and trailing spaces.
                omodel.HBillNo = MyDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MyDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MyDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = MyDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MyDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MyDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MyDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MyDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MyDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MyDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MyDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MyDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MyDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(MyDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MyDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MyDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // The fields from here on belong to this bill: process, supplier, two warehouse
                // IDs, staff, department, an explanation, an inner number and the red/blue flag.
                omodel.HProcID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HProcID"]);
                omodel.HSupID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(MyDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(MyDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(MyDs.Tables[0].Rows[0]["HRedBlueFlag"]);

                // Detail rows are matched on the same HInterID as the header.
                DataSet MyDsSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // The list is cleared before it is filled, so loading a second bill does not
                // append its lines to the first bill's lines.
                DetailColl.Clear();
                // Each row becomes a new ClsKf_ProcInBillSub in query order. A header with no
                // detail rows leaves the list empty and the call still succeeds.
                for (int i = 0; i < MyDsSub.Tables[0].Rows.Count; i++)
                {
                    ClsKf_ProcInBillSub o1 = new ClsKf_ProcInBillSub();
                    o1.HInterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HInterID"]);
                    o1.HEntryID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HEntryID"]);
                    o1.HSourceInterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    o1.HSourceEntryID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    o1.HSourceBillType = MyDsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    o1.HSourceBillNo = MyDsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    o1.HRelationQty = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HRelationQty"]);
                    o1.HRelationMoney = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    o1.HCloseMan = ClsPub.isStrNull(MyDsSub.Tables[0].Rows[i]["HCloseMan"]);
                    o1.HCloseType = ClsPub.isBool(MyDsSub.Tables[0].Rows[i]["HCloseType"]);
                    o1.HEntryCloseDate = ClsPub.isDate(MyDsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    o1.HRemark = MyDsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    o1.HMaterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HMaterID"]);
                    o1.HPropertyID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HPropertyID"]);
                    o1.HSecUnitID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSecUnitID"]);
                    o1.HSecUnitRate = ClsPub.isSingle(MyDsSub.Tables[0].Rows[i]["HSecUnitRate"]);
                    o1.HUnitID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HUnitID"]);
                    o1.HQtyMust = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HQtyMust"]);
                    o1.HQty = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HQty"]);
                    o1.HPrice = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HPrice"]);
                    o1.HMoney = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HMoney"]);
                    o1.HWHID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HWHID"]);
                    o1.HSCWHID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSCWHID"]);
                    o1.HSPID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSPID"]);
                    o1.HSCSPID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSCSPID"]);
                    o1.HSPGroupID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSPGroupID"]);
                    o1.HBatchNo = ClsPub.isStrNull(MyDsSub.Tables[0].Rows[i]["HBatchNo"]);
                    o1.HPOOrderInterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    o1.HPOOrderEntryID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    o1.HPOOrderBillNo = ClsPub.isStrNull(MyDsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    o1.HSeOrderInterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    o1.HSeOrderEntryID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    o1.HSeOrderBillNo = ClsPub.isStrNull(MyDsSub.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(o1);
                }


                // Success is reported only after the header and all detail rows have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Because sReturn is passed by ref, the caller's variable holds the error text
                // even though the exception is thrown again.
                sReturn = e.Message;
                throw e;
            }
        }
    }
    #endregion

    #region 在制品出库单
    /// <summary>
    /// 在制品出库单
    /// </summary>
    public class ClsKf_ProcOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last loaded issue bill, overwritten field by field by ShowBill in the same
        /// way as the receipt bill's omodel.
        /// </summary>
        public ClsKf_ProcOutBillMain omodel = new ClsKf_ProcOutBillMain();
        /// <summary>单据明细集合</summary>
        public List<ClsKf_ProcOutBillSub> DetailColl = new List<ClsKf_ProcOutBillSub>();

        /// <summary>
        /// Uses the same header and detail tables as the receipt bill, told apart only by type code
        /// "1231" and the report title.
        /// </summary>
        public ClsKf_ProcOutBill()
        {
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "在制品出库单";
            // BillType and HBillSubType share the code "1231".
            BillType = "1231";
            HBillSubType = "1231";
        }

        /// <summary>
        /// Only clears the detail list reference when the object is finalized.
        /// </summary>
        ~ClsKf_ProcOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回值</param>
        /// <returns>True：成功 False：失败</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header lookup filters only on HInterID, not on the bill type.
                DataSet MyDs = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // When no header row is found, the method returns false and nothing loaded before
                // is cleared.
                if (MyDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MyDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MyDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(MyDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = MyDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MyDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MyDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = MyDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MyDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MyDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MyDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MyDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MyDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MyDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MyDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MyDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MyDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(MyDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MyDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MyDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HProcID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HProcID"]);
                omodel.HSupID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(MyDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(MyDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(MyDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(MyDs.Tables[0].Rows[0]["HRedBlueFlag"]);

                // The same HInterID picks out the detail lines, and rows come back in whatever
                // order the query returns them.
                DataSet MyDsSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Clearing first keeps lines from an earlier ShowBill call out of this bill.
                DetailColl.Clear();
                for (int i = 0; i < MyDsSub.Tables[0].Rows.Count; i++)
                {
                    ClsKf_ProcOutBillSub o1 = new ClsKf_ProcOutBillSub();
                    o1.HInterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HInterID"]);
                    o1.HEntryID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HEntryID"]);
                    o1.HSourceInterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    o1.HSourceEntryID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    o1.HSourceBillType = MyDsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    o1.HSourceBillNo = MyDsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    o1.HRelationQty = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HRelationQty"]);
                    o1.HRelationMoney = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    o1.HCloseMan = ClsPub.isStrNull(MyDsSub.Tables[0].Rows[i]["HCloseMan"]);
                    o1.HCloseType = ClsPub.isBool(MyDsSub.Tables[0].Rows[i]["HCloseType"]);
                    o1.HEntryCloseDate = ClsPub.isDate(MyDsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    o1.HRemark = MyDsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    o1.HMaterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HMaterID"]);
                    o1.HPropertyID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HPropertyID"]);
                    o1.HSecUnitID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSecUnitID"]);
                    o1.HSecUnitRate = ClsPub.isSingle(MyDsSub.Tables[0].Rows[i]["HSecUnitRate"]);
                    o1.HUnitID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HUnitID"]);
                    o1.HQtyMust = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HQtyMust"]);
                    o1.HQty = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HQty"]);
                    o1.HPrice = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HPrice"]);
                    o1.HMoney = ClsPub.isDoule(MyDsSub.Tables[0].Rows[i]["HMoney"]);
                    o1.HWHID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HWHID"]);
                    o1.HSCWHID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSCWHID"]);
                    o1.HSPID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSPID"]);
                    o1.HSCSPID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSCSPID"]);
                    o1.HSPGroupID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSPGroupID"]);
                    o1.HBatchNo = ClsPub.isStrNull(MyDsSub.Tables[0].Rows[i]["HBatchNo"]);
                    o1.HPOOrderInterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    o1.HPOOrderEntryID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    o1.HPOOrderBillNo = ClsPub.isStrNull(MyDsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    o1.HSeOrderInterID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    o1.HSeOrderEntryID = ClsPub.isLong(MyDsSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    o1.HSeOrderBillNo = ClsPub.isStrNull(MyDsSub.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    // Each ClsKf_ProcOutBillSub is added only after all of its columns have been
                    // mapped.
                    DetailColl.Add(o1);
                }


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored in the ref argument before the exception is thrown again
                // to the caller.
                sReturn = e.Message;
                throw e;
            }
        }
    }
    #endregion
}

namespace DAL
{
    #region 楼号设置
    /// <summary>
    /// Maintains a tree of building numbers in Gy_Building, where each row points to its parent
    /// through HParentID and has HEndflag cleared once it gains a child.
    /// </summary>
    public class ClsGy_Building_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Number the record had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so
        /// the caller must set it before calling.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// This connection carries the transactions opened in AddNew and ModifyByID and the query
        /// in HavParentCode.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Building_Model oModel = new Model.ClsGy_Building_Model();

        /// <summary>
        /// The oModel made by the field initializer is replaced here with a new one.
        /// </summary>
        public ClsGy_Building_Ctl()
        {
            MvarItemKey = "Gy_Building";
            MvarReportTitle = "楼号设置";
            oModel = new Model.ClsGy_Building_Model ();
        }

        /// <summary>
        /// Doubles every single quote so a value fits inside a quoted SQL literal, e.g. A'1 becomes
        /// A''1. Null is returned as is and turns into an empty literal '' when concatenated.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update share one transaction, so either both rows
                // change or neither does.
                this.oCn.BeginTran();
                this.oCn.RunProc 
                    (
                    "Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HCollectID)  Values('" +
                    SqlText(oModel .HNumber) + "','" + 
                    SqlText(oModel .HName) + "','" + 
                    SqlText(oModel .HHelpCode) + "','" + 
                    SqlText(oModel .HShortNumber) + "'," + 
                    oModel .HParentID.ToString() + "," +
                    oModel .HLevel.ToString() + "," +
                    Convert.ToString(oModel .HEndFlag ? 1 : 0) + "," +
                    Convert.ToString(oModel .HStopflag ? 1 : 0) + ",'" + 
                    SqlText(oModel .HRemark) + "'," + 
                    oModel .HCollectID.ToString () + ")", 
                    ref ClsPub.sExeReturnInfo
                    );
                // Marks the parent as having children by setting its HEndflag to 0. For HParentID
                // 5, row 5 is updated.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // The commit is reached only if both statements ran without an exception.
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failed statement rolls back everything done since BeginTran, and the exception
                // goes on to the caller.
                this.oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 根据ID修改
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                // The field update, the number procedure and the parent flag change run as one
                // unit.
                this.oCn.BeginTran();
                // Every editable column is rewritten from oModel, with booleans stored as 1 or 0,
                // for the row whose HItemID is sItemID.
                this.oCn.RunProc("Update " + MvarItemKey +
                                    " set  HNumber='" + SqlText(oModel .HNumber) + "',HName='" + SqlText(oModel .HName) + "',HShortNumber='" + SqlText(oModel .HShortNumber) +
                                        "',HHelpCode='" + SqlText(oModel .HHelpCode) + "',HLevel=" + oModel .HLevel.ToString() + ",HParentID=" + oModel .HParentID.ToString() +
                                        ",HEndflag=" + Convert.ToString(oModel .HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel .HStopflag ? 1 : 0) + ",HCollectID="+
                                        oModel .HCollectID.ToString()+ 
                                       ",HRemark= '" + SqlText(oModel .HRemark) +  "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Passes the table name, the new number and the old number, each number given a
                // trailing dot. For example, HNumber "01.02" and HOldNumber "01.01" send '01.02.'
                // and '01.01.'.
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel .HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the update, so a changed HParentID has its new parent marked with
                // HEndflag 0.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel .HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Any failing step undoes the field update and the procedure call together before
                // the exception is thrown again.
                this.oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 检验上级代码是否存在
        /// </summary>
        /// <param name="sCode"></param>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Looks for a row that is not stopped, has the number sCode, and is not the record
                // with ID sItemID.
                DataSet MyDs = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No match returns false and leaves oModel unchanged.
                if (MyDs.Tables[0].Rows.Count == 0) return false;
                // On a match, oModel.HItemID is overwritten with the first matching row's ID.
                // Callers then see that ID in oModel, not the one they set.
                oModel .HItemID = Convert.ToInt64(MyDs.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception ex)
            {
                // The exception goes on to the caller unchanged, and no transaction is involved in
                // this read.
                throw ex;
            }
        }
    }
    #endregion
}

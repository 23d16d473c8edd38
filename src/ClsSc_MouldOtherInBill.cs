/*
 * Loads and saves a mould "other inbound" stock bill, which is kept as one header row in
 * Sc_MouldStockBillMain and detail rows in Sc_MouldStockBillSub, all joined by HInterID. The
 * constructor sets the table keys, report title and bill type codes for the ClsXt_BaseBill base
 * class. ShowBill reads one header row into omodel and rebuilds DetailColl from the detail rows in
 * HEntryID order. AddBill_PDA writes omodel back inside a single transaction: it deletes the
 * existing header row, runs a stored procedure with the interior id and bill number, then inserts
 * a new header row. The caller must fill omodel, including HInterID, before calling AddBill_PDA,
 * and that method never reads DetailColl.
 */
#region  命名空间

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Pub_Class;
using Model;

#endregion

namespace DAL
{
    /// <summary>
    /// 模具其他入库单
    /// </summary>
    public class ClsSc_MouldOtherInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header state shared by both methods. ShowBill fills it from the database, and
        /// AddBill_PDA reads it to build the insert.
        /// </summary>
        public Model.ClsSc_MouldStockBillMain omodel = new Model.ClsSc_MouldStockBillMain();
        /// <summary>
        /// Detail lines of the bill last shown. ShowBill clears and refills this list, and nothing
        /// in this class writes it back to the database.
        /// </summary>
        public List<Model.ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();
        
        public ClsSc_MouldOtherInBill()
        {
            // Only one detail table is named, and the second to fourth detail keys are set to
            // empty strings.
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具其他入库单";
            // AddBill_PDA writes these two codes into the HBillType and HBillSubType columns, so
            // omodel.HBillType and omodel.HBillSubType are not used when saving.
            BillType = "3827";
            HBillSubType = "3827";
        }

        /// <summary>
        /// The finalizer only drops the reference to the detail list and releases nothing else.
        /// </summary>
        ~ClsSc_MouldOtherInBill()       
        {
            DetailColl = null;
        }

        #region *  线上单据操作

        /// <summary>
        /// 显示模具其他入库单
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">操作返回信息</param>
        /// <returns>是否成功</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Any failure in the queries or the field conversions lands in the catch below.
            try
            {
                // lngBillKey is a long, so the concatenated filter contains only digits. For
                // example, 1005 gives "Where HInterID=1005".
                DataSet kdset = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                // If no header row matches, the method returns false and leaves omodel and
                // DetailColl as an earlier load left them.
                if (kdset.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;

                }
                // Numeric, date and boolean columns go through the ClsPub converters, and text
                // columns are read as strings.
                omodel.HYear = ClsPub.isLong(kdset.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(kdset.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(kdset.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(kdset.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(kdset.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = kdset.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(kdset.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = kdset.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Unlike HDate, which goes through isDate, these date columns are kept as trimmed
                // text. A DBNull cell becomes an empty string through ToString.
                omodel.HBackDate = kdset.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = kdset.Tables[0].Rows[0]["HBacker"].ToString().Trim();

                omodel.HCheckDate = kdset.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = kdset.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = kdset.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = kdset.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = kdset.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = kdset.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = kdset.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = kdset.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(kdset.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = kdset.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = kdset.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(kdset.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(kdset.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(kdset.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(kdset.Tables[0].Rows[0]["HRedBlueFlag"]);

                //显示单据明细
                DataSet mmset = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");
                // The list is cleared before filling so that lines from a previously shown bill do
                // not stay mixed with this one.
                DetailColl.Clear();
                for (int i = 0; i < mmset.Tables[0].Rows.Count; i++)
                {
                    // One model is built per detail row, in the HEntryID order given by the query.
                    Model.ClsSc_MouldStockBillSub xx = new Model.ClsSc_MouldStockBillSub();
                    xx.HInterID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HInterID"]);
                    xx.HEntryID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HEntryID"]);
                    xx.HSourceInterID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HSourceInterID"]);
                    xx.HSourceEntryID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HSourceEntryID"]);
                    xx.HSourceBillType = mmset.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    xx.HSourceBillNo = mmset.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    xx.HRelationQty = ClsPub.isDoule(mmset.Tables[0].Rows[i]["HRelationQty"]);
                    xx.HRelationMoney = ClsPub.isDoule(mmset.Tables[0].Rows[i]["HRelationMoney"]);
                    xx.HCloseMan = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HCloseMan"]);
                    xx.HCloseType = ClsPub.isBool(mmset.Tables[0].Rows[i]["HCloseType"]);
                    xx.HEntryCloseDate = ClsPub.isDate(mmset.Tables[0].Rows[i]["HEntryCloseDate"]);
                    xx.HRemark = mmset.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    xx.HMaterID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HMaterID"]);
                    xx.HPropertyID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HPropertyID"]);
                    xx.HSecUnitID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HSecUnitID"]);
                    // The unit rate, price and money are read with isSingle, while quantities are
                    // read with isDoule.
                    xx.HSecUnitRate = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HSecUnitRate"]);
                    xx.HUnitID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HUnitID"]);
                    xx.HQtyMust = ClsPub.isDoule(mmset.Tables[0].Rows[i]["HQtyMust"]);
                    xx.HQty = ClsPub.isDoule(mmset.Tables[0].Rows[i]["HQty"]);
                    xx.HPrice = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HPrice"]);
                    xx.HMoney = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HMoney"]);
                    xx.HWHID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HWHID"]);
                    xx.HSCWHID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HSCWHID"]);
                    xx.HSPID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HSPID"]);
                    xx.HSCSPID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HSCSPID"]);
                    xx.HSPGroupID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HSPGroupID"]);
                    xx.HBatchNo = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HBatchNo"]);
                    xx.HDesignLife = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HDesignLife"]);
                    xx.HLeaveLife = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HLeaveLife"]);
                    xx.HUseLife = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HUseLife"]);
                    xx.HUseLifeQty = ClsPub.isDoule(mmset.Tables[0].Rows[i]["HUseLifeQty"]);
                    xx.HNewLifeQty = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HNewLifeQty"]);
                    xx.HNewModel = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HNewModel"]);
                    xx.HWallThickness = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HWallThickness"]);
                    xx.HHardness = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HHardness"]);
                    xx.HLastProdModel = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HLastProdModel"]);
                    xx.HDiameter = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HDiameter"]);
                    xx.HBackFlag = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HBackFlag"]);
                    xx.HNowModel = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HNowModel"]);
                    xx.HNowLife = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HNowLife"]);
                    xx.HMouldType = ClsPub.isLong(mmset.Tables[0].Rows[i]["HMouldType"]);
                    xx.HInitModel = ClsPub.isStrNull(mmset.Tables[0].Rows[i]["HInitModel"]);
                    xx.HInitDesignLife = ClsPub.isSingle(mmset.Tables[0].Rows[i]["HInitDesignLife"]);
                    xx.HLifeUnitID = ClsPub.isLong(mmset.Tables[0].Rows[i]["HLifeUnitID"]);

                    // The index in DetailColl follows the query order, not the HEntryID value
                    // itself.
                    DetailColl.Add(xx);
                }

                // The method also succeeds when the bill has no detail rows, and DetailColl is
                // then empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored in sReturn and the exception is still rethrown, so the
                // caller gets both.
                sReturn = ex.Message;
                throw (ex);
            }
        }

        #endregion

        #region 新加操作

        /// <summary>
        /// pda函数
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            // The delete, the stored procedure call and the insert all run on oCn inside the
            // transaction started below.
            try
            {
                // The transaction lets the delete of the old header row, the stored procedure and
                // the new insert commit or roll back together. Without it, a failed insert would
                // leave the bill with no header row.
                oCn.BeginTran();

                //删除以前的数据
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                //主表数据
                oCn.RunProc("EXEC h_p_Sc_MouldOtherInBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                // HDate and HMakeDate are both set by the server's getdate(), not from
                // omodel.HDate, and HMaker comes from ClsPub.CurUserName. Checker, closer and
                // deleter columns are not listed, so the new row gets whatever the table gives
                // them by default. HRedBlueFlag is written through ClsPub.BoolToString.
                oCn.RunProc(
                    "Insert Into Sc_MouldStockBillMain " +
                    "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate," +
                    "   HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) " +
                    "  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "',getdate(), " +
                    "  " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(ClsPub.CurUserName) + "',getdate(), " +
                    "  " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," +
                    "  " + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " +
                    "  " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");


                // sReturn is set before Commit. If Commit throws, the catch block overwrites it
                // with the exception message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The rollback undoes the delete as well as any partial insert, and the exception
                // is then rethrown to the caller.
                oCn.RollBack();
                throw (ex);
            }
        }

        /// <summary>
        /// Prepares a value for use inside a quoted SQL literal. Null becomes an empty string, and
        /// each single quote is doubled, so a'b becomes a''b and is read back as one quote.
        /// </summary>
        private static string SqlStr(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion

    }
}

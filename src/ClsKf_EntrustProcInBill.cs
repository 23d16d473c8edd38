/*
 * Loads and deletes an outsourced-process stock-in bill (委外工序入库单), whose bill type and subtype are
 * both "1232", held in the stock tables Kf_ICStockBillMain and Kf_ICStockBillSub. The constructor
 * points the base bill class at those tables and sets the type codes. ShowBill fills the public
 * fields omodel (header) and DetailColl (lines), which callers read after it returns true.
 * DeleteBill runs a stored procedure for the bill and then the inherited header and detail
 * deletes, all inside one transaction on the shared connection oCn, and rolls the whole set back
 * if any step throws.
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
    /// 委外工序入库单
    /// </summary>
    public class ClsKf_EntrustProcInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill. The same instance is reused and its
        /// fields are overwritten on each call, so a caller holding a reference to it sees the new
        /// values.
        /// </summary>
        public ClsKf_EntrustProcInBillMain omodel = new ClsKf_EntrustProcInBillMain();
        /// <summary>
        /// 单据体
        /// </summary>
        public List<ClsKf_EntrustProcInBillSub> DetailColl = new List<ClsKf_EntrustProcInBillSub>();
        public ClsKf_EntrustProcInBill()
        {
            // The item keys name the same two tables that ShowBill queries directly. The out-bill
            // class uses these same tables too, so BillType and HBillSubType are what tell the two
            // kinds of bill apart.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "委外工序入库单";
            BillType = "1232";
            HBillSubType = "1232";
        }
        /// <summary>
        /// Only drops the reference to the detail list when the object is collected. It does no
        /// database work.
        /// </summary>
        ~ClsKf_EntrustProcInBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message only when the header query returns no rows. A
        /// bill that has a header but no detail rows returns true with an empty DetailColl. Only
        /// row 0 of the header result is read.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so the filter is a plain numeric literal. For key 1001 the
                // text becomes "... Where HInterID=1001".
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
                // DBNull.Value.ToString() is an empty string, so a null date column read this way
                // ends up in omodel as empty text. HDate, by contrast, goes through ClsPub.isDate.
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
                // The model property is spelled HMangerID while the column is HManagerID. Renaming
                // either side breaks this mapping.
                omodel.HMangerID = ClsPub.isLong(myds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(myds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(myds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(myds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(myds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(myds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(myds.Tables[0].Rows[0]["HRedBlueFlag"]);
                //单据体
                myds = (DataSet)oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // The list is cleared before filling, so calling ShowBill twice on one object
                // replaces the earlier bill's lines instead of appending to them.
                DetailColl.Clear();
                for (int i = 0; i < myds.Tables[0].Rows.Count; i++)
                {
                    // One new line object is made per row. Lines are added in whatever order the
                    // query returns them, since no ORDER BY is given.
                    ClsKf_EntrustProcInBillSub omodelsub = new ClsKf_EntrustProcInBillSub();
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
                    // The secondary unit rate is read as single precision, while quantities, price
                    // and money use doubles.
                    omodelsub.HSecUnitRate = ClsPub.isSingle(myds.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelsub.HUnitID = ClsPub.isLong(myds.Tables[0].Rows[i]["HUnitID"]);
                    omodelsub.HProcID = ClsPub.isLong(myds.Tables[0].Rows[i]["HProcID"]);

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
                // The message is written to the ref parameter before the rethrow, so a caller that
                // catches the exception can still read it from sReturn.
                sReturn = e.Message;
                throw e;
            }
        }

        /// <summary>
        /// The order of steps matters. The stored procedure runs first, while the bill's header and
        /// detail rows still exist, and only then do the inherited header and detail deletes run.
        /// All three share the transaction opened on oCn.
        /// </summary>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_Kf_EntrustProcInUpdateToProcOutDelete " + lngBillKey.ToString());
                base.DeleteBillMain(lngBillKey);
                base.DeleteBillSub(lngBillKey);
                sReturn = "删除单据成功！";
                // sReturn is set before Commit. If Commit throws, the catch block overwrites it
                // with the error text.
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                // Rolling back undoes the procedure's changes and any delete that already ran. The
                // exception is then rethrown so the caller also sees the failure.
                oCn.RollBack();
                throw err;
            }
        }
    }
}

/*
 * Loads one bill of this kind by its HInterID: the header row from Kf_MateOutRequestBillMain goes
 * into omodel and the detail rows from Kf_MateOutRequestBillSub go into DetailColl. It also
 * records card numbers in Kf_MateOutRequestCardNo. CXCardNo reports whether any card row already
 * exists for a bill, and AddCardNo inserts one row inside a transaction. AddCardNo does no
 * existence check of its own, so a second card for the same bill is refused only when CXCardNo is
 * consulted first. Every query runs through the oCn connection inherited from ClsXt_BaseBill.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using System.Data.SqlClient;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsKf_MateOutRequestBill : ClsXt_BaseBill
    {

        //主表
        public Model.ClsKf_MateOutRequestBillMain omodel = new Model.ClsKf_MateOutRequestBillMain();
        //明细表1
        public List<Model.ClsKf_MateOutRequestBillSub> DetailColl = new List<Model.ClsKf_MateOutRequestBillSub>();

        //构造函数
        public ClsKf_MateOutRequestBill()
        {
            // These are the table keys handed to the base class: the header table, a single detail
            // table, and empty strings for the second to fourth detail slots.
            MvarItemKeySub = "Kf_MateOutRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_MateOutRequestBillMain";
            MvarReportTitle = "生产领料单";
            // The bill type and the subtype are set to the same code.
            BillType = "1214";
            HBillSubType = "1214";
        }
        ~ClsKf_MateOutRequestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// lngBillKey is matched against HInterID. When no header row exists, the method returns
        /// false with a message before either list is touched, so omodel and DetailColl still hold
        /// whatever an earlier call loaded. On success both are overwritten. On an exception,
        /// sReturn receives the message and the exception is rethrown, so the caller gets both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                // The key is a long, so it is concatenated without quotes. Only Rows[0] is read,
                // so if several header rows shared one HInterID, only the first would be used.
                DataSet dsMain = (DataSet)oCn.RunProcReturn("Select * from Kf_MateOutRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_MateOutRequestBillMain");
                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }





                // Typed fields pass through the ClsPub converters. Text fields use
                // ToString().Trim(), which turns a DBNull column into an empty string.
                omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // HBackDate, HCheckDate, HMakeDate and the other audit dates are kept as trimmed
                // text, while HDate is converted with isDate.
                omodel.HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HICCard = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HICCard"]);

                
                // This query has no ORDER BY, so the order of DetailColl is whatever order the
                // database returns rows in.
                DataSet ds = (DataSet)oCn.RunProcReturn("Select * from Kf_MateOutRequestBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_MateOutRequestBillSub");
                // Clearing first stops rows from an earlier bill from staying in the list. For
                // example, showing a 3-line bill and then a 2-line bill leaves 2 entries, not 5.
                DetailColl.Clear();
                // If the bill has no detail rows, DetailColl stays empty and the method still
                // reports success.
                for (Int32 i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_MateOutRequestBillSub oDetail = new Model.ClsKf_MateOutRequestBillSub();
                    oDetail.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oDetail.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWHID"]);
                    oDetail.HDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HDate"]);
                    // Each line keeps two source references, HPOOrder and HICMO, each stored as an
                    // inter id, an entry id and a bill number.
                    oDetail.HPOOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oDetail.HPOOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oDetail.HPOOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oDetail.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    oDetail.HICMOEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOEntryID"]);
                    oDetail.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    DetailColl.Add(oDetail);
                }

              

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is set before the rethrow so that a caller catching the exception can
                // still read the message.
                sReturn = ex.Message;
                throw ex;
            }

        }

        /// <summary>
        /// Writes one card-number row for a bill. The method returns true or throws; it never
        /// returns false.
        /// </summary>
        public bool AddCardNo(Int32 HInterID, string HCardNo, ref string sReturn)
        {
            try
            {
                // Even a single insert is wrapped in a transaction, so a failure rolls back before
                // the exception is rethrown.
                oCn.BeginTran();
                // Values are inserted by position (id, card, 0), so the column order of
                // Kf_MateOutRequestCardNo must match. A null card becomes an empty string, and
                // each quote is doubled so that A'B is written as 'A''B' and stays one SQL
                // literal.
                oCn.RunProc("insert into Kf_MateOutRequestCardNo values(" + HInterID.ToString()
                                                                    + ",'" + (HCardNo ?? "").Replace("'", "''") + "',0)");
                sReturn = "写卡成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Returns false with a message when at least one card row exists for HInterID. Otherwise
        /// it returns true and leaves sReturn unchanged. It has no try/catch, so database errors
        /// reach the caller without any message in sReturn.
        /// </summary>
        public bool CXCardNo(Int32 HInterID,  ref string sReturn)
        {
            DataSet ds = new DataSet();
            // The empty DataSet created on the line above is replaced here by the query result.
            ds = (DataSet)oCn.RunProcReturn("select * from Kf_MateOutRequestCardNo where HInterID=" + HInterID.ToString(),"Kf_MateOutRequestCardNo");
            if (ds.Tables[0].Rows.Count > 0)
            {
                sReturn = "申请单已存在卡号，不允许写卡！";
                return false;
            }
            else
                return true;
        }
    }
}

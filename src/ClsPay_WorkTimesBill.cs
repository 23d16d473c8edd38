/*
 * Loads one attendance report bill from the database into memory. The constructor fills the
 * inherited table keys, report title and the bill type and sub-type code 2203. ShowBill reads the
 * header row from Pay_WorkTimesBillMain into omodel, then the detail rows from
 * Pay_WorkTimesBillSub into DetailColl. Both queries use the same lngBillKey as HInterID. ShowBill
 * must run before either field is read, and each call overwrites the previous bill's data in
 * place.
 */
using System;
using Pub_Class;
using System.Windows.Forms;
using System.Data;
using DAL;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsPay_WorkTimesBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill loaded last. The same instance is reused and overwritten field by
        /// field on every successful load.
        /// </summary>
        public ClsPay_WorkTimesBillMain omodel = new ClsPay_WorkTimesBillMain();
        /// <summary>
        /// Attendance lines of the bill loaded last, ordered by HEntryID. The list is replaced only
        /// after a header row is found.
        /// </summary>
        public System.Collections.Generic.List<ClsPay_WorkTimesBillSub> DetailColl = new System.Collections.Generic.List<ClsPay_WorkTimesBillSub>();
        /// <summary>
        /// Only the main and detail item keys are set. The second to fourth detail keys stay empty,
        /// and the type codes are both 2203.
        /// </summary>
        public ClsPay_WorkTimesBill()
        {
            MvarItemKeySub = "Pay_WorkTimesBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = ""; 
            MvarItemKeySub4 = ""; 
            MvarItemKey = "Pay_WorkTimesBillMain";
            MvarReportTitle = "考勤汇报单";
            BillType = "2203";
            HBillSubType = "2203";
           
        }
        ~ClsPay_WorkTimesBill()
        {
            DetailColl = null;
            
        }
        /// <summary>
        /// Returns true after loading, and returns false with a not-found message when there is no
        /// header row for lngBillKey. Other failures are copied into sReturn and rethrown, so
        /// callers must handle both the return value and exceptions.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //显示表头
                DataSet ds = oCn.RunProcReturn("Select * from Pay_WorkTimesBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_WorkTimesBillMain");
                // Only row 0 is used afterwards. This early return comes before DetailColl.Clear,
                // so the previous bill's header and lines remain in place.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // The ClsPub helpers convert typed columns. Text columns read with
                // ToString().Trim() yield an empty string for DBNull. A misspelled or missing
                // column throws, which sends control to the catch block.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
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
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                // On this bill, HPayType is kept as text and HSaveType as a boolean.
                omodel.HPayType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPayType"]);
                omodel.HSaveType = ClsPub.isBool(ds.Tables[0].Rows[0]["HSaveType"]);

                //显示表身
                DataSet ds2 = oCn.RunProcReturn("Select * from Pay_WorkTimesBillSub Where HInterID=" + lngBillKey.ToString()+" order by HEntryID ", "Pay_WorkTimesBillSub");
                // Clearing happens only after the header check passed, so a not-found result
                // leaves earlier lines untouched.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    // A fresh object per row keeps each attendance line independent in DetailColl.
                    ClsPay_WorkTimesBillSub omodelSub = new ClsPay_WorkTimesBillSub();
                    omodelSub.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HEmpID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEmpID"]);
                    // Rate, hours and day figures are converted as single-precision values.
                    omodelSub.HEmpRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HEmpRate"]);
                    omodelSub.HPMTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HPMTimes"]);
                    omodelSub.HAMTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HAMTimes"]);
                    omodelSub.HBaseTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HBaseTimes"]);
                    omodelSub.HBaseDays = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HBaseDays"]);
                    omodelSub.HOverTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HOverTimes"]);
                    omodelSub.HOverDays = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HOverDays"]);
                    omodelSub.HLeaveTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HLeaveTimes"]);
                    omodelSub.HLeaveDays = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HLeaveDays"]);
                    // Late, early, outing and absence counts are read as longs, while each
                    // matching duration stays single-precision.
                    omodelSub.HLateQty = ClsPub.isLong(ds2.Tables[0].Rows[i]["HLateQty"]);
                    omodelSub.HLateTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HLateTimes"]);
                    omodelSub.HEarlyQty = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEarlyQty"]);
                    omodelSub.HEarlyTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HEarlyTimes"]);
                    omodelSub.HOutForEmpQty = ClsPub.isLong(ds2.Tables[0].Rows[i]["HOutForEmpQty"]);
                    omodelSub.HOutForEmpTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HOutForEmpTimes"]);
                    omodelSub.HOutForComQty = ClsPub.isLong(ds2.Tables[0].Rows[i]["HOutForComQty"]);
                    omodelSub.HOutForComTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HOutForComTimes"]);
                    omodelSub.HAbsentDays = ClsPub.isLong(ds2.Tables[0].Rows[i]["HAbsentDays"]);
                    omodelSub.HRestFlag = ClsPub.isBool(ds2.Tables[0].Rows[i]["HRestFlag"]);
                    omodelSub.HSchClassID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSchClassID"]);
                    omodelSub.HCTPrjID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HCTPrjID"]);
                    omodelSub.HWorkTypeID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWorkTypeID"]);
                    omodelSub.HPayMoney = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HPayMoney"]);
                    omodelSub.HMoney = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HMoney"]);
                    // Appended in query order. Zero detail rows still counts as a successful load
                    // with an empty list.
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // Filling sReturn before the rethrow lets a caller that catches the exception
                // still read the message.
                sReturn = err.Message;
                throw err;
            }
        }
    }
}

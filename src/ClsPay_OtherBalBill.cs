/*
 * Loads one bill from Pay_OtherBalBillMain and its line rows from Pay_OtherBalBillSub into omodel
 * and DetailColl. It follows the same steps as the group bill loader but reads a single detail
 * table. The header carries an employee ID next to group and department, and no money totals;
 * amounts live only in the line rows. ShowBill reads the header first, returns false when it is
 * missing, and otherwise reloads the lines. omodel and DetailColl describe the requested bill only
 * after ShowBill has returned true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 工资结算单--其他
    /// </summary>
    public class ClsPay_OtherBalBill : ClsXt_BaseBill
    {
      
        /// <summary>
        /// Header of the last bill loaded, filled field by field. This class never replaces the
        /// object, so after a not-found result it keeps the previous values.
        /// </summary>
        public ClsPay_OtherBalBillMain omodel = new ClsPay_OtherBalBillMain();
        /// <summary>
        /// Line rows of the loaded bill in HEntryID order, cleared before each load.
        /// </summary>
        public List<Model.ClsPay_OtherBalBillSub> DetailColl = new List<Model.ClsPay_OtherBalBillSub>();

        /// <summary>
        /// Only MvarItemKeySub names a detail table; the other sub keys stay empty, matching the
        /// single detail query in ShowBill. The bill type and the sub type share one code.
        /// </summary>
        public ClsPay_OtherBalBill()
        {
            MvarItemKeySub = "Pay_OtherBalBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_OtherBalBillMain";
            MvarReportTitle = "工资结算单（其他）";
            BillType = "2206";
            HBillSubType = "2206";
        }
        ~ClsPay_OtherBalBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is written into the SQL as a number, and only row 0 of the result is
                // used.
                DataSet ds = oCn.RunProcReturn("Select * from Pay_OtherBalBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_OtherBalBillMain");
                if (ds.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }
                #region //主表
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // HDate goes through isDate, while the audit dates below stay trimmed strings,
                // where a database null becomes an empty string.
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
                // The header holds HEmpID in addition to group and department. HPayType is read as
                // a long.
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HPayType = ClsPub.isLong(ds.Tables[0].Rows[0]["HPayType"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion
                #region //子表
                // Uses the same key as the header query, ordered by HEntryID so list order follows
                // entry order.
                DataSet DataSetSub = oCn.RunProcReturn("Select * from Pay_OtherBalBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Pay_OtherBalBillSub");
                // Cleared only after the header was found, so a failed lookup leaves the previous
                // lines in place.
                DetailColl.Clear();
                for (int i = 0; i < DataSetSub.Tables[0].Rows.Count; i++)
                {
                    ClsPay_OtherBalBillSub pSub = new ClsPay_OtherBalBillSub();
                    pSub.HInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HInterID"]);
                    pSub.HEntryID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HEntryID"]);
                    pSub.HSourceInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HSourceInterID"]);
                    pSub.HSourceEntryID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    pSub.HSourceBillType = DataSetSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    pSub.HSourceBillNo = DataSetSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    pSub.HRelationQty = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HRelationQty"]);
                    pSub.HRelationMoney = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HRelationMoney"]);
                    pSub.HCloseMan = ClsPub.isStrNull(DataSetSub.Tables[0].Rows[i]["HCloseMan"]);
                    pSub.HCloseType = ClsPub.isBool(DataSetSub.Tables[0].Rows[i]["HCloseType"]);
                    pSub.HEntryCloseDate = ClsPub.isDate(DataSetSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    pSub.HRemark = DataSetSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    pSub.HMaterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HMaterID"]);
                    pSub.HProcID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcID"]);
                    // Each line has its own HEmpID, read separately from the header's HEmpID;
                    // nothing here compares the two.
                    pSub.HEmpID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HEmpID"]);
                    // Times, quantity, price and money are taken as stored. HMoney is not
                    // recomputed from HQty and HPrice.
                    pSub.HTimes = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HTimes"]);
                    pSub.HQty = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HQty"]);
                    pSub.HPrice = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HPrice"]);
                    pSub.HMoney = ClsPub.isDoule(DataSetSub.Tables[0].Rows[i]["HMoney"]);
                    // Production order, process report and process plan links are copied as stored
                    // IDs and bill numbers.
                    pSub.HICMOInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HICMOInterID"]);
                    pSub.HICMOBillNo = ClsPub.isStrNull(DataSetSub.Tables[0].Rows[i]["HICMOBillNo"]);
                    pSub.HProcReportInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcReportInterID"]);
                    pSub.HProcReportEntryID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcReportEntryID"]);
                    pSub.HProcReportBillNo = ClsPub.isStrNull(DataSetSub.Tables[0].Rows[i]["HProcReportBillNo"]);
                    pSub.HProcPlanInterID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcPlanInterID"]);
                    pSub.HProcPlanEntryID = ClsPub.isLong(DataSetSub.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    pSub.HProcPlanBillNo = ClsPub.isStrNull(DataSetSub.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    this.DetailColl.Add(pSub);
                #endregion
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Because sReturn is passed by ref, the caller sees the exception message even
                // though the exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }
        
    }
}

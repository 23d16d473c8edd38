/*
 * Loads and approves one patrol inspection bill, which is stored as a header row in
 * QC_PatrolProcCheckBillMain and detail rows in QC_PatrolProcCheckBillSub, linked by HInterID. The
 * constructor sets these table names and the bill codes on fields inherited from ClsXt_BaseBill.
 * ShowBill fills the public omodel and DetailColl fields, which form the state callers read
 * afterwards. CheckBill writes the checker and date to the header through MvarItemKey without
 * refreshing omodel. Besides the common bill columns, the header carries HICMO and HProcExch
 * reference fields, and each detail line holds a check item, a standard and ten note columns.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// ClsQC_PatrolProcCheckBill	巡检单
    /// </summary>
    public class ClsQC_PatrolProcCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill. It is one instance whose fields each load
        /// overwrites.
        /// </summary>
        public ClsQC_PatrolProcCheckBillMain omodel = new ClsQC_PatrolProcCheckBillMain();
        /// <summary>
        /// Detail lines of the last loaded bill, ordered by HEntryID. ShowBill refills the list
        /// only after the header is found.
        /// </summary>
        public List<ClsQC_PatrolProcCheckBillSub> DetailColl = new List<ClsQC_PatrolProcCheckBillSub>();

        /// <summary>
        /// MvarItemKey is the header table that CheckBill updates, and MvarItemKeySub is the only
        /// detail table. Sub2 to Sub4 are set to empty.
        /// </summary>
        public ClsQC_PatrolProcCheckBill()
        {
            MvarItemKeySub = "QC_PatrolProcCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "QC_PatrolProcCheckBillMain";
            MvarReportTitle = "巡检单";
            BillType = "7506";
            HBillSubType = "7506";
        }

        ~ ClsQC_PatrolProcCheckBill()
        {
            DetailColl = null;
        }

        #region 添加代码

        /// <summary>
        /// Reads the header by HInterID, then the detail lines; for key 8 the header SQL ends in
        /// Where HInterID=8. If no header row is found, it returns false with a not-found message
        /// and leaves omodel and DetailColl as they were. On an exception it sets sReturn to the
        /// message and rethrows, so a failure reaches the caller as an exception, not as false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet objDS = oCn.RunProcReturn("Select * from QC_PatrolProcCheckBillMain " +
                " Where HInterID=" + lngBillKey.ToString(), "QC_PatrolProcCheckBillMain");
                if (objDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned row is used. Columns read through ToString().Trim() give
                // an empty string for a database null.
                omodel.HInterID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = objDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(objDS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(objDS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(objDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = objDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(objDS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = objDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = objDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = objDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = objDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = objDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = objDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = objDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = objDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = objDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = objDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = objDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = objDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // These header columns belong to this bill type only. The two HICMO and HProcExch
                // pairs carry an ID, a bill number and a quantity each, plus an entry ID for
                // HProcExch. Any new header column needs its own assignment here, because omodel
                // is filled field by field.
                omodel.HSourceID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HSourceID"]);
                omodel.HICMOInterID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HICMOQty = ClsPub.isLong(objDS.Tables[0].Rows[0]["HICMOQty"]);
                omodel.HProcExchInterID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchEntryID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HProcExchEntryID"]);
                omodel.HProcExchBillNo = ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HProcExchBillNo"]);
                omodel.HProcExchQty = ClsPub.isLong(objDS.Tables[0].Rows[0]["HProcExchQty"]);
                omodel.HMaterID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HMaterID"]);
                omodel.HFirstCheckEmp = ClsPub.isLong(objDS.Tables[0].Rows[0]["HFirstCheckEmp"]);

                // The detail query runs after omodel is filled. If it throws, omodel already shows
                // the new bill while DetailColl keeps the earlier lines.
                DataSet objDS1 = oCn.RunProcReturn("Select * from QC_PatrolProcCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "QC_PatrolProcCheckBillSub");

                // Cleared here, not at the start, so a not-found header leaves the previous lines
                // in place.
                DetailColl.Clear();
                for (int i = 0; i < objDS1.Tables[0].Rows.Count; i++)
                {
                    // Builds one ClsQC_PatrolProcCheckBillSub per row and adds it in HEntryID
                    // order.
                    ClsQC_PatrolProcCheckBillSub objBillSub = new ClsQC_PatrolProcCheckBillSub();
                    objBillSub.HInterID = ClsPub.isLong(objDS1.Tables[0].Rows[i]["HInterID"]);
                    objBillSub.HBillNo_bak = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HBillNo_bak"]);
                    objBillSub.HEntryID = ClsPub.isLong(objDS1.Tables[0].Rows[i]["HEntryID"]);
                    objBillSub.HCloseMan = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HCloseMan"]);
                    objBillSub.HEntryCloseDate = ClsPub.isDate(objDS1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    objBillSub.HCloseType = ClsPub.isBool(objDS1.Tables[0].Rows[i]["HCloseType"]);
                    objBillSub.HRemark = objDS1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    objBillSub.HSourceInterID = ClsPub.isLong(objDS1.Tables[0].Rows[i]["HSourceInterID"]);
                    objBillSub.HSourceEntryID = ClsPub.isLong(objDS1.Tables[0].Rows[i]["HSourceEntryID"]);
                    objBillSub.HSourceBillType = objDS1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    objBillSub.HSourceBillNo = objDS1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    objBillSub.HRelationQty = ClsPub.isDoule(objDS1.Tables[0].Rows[i]["HRelationQty"]);
                    objBillSub.HRelationMoney = ClsPub.isDoule(objDS1.Tables[0].Rows[i]["HRelationMoney"]);
                    // Only the check item ID is read here; unlike the outgoing inspection detail,
                    // no HQCCheckClassID column is read.
                    objBillSub.HQCCheckItemID = ClsPub.isLong(objDS1.Tables[0].Rows[i]["HQCCheckItemID"]);
                    objBillSub.HQCStd = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCStd"]);
                    // HQCNote1 to HQCNote10 are copied one to one from columns of the same names.
                    // A further note column would need both a property on
                    // ClsQC_PatrolProcCheckBillSub and its own line here.
                    objBillSub.HQCNote1 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote1"]);
                    objBillSub.HQCNote2 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote2"]);
                    objBillSub.HQCNote3 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote3"]);
                    objBillSub.HQCNote4 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote4"]);
                    objBillSub.HQCNote5 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote5"]);
                    objBillSub.HQCNote6 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote6"]);
                    objBillSub.HQCNote7 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote7"]);
                    objBillSub.HQCNote8 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote8"]);
                    objBillSub.HQCNote9 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote9"]);
                    objBillSub.HQCNote10 = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCNote10"]);
                    DetailColl.Add(objBillSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                throw error;
            }
        }

        /// <summary>
        /// 单据审核
        /// </summary>
        /// <param name="lngBillKey">单据KEY</param>
        /// <param name="sReturn">审核返回信息</param>
        /// <returns>是否执行成功</returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Sets HChecker to the current user, with single quotes doubled and null read as
            // empty, and sets HCheckDate to the server date. The update affects whatever row
            // matches HInterID and does not check how many rows changed, so a missing bill still
            // gives true and an empty sReturn.
            try
            {
                string sUsrName = ClsPub.CurUserName;
                string sDate = ClsPub.GetServerDate(-1);

                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + (sUsrName ?? "").Replace("'", "''") + "',HCheckDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception error)
            {
                // The message is stored and the exception rethrown, so callers see failure only as
                // an exception and never as a false return.
                sReturn = error.Message;
                throw error;
            }

        }

        #endregion

    }
}

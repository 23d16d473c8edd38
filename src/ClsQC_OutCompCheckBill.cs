/*
 * Loads and approves one outgoing inspection bill, which is stored as a header row and a set of
 * detail rows linked by HInterID. The constructor puts the table names and bill codes on fields
 * inherited from ClsXt_BaseBill. CheckBill builds its update from MvarItemKey, while ShowBill
 * writes the table names into its SQL directly. ShowBill fills the public omodel and DetailColl
 * fields, which callers then read. CheckBill writes only the checker and date to the database and
 * leaves omodel as it was, so callers reload with ShowBill to see them.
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
    /// ClsQC_OutCompCheckBill	出厂检验单
    /// </summary>
    public class ClsQC_OutCompCheckBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill. The same instance is reused on every load,
        /// so its fields are overwritten in place rather than replaced.
        /// </summary>
        public ClsQC_OutCompCheckBillMain omodel = new ClsQC_OutCompCheckBillMain();
        /// <summary>
        /// Detail lines of the last loaded bill, in HEntryID order. ShowBill clears the list before
        /// refilling it, so after a successful load it never mixes lines from two bills.
        /// </summary>
        public List<ClsQC_OutCompCheckBillSub> DetailColl = new List<ClsQC_OutCompCheckBillSub>();

        /// <summary>
        /// Only MvarItemKeySub names a detail table here, and Sub2 to Sub4 are set to empty.
        /// MvarItemKey is the header table that CheckBill updates.
        /// </summary>
        public ClsQC_OutCompCheckBill()
        {
            MvarItemKeySub = "QC_OutCompCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "QC_OutCompCheckBillMain";
            MvarReportTitle = "出库检验单";
            BillType = "7504";
            HBillSubType = "7504";
        }

        ~ ClsQC_OutCompCheckBill()
        {
            DetailColl = null;
        }

        #region 添加代码

        /// <summary>
        /// Builds the result from two queries: the header row by HInterID, then the detail rows.
        /// For key 15 the header SQL reads Select * from QC_OutCompCheckBillMain  Where
        /// HInterID=15. If no header row exists, it returns false with a not-found message and
        /// leaves omodel and DetailColl untouched. On any exception it puts the message in sReturn
        /// and also rethrows, so callers must catch the exception as well as read sReturn.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet objDS = oCn.RunProcReturn("Select * from QC_OutCompCheckBillMain " +
                " Where HInterID=" + lngBillKey.ToString(), "QC_OutCompCheckBillMain");
                if (objDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read, so HInterID is expected to match a single header row.
                // Columns read with ToString().Trim() turn a database null into an empty string.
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
               
                omodel.HCusID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HCusID"]);
                omodel.HMaterID = ClsPub.isLong(objDS.Tables[0].Rows[0]["HMaterID"]);
                omodel.HInStockQty = ClsPub.isLong(objDS.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HCheckQty = ClsPub.isLong(objDS.Tables[0].Rows[0]["HCheckQty"]);
                omodel.HRightQty = ClsPub.isLong(objDS.Tables[0].Rows[0]["HRightQty"]);
                omodel.HBadQty = ClsPub.isLong(objDS.Tables[0].Rows[0]["HBadQty"]);
                omodel.HFirstCheckEmp = ClsPub.isLong(objDS.Tables[0].Rows[0]["HFirstCheckEmp"]);
                omodel.HCheckerResult = ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HCheckerResult"]);
                

                // This query runs after omodel is already filled. If it throws, omodel holds the
                // new bill while DetailColl still holds the previous bill's lines.
                DataSet objDS1 = oCn.RunProcReturn("Select * from QC_OutCompCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "QC_OutCompCheckBillSub");

                // Clearing here, after the header check, keeps the old lines when the header is
                // not found.
                DetailColl.Clear();
                // Builds one ClsQC_OutCompCheckBillSub per row and adds it in the HEntryID order
                // set by the query.
                for (int i = 0; i < objDS1.Tables[0].Rows.Count; i++)
                {
                    ClsQC_OutCompCheckBillSub objBillSub = new ClsQC_OutCompCheckBillSub();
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
                    objBillSub.HQCCheckClassID = ClsPub.isLong(objDS1.Tables[0].Rows[i]["HQCCheckClassID"]);
                    objBillSub.HQCCheckItemID = ClsPub.isLong(objDS1.Tables[0].Rows[i]["HQCCheckItemID"]);
                    objBillSub.HQCStd = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HQCStd"]);
                    objBillSub.HResult = ClsPub.isStrNull(objDS1.Tables[0].Rows[i]["HResult"]);
                   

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
            // Stamps the header row with the current user as checker and the server date. Single
            // quotes in the name are doubled and a null name becomes empty, so a name such as ab'c
            // is written as 'ab''c'. Nothing checks that a row matched the key, so an unknown key
            // still returns true with an empty sReturn.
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
                // As in ShowBill, the message goes into sReturn and the exception is rethrown, so
                // the return value is only ever true.
                sReturn = error.Message;
                throw error;
            }

        }

        #endregion

    }
}

/*
 * Loads one claim bill (report title 索赔单), a header row from OF_DormCounterclaimBillMain and its
 * line rows from OF_DormCounterclaimBillSub, matched on HInterID. The results go into omodel and
 * DetailColl. The constructor sets the inherited table keys, title and bill type codes. ShowBill
 * fills both public fields on success, and callers read them only after it returns true.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using System.Collections.Generic;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// DAL_OF_DormCounterclaimBill 的摘要说明
    /// </summary> OF_DormCounterclaimBill
    public class ClsOF_DormCounterclaimBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last claim loaded. ShowBill writes into this existing object and never
        /// replaces it.
        /// </summary>
        public ClsOF_DormCounterclaimBillMain omodel = new ClsOF_DormCounterclaimBillMain();
        /// <summary>
        /// Claim lines of the last bill loaded, ordered by HEntryID. ShowBill empties and refills
        /// the list on every successful call.
        /// </summary>
        public List<ClsOF_DormCounterclaimBillSub> DetailColl = new List<ClsOF_DormCounterclaimBillSub>();
        public ClsOF_DormCounterclaimBill()
        {
            // Only one line table is used here, so the three extra sub keys are left empty.
            MvarItemKeySub = "OF_DormCounterclaimBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_DormCounterclaimBillMain"; //主表用于保存单据
            MvarReportTitle = "索赔单";
            BillType = "7816";   //--单据类型
            HBillSubType = "7816";
        }

        /// <summary>
        /// Finalizer that drops the reference to the line list when the object is collected.
        /// </summary>
        ~ClsOF_DormCounterclaimBill()
        {
            DetailColl = null;

        }


        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey. Otherwise
        /// it copies the header and every line and returns true. For example, a key of 42 queries
        /// "...Where HInterID=42" and then the lines "...HInterID=42 order by HEntryID".
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsFrom = oCn.RunProcReturn("Select * from OF_DormCounterclaimBillMain Where HInterID=" + lngBillKey.ToString(), "OF_DormCounterclaimBillMain");
                if (dsFrom.Tables[0].Rows.Count == 0)
                {
                    // The early return happens before any field is assigned, so omodel and
                    // DetailColl still hold the previous bill's data.
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only Rows[0] is read. Numeric, date and boolean columns use ClsPub converters,
                // and the remaining text columns use ToString().Trim().
                omodel.HYear = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsFrom.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dsFrom.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsFrom.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsFrom.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates stay as trimmed strings,
                // unlike HDate, which goes through isDate.
                omodel.HBackDate = dsFrom.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsFrom.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsFrom.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsFrom.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsFrom.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsFrom.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsFrom.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsFrom.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsFrom.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsFrom.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsFrom.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsFrom.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsFrom.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HManagerID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HManagerID"]);
                omodel.HKeepID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HKeepID"]);
                omodel.HMainSourceBillType = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(dsFrom.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(dsFrom.Tables[0].Rows[0]["HMainSourceBillNo"]);

                // The line query runs only after a header was found. Its order by HEntryID decides
                // the order of DetailColl.
                DataSet dsFromEntry = oCn.RunProcReturn("Select * from OF_DormCounterclaimBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_DormCounterclaimBillSub");
                // Clearing first keeps repeated calls from mixing lines of two bills. With no
                // matching lines, the list ends empty and the call still succeeds.
                DetailColl.Clear();
                for (int i = 0; i < dsFromEntry.Tables[0].Rows.Count; i++)
                {

                    ClsOF_DormCounterclaimBillSub ItemClass = new ClsOF_DormCounterclaimBillSub();   //--单据行对象
                    ItemClass.HInterID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HInterID"]);
                    ItemClass.HEntryID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HEntryID"]);
                    ItemClass.HSourceInterID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HSourceInterID"]);
                    ItemClass.HSourceEntryID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HSourceEntryID"]);
                    ItemClass.HSourceBillType = dsFromEntry.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    ItemClass.HSourceBillNo = dsFromEntry.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    ItemClass.HRelationQty = ClsPub.isDoule(dsFromEntry.Tables[0].Rows[i]["HRelationQty"]);
                    ItemClass.HRelationMoney = ClsPub.isDoule(dsFromEntry.Tables[0].Rows[i]["HRelationMoney"]);
                    ItemClass.HCloseMan = ClsPub.isStrNull(dsFromEntry.Tables[0].Rows[i]["HCloseMan"]);
                    ItemClass.HCloseType = ClsPub.isBool(dsFromEntry.Tables[0].Rows[i]["HCloseType"]);
                    ItemClass.HEntryCloseDate = ClsPub.isDate(dsFromEntry.Tables[0].Rows[i]["HEntryCloseDate"]);
                    ItemClass.HRemark = dsFromEntry.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Employee, department and material ids are read as longs, in the same way as
                    // the source ids above.
                    ItemClass.HEmpID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HEmpID"]);
                    ItemClass.HDeptID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HDeptID"]);
                    ItemClass.HMaterID = ClsPub.isLong(dsFromEntry.Tables[0].Rows[i]["HMaterID"]);
                    // Quantity, price and money are read through isSingle, while HRelationQty and
                    // HRelationMoney above use isDoule. Each value comes from its own column, and
                    // none is computed here.
                    ItemClass.HQty = ClsPub.isSingle(dsFromEntry.Tables[0].Rows[i]["HQty"]);
                    ItemClass.HPrice = ClsPub.isSingle(dsFromEntry.Tables[0].Rows[i]["HPrice"]);
                    ItemClass.HMoney = ClsPub.isSingle(dsFromEntry.Tables[0].Rows[i]["HMoney"]);
                    ItemClass.HReason = dsFromEntry.Tables[0].Rows[i]["HReason"].ToString().Trim();
                    DetailColl.Add(ItemClass);

                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Records the exception message in sReturn, then rethrows. Fields assigned before
                // the failure stay in omodel.
                sReturn = e.Message;
                throw (e);
            }
        }
    }
}

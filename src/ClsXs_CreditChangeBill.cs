/*
 * Loads three kinds of customer sales bills (credit change, customer status change, and the beer
 * discount top-up bill) from the database into in-memory models. Each class inherits its
 * connection (oCn) and its bill-key fields from ClsXt_BaseBill, and its constructor fills those
 * keys with its own table names and type codes. ShowBill reads one header row by HInterID into the
 * public omodel field, then replaces the contents of the public DetailColl list with that bill's
 * detail rows. Callers should read omodel and DetailColl only after ShowBill returns true, because
 * a failed lookup leaves both holding whatever an earlier call loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 客户额度变更单
    /// </summary>
    public class ClsXs_CreditChangeBill : DBUtility.ClsXt_BaseBill
    {
        //单据主表实体
        public Model.ClsXs_CreditChangeBillMain omodel = new Model.ClsXs_CreditChangeBillMain();
        //单据明细实体集合
        public List<Model.ClsXs_CreditChangeBillSub> DetailColl = new List<Model.ClsXs_CreditChangeBillSub>();
        /// <summary>
        /// Sets the base-class keys for this bill: MvarItemKey and MvarItemKeySub match the main
        /// and detail tables that ShowBill queries, and the ForWeb keys name the views used on the
        /// web side. Unlike the status-change constructor, this one also sets the web keys and
        /// HBillSubType.
        /// </summary>
        public ClsXs_CreditChangeBill()
        {
            MvarItemKeyForWeb = "h_v_Xs_CreditChangeBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Xs_CreditChangeBillSub_ForWeb";
            MvarItemKeySub = "Xs_CreditChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_CreditChangeBillMain";
            MvarReportTitle = "额度变更申请单";
            // BillType and HBillSubType get the same code here. Change both together if the code
            // ever changes.
            BillType = "1454";
            HBillSubType = "1454";
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list. It does not touch omodel or
        /// any database resource.
        /// </summary>
        ~ClsXs_CreditChangeBill()
        {
            DetailColl = null;

        }

        /// <summary>
        /// 显示客户额度变更单
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Any failure in either query or in a column conversion lands in the catch block. The
            // message is copied into sReturn and the exception is rethrown, so the caller gets
            // both.
            try
            {
                // The long key is appended to the SQL as decimal text. The second argument names
                // the returned table, and the code reads it as Tables[0].
                DataSet ods = oCn.RunProcReturn("Select * from Xs_CreditChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_CreditChangeBillMain");
                // When the header is not found, the method returns before it writes to omodel or
                // DetailColl. Both keep their previous contents, so callers must check the return
                // value.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //主表部分
                this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                // Only row 0 is read, and any further rows with the same HInterID are ignored.
                // Numeric, date and boolean columns go through the ClsPub converters, while text
                // columns use ToString().Trim().
                this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                // ToString() on a DBNull value yields an empty string, so a null text column
                // becomes "" here rather than throwing.
                this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The audit dates from HBackDate onward are kept as trimmed strings, not converted
                // like HDate. Any date format comes from the database value's ToString().
                this.omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HCusID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                this.omodel.HBeerMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HBeerMoney"]);
                this.omodel.HPackMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPackMoney"]);
                this.omodel.HCreditMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HCreditMoney"]);
                this.omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                // The model property is spelled HMangerID but the column is HManagerID. The
                // mapping depends on this line, not on matching names.
                this.omodel.HMangerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                ////明细部分
                DataSet ods1 = oCn.RunProcReturn("Select * from Xs_CreditChangeBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_CreditChangeBillSub");
                // Clearing first stops repeated calls on the same instance from piling up detail
                // rows from earlier bills. A header with no detail rows still returns true, with
                // an empty list.
                DetailColl.Clear();
                // Rows are added in the order the query returns them. There is no ORDER BY, so the
                // list order is not guaranteed to follow HEntryID.
                for (int i = 0; i < ods1.Tables[0].Rows.Count; i++)
                {
                    // A new model is made for each row, so list entries never share an instance.
                    Model.ClsXs_CreditChangeBillSub dmodel = new Model.ClsXs_CreditChangeBillSub();
                    dmodel.HInterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HInterID"]);
                    dmodel.HEntryID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HEntryID"]);
                    dmodel.HSourceInterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HSourceInterID"]);
                    dmodel.HSourceEntryID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HSourceEntryID"]);
                    dmodel.HSourceBillType = ods1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    dmodel.HSourceBillNo = ods1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    dmodel.HRelationQty = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HRelationQty"]);
                    dmodel.HRelationMoney = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HRelationMoney"]);
                    dmodel.HCloseMan = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HCloseMan"]);
                    dmodel.HCloseType = ClsPub.isBool(ods1.Tables[0].Rows[i]["HCloseType"]);
                    dmodel.HEntryCloseDate = ClsPub.isDate(ods1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    dmodel.HRemark = ods1.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    DetailColl.Add(dmodel);
                }
                // The success message is set only after both header and detail have been fully
                // loaded.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // sReturn is written before the rethrow, so a caller that catches the exception
                // can also read the message through its ref variable.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
    //客户状态变更单
    public class ClsXs_CusStatusChangeBill : DBUtility.ClsXt_BaseBill
    {
        //单据主表实体
        public Model.ClsXs_CusStatusChangeBillMain omodel = new Model.ClsXs_CusStatusChangeBillMain();
        //单据明细实体集合
        public List<Model.ClsXs_CusStatusChangeBillSub> DetailColl = new List<Model.ClsXs_CusStatusChangeBillSub>();
        /// <summary>
        /// Sets only the main and detail table keys, the report title and BillType. No web view
        /// keys or HBillSubType are set here, so those base fields keep whatever value the base
        /// class gives them.
        /// </summary>
        public ClsXs_CusStatusChangeBill()
        {
            MvarItemKeySub = "Xs_CusStatusChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_CusStatusChangeBillMain";
            MvarReportTitle = "客户状态变更单";
            // Only BillType is set for this bill. HBillSubType is left as the base class has it.
            BillType = "1409";
        }
        ~ClsXs_CusStatusChangeBill()
        {
            DetailColl = null;

        }

        /// <summary>
        /// 显示状态变更单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The error handling matches the credit-change bill: the message goes to sReturn and
            // the exception is rethrown.
            try
            {
                // Queries the status-change header table by internal ID. An empty result returns
                // false and leaves omodel and DetailColl as they were.
                DataSet ods = oCn.RunProcReturn("Select * from Xs_CusStatusChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_CusStatusChangeBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //主表部分
                this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                // The header fields are read from the first matching row only, with the same
                // converters as the credit-change bill for the shared audit columns.
                this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The old and new status values are both read as strings through isStrNull. No
                // check is made that they differ.
                this.omodel.HOldStatus = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HOldStatus"]);
                this.omodel.HCusID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                this.omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HNewStatus = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HNewStatus"]);
                this.omodel.HReason = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HReason"]);
                ////明细部分
                DataSet ods1 = oCn.RunProcReturn("Select * from Xs_CusStatusChangeBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_CusStatusChangeBillSub");
                // The list is cleared before refilling so that loading a second bill on the same
                // instance does not mix in the first bill's details.
                DetailColl.Clear();
                // Each detail row becomes one model, in the order returned by the query.
                for (int i = 0; i < ods1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_CusStatusChangeBillSub cdmodel = new Model.ClsXs_CusStatusChangeBillSub();
                    cdmodel.HInterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HInterID"]);
                    cdmodel.HEntryID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HEntryID"]);
                    cdmodel.HSourceInterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HSourceInterID"]);
                    cdmodel.HSourceEntryID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HSourceEntryID"]);
                    cdmodel.HSourceBillType = ods1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    cdmodel.HSourceBillNo = ods1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    cdmodel.HRelationQty = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HRelationQty"]);
                    cdmodel.HRelationMoney = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HRelationMoney"]);
                    cdmodel.HCloseMan = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HCloseMan"]);
                    cdmodel.HCloseType = ClsPub.isBool(ods1.Tables[0].Rows[i]["HCloseType"]);
                    cdmodel.HEntryCloseDate = ClsPub.isDate(ods1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    cdmodel.HRemark = ods1.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    DetailColl.Add(cdmodel);
                }
                // Reached only after the header and every detail row have converted without an
                // exception.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // The message is recorded, then the exception is rethrown to the caller.
                sReturn = ex.Message;
                throw ex;
            }
        }
       
    }
    //补折让酒单
    public class ClsXs_FillBeerDiscountBill : DBUtility.ClsXt_BaseBill
    {
        //单据主表实体
        public Model.ClsXs_FillBeerDiscountBillMain omodel = new Model.ClsXs_FillBeerDiscountBillMain();
        //单据明细实体集合
        public List<Model.ClsXs_FillBeerDiscountBillSub> DetailColl = new List<Model.ClsXs_FillBeerDiscountBillSub>();
        /// <summary>
        /// Points the base-class keys at the beer discount main and detail tables and sets the
        /// report title. BillType and HBillSubType share one code here.
        /// </summary>
        public ClsXs_FillBeerDiscountBill()
        {
            MvarItemKeySub = "Xs_FillBeerDiscountBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_FillBeerDiscountBillMain";
            MvarReportTitle = "补折让酒单";
            BillType = "1452";
            // HBillSubType is set alongside BillType, as in the credit-change constructor. The
            // status-change bill sets only BillType.
            HBillSubType = "1452";
        }
        ~ClsXs_FillBeerDiscountBill()
        {
            DetailColl = null;

        }

        /// <summary>
        /// 显示补折让酒单
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Same pattern as the other two bills: any exception is stored in sReturn and
            // rethrown.
            try
            {
                // Reads the header by internal ID. No rows means a false return with omodel and
                // DetailColl left untouched.
                DataSet ods = oCn.RunProcReturn("Select * from Xs_FillBeerDiscountBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_FillBeerDiscountBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //主表部分
                this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Unlike the other two bills, this header also carries HBackRemark, read through
                // isStrNull rather than ToString().Trim().
                this.omodel.HBackRemark = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBackRemark"]);
                this.omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The four HMainSource fields hold a header-level link to a source bill, separate
                // from the per-row source fields in the detail.
                this.omodel.HMainSourceBillType= ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMainSourceBillType"]);
                this.omodel.HMainSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainSourceInterID"]);
                this.omodel.HMainSourceEntryID= ClsPub.isLong(ods.Tables[0].Rows[0]["HMainSourceEntryID"]);
                this.omodel.HMainSourceBillNo= ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMainSourceBillNo"]);
                // HPrintQty is read as stored. This method never changes it.
                this.omodel.HPrintQty = ClsPub.isLong(ods.Tables[0].Rows[0]["HPrintQty"]);
                this.omodel.HType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HType"]);
                this.omodel.HCusID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                this.omodel.HCusTypeID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusTypeID"]);
                this.omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HManagerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]);
                // HExplanation and HInnerBillNo use isStrNull, while the audit columns above use
                // ToString().Trim(). The two paths are kept as written.
                this.omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                ////明细部分
                DataSet ods1 = oCn.RunProcReturn("Select * from Xs_FillBeerDiscountBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_FillBeerDiscountBillSub");
              
                // The list is cleared before refilling so that one instance can show different
                // bills in turn without leftover rows.
                DetailColl.Clear();
                // Each detail row is copied into a new model, in query order, with no sorting.
                for (int i = 0; i < ods1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_FillBeerDiscountBillSub dmodel = new Model.ClsXs_FillBeerDiscountBillSub();
                    dmodel.HInterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HInterID"]);
                    // HBillNo_bak exists only in this bill's detail rows and is read as a string.
                    dmodel.HBillNo_bak = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HBillNo_bak"]);
                    dmodel.HEntryID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HEntryID"]);
                    dmodel.HSourceInterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HSourceInterID"]);
                    dmodel.HSourceEntryID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HSourceEntryID"]);
                    dmodel.HSourceBillType = ods1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    dmodel.HSourceBillNo = ods1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    dmodel.HRelationQty = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HRelationQty"]);
                    dmodel.HRelationMoney = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HRelationMoney"]);
                    dmodel.HCloseMan = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HCloseMan"]);
                    dmodel.HCloseType = ClsPub.isBool(ods1.Tables[0].Rows[i]["HCloseType"]);
                    dmodel.HEntryCloseDate = ClsPub.isDate(ods1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    dmodel.HRemark = ods1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Material and unit IDs are copied as stored, with no lookup against master
                    // data.
                    dmodel.HMaterID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HMaterID"]);
                    dmodel.HUnitID = ClsPub.isLong(ods1.Tables[0].Rows[i]["HUnitID"]);
                    dmodel.HQty = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HQty"]);
                    dmodel.HPrice = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HPrice"]);
                    // HMoney is taken from the column, not recomputed from HQty and HPrice. For
                    // example, a row holding qty 10, price 2.5 and money 24 gives a model whose
                    // HMoney is 24.
                    dmodel.HMoney = ClsPub.isDoule(ods1.Tables[0].Rows[i]["HMoney"]);
                    dmodel.HReason = ClsPub.isStrNull(ods1.Tables[0].Rows[i]["HReason"]);
                    // The row is added only after every column has converted, so a conversion
                    // exception leaves the list holding only the rows already added.
                    DetailColl.Add(dmodel);
                }
                // Success is reported after the header and all detail rows are loaded.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // The exception text is returned through sReturn and the exception is rethrown, so
                // the caller must handle it as well.
                sReturn = ex.Message;
                throw ex;
            }
        }


    }
}

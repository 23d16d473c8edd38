/*
 * Loads one contract record bill and its entry rows from the HR_ContractBookBillMain and
 * HR_ContractBookBillSub tables into two public members that callers read after the load. ShowBill
 * first reads the header row by its internal ID into omodel, then reads every entry row for the
 * same ID in HEntryID order into DetailColl. The class inherits the shared bill behaviour of
 * ClsXt_BaseBill and only supplies its table names, web view names and bill type in the
 * constructor. Callers must call ShowBill and check its return value before reading omodel or
 * DetailColl.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Bill access class for contract records; it adds one ShowBill override on top of
    /// ClsXt_BaseBill and keeps the loaded bill in the two fields below.
    /// </summary>
    public class ClsHR_ContractBookBill : ClsXt_BaseBill
    {



        /// <summary>
        /// Header of the most recently loaded bill; ShowBill overwrites its fields in place rather
        /// than creating a new object, so any reference a caller holds sees the new values.
        /// </summary>
        public Model.ClsHR_ContractBookBillMain omodel = new Model.ClsHR_ContractBookBillMain();
        /// <summary>
        /// Entry rows of the loaded bill, in HEntryID order; it is emptied and refilled on every
        /// successful ShowBill.
        /// </summary>
        public List<Model.ClsHR_ContractBookBillSub> DetailColl = new List<Model.ClsHR_ContractBookBillSub>();


        /// <summary>
        /// Sets the names the base class works with: the main and sub tables, their web views, the
        /// report title and the bill type code.
        /// </summary>
        public ClsHR_ContractBookBill()
        {
            this.MvarItemKeyForWeb = "h_v_HR_ContractBookBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_HR_ContractBookBillSub_ForWeb";
            this. MvarItemKeySub = "HR_ContractBookBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "HR_ContractBookBillMain";
            this.MvarReportTitle = "合同记录";
            // BillType and HBillSubType carry the same code here.
            this.BillType = "2323";

            this.HBillSubType = "2323";

        }
        ~ClsHR_ContractBookBill()
        {
            DetailColl = null;
        }



        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so the WHERE clause is built from its numeric text, for
                // example key 305 gives "Where HInterID=305".
                System.Data.DataSet ods = this.oCn.RunProcReturn("Select * from HR_ContractBookBillMain Where HInterID=" + lngBillKey.ToString(), "HR_ContractBookBillMain");
                // With no header row the method returns false before touching omodel or
                // DetailColl, so both still hold whatever was loaded earlier; only the first row
                // is read when several match.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and flag columns go through the ClsPub converters, while most
                // audit columns below are kept as trimmed text.
                this.omodel.HYear = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = Pub_Class.ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Back, check, make, update, close and delete dates are stored as text exactly as
                // the row converts them to string, not parsed as dates like HDate above.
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
                this.omodel.HCloseType = Pub_Class.ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HEmpID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);


                // The entry query runs after omodel has been filled; if it throws, omodel already
                // holds the new bill while DetailColl still holds the previous entries.
                System.Data.DataSet ods2 = this.oCn.RunProcReturn("Select * from HR_ContractBookBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_ContractBookBillSub");
                // Clearing here keeps repeated ShowBill calls from stacking entries of several
                // bills in the same list.
                this.DetailColl.Clear();
                for (int i = 0; i < ods2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsHR_ContractBookBillSub oModel = new Model.ClsHR_ContractBookBillSub();
                    oModel.HInterID = Pub_Class.ClsPub.isLong(ods2.Tables[0].Rows[i]["HInterID"]);
                    oModel.HEntryID = Pub_Class.ClsPub.isLong(ods2.Tables[0].Rows[i]["HEntryID"]);
                    oModel.HSourceInterID = Pub_Class.ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceInterID"]);
                    oModel.HSourceEntryID = Pub_Class.ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModel.HSourceBillType = ods2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModel.HSourceBillNo = ods2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModel.HRelationQty = Pub_Class.ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty"]);
                    oModel.HRelationMoney = Pub_Class.ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationMoney"]);
                    oModel.HCloseMan = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HCloseMan"]);
                    oModel.HCloseType = Pub_Class.ClsPub.isBool(ods2.Tables[0].Rows[i]["HCloseType"]);
                    oModel.HEntryCloseDate = Pub_Class.ClsPub.isDate(ods2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModel.HRemark = ods2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Contract-specific columns: number, company and type, all read as strings.
                    oModel.HContractNo = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HContractNo"]);
                    oModel.HContractComp = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HContractComp"]);
                    oModel.HContractType  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HContractType"]);

                    // Booking and contract start and end dates, the end flag and the message
                    // columns are all kept as strings, so callers that compare dates must parse
                    // them first.
                    oModel.HBookDate = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HBookDate"]);
                    oModel.HContractBDate  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HContractBDate"]);
                    oModel.HContractEDate  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HContractEDate"]);
                    oModel.HIsEnd  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HIsEnd"]);
                    oModel.HMsgUser  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HMsgUser"]);
                    oModel.HMsgTime  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HMsgTime"]);
                    oModel.HMsgFlag  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HMsgFlag"]);
                    oModel.HMsgEndFlag    = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HMsgEndFlag"]);
                  
                    this.DetailColl.Add(oModel);
                }

    
                sReturn = "显示单据成功！";

                return true;

            }
            catch (Exception e)
            {
                // The message is written to the ref argument before the exception is rethrown, so
                // a caller that catches it can still read the text in sReturn.
                sReturn = e.Message;
                throw e;
            }


        }


    }
}

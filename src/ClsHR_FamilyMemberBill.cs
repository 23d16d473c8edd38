/*
 * Loads one family member bill and its entry rows from the HR_FamilyMemberBillMain and
 * HR_FamilyMemberBillSub tables into two public members that callers read after the load. ShowBill
 * reads the header row by internal ID into omodel, then every entry row with the same ID, ordered
 * by HEntryID, into DetailColl. The class relies on ClsXt_BaseBill for the rest of its bill
 * handling and only sets table names, web view names, report title and bill type in its
 * constructor. A successful ShowBill call must come before omodel or DetailColl are read.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Bill access class for employee family members; the only override is ShowBill, and the loaded
    /// bill lives in the two fields below.
    /// </summary>
    public class ClsHR_FamilyMemberBill : ClsXt_BaseBill
    {



        /// <summary>
        /// Header of the last loaded bill; ShowBill assigns into this existing object, so
        /// references to it see each new load.
        /// </summary>
        public Model.ClsHR_FamilyMemberBillMain omodel = new Model.ClsHR_FamilyMemberBillMain();
        /// <summary>
        /// One item per family member row of the loaded bill, in HEntryID order, rebuilt on each
        /// successful ShowBill.
        /// </summary>
        public List<Model.ClsHR_FamilyMemberBillSub> DetailColl = new List<Model.ClsHR_FamilyMemberBillSub>();


        /// <summary>
        /// Gives the base class its main and sub table names, web view names, report title and bill
        /// type code.
        /// </summary>
        public ClsHR_FamilyMemberBill()
        {
            this.MvarItemKeyForWeb = "h_v_HR_FamilyMemberBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_HR_FamilyMemberBillSub_ForWeb";
            this. MvarItemKeySub = "HR_FamilyMemberBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "HR_FamilyMemberBillMain";
            this.MvarReportTitle = "家庭成员";
            this.BillType = "2324";

            // The sub type is set to the same code as BillType.
            this.HBillSubType = "2324";

        }
        ~ClsHR_FamilyMemberBill()
        {
            DetailColl = null;
        }



        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Querying by the numeric key gives text such as "Where HInterID=88" for key 88.
                System.Data.DataSet ods = this.oCn.RunProcReturn("Select * from HR_FamilyMemberBillMain Where HInterID=" + lngBillKey.ToString(), "HR_FamilyMemberBillMain");
                // When no header row exists the method returns false and leaves omodel and
                // DetailColl as they were from any earlier load; only row 0 is used if several
                // rows come back.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Year, period, IDs, status, HDate and the close flag go through ClsPub
                // converters; the audit names and dates that follow are taken as trimmed text.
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
                // These audit dates stay strings and are never parsed, unlike the header HDate.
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


                // Entries are fetched only after omodel has been filled, so a failure in this
                // query leaves the new header beside the older entry list.
                System.Data.DataSet ods2 = this.oCn.RunProcReturn("Select * from HR_FamilyMemberBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "HR_FamilyMemberBillSub");
                // Emptying the list first prevents entries of several bills piling up across
                // calls.
                this.DetailColl.Clear();
                for (int i = 0; i < ods2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsHR_FamilyMemberBillSub oModel = new Model.ClsHR_FamilyMemberBillSub();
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

                    // Family member fields: name and relation to the employee, then personal and
                    // contact details.
                    oModel.HEmpName = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HEmpName"]);
                    oModel.HRelation = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HRelation"]);

                    // In the entry rows HDate is read as a string, while the header's HDate is
                    // converted with isDate.
                    oModel.HDate = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HDate"]);
                    oModel.HVisage = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HVisage"]);
                    oModel.HBusiness  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HBusiness"]);
                    oModel.HPostName = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HPostName"]);
                    // Both phone numbers and the work and home addresses are plain strings with no
                    // format check.
                    oModel.HLinkPhone1  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HLinkPhone1"]);
                    oModel.HLinkPhone2  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HLinkPhone2"]);
                    oModel.HWorkComp  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HWorkComp"]);
                    oModel.HCompAddr  = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HCompAddr"]);
                    oModel.HHomeAddr    = Pub_Class.ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HHomeAddr"]);
                  
                    this.DetailColl.Add(oModel);
                }

    
                sReturn = "显示单据成功！";

                return true;

            }
            catch (Exception e)
            {
                // sReturn gets the message before the rethrow, so a caller that catches the
                // exception can still show it.
                sReturn = e.Message;
                throw e;
            }


        }


    }
}

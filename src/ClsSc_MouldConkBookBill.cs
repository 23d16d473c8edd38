/*
 * Loads mould fault registration bills: one header row from Sc_MouldConkBookBillMain and its
 * detail lines from Sc_MouldConkBookBillSub. ShowBill fills the public omodel header and
 * DetailColl list for a given HInterID, which callers then read. This class loads bills only;
 * nothing in it saves them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Model;
using Pub_Class;
using System.Data;

namespace DAL
{
    /// <summary>
    /// The table names and bill type codes set in the constructor tie each instance to this
    /// fault-registration bill kind.
    /// </summary>
    public class ClsSc_MouldConkBookBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Holds the header of the last bill loaded by ShowBill; each call overwrites its fields.
        /// </summary>
        public Model.ClsSc_MouldConkBookBillMain omodel = new Model.ClsSc_MouldConkBookBillMain();
        /// <summary>
        /// Holds the detail lines of the last loaded bill, one per fault reason row, in HEntryID
        /// order.
        /// </summary>
        public List<Model.ClsSc_MouldConkBookBillSub> DetailColl = new List<Model.ClsSc_MouldConkBookBillSub>();

        #region  模具故障登记表
        /// <summary>
        /// Names one header table and one detail table; the three extra sub-table keys are left
        /// empty.
        /// </summary>
        public ClsSc_MouldConkBookBill()
        {
            this.MvarItemKeySub = "Sc_MouldConkBookBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_MouldConkBookBillMain";
            this.MvarReportTitle = "模具故障登记表";



            this.BillType = "3815";//系统模块和单据类型表中对应的单据类型的编号
            this.HBillSubType = "3815";
        }

        ~ClsSc_MouldConkBookBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a message when the header row is missing. Query or conversion errors
        /// set sReturn to the message and are then rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Only the first returned row is read, so HInterID is expected to identify at most
                // one header row.
                DataSet od = oCn.RunProcReturn("Select * from Sc_MouldConkBookBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldConkBookBillMain");
                if (od.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                this.omodel.HInterID = ClsPub.isLong(od.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HBillNo = od.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate is converted with ClsPub.isDate, while the maker, check, close and delete
                // dates stay trimmed strings.
                this.omodel.HDate = ClsPub.isDate(od.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(od.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(od.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(od.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(od.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(od.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = od.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(od.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HBillType = ClsPub.isStrNull(od.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(od.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HMaker = od.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = od.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = od.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = od.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = od.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = od.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = od.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = od.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = od.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = od.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = od.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = od.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //Sc_MouldConkBookBillMain******************************
                omodel.HMouldID = ClsPub.isLong(od.Tables[0].Rows[0]["HMouldID"]);
                omodel.HConkTypeID = ClsPub.isLong(od.Tables[0].Rows[0]["HConkTypeID"]);
                // The fault begin and end dates are kept as trimmed text rather than converted to
                // dates.
                omodel.HConkBeginDate = od.Tables[0].Rows[0]["HConkBeginDate"].ToString().Trim();
                omodel.HEndDate = od.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(od.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(od.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(od.Tables[0].Rows[0]["HDeptID"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(od.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(od.Tables[0].Rows[0]["HExplanation"]);
                //**********************************************
                //Sc_MouldConkBookBillSub***************************
                DataSet od1 = oCn.RunProcReturn("Select * from Sc_MouldConkBookBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldConkBookBillSub");
                // The list is cleared first so that repeated loads on one instance hold only the
                // current bill's lines.
                DetailColl.Clear();
                // A bill with no detail rows still loads and returns true, with DetailColl left
                // empty.
                for (int i = 0; i < od1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldConkBookBillSub iClass = new Model.ClsSc_MouldConkBookBillSub();
                    //xt_BaseBillSub*******************************
                    iClass.HInterID = ClsPub.isLong(od1.Tables[0].Rows[i]["HInterID"]);
                    iClass.HEntryID = ClsPub.isLong(od1.Tables[0].Rows[i]["HEntryID"]);
                    iClass.HSourceInterID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSourceInterID"]);
                    iClass.HSourceEntryID = ClsPub.isLong(od1.Tables[0].Rows[i]["HSourceEntryID"]);
                    iClass.HSourceBillType = od1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    iClass.HSourceBillNo = od1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    iClass.HRelationQty = ClsPub.isDoule(od1.Tables[0].Rows[i]["HRelationQty"]);
                    iClass.HRelationMoney = ClsPub.isDoule(od1.Tables[0].Rows[i]["HRelationMoney"]);
                    iClass.HCloseMan = ClsPub.isStrNull(od1.Tables[0].Rows[i]["HCloseMan"]);
                    iClass.HCloseType = ClsPub.isBool(od1.Tables[0].Rows[i]["HCloseType"]);
                    iClass.HEntryCloseDate = ClsPub.isDate(od1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    iClass.HRemark = od1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    //*********************************************

                    //Sc_MouldConkBookBillSub*************************
                    iClass.HConkReasonID = ClsPub.isLong(od1.Tables[0].Rows[i]["HConkReasonID"]);
                    iClass.HConkExplanation = od1.Tables[0].Rows[i]["HConkExplanation"].ToString().Trim();
                    // A line keeps its own HManagerID, separate from the header's HManagerID read
                    // above.
                    iClass.HManagerID = ClsPub.isLong(od1.Tables[0].Rows[i]["HManagerID"]);
                   
                    //*********************************************


                    DetailColl.Add(iClass);
                }
                // Success is reported only after the header and all detail rows have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }
}

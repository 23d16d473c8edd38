/*
 * Loads one customer return-visit bill from the database into memory for display. ShowBill takes a
 * bill key and reads the header row from Crm_ComplainBackVisitBillMain into the public omodel. It
 * then reads the matching rows from Crm_ComplainBackVisitBillSub, ordered by HEntryID, into
 * DetailColl. Both fields are reused and overwritten on each call, so callers read them after
 * ShowBill returns true. The constructor sets the table keys, report title and bill type that the
 * class inherits from ClsXt_BaseBill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using Model;


namespace DAL
{
    /// <summary>
	/// Crm_ComplainBackVisitBillMain 的摘要说明
	/// </summary>
	public class ClsCrm_ComplainBackVisitBill : ClsXt_BaseBill
    {        
        /// <summary>
        /// Header of the most recently shown bill. The same instance is reused across ShowBill
        /// calls, so a not-found result keeps whatever an earlier call put here.
        /// </summary>
        public Model.ClsCrm_ComplainBackVisitBillMain omodel = new Model.ClsCrm_ComplainBackVisitBillMain();

        /// <summary>
        /// Detail lines of the shown bill in HEntryID order. ShowBill clears and refills this list
        /// only after it has found the header row.
        /// </summary>
        public List<Model.ClsCrm_ComplainBackVisitBillSub> DetailColl = new List<Model.ClsCrm_ComplainBackVisitBillSub>();


        /// <summary>
        /// Names the header table (MvarItemKey) and the single detail table (MvarItemKeySub). The
        /// second to fourth detail-table keys are set empty.
        /// </summary>
        public ClsCrm_ComplainBackVisitBill()
		{
			MvarItemKeySub = "Crm_ComplainBackVisitBillSub";
			MvarItemKeySub2 = "";
			MvarItemKeySub3 = "";
			MvarItemKeySub4 = "";
			MvarItemKey = "Crm_ComplainBackVisitBillMain";
			//单据名称
			MvarReportTitle = "客户回访记录单";
			//单据类型
			BillType = "4019";
		}
        ~ClsCrm_ComplainBackVisitBill()
        {
            DetailColl = null;
        }



        /// <summary>
        /// Returns false with a message when no header row has key lngBillKey, and true once the
        /// header and details are loaded. A query or conversion error puts the exception message in
        /// sReturn and is rethrown, so callers must handle both a false result and exceptions.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = this.oCn.RunProcReturn("Select * from Crm_ComplainBackVisitBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_ComplainBackVisitBillMain");
                // Only row 0 is read below, so if several header rows shared this HInterID the
                // others would be ignored.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Text columns are read with ToString().Trim(), which gives an empty string for a
                // database NULL (DBNull). Numeric, date and flag columns go through the ClsPub
                // converters instead.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates such as HBackDate, HCheckDate and HMakeDate are kept as trimmed text
                // and not parsed, while HDate and HTime go through ClsPub.isDate.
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
                omodel.HTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HTime"]);
                omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HWorkCompID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWorkCompID"]);
                omodel.HComplainTopic = ds.Tables[0].Rows[0]["HComplainTopic"].ToString().Trim();
                omodel.HComplainType = ds.Tables[0].Rows[0]["HComplainType"].ToString().Trim();
                omodel.HFirstLinkID = ClsPub.isLong(ds.Tables[0].Rows[0]["HFirstLinkID"]);
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HComplainEmp = ds.Tables[0].Rows[0]["HComplainEmp"].ToString().Trim();
                omodel.HGrade = ds.Tables[0].Rows[0]["HGrade"].ToString().Trim();
                omodel.HVisitEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HVisitEmpID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HVisitCourse = ds.Tables[0].Rows[0]["HVisitCourse"].ToString().Trim();
                omodel.HVisitResult = ds.Tables[0].Rows[0]["HVisitResult"].ToString().Trim();
                // HUseTimes is converted as a single-precision value, unlike the relation quantity
                // and money of the detail lines, which go through isDoule.
                omodel.HUseTimes = ClsPub.isSingle(ds.Tables[0].Rows[0]["HUseTimes"]);
                omodel.HCusFeedback = ds.Tables[0].Rows[0]["HCusFeedback"].ToString().Trim();
                omodel.HVisitCheck = ds.Tables[0].Rows[0]["HVisitCheck"].ToString().Trim();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // Details are fetched with the same key and ordered by HEntryID, so the list index
                // follows entry order.
                DataSet ds2 = this.oCn.RunProcReturn("Select * from Crm_ComplainBackVisitBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Crm_ComplainBackVisitBillSub");
                // Clearing first keeps repeated ShowBill calls from appending to a previous bill's
                // lines. An exception inside the loop leaves only the lines read so far.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCrm_ComplainBackVisitBillSub omodelSub = new Model.ClsCrm_ComplainBackVisitBillSub();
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
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is copied out before rethrowing, so sReturn carries the error text
                // even though the caller also gets the exception.
                sReturn = ex.Message;
                throw ex;
            }
        }


    }
}

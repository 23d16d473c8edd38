/*
 * Loads one check-tool fault registration bill, a header row plus its detail lines, into public
 * models for the caller. ShowBill reads the header table by HInterID into omodel. It then reads
 * the detail table, ordered by HEntryID, into DetailColl. Table names, report title and bill type
 * 4113 are set once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// Uses the same load pattern as the stock-count bill class, with fault-specific header and
    /// detail fields.
    /// </summary>
    public class ClsSc_CheckToolsConkBookBill : ClsXt_BaseBill
	{
        public ClsSc_CheckToolsConkBookBillMain omodel = new ClsSc_CheckToolsConkBookBillMain();
        public List<ClsSc_CheckToolsConkBookBillSub> DetailColl = new List<ClsSc_CheckToolsConkBookBillSub>();
        /// <summary>
        /// ShowBill below names the header and detail tables in its own SQL, so changing these
        /// names alone does not change what it reads.
        /// </summary>
        public ClsSc_CheckToolsConkBookBill()
		{            
            //单据子表1
            MvarItemKeySub = "Sc_CheckToolsConkBookBillSub";
            MvarItemKeySub2 = ""; 
            MvarItemKeySub3 = ""; 
            MvarItemKeySub4 = ""; 

            //单据主表
            MvarItemKey = "Sc_CheckToolsConkBookBillMain"; 

            //单据标题
            MvarReportTitle = "检具故障登记单";

            BillType = "4113";          
            HBillSubType = "4113";      
		}
        ~ClsSc_CheckToolsConkBookBill()
		{
            DetailColl = null;
		}
        /// <summary>
        /// Returns false with a message when no header row exists. Otherwise it fills omodel,
        /// replaces DetailColl and returns true.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so only an integer is appended to the query.
                DataSet odsMain = oCn.RunProcReturn("Select * from Sc_CheckToolsConkBookBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsConkBookBillMain");
                // On this early return omodel and DetailColl keep whatever an earlier successful
                // load put in them.
                if (odsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is used; values read through ToString().Trim() turn DBNull
                // into "".
                omodel.HInterID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = odsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(odsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = odsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = odsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = odsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = odsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                
                // Tool, fault type, start and end dates and people are stored on the header. The
                // two dates go through isDate while explanation and inner bill number stay as
                // trimmed text.
                omodel.HCheckToolsID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCheckToolsID"]);     
                omodel.HConkTypeID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HConkTypeID"]);     
                omodel.HConkBeginDate = ClsPub.isDate(odsMain.Tables[0].Rows[0]["HConkBeginDate"]);     
                omodel.HEndDate = ClsPub.isDate(odsMain.Tables[0].Rows[0]["HEndDate"]);     
                omodel.HEmpID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HEmpID"]);     
                omodel.HManagerID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HManagerID"]);     
                omodel.HDeptID = ClsPub.isLong(odsMain.Tables[0].Rows[0]["HDeptID"]);     
                omodel.HExplanation = odsMain.Tables[0].Rows[0]["HExplanation"].ToString().Trim();     
                omodel.HInnerBillNo = odsMain.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();     
     
                // Ordering by HEntryID keeps list position in step with entry number.
                DataSet odsSub = oCn.RunProcReturn("Select * from Sc_CheckToolsConkBookBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsConkBookBillSub");

                // Clearing happens only after the header is found, so a reload replaces rather
                // than extends the previous lines.
                DetailColl.Clear();
                for (int i = 0; i < odsSub.Tables[0].Rows.Count; i++)
                {
                    ClsSc_CheckToolsConkBookBillSub
                    omodelSub = new ClsSc_CheckToolsConkBookBillSub();

                    omodelSub.HInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = odsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = odsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(odsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(odsSub.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(odsSub.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(odsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = odsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    
                    // Each line carries a fault reason id, its explanation text and a manager id
                    // of its own, separate from the header's HManagerID.
                    omodelSub.HConkReasonID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HConkReasonID"]);     
                    omodelSub.HConkExplanation = odsSub.Tables[0].Rows[i]["HConkExplanation"].ToString().Trim();
                    omodelSub.HManagerID = ClsPub.isLong(odsSub.Tables[0].Rows[i]["HManagerID"]);
     
                    // With no detail rows the loop adds nothing and the method still returns true.
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // sReturn receives the message before the exception is rethrown, so callers see
                // the error both ways.
                sReturn = Err.Message;
                throw Err;
            }
        }

	}
}

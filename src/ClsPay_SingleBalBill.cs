/*
 * Loads one single-person pay settlement bill from the database into memory. The constructor fills
 * the inherited table keys, report title and the bill type and sub-type code 2205. ShowBill reads
 * the header row from Pay_SingleBalBillMain into omodel, then the detail rows from
 * Pay_SingleBalBillSub into DetailColl. Both queries use the same lngBillKey as HInterID, so
 * header and details come from one bill. Callers must run ShowBill before reading either field,
 * and each call overwrites the previous bill's data in place.
 */
using System;
using Pub_Class;
using System.Windows.Forms;
using System.Data;
using DAL;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsPay_SingleBalBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill loaded last. ShowBill assigns into this same instance field by field,
        /// so a reference a caller already holds sees the new values after the next load.
        /// </summary>
        public ClsPay_SingleBalBillMain omodel = new ClsPay_SingleBalBillMain();
        /// <summary>
        /// Detail lines of the bill loaded last, kept in HEntryID order. ShowBill empties and
        /// refills this list only when the header lookup succeeds.
        /// </summary>
        public System.Collections.Generic.List<ClsPay_SingleBalBillSub> DetailColl = new System.Collections.Generic.List<ClsPay_SingleBalBillSub>();
        /// <summary>
        /// Fills identifiers inherited from the base class: the main and detail table names as item
        /// keys, a second key for column header text, empty third and fourth keys, the printed
        /// report title, and 2205 as both bill type and sub-type.
        /// </summary>
        public ClsPay_SingleBalBill()
        {
            MvarItemKeySub = "Pay_SingleBalBillSub";
            MvarItemKeySub2 = "Pay_SingleBalBillKS_HeaderText";
            MvarItemKeySub3 = ""; 
            MvarItemKeySub4 = ""; 
            MvarItemKey = "Pay_SingleBalBillMain";
            MvarReportTitle = "工资结算单（单人）";
            BillType = "2205";
            HBillSubType = "2205";
           
        }
        ~ClsPay_SingleBalBill()
        {
            DetailColl = null;
            
        }
        /// <summary>
        /// Returns true with a success message once header and details are loaded. Returns false
        /// with a not-found message when no header row has HInterID equal to lngBillKey. Any other
        /// exception is written to sReturn and then rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //显示表头
                DataSet ds = oCn.RunProcReturn("Select * from Pay_SingleBalBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_SingleBalBillMain");
                // Only the first row is read below. Returning here happens before
                // DetailColl.Clear, so omodel and DetailColl keep whatever an earlier call loaded.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and boolean columns go through the ClsPub converters. Most text
                // columns use ToString().Trim() instead, which turns a DBNull into an empty
                // string. A column name missing from the result makes the indexer throw, and that
                // exception ends up in the catch block.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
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
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                // HPayType is stored as a long on this bill's header.
                omodel.HPayType = ClsPub.isLong(ds.Tables[0].Rows[0]["HPayType"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);

                //显示表身
                DataSet ds2 = oCn.RunProcReturn("Select * from Pay_SingleBalBillSub Where HInterID=" + lngBillKey.ToString()+"order by HEntryID", "Pay_SingleBalBillSub");
                // The list is cleared only after the header was found, so a failed lookup does not
                // wipe the details of the bill shown before.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    // Each row gets a new sub object, so entries in DetailColl share no state with
                    // one another.
                    ClsPay_SingleBalBillSub omodelSub = new ClsPay_SingleBalBillSub();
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
                    omodelSub.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HSourceID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceID"]);
                    omodelSub.HProcID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcID"]);
                    omodelSub.HEmpID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEmpID"]);
                    omodelSub.HTimes = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HTimes"]);
                    omodelSub.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    // HPriceRate and the subsidy and deduction totals are converted as
                    // single-precision values. The quantity and money columns around them are read
                    // as doubles.
                    omodelSub.HPriceRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HPriceRate"]);
                    omodelSub.HSubsidyTotal = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSubsidyTotal"]);
                    omodelSub.HDeuctTotal = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HDeuctTotal"]);
                    omodelSub.HSubsidyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSubsidyID"]);
                    omodelSub.HDeuctID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HDeuctID"]);
                    omodelSub.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HICMOInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HICMOInterID"]);
                    omodelSub.HICMOBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodelSub.HProcReportInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcReportInterID"]);
                    omodelSub.HProcReportEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcReportEntryID"]);
                    omodelSub.HProcReportBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HProcReportBillNo"]);
                    omodelSub.HProcPlanInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodelSub.HProcPlanEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodelSub.HProcPlanBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    omodelSub.HPackQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPackQty"]);
                    omodelSub.HPackPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPackPrice"]);
                    omodelSub.HPackMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPackMoney"]);
                    omodelSub.HPackMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPackMaterID"]);
                    omodelSub.HSubsidyQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSubsidyQty"]);
                    omodelSub.HSubsidyMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSubsidyMoney"]);
                    omodelSub.HSqty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSqty"]);
                    // Rows are added in query order. A bill with no detail rows still succeeds and
                    // leaves DetailColl empty.
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // The message is stored before rethrowing, so a caller that catches the exception
                // can still read it through the ref parameter.
                sReturn = err.Message;
                throw err;
            }
        }
    }
}

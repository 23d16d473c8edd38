/*
 * Reads one saved bill from the OF_MateOutEmpBillMain header table and its lines from
 * OF_MateOutEmpBillSub into public models that callers then read. The constructor fills in the
 * table and view names inherited from ClsXt_BaseBill. ShowBill uses the base class's oCn
 * connection to query both tables by HInterID. It fills the single header model omodel first and
 * only then rebuilds DetailColl, so callers should check its return value before trusting either
 * one. Employee, department, manager and keeper are kept as numeric keys; no names are looked up
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DBUtility;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// The bill-type code "7804" is used for both BillType and HBillSubType.
    /// </summary>
    public class ClsOF_MateOutEmpBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the last bill shown. ShowBill overwrites its fields in place rather than
        /// creating a new instance, so a reference a caller already holds sees the new values.
        /// </summary>
        public  ClsOF_MateOutEmpBillMain omodel =new ClsOF_MateOutEmpBillMain();
        /// <summary>
        /// Lines of the last bill shown, in HEntryID order. The list is cleared and refilled on
        /// each call that finds the header.
        /// </summary>
        public  List<ClsOF_MateOutEmpBillSub> DetailColl = new List<ClsOF_MateOutEmpBillSub>();
        public List<ClsOF_MateOutEmpBillSub> DetailColl_Source = new List<ClsOF_MateOutEmpBillSub>();

        public ClsOF_MateOutEmpBill()
        {
            // Main and sub table names that the base class keys on. The three extra sub-table
            // slots are set empty because this bill reads a single detail table.
            MvarItemKeySub = "OF_MateOutEmpBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_MateOutEmpBillMain";
            MvarReportTitle = "物品领用单";
            BillType = "7804";
            HBillSubType = "7804";
            // Names of the views for the web listing of header and lines.
            MvarItemKeyForWeb = "h_v_OF_MateOutEmpBillMainForWeb";
            MvarItemKeySubForWeb = "h_v_OF_MateOutEmpBillSubForWeb";
        }

        ~ClsOF_MateOutEmpBill() {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so concatenating it into the SQL only ever produces a
                // numeric literal.
                DataSet Ds = oCn.RunProcReturn("Select * from OF_MateOutEmpBillMain Where HInterID=" + lngBillKey.ToString(), "OF_MateOutEmpBillMain");
                // When there is no header row, the method reports failure without touching omodel
                // or DetailColl, so both still hold whatever the previous call loaded.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is read, on the expectation that HInterID identifies one
                // header. Numeric, date and bool columns go through the ClsPub converters, while
                // most text columns use ToString().Trim().
                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Fields specific to this bill follow the common audit and status fields above.
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HKeeperID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HRedBlueFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HRedBlueFlag"]);


                // Lines are fetched by the same HInterID and ordered by HEntryID so DetailColl
                // keeps entry order. A bill with no lines yields an empty list and still returns
                // true.
                DataSet Ds1 = oCn.RunProcReturn("Select * from OF_MateOutEmpBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OF_MateOutEmpBillSub");
                // The list is cleared before refilling so that lines from a previously shown bill
                // are not mixed in.
                DetailColl.Clear();
                for (int i = 0; i < Ds1.Tables[0].Rows.Count; i++)
                {
                    ClsOF_MateOutEmpBillSub model = new ClsOF_MateOutEmpBillSub();
                    model.HInterID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = Ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = Ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(Ds1.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(Ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(Ds1.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(Ds1.Tables[0].Rows[i]["HCloseType"]);
                    model.HEntryCloseDate = ClsPub.isDate(Ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = Ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    
                    model.HMaterID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HMaterID"]);
                    model.HUnitID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HUnitID"]);
                    // HQtyMust and HQty are read as separate doubles, and nothing here checks one
                    // against the other.
                    model.HQtyMust = ClsPub.isDoule(Ds1.Tables[0].Rows[i]["HQtyMust"]);
                    model.HQty = ClsPub.isDoule(Ds1.Tables[0].Rows[i]["HQty"]);
                    model.HPrice = ClsPub.isDoule(Ds1.Tables[0].Rows[i]["HPrice"]);
                    model.HMoney = ClsPub.isDoule(Ds1.Tables[0].Rows[i]["HMoney"]);
                    model.HWHID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HWHID"]);
                    model.HSPID = ClsPub.isLong(Ds1.Tables[0].Rows[i]["HSPID"]);

                    DetailColl.Add(model);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is written to sReturn before the rethrow, so a caller that catches
                // the exception still has the text in its ref variable.
                sReturn = ex.Message;
                throw (ex);
            }
        }
    }
}

/*
 * Loads one monthly per-capita output bill of type 1414 on top of the bill framework in
 * ClsXt_BaseBill. The constructor gives the base class the Xs_MonthAvgValueBillMain and
 * Xs_MonthAvgValueBillSub tables, the report title and the bill type. ShowBill reads the header
 * row into the shared omodel and rebuilds DetailColl from the detail rows with the same HInterID,
 * so callers read both fields after it returns true. ShowBill is the only method this class
 * overrides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;
using DBUtility;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Model;
namespace DAL
{
    public class ClsXs_MonthAvgValueBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded. A lookup that finds nothing leaves the earlier
        /// values unchanged.
        /// </summary>
        public Model.ClsXs_MonthAvgValueBillMain omodel = new Model.ClsXs_MonthAvgValueBillMain();
        /// <summary>
        /// Detail lines of the bill most recently loaded. ShowBill clears the list before adding
        /// rows.
        /// </summary>
        public List<Model.ClsXs_MonthAvgValueBillSub> DetailColl = new List<Model.ClsXs_MonthAvgValueBillSub>();

        public ClsXs_MonthAvgValueBill()
            : base()
        {
            // Only the first detail key is set. The other three are empty strings.
            MvarItemKeySub = "Xs_MonthAvgValueBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_MonthAvgValueBillMain";
            MvarReportTitle = "月度人均产值表";
            // The same code is used for BillType and HBillSubType.
            BillType = "1414";
            HBillSubType = "1414";
        }

        ~ClsXs_MonthAvgValueBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey, and skips
        /// the detail query in that case. Otherwise it loads the header and all detail lines and
        /// returns true. Any exception puts its message in sReturn and is then thrown again.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey,ref string sReturn)
        {
            try
            {
                DataSet osh = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xs_MonthAvgValueBillMain Where HInterID=" +
                    lngBillKey.ToString() , "Xs_MonthAvgValueBillMain");
                // Only the first row of the first table is used, even if the key matched more than
                // one row.
                if (osh.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(osh.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(osh.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(osh.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(osh.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() turns a DBNull column into an empty string, so the text fields
                // below are never null from this path.
                omodel.HBillNo = osh.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(osh.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(osh.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(osh.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(osh.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = osh.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = osh.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = osh.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = osh.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = osh.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = osh.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = osh.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = osh.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = osh.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = osh.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = osh.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(osh.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = osh.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = osh.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HExplanation = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(osh.Tables[0].Rows[0]["HInnerBillNo"]);
                // HQty and HRate are the only header values that go beyond the common bill fields,
                // and both are read as doubles.
                omodel.HQty = ClsPub.isDoule(osh.Tables[0].Rows[0]["HQty"]);
                omodel.HRate = ClsPub.isDoule(osh.Tables[0].Rows[0]["HRate"]);

                // The detail rows are selected with the same key that found the header.
                DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xs_MonthAvgValueBillSub Where HInterID=" + 
                    lngBillKey.ToString() ,  "Xs_MonthAvgValueBillSub");

                // Emptying the list first keeps a previous bill's lines from mixing in. If no
                // detail rows exist, the list stays empty and the result is still true.
                this.DetailColl.Clear();
                for (Int32 i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_MonthAvgValueBillSub om = new Model.ClsXs_MonthAvgValueBillSub();
                    om.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);
                    om.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);
                    om.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);
                    om.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);
                    om.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    om.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    om.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);
                    om.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);
                    om.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCloseMan"]);
                    om.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);
                    om.HEntryCloseDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HEntryCloseDate"]);
                    om.HRemark = ods.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // From HValueID on, the columns are specific to this bill. The HQty_ columns,
                    // totals and averages are copied exactly as stored, and nothing is
                    // recalculated here.
                    om.HValueID = ClsPub.isLong(ods.Tables[0].Rows[i]["HValueID"]);
                    om.HSumValue = ClsPub.isDoule(ods.Tables[0].Rows[i]["HSumValue"]);
                    om.HQty_JJG = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_JJG"]);
                    om.HQty_ZP = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_ZP"]);
                    om.HQty_CJJS = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_CJJS"]);
                    om.HQty_ZZYB = ClsPub.isLong(ods.Tables[0].Rows[i]["HQty_ZZYB"]);
                    om.HQty_ZZSB = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_ZZSB"]);
                    om.HQty_BMCL = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_BMCL"]);
                    om.HQty_CK = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_CK"]);
                    om.HQty_JH = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_JH"]);
                    om.HQty_JY = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_JY"]);
                    om.HQty_JS = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_JS"]);
                    om.HQty_GY = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_GY"]);
                    om.HlineTotal = ClsPub.isDoule(ods.Tables[0].Rows[i]["HlineTotal"]);
                    om.HAvgValue = ClsPub.isDoule(ods.Tables[0].Rows[i]["HAvgValue"]);
                    om.HQty_GLFT = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty_GLFT"]);
                    om.HSumTotal = ClsPub.isDoule(ods.Tables[0].Rows[i]["HSumTotal"]);
                    om.HAvgValue2 = ClsPub.isDoule(ods.Tables[0].Rows[i]["HAvgValue2"]);

                    this.DetailColl.Add(om);
                }

                // The success message is set only after every detail row has been added to
                // DetailColl.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }


    }
}

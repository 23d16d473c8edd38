/*
 * Loads one mould spot-check plan bill into memory. ShowBill reads the header row of
 * Sc_MouldDotCheckPlanBillMain into omodel and the entry rows of Sc_MouldDotCheckPlanBillSub into
 * DetailColl. It runs both queries through the oCn connection inherited from ClsXt_BaseBill. The
 * constructor gives the base class the table names, report title and bill codes. Callers read the
 * two public members after ShowBill returns true, because each call overwrites them in place.
 */
using System;
using System.Collections.Generic;
using System.Data ;
using System.Data.SqlClient ;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL{
    public   class ClsSc_MouldDotCheckPlanBill : ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill reuses this header object and assigns its fields one at a time. Any field it
        /// does not read, such as HCloseType, keeps the value it had before.
        /// </summary>
        public ClsSc_MouldDotCheckPlanBillMain omodel = new ClsSc_MouldDotCheckPlanBillMain();
        /// <summary>
        /// ShowBill clears this entry list and refills it in HEntryID order on every successful
        /// header lookup.
        /// </summary>
        public List<ClsSc_MouldDotCheckPlanBillSub> DetailColl = new List<ClsSc_MouldDotCheckPlanBillSub>();
        public ClsSc_MouldDotCheckPlanBill ()
        {
            // These main and sub keys name the same tables that ShowBill queries. The three extra
            // sub keys are blanked.
            MvarItemKeySub = "Sc_MouldDotCheckPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey  = "Sc_MouldDotCheckPlanBillMain";
            MvarReportTitle = "模具点检计划表";
            // This bill sets BillType and HBillSubType to the same code. The rule and outsourcing
            // bills set only BillType.
            BillType = "3820";
            HBillSubType = "3820";
        }
        /// <summary>
        /// The finalizer runs only when the garbage collector reclaims the object, and all it does
        /// is drop the detail list reference.
        /// </summary>
        ~ClsSc_MouldDotCheckPlanBill() 
        {
            DetailColl = null;
        }
        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DS;
                // The key is a long, so the query text is, for example, Select * from
                // Sc_MouldDotCheckPlanBillMain Where HInterID=1001. Only Rows[0] of the result is
                // read.
                DS = oCn.RunProcReturn("Select * from Sc_MouldDotCheckPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDotCheckPlanBillMain");
                // When no header row exists, the method returns false before touching omodel or
                // DetailColl, so data from an earlier call stays in them.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                // Text columns go through ToString().Trim(), which turns a DBNull into an empty
                // string. Numeric, date and flag columns are passed to the ClsPub converters
                // instead.
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HCycleUnit = DS.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HCheckCycle = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HMouldID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMouldID"]);
                // Here the begin and end dates stay as trimmed text, whereas the rule bill
                // converts them with isDate.
                omodel.HBeginDate = DS.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
                omodel.HEndDate = DS.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
                omodel.HInnerBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HExplanation"]);
                #region 记录太大，分类下载，可过滤没用的字段
                // Entry rows come back sorted by HEntryID. If entries are stored as 3, 1, 2,
                // DetailColl ends up holding 1, 2, 3.
                DS = oCn.RunProcReturn("Select * from Sc_MouldDotCheckPlanBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldDotCheckPlanBillSub");
                // The list is cleared first so that calling ShowBill twice does not append the
                // same entries again.
                DetailColl.Clear();
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldDotCheckPlanBillSub omodelDetail = new ClsSc_MouldDotCheckPlanBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(DS.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(DS.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = DS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = DS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(DS.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(DS.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(DS.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(DS.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = DS.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelDetail.HDotCheckItem = DS.Tables[0].Rows[i]["HDotCheckItem"].ToString().Trim();
                    omodelDetail.HDotCheckPart = DS.Tables[0].Rows[i]["HDotCheckPart"].ToString().Trim();
                    omodelDetail.HClaim = DS.Tables[0].Rows[i]["HClaim"].ToString().Trim();
                    omodelDetail.HManagerID = ClsPub.isLong(DS.Tables[0].Rows[i]["HManagerID"]);
                    DetailColl.Add(omodelDetail);
                }
                #endregion
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                // A failed query or a missing column name lands here. Because sReturn is a ref
                // parameter, the caller sees the message even though the exception is then
                // rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

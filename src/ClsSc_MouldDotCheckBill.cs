/*
 * Loads one mould dot-check record bill into memory in two steps. ShowBill reads the header row
 * matching the key into omodel, including HPlanNo, HPlanInterID, HMouldID and the begin and end
 * text. It then rebuilds DetailColl from the detail rows ordered by HEntryID, each with
 * HDotCheckItem, HDotCheckPart, HClaim and HManagerID. The constructor first puts the table names,
 * report title, bill type and subtype on inherited base-bill fields. Queries run through the
 * inherited oCn, which must be a ClsSqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Model;
using Pub_Class;
using System.Data;
using System.Windows.Forms;

namespace DAL
{
    public class ClsSc_MouldDotCheckBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Header model kept for the object's life; ShowBill overwrites its fields in place.
        /// </summary>
        public Model.ClsSc_MouldDotCheckBillMain omodel = new ClsSc_MouldDotCheckBillMain();
        /// <summary>
        /// Check lines of the current bill, cleared and refilled on each successful ShowBill.
        /// </summary>
        public List<Model.ClsSc_MouldDotCheckBillSub> DetailColl = new List<Model.ClsSc_MouldDotCheckBillSub>();
        /// <summary>
        /// Unlike the plan and request bills, this constructor also sets HBillSubType, to the same
        /// value as BillType. The empty MvarItemKeySub2 to 4 reflect the single detail table.
        /// </summary>
        public ClsSc_MouldDotCheckBill()
        {
            //创建单横头附表和单据类型
            MvarItemKeySub = "Sc_MouldDotCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldDotCheckBillMain";
            MvarReportTitle = "模具点检记录表表";
            BillType = "3821";
            HBillSubType = "3821";
        }
        /// <summary>
        /// Finalizer: runs only at garbage collection and just drops the list reference.
        /// </summary>
        ~ClsSc_MouldDotCheckBill()
        {
            DetailColl = null;
        }

        #region ShowBill 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                DataSet dstemp;

                // The long key is written as digits into the filter, so for example 7 gives
                // HInterID=7. Only Rows[0] of the result is read.
                dstemp = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sc_MouldDotCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDotCheckBillMain");
                if (dstemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = dstemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(dstemp.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HCheckFlowID"]);
                // Text columns read with ToString().Trim() become empty strings for DBNull, since
                // DBNull.ToString returns an empty string.
                omodel.HRemark = dstemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dstemp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = dstemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dstemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dstemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dstemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dstemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dstemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dstemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dstemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dstemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dstemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dstemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dstemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // HBeginDate and HEndDate are kept as trimmed text on this header, whereas the
                // plan bill's header dates go through isDate.
                omodel.HPlanNo =  dstemp.Tables[0].Rows[0]["HPlanNo"].ToString().Trim();
                omodel.HPlanInterID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HPlanInterID"]);
                omodel.HMouldID = ClsPub.isLong(dstemp.Tables[0].Rows[0]["HMouldID"]);
                omodel.HBeginDate = dstemp.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
                omodel.HEndDate = dstemp.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
                // These two fields go through isStrNull here, while the other two bills read them
                // with ToString().Trim().
                omodel.HInnerBillNo = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(dstemp.Tables[0].Rows[0]["HExplanation"]);
                // The second query runs only after the header has loaded. Ordering by HEntryID
                // makes DetailColl follow entry order: for example, stored entries 2, 1 become 1,
                // 2.
                dstemp = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sc_MouldDotCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldDotCheckBillSub");

                // Cleared before refilling so lines of a previously shown bill do not remain. No
                // detail rows leaves it empty, and the call still succeeds.
                DetailColl.Clear();
                for (int i = 0; i < dstemp.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldDotCheckBillSub mdetail = new ClsSc_MouldDotCheckBillSub();
                    mdetail.HInterID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HInterID"]);
                    mdetail.HEntryID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HEntryID"]);
                    mdetail.HSourceInterID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HSourceInterID"]);
                    mdetail.HSourceEntryID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HSourceEntryID"]);
                    mdetail.HSourceBillType = dstemp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    mdetail.HSourceBillNo = dstemp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    mdetail.HRelationQty = ClsPub.isDoule(dstemp.Tables[0].Rows[i]["HRelationQty"]);
                    mdetail.HRelationMoney = ClsPub.isDoule(dstemp.Tables[0].Rows[i]["HRelationMoney"]);
                    mdetail.HCloseMan = ClsPub.isStrNull(dstemp.Tables[0].Rows[i]["HCloseMan"]);
                    mdetail.HCloseType = ClsPub.isBool(dstemp.Tables[0].Rows[i]["HCloseType"]);
                    mdetail.HEntryCloseDate = ClsPub.isDate(dstemp.Tables[0].Rows[i]["HEntryCloseDate"]);
                    mdetail.HRemark = dstemp.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // The four dot-check columns: three text values trimmed from the row and the
                    // manager ID converted with isLong.
                    mdetail.HDotCheckItem = dstemp.Tables[0].Rows[i]["HDotCheckItem"].ToString().Trim();
                    mdetail.HDotCheckPart = dstemp.Tables[0].Rows[i]["HDotCheckPart"].ToString().Trim();
                    mdetail.HClaim = dstemp.Tables[0].Rows[i]["HClaim"].ToString().Trim();
                    mdetail.HManagerID = ClsPub.isLong(dstemp.Tables[0].Rows[i]["HManagerID"]);
                    
                    DetailColl.Add(mdetail);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // Because sReturn is a ref parameter, the caller's variable holds the error
                // message even though the exception is rethrown.
                sReturn = ex.Message;
                throw (ex);
            }


        }
        #endregion

    }
}

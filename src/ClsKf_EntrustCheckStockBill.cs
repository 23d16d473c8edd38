/*
 * Loads one stock bill into public fields, using the header table Kf_ICStockBillMain and the line
 * table Kf_ICStockBillSub. ShowBill first reads the header row that matches HInterID into omodel.
 * It then clears DetailColl and rebuilds it from that bill's lines in HEntryID order. The header
 * lookup filters only by HInterID, so HBillType is read back from the row rather than checked
 * against the type set in the constructor. On a database failure the error text goes into sReturn
 * and the exception is rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsKf_EntrustCheckStockBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last shown, overwritten field by field on each successful ShowBill.
        /// </summary>
        public ClsKf_EntrustCheckStockBillMain omodel = new ClsKf_EntrustCheckStockBillMain();
        /// <summary>
        /// Lines of the bill last shown, rebuilt in HEntryID order by ShowBill.
        /// </summary>
        public List<ClsKf_EntrustCheckStockBillSub> DetailColl = new List<ClsKf_EntrustCheckStockBillSub>();

        public ClsKf_EntrustCheckStockBill()
            : base()
        {
            // This bill names the Kf_ICStockBillMain and Kf_ICStockBillSub tables rather than
            // tables of its own, and the remaining sub keys stay empty.
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "委外调整单";
            // Both type fields get the same code. ShowBill does not compare this code with the
            // HBillType column it loads.
            BillType = "1222";
            HBillSubType = "1222";
        }

        /// <summary>
        /// The finalizer drops the reference to the line list.
        /// </summary>
        ~ClsKf_EntrustCheckStockBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = new DataSet();

          
                //主表
                ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // When no header matches, the method returns false before omodel or DetailColl is
                // touched. Both fields then still describe whatever was loaded before.
                if (ds.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() turn DBNull into "" and lose padding: a
                // padded "A001  " becomes "A001".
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
                // The header columns specific to this bill follow the common ones. HRedBlueFlag is
                // converted with isBool, the same as HCloseType.
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);

              
                //明细表
                ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Kf_ICStockBillSub");
                // The clear follows the line query. If that query fails, omodel holds the new
                // header next to the previous bill's lines.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsKf_EntrustCheckStockBillSub defectlevelDetail = new ClsKf_EntrustCheckStockBillSub();
                    defectlevelDetail.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    defectlevelDetail.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    defectlevelDetail.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    defectlevelDetail.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    defectlevelDetail.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    defectlevelDetail.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    defectlevelDetail.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    defectlevelDetail.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    defectlevelDetail.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    defectlevelDetail.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    defectlevelDetail.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    defectlevelDetail.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // From here on the columns are specific to this line table. HSecUnitRate is
                    // the only one converted with isSingle; every other quantity, price and amount
                    // uses isDoule.
                    defectlevelDetail.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    defectlevelDetail.HPropertyID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPropertyID"]);
                    defectlevelDetail.HSecUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSecUnitID"]);
                    defectlevelDetail.HSecUnitRate = ClsPub.isSingle(ds.Tables[0].Rows[i]["HSecUnitRate"]);
                    defectlevelDetail.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    defectlevelDetail.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQtyMust"]);
                    defectlevelDetail.HQtyRel = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQtyRel"]);
                    defectlevelDetail.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    defectlevelDetail.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                    defectlevelDetail.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HMoney"]);
                    defectlevelDetail.HWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWHID"]);
                    defectlevelDetail.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSCWHID"]);
                    defectlevelDetail.HSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSPID"]);
                    defectlevelDetail.HSCSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSCSPID"]);
                    defectlevelDetail.HSPGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSPGroupID"]);
                    defectlevelDetail.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBatchNo"]);
                    // Each line keeps two further references, HPOOrder and HSeOrder. Each is
                    // stored as InterID, EntryID and BillNo, next to the generic HSource fields
                    // read above.
                    defectlevelDetail.HPOOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPOOrderInterID"]);
                    defectlevelDetail.HPOOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    defectlevelDetail.HPOOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    defectlevelDetail.HSeOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderInterID"]);
                    defectlevelDetail.HSeOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    defectlevelDetail.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(defectlevelDetail);
                }

                // On success the method sets this message and returns true, after which omodel and
                // DetailColl describe the requested bill.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // Because sReturn is a ref argument, the message reaches the caller's variable
                // even though the call ends by rethrowing.
                sReturn = err.Message;
                throw err;
            }
        }

    }




}

/*
 * Loads one mould cost bill by its internal ID from the Sc_MouldCostMoneyBillMain header table and
 * the Sc_MouldCostMoneyBillSub detail table. ShowBill fills the shared header model omodel from
 * the first matching header row. It then rebuilds DetailColl with one detail model per detail row,
 * in HEntryID order. The outcome goes back two ways: the boolean result and a message in sReturn.
 * Database errors are rethrown after sReturn is set. Callers should read omodel and DetailColl
 * only after ShowBill returns true.
 */
using System;
using System.Collections.Generic;

using System.Data;
using DBUtility; 
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
    //类名：ClsSc_MouldCostMoneyBill
    //创建日期：2011-12-29
    public class ClsSc_MouldCostMoneyBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that ShowBill overwrites one property at a time. Properties not assigned
        /// there keep whatever they held before, so reusing one instance for several bills can
        /// carry such values over.
        /// </summary>
        public Model.ClsSc_MouldCostMoneyBillMain omodel = new Model.ClsSc_MouldCostMoneyBillMain();        
        /// <summary>
        /// Detail lines of the bill last shown. ShowBill clears and refills the list. A bill with
        /// no detail rows leaves it empty.
        /// </summary>
        public List<Model.ClsSc_MouldCostMoneyBillSub> DetailColl = new List<Model.ClsSc_MouldCostMoneyBillSub>();

        /// <summary>
        /// Points the base bill at the header and detail tables that ShowBill queries. The three
        /// extra sub-table keys are left empty.
        /// </summary>
        public ClsSc_MouldCostMoneyBill()
            : base()
        {
            MvarItemKeySub = "Sc_MouldCostMoneyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldCostMoneyBillMain";
            MvarReportTitle = "模具费用单";

            // Bill type and sub type are given the same code.
            BillType = "3804";
            HBillSubType = "3804";
        }

        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSc_MouldCostMoneyBill()
        {
            DetailColl = null;
        }
 
        /// <summary>
        /// Returns false with a not-found message when no header row has HInterID equal to
        /// lngBillKey. Otherwise it copies the header into omodel, reloads DetailColl and returns
        /// true.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {                
                // The key is a long, so the concatenated text is only digits with an optional
                // minus sign.
                DataSet dsModify = oCn.RunProcReturn("Select * from Sc_MouldCostMoneyBillMain Where HInterID=" + lngBillKey.ToString()   , "Sc_MouldCostMoneyBillMain");                
                // On this path neither omodel nor DetailColl is touched, so both still hold the
                // previous bill's data.
                if ((dsModify.Tables[0].Rows.Count == 0))
                {
                    sReturn = "单据未找到！";
                        return false;
                }

                // Only row 0 is read. Any further header rows sharing the same HInterID are
                // ignored.
                omodel.HYear = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsModify.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsModify.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate( dsModify.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() become an empty string when the value is
                // DBNull, and lose leading and trailing spaces. Other text columns go through
                // ClsPub.isStrNull instead.
                omodel.HBillNo = (dsModify.Tables[0].Rows[0]["HBillNo"].ToString()).Trim();
                omodel.HBillStatus = ClsPub.isInt(dsModify.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = (dsModify.Tables[0].Rows[0]["HRemark"].ToString()).Trim();
                omodel.HBackDate = (dsModify.Tables[0].Rows[0]["HBackDate"].ToString()).Trim();
                omodel.HBacker = (dsModify.Tables[0].Rows[0]["HBacker"].ToString()).Trim();
                omodel.HCheckDate = (dsModify.Tables[0].Rows[0]["HCheckDate"].ToString()).Trim();
                omodel.HChecker = (dsModify.Tables[0].Rows[0]["HChecker"].ToString()).Trim();
                omodel.HMaker = (dsModify.Tables[0].Rows[0]["HMaker"].ToString()).Trim();
                omodel.HMakeDate = (dsModify.Tables[0].Rows[0]["HMakeDate"].ToString()).Trim();
                omodel.HUpDateDate = (dsModify.Tables[0].Rows[0]["HUpDateDate"].ToString()).Trim();
                omodel.HUpDater = (dsModify.Tables[0].Rows[0]["HUpDater"].ToString()).Trim();
                omodel.HCloseDate = (dsModify.Tables[0].Rows[0]["HCloseDate"].ToString()).Trim();
                omodel.HCloseMan = (dsModify.Tables[0].Rows[0]["HCloseMan"].ToString()).Trim();
                omodel.HCloseType = ClsPub.isBool(dsModify.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = (dsModify.Tables[0].Rows[0]["HDeleteDate"].ToString()).Trim();
                omodel.HDeleteMan = (dsModify.Tables[0].Rows[0]["HDeleteMan"].ToString()).Trim();

                omodel.HSupID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HSupID"]);
                
                omodel.HWHID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong( dsModify.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(dsModify.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsModify.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(dsModify.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HMouldID = ClsPub.isLong(dsModify.Tables[0].Rows[0]["HMouldID"]);

                // Sorting by HEntryID fixes the list order. For example, stored entries 3, 1, 2
                // end up in DetailColl as 1, 2, 3.
                DataSet dsSub = oCn.RunProcReturn("Select * from Sc_MouldCostMoneyBillSub Where HInterID=" + lngBillKey.ToString()   + " order by HEntryID " , "Sc_MouldCostMoneyBillSub");
                // The list is cleared only after the detail query returns. If that query throws,
                // omodel already holds the new header while DetailColl still holds the old lines.
                DetailColl.Clear() ;
                for (int i1 = 0; i1 < dsSub.Tables[0].Rows.Count; i1++)
                {
                    // A fresh model is created for each row, so the list entries share no state.
                    Model.ClsSc_MouldCostMoneyBillSub omodelSub = new Model.ClsSc_MouldCostMoneyBillSub();
                    omodelSub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = (dsSub.Tables[0].Rows[i1]["HSourceBillType"].ToString()).Trim();
                    omodelSub.HSourceBillNo = (dsSub.Tables[0].Rows[i1]["HSourceBillNo"].ToString()).Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HCloseMan"]);

                    omodelSub.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i1]["HCloseType"]);
                    omodelSub.HEntryCloseDate= ClsPub.isDate( dsSub.Tables[0].Rows[i1]["HEntryCloseDate"]);
                    omodelSub.HRemark = (dsSub.Tables[0].Rows[i1]["HRemark"].ToString()).Trim();
                    omodelSub.HMaterID = ClsPub.isLong( dsSub.Tables[0].Rows[i1]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HPropertyID"]);

                    omodelSub.HSecUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSecUnitID"]);
                    omodelSub.HSecUnitRate = ClsPub.isSingle(dsSub.Tables[0].Rows[i1]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong( dsSub.Tables[0].Rows[i1]["HUnitID"]);
                    omodelSub.HQtyMust = ClsPub.isDoule( dsSub.Tables[0].Rows[i1]["HQtyMust"]);
                    omodelSub.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HQty"]);

                    omodelSub.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i1]["HMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSCSPID"]);

                    omodelSub.HSPGroupID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSPGroupID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HBatchNo"]);
                    omodelSub.HPOOrderInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HPOOrderInterID"]);
                    omodelSub.HPOOrderEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HPOOrderEntryID"]);

                    omodelSub.HPOOrderBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HPOOrderBillNo"]);

                    omodelSub.HSeOrderInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HSeOrderBillNo"]);
                    omodelSub.HItMoneyNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i1]["HItMoneyNo"]);

                    omodelSub.HItMoneyID = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HItMoneyID"]);
                    omodelSub.HItMoneyNum = ClsPub.isLong(dsSub.Tables[0].Rows[i1]["HItMoneyNum"]);

                    DetailColl.Add(omodelSub);
                } 
 
                sReturn = "显示单据成功！";
                return true;
            }
            catch(Exception ex)
            {
                // sReturn carries the error text, but the exception still propagates, so callers
                // never see false for a database error.
                sReturn = ex.Message; throw ex;
            }
 
         }




    }
}

/*
 * Loads one mould outsourcing bill with its material entries. ShowBill reads the
 * Sc_MouldEntrustOutBillMain header, which holds warehouse, supplier, staff, department and mould
 * IDs, into omodel. It then reads the Sc_MouldEntrustOutBillSub rows, ordered by HEntryID, into
 * DetailColl. Each entry carries material, unit, batch, quantity, price, amount, life, warehouse
 * and process fields exactly as stored, and no values are computed here. The constructor passes
 * the table names, report title and BillType to the ClsXt_BaseBill base, whose oCn connection runs
 * both queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public   class ClsSc_MouldEntrustOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill assigns into this header object in place, so fields it does not read keep their
        /// earlier values.
        /// </summary>
        public ClsSc_MouldEntrustOutBillMain omodel = new ClsSc_MouldEntrustOutBillMain();
        /// <summary>
        /// This list is cleared and then refilled with one entry object per sub-table row whenever
        /// a header is found.
        /// </summary>
        public List<ClsSc_MouldEntrustOutBillSub> DetailColl = new List<ClsSc_MouldEntrustOutBillSub>();
        public ClsSc_MouldEntrustOutBill()
        {
            MvarItemKeySub = "Sc_MouldEntrustOutBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // These keys name the tables that ShowBill reads, giving the base class the same
            // main/sub pairing.
            MvarItemKey = "Sc_MouldEntrustOutBillMain";
            MvarReportTitle = "模具外加工单";
            // Only BillType is assigned here; HBillSubType is not set by this constructor.
            BillType = "3806";
        }
        /// <summary>
        /// The finalizer drops the entry list reference when the garbage collector reclaims the
        /// object.
        /// </summary>
        ~ClsSc_MouldEntrustOutBill()
        {
            DetailColl = null;
        }
        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DS;
                // For key 1001 the query is Select * from Sc_MouldEntrustOutBillMain Where
                // HInterID=1001. Only the first returned row is mapped.
                DS = oCn.RunProcReturn("Select * from Sc_MouldEntrustOutBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldEntrustOutBillMain");
                // An empty result returns false before any assignment, so omodel and DetailColl
                // still hold the previous bill.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The header carries its own HSCWHID and HWHID, and each entry below also reads
                // its own HWHID and HSCWHID. Both levels are loaded independently.
                omodel.HSCWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HSupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSupID"]);
                omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
                // HMangerID is read from the column of that exact spelling. A different column
                // name would throw ArgumentException from the DataRow indexer.
                omodel.HMangerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMangerID"]);
                omodel.HWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWHID"]);
                omodel.HSecManagerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(DS.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                // The mould ID lives on the header, while the material ID is read per entry in the
                // loop below.
                omodel.HMouldID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMouldID"]);
                omodel.HExplanation = DS.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = DS.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                #region 记录太大，分类下载，可过滤没用的字段
                // Because the rows are ordered by HEntryID, DetailColl index order follows entry
                // order. For example, stored entries 2, 1 load as 1, 2.
                DS = oCn.RunProcReturn("Select * from Sc_MouldEntrustOutBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldEntrustOutBillSub");
                DetailColl.Clear();
                // With no entry rows the loop does nothing, leaving an empty DetailColl, and the
                // method still returns true.
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldEntrustOutBillSub omodelDetail = new ClsSc_MouldEntrustOutBillSub();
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
                    omodelDetail.HMaterID = ClsPub.isLong(DS.Tables[0].Rows[i]["HMaterID"]);
                    omodelDetail.HPropertyID = ClsPub.isLong(DS.Tables[0].Rows[i]["HPropertyID"]);
                    omodelDetail.HSecUnitID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSecUnitID"]);
                    // HSecUnitRate is read with isSingle, so any fractional part of the unit rate is
                    // carried into the model.
                    omodelDetail.HSecUnitRate = ClsPub.isSingle(DS.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelDetail.HUnitID = ClsPub.isLong(DS.Tables[0].Rows[i]["HUnitID"]);
                    omodelDetail.HBatchNo = DS.Tables[0].Rows[i]["HBatchNo"].ToString().Trim();
                    // HQtyMust and HQty are read side by side and neither is derived from the
                    // other.
                    omodelDetail.HQtyMust = ClsPub.isDoule(DS.Tables[0].Rows[i]["HQtyMust"]);
                    omodelDetail.HQty = ClsPub.isDoule(DS.Tables[0].Rows[i]["HQty"]);
                    // HPrice, HEntrustPrice, HEntrustMoney and HMoney are taken as stored. For
                    // example, HQty 10 with HPrice 5 does not make HMoney 50 here.
                    omodelDetail.HPrice = ClsPub.isDoule(DS.Tables[0].Rows[i]["HPrice"]);
                    omodelDetail.HEntrustPrice = ClsPub.isDoule(DS.Tables[0].Rows[i]["HEntrustPrice"]);
                    omodelDetail.HEntrustMoney = ClsPub.isDoule(DS.Tables[0].Rows[i]["HEntrustMoney"]);
                    omodelDetail.HMoney = ClsPub.isDoule(DS.Tables[0].Rows[i]["HMoney"]);
                    // Design life and remaining life are read as long values through isLong.
                    omodelDetail.HDesignLife = ClsPub.isLong(DS.Tables[0].Rows[i]["HDesignLife"]);
                    omodelDetail.HLeaveLife = ClsPub.isLong(DS.Tables[0].Rows[i]["HLeaveLife"]);
                    omodelDetail.HWHID = ClsPub.isLong(DS.Tables[0].Rows[i]["HWHID"]);
                    omodelDetail.HSCWHID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSCWHID"]);
                    omodelDetail.HSPID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSPID"]);
                    omodelDetail.HSCSPID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSCSPID"]);
                    // The storage position and process IDs complete the entry; each goes through
                    // isLong like the other ID columns.
                    omodelDetail.HSPGroupID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelDetail.HProcID = ClsPub.isLong(DS.Tables[0].Rows[i]["HProcID"]);
                    DetailColl.Add(omodelDetail);
                }
                #endregion
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                // Any failure, including a missing column among the many read above, is copied to
                // the ref sReturn and then rethrown to the caller.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

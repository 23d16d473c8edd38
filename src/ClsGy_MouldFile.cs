/*
 * Loads one document from Gy_MouldFileMain and its two detail tables into the public omodel,
 * DetailColl and DetailEmpColl fields. ShowBill reads the header row by HInterID and copies its
 * columns into omodel. It then clears and refills DetailColl from Gy_MouldFileSub and
 * DetailEmpColl from Gy_MouldFileSub2, reporting a status text through sReturn. GetByID is a
 * separate, narrower path: it selects a header by HInterID, and GetInfo replaces omodel with a new
 * instance holding only five fields. All queries use the oCn connection inherited from
 * ClsXt_BaseBill.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;
namespace DAL
{
    public class ClsGy_MouldFile : ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill updates this same instance field by field, while GetInfo swaps in a new one.
        /// </summary>
        public Model.ClsGy_MouldFileMain omodel = new Model.ClsGy_MouldFileMain();

        /// <summary>
        /// Rows of Gy_MouldFileSub for the document last shown; cleared before each refill so
        /// entries never pile up across calls.
        /// </summary>
        public List<ClsGy_MouldFileSub> DetailColl = new List<ClsGy_MouldFileSub>();
        /// <summary>
        /// Rows of Gy_MouldFileSub2, filled by ShowBill in the same way as DetailColl.
        /// </summary>
        public List<ClsGy_MouldFileSub2> DetailEmpColl = new List<ClsGy_MouldFileSub2>();
        
        public ClsGy_MouldFile()
        {
            MvarItemKeySub = "Gy_MouldFileSub";
            MvarItemKeySub2 = "Gy_MouldFileSub2";
            // The third and fourth detail keys are empty because this document only uses two
            // detail tables.
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Gy_MouldFileMain";
            MvarReportTitle = "模具档案";
            BillType = "3899";
            HBillSubType = "3899";
        }
        ~ClsGy_MouldFile()
        {
            // Drops the DetailColl reference when the object is finalized.
            DetailColl = null;
        }
        public  override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so its text goes unquoted into the filter; this overload
                // takes no sExeReturnInfo argument.
                DataSet ds = oCn.RunProcReturn("Select * from Gy_MouldFileMain Where HInterID=" + lngBillKey.ToString(), "Gy_MouldFileMain");
                // A missing header stops here with a message in sReturn, and omodel and both lists
                // keep what an earlier call left in them.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // omodel is not recreated, so a field not set below, such as HBarCode or
                // HInitModel, keeps whatever an earlier load put there.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // HDate is converted with isDate, but the later date columns are copied as trimmed
                // text, so they stay strings; a DBNull value gives an empty string through
                // ToString.
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // Status is read as an int, while the check item and flow IDs are read as longs.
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
                // The close type is held as a boolean, and the close and delete people and dates
                // stay as text.
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HMouldNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMouldNo"]);
                omodel.HName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HName"]);
                omodel.HModel = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HModel"]);
                omodel.HModel2 = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HModel2"]);
                omodel.HDiameter = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDiameter"]);
                omodel.HSubjoin = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSubjoin"]);
                omodel.HSubjoin2 = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSubjoin2"]);
                omodel.HPICNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPICNo"]);
                omodel.HWorkMaterModel = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HWorkMaterModel"]);
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaterNumber"]);
                // Type, unit, department, supplier, warehouse, routing and BOM references are
                // numeric IDs, while the material and supplier numbers are kept alongside as text.
                omodel.HMouldType = ClsPub.isLong(ds.Tables[0].Rows[0]["HMouldType"]);
                omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HOutComDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOutComDate"]);
                omodel.HOutComNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOutComNo"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HSupNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSupNumber"]);
                omodel.HPrintQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HPrintQty"]);
                omodel.HMouldStatus = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMouldStatus"]);
                omodel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWhID"]);
                omodel.HRoutingID = ClsPub.isLong(ds.Tables[0].Rows[0]["HRoutingID"]);
                omodel.HBomID = ClsPub.isLong(ds.Tables[0].Rows[0]["HBomID"]);
                omodel.HVersion = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVersion"]);
                omodel.HSPGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPGroupID"]);
                omodel.HSPID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPID"]);
                // Life, quantity and weight columns are read as single-precision values through
                // isSingle.
                omodel.HDesignLife = ClsPub.isSingle(ds.Tables[0].Rows[0]["HDesignLife"]);
                omodel.HUseLife = ClsPub.isSingle(ds.Tables[0].Rows[0]["HUseLife"]);
                omodel.HLeaveLife = ClsPub.isSingle(ds.Tables[0].Rows[0]["HLeaveLife"]);
                omodel.HProdQty = ClsPub.isSingle(ds.Tables[0].Rows[0]["HProdQty"]);
                omodel.HProdWeight = ClsPub.isSingle(ds.Tables[0].Rows[0]["HProdWeight"]);

                // The query has no ORDER BY, so detail rows arrive in whatever order the database
                // returns.
                DataSet detailDs = oCn.RunProcReturn("Select * from Gy_MouldFileSub Where HInterID=" + lngBillKey.ToString(), "Gy_MouldFileSub");
                // Cleared only after the query succeeds, so if the query throws, the old entries
                // remain.
                DetailColl.Clear();
                for (int records = 0; records < detailDs.Tables[0].Rows.Count; records++)
                {

                    ClsGy_MouldFileSub descoll = new ClsGy_MouldFileSub();
                    // Each row gets a new object; relation amounts go through isDoule, and
                    // HEntryCloseDate through isDate.
                    descoll.HInterID = ClsPub.isLong(detailDs.Tables[0].Rows[records]["HInterID"]);
                    descoll.HEntryID = ClsPub.isLong(detailDs.Tables[0].Rows[records]["HEntryID"]);
                    descoll.HSourceInterID = ClsPub.isLong(detailDs.Tables[0].Rows[records]["HSourceInterID"]);
                    descoll.HSourceEntryID = ClsPub.isLong(detailDs.Tables[0].Rows[records]["HSourceEntryID"]);
                    descoll.HSourceBillType = detailDs.Tables[0].Rows[records]["HSourceBillType"].ToString().Trim();
                    descoll.HSourceBillNo = detailDs.Tables[0].Rows[records]["HSourceBillNo"].ToString().Trim();
                    descoll.HRelationQty = ClsPub.isDoule(detailDs.Tables[0].Rows[records]["HRelationQty"]);
                    descoll.HRelationMoney = ClsPub.isDoule(detailDs.Tables[0].Rows[records]["HRelationMoney"]);
                    descoll.HCloseMan = ClsPub.isStrNull(detailDs.Tables[0].Rows[records]["HCloseMan"]);
                    descoll.HCloseType = ClsPub.isBool(detailDs.Tables[0].Rows[records]["HCloseType"]);
                    descoll.HEntryCloseDate = ClsPub.isDate(detailDs.Tables[0].Rows[records]["HEntryCloseDate"]);
                    descoll.HRemark = detailDs.Tables[0].Rows[records]["HRemark"].ToString().Trim();
                    DetailColl.Add(descoll);
                }

                DataSet DetailDs2 = new DataSet();
                // Same HInterID filter as the first detail query, applied to the second detail
                // table.
                DetailDs2 = oCn.RunProcReturn("Select * from Gy_MouldFileSub2 Where HInterID=" + lngBillKey.ToString(), "Gy_MouldFileMain");
                DetailEmpColl.Clear();
                for (int records = 0; records < DetailDs2.Tables[0].Rows.Count; records++)
                {
                    // The second detail table is read with the same column set as the first,
                    // mapped field for field into ClsGy_MouldFileSub2.
                    ClsGy_MouldFileSub2 descoll = new ClsGy_MouldFileSub2();
                    descoll.HInterID = ClsPub.isLong(DetailDs2.Tables[0].Rows[records]["HInterID"]);
                    descoll.HEntryID = ClsPub.isLong(DetailDs2.Tables[0].Rows[records]["HEntryID"]);
                    descoll.HSourceInterID = ClsPub.isLong(DetailDs2.Tables[0].Rows[records]["HSourceInterID"]);
                    descoll.HSourceEntryID = ClsPub.isLong(DetailDs2.Tables[0].Rows[records]["HSourceEntryID"]);
                    descoll.HSourceBillType = DetailDs2.Tables[0].Rows[records]["HSourceBillType"].ToString().Trim();
                    descoll.HSourceBillNo = DetailDs2.Tables[0].Rows[records]["HSourceBillNo"].ToString().Trim();
                    descoll.HRelationQty = ClsPub.isDoule(DetailDs2.Tables[0].Rows[records]["HRelationQty"]);
                    descoll.HRelationMoney = ClsPub.isDoule(DetailDs2.Tables[0].Rows[records]["HRelationMoney"]);
                    descoll.HCloseMan = ClsPub.isStrNull(DetailDs2.Tables[0].Rows[records]["HCloseMan"]);
                    descoll.HCloseType = ClsPub.isBool(DetailDs2.Tables[0].Rows[records]["HCloseType"]);
                    descoll.HEntryCloseDate = ClsPub.isDate(DetailDs2.Tables[0].Rows[records]["HEntryCloseDate"]);
                    descoll.HRemark = DetailDs2.Tables[0].Rows[records]["HRemark"].ToString().Trim();
                    DetailEmpColl.Add(descoll);
                }


                // Reached only when the header exists; empty detail tables still count as success.
                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception err)
            {
                // The message is stored in sReturn before rethrowing, so a caller that catches the
                // exception can still read it.
                sReturn = err.Message;
                throw err;
            }
        }

        public bool GetByID(int HMaterID)
        {
            try
            {
                // The int argument is matched against the header key HInterID, written as a quoted
                // literal.
                DataSet LoadDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID='" +
                                                   HMaterID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No match returns false and leaves omodel untouched; otherwise GetInfo replaces
                // it.
                if (LoadDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(LoadDs);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// Declared without override; it builds a new ClsGy_MouldFileMain and fills only five
        /// fields from the first row, so every other omodel field falls back to the model's
        /// defaults.
        /// </summary>
        public bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_MouldFileMain();
                omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HInitModel = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInitModel"]);
                omodel.HSupNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSupNumber"]);
                omodel.HMaterNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaterNumber"]);
                // HBarCode and HInitModel are read only on this path; ShowBill does not load them.
                omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
               
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

     }
}

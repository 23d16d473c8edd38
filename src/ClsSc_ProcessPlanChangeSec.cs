/*
 * Handles the process plan bill (Sc_ProcessPlanMain with its Sc_ProcessPlanSub lines) on top of
 * ClsXt_BaseBill. ShowBill reads one plan by HInterID into the public omodel header and the
 * DetailColl line list, overwriting whatever an earlier call left there. DeleteBill2 does not
 * touch these tables at all; it updates a row in ICMO through the separate oK3Cn connection. The
 * two methods share no state beyond the inherited connections.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// One instance holds one loaded plan at a time. Callers read omodel and DetailColl after a
    /// successful ShowBill.
    /// </summary>
    public class ClsSc_ProcessPlanChangeSec : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Plan header, refilled field by field on each ShowBill.
        /// </summary>
        public Model.ClsSc_ProcessPlanMain omodel = new Model.ClsSc_ProcessPlanMain();
        /// <summary>
        /// Plan lines, cleared and refilled by ShowBill in HEntryID order.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSc_ProcessPlanSub> DetailColl = new System.Collections.Generic.List<Model.ClsSc_ProcessPlanSub>();
        public ClsSc_ProcessPlanChangeSec()
        {
            // The detail and main table names match the tables that ShowBill reads; the other
            // detail slots stay empty.
            this.MvarItemKeySub = "Sc_ProcessPlanSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_ProcessPlanMain";
            this.MvarReportTitle = "工序计划单";
            // Only BillType is set in this constructor.
            this.BillType = "3715";
        }
        /// <summary>
        /// Drops the line list reference when the object is finalized.
        /// </summary>
        ~ClsSc_ProcessPlanChangeSec()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Runs a single update on ICMO through oK3Cn, with lngBillKey used as the finterid. It
        /// returns true without checking rows affected, never writes sReturn, and has no try/catch,
        /// so an error from RunProc reaches the caller.
        /// </summary>
        public Boolean DeleteBill2(long lngBillKey, ref string sReturn)
        {
            // With lngBillKey = 500 this runs "update ICMO set FCardClosed=1059 where
            // finterid=500".
            this.oK3Cn.RunProc("update ICMO set FCardClosed=1059 where finterid=" + lngBillKey.ToString());
            return true;
        }

        /// <summary>
        /// On any exception, sReturn gets the message and the exception is rethrown. A false result
        /// means only that no header row was found.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header is looked up by HInterID, and only Rows[0] is used below.
                System.Data.DataSet MyDataSet = oCn.RunProcReturn("Select * from Sc_ProcessPlanMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessPlanMain");
                // Returning here leaves DetailColl untouched, so it may still hold the lines of an
                // earlier plan.
                if (MyDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Text fields in this class go through isStrNull, not ToString().Trim() as in the
                // quality report class.
                omodel.HYear = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(MyDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(MyDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HICMOInterID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HMaterID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = Pub_Class.ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HPlanQty = Pub_Class.ClsPub.isDoule(MyDataSet.Tables[0].Rows[0]["HPlanQty"]);
                // The header's planned begin and end dates are converted to dates, while the audit
                // dates below stay as text.
                omodel.HPlanBeginDate = Pub_Class.ClsPub.isDate(MyDataSet.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = Pub_Class.ClsPub.isDate(MyDataSet.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HRemark"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBacker = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDater = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HUpDater"]);
                omodel.HUpDateDate = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HCloseMan = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HCloseDate = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HCloseDate"]);
                // Only the header's close flag is read here; the header has no close-date-as-date
                // field.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(MyDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteMan = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HDeleteMan"]);
                omodel.HDeleteDate = Pub_Class.ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HDeleteDate"]);

                // Lines come back sorted by HEntryID, which fixes their order in DetailColl.
                System.Data.DataSet MyDataSetDetail = oCn.RunProcReturn("Select * from Sc_ProcessPlanSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessPlanSub");
                // The list is cleared only once the header has loaded, so a successful call never
                // mixes lines from two plans.
                DetailColl.Clear();
                for (int i = 0; i < MyDataSetDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ProcessPlanSub omodeldetail = new Model.ClsSc_ProcessPlanSub();
                    omodeldetail.HInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HInterID"]);
                    omodeldetail.HEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodeldetail.HBillNo = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HBillNo"]);
                    // HProcNo is read as a number, separately from the process ID and number.
                    omodeldetail.HProcNo = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HProcNo"]);
                    omodeldetail.HProcID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HProcID"]);
                    omodeldetail.HProcNumber = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HProcNumber"]);
                    omodeldetail.HWorkRemark = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HWorkRemark"]);
                    omodeldetail.HCenterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HCenterID"]);
                    omodeldetail.HDeptID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HDeptID"]);
                    omodeldetail.HDeptNumber = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HDeptNumber"]);
                    omodeldetail.HGroupID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HGroupID"]);
                    omodeldetail.HGroupNumber = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HGroupNumber"]);
                    omodeldetail.HWorkerID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HWorkerID"]);
                    omodeldetail.HWorkerNumber = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HWorkerNumber"]);
                    omodeldetail.HSourceID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSourceID"]);
                    // HQty and HWorkingQty are doubles; HPlanWorkTimes, in the unit given by
                    // HTimeUnit, is a single.
                    omodeldetail.HQty = Pub_Class.ClsPub.isDoule(MyDataSetDetail.Tables[0].Rows[i]["HQty"]);
                    omodeldetail.HTimeUnit = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HTimeUnit"]);
                    omodeldetail.HPlanWorkTimes = Pub_Class.ClsPub.isSingle(MyDataSetDetail.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    omodeldetail.HPlanBeginDate = Pub_Class.ClsPub.isDate(MyDataSetDetail.Tables[0].Rows[i]["HPlanBeginDate"]);
                    omodeldetail.HPlanEndDate = Pub_Class.ClsPub.isDate(MyDataSetDetail.Tables[0].Rows[i]["HPlanEndDate"]);
                    omodeldetail.HICMOInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HICMOInterID"]);
                    omodeldetail.HICMOBillNo = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodeldetail.HSeOrderInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodeldetail.HSeOrderEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodeldetail.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodeldetail.HWorkingQty = Pub_Class.ClsPub.isDoule(MyDataSetDetail.Tables[0].Rows[i]["HWorkingQty"]);
                    omodeldetail.HCloseMan = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodeldetail.HCloseType = Pub_Class.ClsPub.isBool(MyDataSetDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodeldetail.HRemark = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HRemark"]);


                    // Source link and related quantity and money for the line; these fields are
                    // read last and do not depend on the fields above.
                    omodeldetail.HSourceInterID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodeldetail.HSourceEntryID = Pub_Class.ClsPub.isLong(MyDataSetDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodeldetail.HSourceBillNo = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HSourceBillNo"]);
                    omodeldetail.HSourceBillType = Pub_Class.ClsPub.isStrNull(MyDataSetDetail.Tables[0].Rows[i]["HSourceBillType"]);
                    omodeldetail.HRelationQty = Pub_Class.ClsPub.isDoule(MyDataSetDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodeldetail.HRelationMoney = Pub_Class.ClsPub.isDoule(MyDataSetDetail.Tables[0].Rows[i]["HRelationMoney"]);
                   
                    
                    // An empty line table leaves DetailColl empty and the call still succeeds.
                    DetailColl.Add(omodeldetail);
                }
                // Set only after the header and all lines have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before rethrowing so that it is available through sReturn
                // as well as through the exception.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

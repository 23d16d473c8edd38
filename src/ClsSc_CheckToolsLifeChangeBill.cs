/*
 * Handles check-tool life-change bills, which are stored as one header row plus detail rows that
 * share an HInterID. The constructor sets the table names, report title and type codes. ShowBill
 * fills omodel and DetailColl from the database. AddBill_PDA works in the other direction: it
 * writes the header from omodel inside a transaction, so callers must fill omodel before calling
 * it. Add1 is a separate query that totals used life for one material id and returns -1 if the
 * query fails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using DBUtility;
using System.Collections.Generic;
using Model;
namespace DAL
{
    public class ClsSc_CheckToolsLifeChangeBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model. ShowBill assigns into this instance, and AddBill_PDA reads its values to
        /// build the INSERT.
        /// </summary>
        public ClsSc_CheckToolsLifeChangeBillMain omodel = new ClsSc_CheckToolsLifeChangeBillMain();
        /// <summary>
        /// Detail list. ShowBill clears and refills it, and AddBill_PDA does not read it.
        /// </summary>
        public List<ClsSc_CheckToolsLifeChangeBillSub> DetailColl = new List<ClsSc_CheckToolsLifeChangeBillSub>();
        public ClsSc_CheckToolsLifeChangeBill()
        {
            // Only one detail table is used, so the other detail keys stay empty.
            MvarItemKeySub = "Sc_CheckToolsLifeChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_CheckToolsLifeChangeBillMain";
            MvarReportTitle = "检具寿命调整单";

            // Type and sub type share one code. AddBill_PDA writes these class values into the
            // header, not the ones held in omodel.
            BillType = "4116";
            HBillSubType = "4116";

        }
        ~ClsSc_CheckToolsLifeChangeBill()
        {
           
            DetailColl = null;
        }

        /// <summary>
        /// Doubles single quotes for use inside SQL literals and turns null into an empty string;
        /// for example, x'y becomes x''y.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsLifeChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsLifeChangeBillMain");

                // A missing key returns false and leaves the earlier header and details untouched.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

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
                // Unlike the stock-in header, this header also carries a close type, which is read
                // as a boolean.
                omodel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HReason = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HReason"]);
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);


                // Detail rows are sorted by HEntryID so that DetailColl keeps entry order.
                DataSet DsDetail = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_CheckToolsLifeChangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsLifeChangeBillSub");





                // Cleared only after the detail query has succeeded. An exception raised partway
                // through the loop leaves the list partly filled.
                DetailColl.Clear();

                for (int i = 0; i < DsDetail.Tables[0].Rows.Count; i++)
                {
                    ClsSc_CheckToolsLifeChangeBillSub omodelSub = new ClsSc_CheckToolsLifeChangeBillSub();
                    omodelSub.HInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HEntryID"]);

                    omodelSub.HSourceInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = DsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = DsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HRelationMoney"]);

                    omodelSub.HCloseMan = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(DsDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(DsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = DsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    // Each detail row names a check tool and carries its design life, its current
                    // remaining life and its new remaining life.
                    omodelSub.HCheckToolsID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HCheckToolsID"]);
                    omodelSub.HUnitID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HDesignLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HDesignLife"]);
                    omodelSub.HLeaveLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HLeaveLife"]);
                    omodelSub.HNewLeaveLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HNewLeaveLife"]);


                    DetailColl.Add(omodelSub);

                }

                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Sums HUseLIfe over every detail row whose HMaterID equals the argument. A SQL SUM with
        /// no GROUP BY returns one row even when nothing matches, and that row holds NULL, so the
        /// result for an unknown id depends on how ClsPub.isLong handles DBNull.
        /// </summary>
        public long Add1(long HMould)
        {
            try
            {
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_CheckToolsLifeChangeBillSub Where HMaterID=" + HMould.ToString(), "Sc_CheckToolsLifeChangeBillSub");

                if (Ds.Tables[0].Rows.Count == 0)
                {                                   
                    return 0;
                }
                return ClsPub.isLong(Ds.Tables[0].Rows[0]["sHUseLife"]);

            }
            catch (Exception)
            {
               
                // Any failure returns -1, which a caller can tell apart from a real total of 0.
                return -1;
            }
        }


        /// <summary>
        /// Saves the header held in omodel. Within one transaction it deletes any header with the
        /// same HInterID, runs the detail stored procedure with the id and bill number, and then
        /// inserts the new header. If any step throws, everything is rolled back and the exception
        /// is rethrown.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();

                ((ClsSqlHelper)oCn).RunProc(" Delete From Sc_CheckToolsLifeChangeBillMain  where HInterID=" + omodel.HInterID.ToString());

                ((ClsSqlHelper)oCn).RunProc("EXEC h_p_Sc_CheckToolsLifeChangeBillSub_Insert " + omodel.HInterID.ToString() + "," + "'" + SqlText(omodel.HBillNo) + "'");

                ((ClsSqlHelper)oCn).RunProc(" Insert Into Sc_CheckToolsLifeChangeBillMain   (" +
                                " HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HEmpID,HManagerID,HDeptID,HReason,HExplanation,HInnerBillNo" +
                                " )  values(  " +
                                "'" + BillType + "'" + ",'" + HBillSubType + "'" + "," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + "getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "'" + ",getdate(), " + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HReason) + "','" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "') ");


                // HDate and HMakeDate come from getdate() on the server, and HMaker is the current
                // user, so the values of omodel.HDate and omodel.HMaker are not used. The success
                // message is set before Commit; if Commit throws, the catch block replaces it with
                // the error text.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCn).Commit();

                return true;
            }
            catch (Exception ex)
            {

                // sReturn receives the error text before the rollback, and the exception then
                // propagates to the caller.
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;

            }
        }
    }
}

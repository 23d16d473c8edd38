/*
 * Reads and checks check-tool return bills (检具退库单) stored in Sc_CheckToolsStockBillMain and
 * Sc_CheckToolsStockBillSub, with BillType and HBillSubType set to 4104. ShowBill fills the header
 * into omodel and rebuilds DetailColl from the detail rows with the same HInterID, in HEntryID
 * order. CheckBill stamps the checker and check date on the header. A form calls ShowBill first
 * and then reads omodel and DetailColl, which stay on the instance between calls.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;


using Model;
using Pub_Class;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// Uses the stock-bill model classes for its header and lines. The table names set in the
    /// constructor match those queried in ShowBill.
    /// </summary>
    public class ClsSc_CheckToolsBackBill : ClsXt_BaseBill
    {
        //---------单据表头----------

        public ClsSc_CheckToolsStockBillMain omodel = new Model.ClsSc_CheckToolsStockBillMain();
        //-----单据字段---------
        public List<ClsSc_CheckToolsStockBillSub> DetailColl = new List<ClsSc_CheckToolsStockBillSub>();

        public ClsSc_CheckToolsBackBill()
        {
            MvarItemKeySub = "Sc_CheckToolsStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // MvarItemKey is the table CheckBill updates, so the check stamp lands on the
            // Sc_CheckToolsStockBillMain row for the key.
            MvarItemKey = "Sc_CheckToolsStockBillMain";
            MvarReportTitle = "检具退库单";
            this.BillType = "4104";
            this.HBillSubType = "4104";

        }
        ~ClsSc_CheckToolsBackBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            // Runs two queries on oCn without a transaction: the header by HInterID, then all
            // detail rows with the same HInterID. If the header is missing, it returns false
            // before touching DetailColl, so the lines from an earlier call stay in the list. A
            // header with no detail rows still returns true, with an empty DetailColl.
            try
            {


                DataSet ds;
                ds = oCn.RunProcReturn("Select * from Sc_CheckToolsStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsStockBillMain");

                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                // Header values are written onto the existing omodel, so properties not assigned
                // here keep earlier values across calls.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);

                //------------------------表体--------------------------------------
                ds = oCn.RunProcReturn("Select * from Sc_CheckToolsStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsStockBillSub");

                // ds is reused for the detail query. DetailColl is cleared before the loop so that
                // a second ShowBill does not append to lines from a bill shown earlier.
                DetailColl.Clear();

                // Each row becomes a new ClsSc_CheckToolsStockBillSub, added in the HEntryID order
                // of the query.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_CheckToolsStockBillSub oclass = new ClsSc_CheckToolsStockBillSub();
                    oclass.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oclass.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);

                    oclass.HBillNo_bak = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillNo_bak"]);
                    oclass.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    oclass.HEntryCloseDate  = ClsPub.isDate (ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oclass.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    oclass.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oclass.HSourceInterID  = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oclass.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    // HSourceBillType and HSourceBillNo use ToString().Trim(), which gives an
                    // empty string for NULL, while the neighbouring fields go through ClsPub
                    // converters.
                    oclass.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oclass.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oclass.HRelationQty  = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    oclass.HRelationMoney = ClsPub.isDoule (ds.Tables[0].Rows[i]["HRelationMoney"]);
                    oclass.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    oclass.HPropertyID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPropertyID"]);
                    oclass.HSecUnitID = ClsPub.isLong (ds.Tables[0].Rows[i]["HSecUnitID"]);
                    oclass.HSecUnitRate  = ClsPub.isSingle(ds.Tables[0].Rows[i]["HSecUnitRate"]);
                    oclass.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    oclass.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBatchNo"]);
                    oclass.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQtyMust"]);
                    oclass.HQty  =ClsPub.isDoule (ds.Tables[0].Rows[i]["HQty"]);
                    oclass.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                    oclass.HMoney  = ClsPub.isDoule(ds.Tables[0].Rows[i]["HMoney"]);
                    oclass.HDesignLife = ClsPub.isSingle(ds.Tables[0].Rows[i]["HDesignLife"]);
                    oclass.HLeaveLife = ClsPub.isSingle(ds.Tables[0].Rows[i]["HLeaveLife"]);
                    oclass.HUseLife = ClsPub.isSingle(ds.Tables[0].Rows[i]["HUseLife"]);
                    oclass.HWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWHID"]);
                    oclass.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSCWHID"]);
                    oclass.HSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSPID"]);
                    oclass.HSCSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSCSPID"]);
                    oclass.HSPGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSPGroupID"]);
                    oclass.HBackFlag = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBackFlag"]);



                    DetailColl.Add(oclass);
                }
                sReturn = "显示单据成功！";
                return true;


            }
            catch (Exception ex)
            {
                // Assignments made before a failure are not undone, so omodel and DetailColl can
                // be left partly filled when the exception is rethrown.
                sReturn = ex.Message;

                throw ex;
            }

        }
        /// <summary>
        /// 单据审核
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Writes the current user and ClsPub.GetServerDate(-1) into HChecker and HCheckDate of
            // the header row in MvarItemKey. Detail rows are not touched and no transaction is
            // opened. sReturn is emptied on success. On failure it gets the exception message, and
            // the exception is rethrown.
            try
            {

                string sChecker;
                string sCheckDate;



                // Apostrophes in the user name are doubled here, after isStrNull, so the name
                // stays inside its quoted literal in the UPDATE.
                sChecker = ClsPub.isStrNull(ClsPub.CurUserName).Replace("'", "''");
                sCheckDate = ClsPub.GetServerDate(-1);


                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + sChecker + "',HCheckDate='" + sCheckDate + "' Where HInterID=" + lngBillKey.ToString());


                sReturn = "";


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

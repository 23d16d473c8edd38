/*
 * Reads one inspection-tool repair work order, a header row plus its detail rows, from the
 * database into memory. The constructor sets the table keys, report title and bill type code kept
 * on the base bill class. ShowBill then reads the header from Sc_CheckToolsRepairWorkBillMain into
 * omodel and the matching rows from Sc_CheckToolsRepairWorkBillSub into DetailColl. Both queries
 * filter on the same HInterID, so after a successful call omodel and DetailColl describe one bill.
 * All data access goes through oCn, and no method here writes to the database.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;


namespace DAL
{
	/// <summary>
	///检具维修工单
	/// </summary>
    public class ClsSc_CheckToolsRepairWorkBill : ClsXt_BaseBill
	{
        /// <summary>
        /// Header fields of the loaded bill. ShowBill overwrites its properties in place rather
        /// than creating a new object, so any field it does not read keeps whatever value it held
        /// before.
        /// </summary>
        public Model.ClsSc_CheckToolsRepairWorkBillMain omodel = new Model.ClsSc_CheckToolsRepairWorkBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, in HEntryID order. ShowBill clears the list before
        /// refilling it, so lines from a previously shown bill do not remain.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSc_CheckToolsRepairWorkBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSc_CheckToolsRepairWorkBillSub>();
        public ClsSc_CheckToolsRepairWorkBill()
        {
            // The main and sub table names are stored for the base bill logic, and the empty Sub2
            // to Sub4 keys leave this bill with a single detail table.
            this.MvarItemKeySub = "Sc_CheckToolsRepairWorkBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_CheckToolsRepairWorkBillMain";
            this.MvarReportTitle = "检具维修工单";
            // Bill type and subtype both carry the code 4114 for this bill kind.
            this.BillType = "4114";
            this.HBillSubType = "4114";
        }
        ~ClsSc_CheckToolsRepairWorkBill()
        {
            this.DetailColl = null;
        }
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The key is a long, so concatenating it yields a plain numeric literal. Only
                // Tables[0] of the result is read. If no header row is found, the call returns
                // false with a message and leaves omodel and DetailColl unchanged.
                DataSet ds2 = oCn.RunProcReturn("Select * from Sc_CheckToolsRepairWorkBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsRepairWorkBillMain");
                if (ds2.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Each column is converted with a ClsPub helper or with ToString().Trim().
                // DBNull.ToString() returns an empty string, so a null text column loads as "".
                omodel.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds2.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds2.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds2.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds2.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds2.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds2.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds2.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds2.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds2.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit dates such as make, update, back, check, close and delete dates are kept
                // as trimmed strings rather than DateTime, so an unset date shows as empty text.
                omodel.HMakeDate = ds2.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds2.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds2.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds2.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds2.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds2.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds2.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds2.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds2.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();

                omodel.HDeleteDate = ds2.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds2.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HCheckToolsID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HCheckToolsID"]);
                omodel.HRepairID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HRepairID"]);
                omodel.HRepairBeginDate = ClsPub.isDate(ds2.Tables[0].Rows[0]["HRepairBeginDate"]);
                omodel.HRepairEndDate = ClsPub.isDate(ds2.Tables[0].Rows[0]["HRepairEndDate"]);
                omodel.HRepairContent = ds2.Tables[0].Rows[0]["HRepairContent"].ToString().Trim();
                omodel.HCycleUnit = ds2.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HPlanTimes = ClsPub.isSingle(ds2.Tables[0].Rows[0]["HPlanTimes"]);
                omodel.HTimes = ClsPub.isSingle(ds2.Tables[0].Rows[0]["HTimes"]);
                omodel.HEmpID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSupID = ClsPub.isLong(ds2.Tables[0].Rows[0]["HSupID"]);
                omodel.HRepairType = ds2.Tables[0].Rows[0]["HRepairType"].ToString().Trim();
                omodel.HNewDesignLife = ClsPub.isSingle(ds2.Tables[0].Rows[0]["HNewDesignLife"]);
                omodel.HExplanation = ds2.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HRemark = ds2.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HInnerBillNo = ds2.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();


                // Detail rows are fetched only after the header row was found. If there are no
                // detail rows, DetailColl ends up empty and the method still returns true.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_CheckToolsRepairWorkBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsRepairWorkBillSub");
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each row gets its own model object, so the list entries stay independent of
                    // one another.
                    Model.ClsSc_CheckToolsRepairWorkBillSub oDetailModel = new Model.ClsSc_CheckToolsRepairWorkBillSub();
                    oDetailModel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oDetailModel.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    oDetailModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetailModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetailModel.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetailModel.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetailModel.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    oDetailModel.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetailModel.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    oDetailModel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    oDetailModel.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetailModel.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    
                    oDetailModel.HRepairID = ClsPub.isLong(ds.Tables[0].Rows[i]["HRepairID"]);
                    oDetailModel.HRepairExplanation = ds.Tables[0].Rows[i]["HRepairExplanation"].ToString().Trim();
                    oDetailModel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[i]["HManagerID"]);
                    oDetailModel.HMoney = ClsPub.isSingle(ds.Tables[0].Rows[i]["HMoney"]);
                    

                    DetailColl.Add(oDetailModel);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the message reaches the caller's variable before
                // the exception is rethrown, and a caller that catches it can still read the text.
                sReturn = ex.Message;
                throw ex;
            }

        }
    }
}

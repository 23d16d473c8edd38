/*
 * Loads one saved bill whose report title is 服务结算单 (bill type code 3002) from the database into
 * memory. The constructor registers the header table Sec_ServiceBalBillMain and the single detail
 * table Sec_ServiceBalBillSub in the inherited base-bill fields. ShowBill then reads the header
 * row into omodel and the detail rows, ordered by HEntryID, into DetailColl. Both objects are
 * public and are overwritten in place on each successful call, so callers should read them only
 * after ShowBill returns true.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Pub_Class;
using DBUtility;



namespace DAL
{
    /// <summary>
    /// Builds on ClsXt_BaseBill, which supplies the oCn connection and the key, title and type
    /// fields set in the constructor; only ShowBill is overridden here.
    /// </summary>
    public class ClsSec_ServiceBalBill : ClsXt_BaseBill
    {

        #region "  定义工作变量与属性 -----------"
        //定义单据模型及明细模型集合
        public Model.ClsSec_ServiceBalBillMain omodel = new Model.ClsSec_ServiceBalBillMain();

        /// <summary>
        /// Holds one entry per Sec_ServiceBalBillSub row of the last bill shown, in HEntryID order;
        /// the list is created once and reused, and ShowBill clears it before filling it.
        /// </summary>
        public List<Model.ClsSec_ServiceBalBillSub> DetailColl = new List<Model.ClsSec_ServiceBalBillSub>();

        //初始化关键字与单据名
        public ClsSec_ServiceBalBill()
        {
            // Only the first detail table name is set and the other sub keys stay empty, which
            // matches the single detail query in ShowBill.
            this.MvarItemKeySub = "Sec_ServiceBalBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // MvarItemKey names the header table, the same table that ShowBill queries by
            // HInterID.
            this.MvarItemKey = "Sec_ServiceBalBillMain";
            MvarReportTitle = "服务结算单";
            // BillType and HBillSubType both carry the same code for this bill.
            this.BillType ="3002";
            this.HBillSubType ="3002";
        }

        //释构
        ~ClsSec_ServiceBalBill()
        {
            // Runs only when the garbage collector finalizes the object; it drops the detail list
            // reference and leaves omodel as it is.
            DetailColl = null;
        }
        #endregion


        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据编号</param>
        /// <param name="sReturn">返回错误原因</param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            // Any exception from the queries or field conversions is caught below, its message is
            // copied to sReturn, and it is then rethrown, so a false return only ever means the
            // bill was not found.
            try
            {
                // Reads the header by internal ID; the key is a long, so its decimal digits are
                // appended, e.g. 1052 gives Where HInterID=1052.
                DataSet DsTemp = oCn.RunProcReturn("Select * from Sec_ServiceBalBillMain Where HInterID=" + lngBillKey.ToString(), "Sec_ServiceBalBillMain");
                // With no header row the method stops here, before anything is cleared, so omodel
                // and DetailColl still hold whatever an earlier call loaded.
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //--取单据头
                omodel.HYear = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DsTemp.Tables[0].Rows[0]["HDate"]);
                // Only the first row is read. Columns read with ToString().Trim() become an empty
                // string when they are DBNull, while the typed columns go through the ClsPub
                // converters.
                omodel.HBillNo = DsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DsTemp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed
                // strings and not converted to dates, unlike HDate above.
                omodel.HBackDate = DsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DsTemp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HCusID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCusID"]);
                omodel.HWorkCompID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HWorkCompID"]);
                omodel.HEmpID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSSID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HSSID"]);
                // HSumMoney, HRebate and HRelMoney are taken as stored; nothing here recomputes
                // them from the detail lines.
                omodel.HSumMoney = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HSumMoneyBig = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HSumMoneyBig"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRebate = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HRebate"]);
                omodel.HRelMoney = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HRelMoney"]);
                omodel.HName = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HName"]);
                omodel.HArea = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HArea"]);
                omodel.HMangerID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMangerID"]);

                //--系统字段
                //系统字段已经取了

                //---取单据体
                DataSet DsTempEntry = oCn.RunProcReturn("Select * from Sec_ServiceBalBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sec_ServiceBalBillSub");
                // Clearing first means repeated calls on the same instance replace the lines
                // instead of appending to them; a bill with no detail rows ends with an empty
                // list.
                DetailColl.Clear();
                for (int i = 0; i < DsTempEntry.Tables[0].Rows.Count; i++)
                {
                    // A new model object is made for each row, and the list order follows the
                    // ORDER BY HEntryID in the query.
                    Model.ClsSec_ServiceBalBillSub oTempModel = new Model.ClsSec_ServiceBalBillSub();
                    oTempModel.HInterID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HInterID"]);
                    oTempModel.HEntryID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HEntryID"]);
                    oTempModel.HSourceInterID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HSourceInterID"]);
                    oTempModel.HSourceEntryID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HSourceEntryID"]);
                    oTempModel.HSourceBillType = DsTempEntry.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oTempModel.HSourceBillNo = DsTempEntry.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oTempModel.HRelationQty = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HRelationQty"]);
                    oTempModel.HRelationMoney = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HRelationMoney"]);
                    oTempModel.HCloseMan = ClsPub.isStrNull(DsTempEntry.Tables[0].Rows[i]["HCloseMan"]);
                    oTempModel.HCloseType = ClsPub.isBool(DsTempEntry.Tables[0].Rows[i]["HCloseType"]);
                    // The line close date is converted with ClsPub.isDate, whereas the header
                    // close date is kept as text.
                    oTempModel.HEntryCloseDate = ClsPub.isDate(DsTempEntry.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oTempModel.HRemark = DsTempEntry.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oTempModel.HMaterID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HMaterID"]);
                    oTempModel.HUnitID = ClsPub.isLong(DsTempEntry.Tables[0].Rows[i]["HUnitID"]);
                    oTempModel.HQtyMust = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HQtyMust"]);
                    oTempModel.HQty = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HQty"]);
                    oTempModel.HPrice = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HPrice"]);
                    oTempModel.HMoney = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HMoney"]);
                    oTempModel.HBarCode = ClsPub.isStrNull(DsTempEntry.Tables[0].Rows[i]["HBarCode"]);
                    oTempModel.HRebate = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HRebate"]);
                    oTempModel.HRelMoney = ClsPub.isDoule(DsTempEntry.Tables[0].Rows[i]["HRelMoney"]);
                    oTempModel.HBatchNo = ClsPub.isStrNull(DsTempEntry.Tables[0].Rows[i]["HBatchNo"]);
                    DetailColl.Add(oTempModel);
                }


                //--数据提供完毕
                sReturn = "显示单据成功！";
                // Success is reported through both the return value and sReturn.
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                // Callers must catch exceptions, because only the missing-header case above
                // returns false.
                throw E;
            }

        }


    }


}

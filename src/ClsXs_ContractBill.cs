/*
 * Loads one sales contract bill from the database: the header row of Xs_ContractBillMain goes into
 * omodel, its goods lines from Xs_ContractBillSub into DetailColl, and its rows from
 * Xs_ContractBillScheme into DetailEmpColl. The constructor records these table names and the bill
 * type code on the inherited base-bill settings. ShowBill runs three queries in a fixed order:
 * header, then goods lines, then scheme rows. It stops with false if the header is missing, and
 * each list is cleared only just before its own rows are copied in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;


using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// 销售合同类
    /// </summary>
    public class ClsXs_ContractBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the contract most recently shown; ShowBill overwrites only the fields it
        /// lists, so other properties of this reused instance keep earlier values.
        /// </summary>
        public Model.ClsXs_ContractBillMain omodel = new Model.ClsXs_ContractBillMain();
        /// <summary>
        /// Goods lines of the contract most recently shown, rebuilt by each successful ShowBill.
        /// </summary>
        public List<Model.ClsXs_ContractBillSub> DetailColl = new List<ClsXs_ContractBillSub>();
        /// <summary>
        /// Rows of Xs_ContractBillScheme for the contract most recently shown, rebuilt after
        /// DetailColl.
        /// </summary>
        public List<Model.ClsXs_ContractBillScheme> DetailEmpColl = new List<ClsXs_ContractBillScheme>();

        /// <summary>
        /// The first detail slot names the goods-line table and the second names the scheme table;
        /// the remaining slots stay empty.
        /// </summary>
        public ClsXs_ContractBill()
            : base()
        {
            this.MvarItemKeySub = "Xs_ContractBillSub";
            this.MvarItemKeySub2 = "Xs_ContractBillScheme";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Xs_ContractBillMain";
            this.MvarReportTitle = "销售合同";
            // BillType and HBillSubType are given the same code.
            this.BillType = "1400";
            this.HBillSubType = "1400";
        }
        /// <summary>
        /// Only the goods-line list reference is dropped when the object is collected.
        /// </summary>
        ~ClsXs_ContractBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回值</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref String sReturn)
        {
            // Failures in any of the three queries or in a column lookup or conversion go to the
            // catch below.
            try
            {
                // The long key is formatted into the query text; only the first table of the
                // result is read.
                DataSet oDS = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xs_ContractBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_ContractBillMain");
                // Returning here leaves omodel, DetailColl and DetailEmpColl unchanged from the
                // previous call.
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is copied; text columns read with ToString().Trim() become "" when
                // null because DBNull converts to an empty string.
                this.omodel.HYear = ClsPub.isLong(oDS.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oDS.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID =ClsPub.isLong( oDS.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = oDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(oDS.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = oDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = oDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = oDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = oDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = oDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(oDS.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = oDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Contract-specific header fields follow the common bill fields.
                this.omodel.HContractDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HContractDate"]);
                this.omodel.HContractName = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HContractName"]);
                this.omodel.HAddress = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HAddress"]);
                this.omodel.HSSID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HSSID"]);
                this.omodel.HCusID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCusID"]);
                this.omodel.HCurID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCurID"]);
                this.omodel.HExRate = ClsPub.isDoule(oDS.Tables[0].Rows[0]["HExRate"]);
                this.omodel.HEmpID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HDeptID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HInnerBillNo"]);


                // This query has no ORDER BY, so DetailColl follows the order in which the
                // database returns the rows.
                DataSet oDS1 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xs_ContractBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_ContractBillSub");
                // Cleared only after the query succeeds, so a failed query leaves the previous
                // lines.
                DetailColl.Clear();
                for (int i = 0; i < oDS1.Tables[0].Rows.Count; i++)
                {

                    // One new model object per row keeps the list entries independent.
                    Model.ClsXs_ContractBillSub oSubModel = new Model.ClsXs_ContractBillSub();
                    oSubModel.HInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HInterID"]);
                    oSubModel.HEntryID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HEntryID"]);
                    oSubModel.HSourceInterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HSourceInterID"]);
                    oSubModel.HSourceEntryID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSubModel.HSourceBillType = oDS1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSubModel.HSourceBillNo = oDS1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSubModel.HRelationQty = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HRelationQty"]);
                    oSubModel.HRelationMoney = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HRelationMoney"]);
                    oSubModel.HCloseMan = ClsPub.isStrNull(oDS1.Tables[0].Rows[i]["HCloseMan"]);
                    oSubModel.HCloseType = ClsPub.isBool(oDS1.Tables[0].Rows[i]["HCloseType"]);
                    oSubModel.HEntryCloseDate = ClsPub.isDate(oDS1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSubModel.HRemark = oDS1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSubModel.HMaterID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HMaterID"]);
                    oSubModel.HUnitID = ClsPub.isLong(oDS1.Tables[0].Rows[i]["HUnitID"]);
                    oSubModel.HQty = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HQty"]);
                    oSubModel.HPrice = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HPrice"]);
                    oSubModel.HMoney = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HMoney"]);
                    oSubModel.HTaxRate = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HTaxRate"]);
                    oSubModel.HTaxMoney = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HTaxMoney"]);
                    oSubModel.HlineTotal = ClsPub.isDoule(oDS1.Tables[0].Rows[i]["HlineTotal"]);
                    this.DetailColl.Add(oSubModel);
                }
                DataSet oDSEmp;
                oDSEmp = new DataSet();
                // Scheme rows are filtered by the same header key as the goods lines.
                oDSEmp = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Xs_ContractBillScheme Where HInterID=" + lngBillKey.ToString(), "Xs_ContractBillMain");
                // Because this clear comes after the goods-line loop, a throw inside that loop
                // leaves DetailColl partly refilled while DetailEmpColl still holds the previous
                // contract's rows.
                DetailEmpColl.Clear();
                for (int i = 0; i < oDSEmp.Tables[0].Rows.Count; i++)
                {
                    // Each scheme row gets its own model object, filled field by field like the
                    // goods lines.
                    Model.ClsXs_ContractBillScheme oSubModel = new Model.ClsXs_ContractBillScheme();
                    oSubModel.HInterID = ClsPub.isLong(oDSEmp.Tables[0].Rows[i]["HInterID"]);
                    oSubModel.HEntryID = ClsPub.isLong(oDSEmp.Tables[0].Rows[i]["HEntryID"]);
                    oSubModel.HSourceInterID = ClsPub.isLong(oDSEmp.Tables[0].Rows[i]["HSourceInterID"]);
                    oSubModel.HSourceEntryID = ClsPub.isLong(oDSEmp.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSubModel.HSourceBillType = oDSEmp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSubModel.HSourceBillNo = oDSEmp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSubModel.HRelationQty = ClsPub.isDoule(oDSEmp.Tables[0].Rows[i]["HRelationQty"]);
                    oSubModel.HRelationMoney = ClsPub.isDoule(oDSEmp.Tables[0].Rows[i]["HRelationMoney"]);
                    oSubModel.HCloseMan = ClsPub.isStrNull(oDSEmp.Tables[0].Rows[i]["HCloseMan"]);
                    oSubModel.HCloseType = ClsPub.isBool(oDSEmp.Tables[0].Rows[i]["HCloseType"]);
                    oSubModel.HEntryCloseDate = ClsPub.isDate(oDSEmp.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSubModel.HRemark = oDSEmp.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSubModel.HDate = ClsPub.isDate(oDSEmp.Tables[0].Rows[i]["HDate"]);
                    oSubModel.HMoney = ClsPub.isDoule(oDSEmp.Tables[0].Rows[i]["HMoney"]);
                    oSubModel.HCurID = ClsPub.isLong(oDSEmp.Tables[0].Rows[i]["HCurID"]);
                    oSubModel.HExRate = ClsPub.isDoule(oDSEmp.Tables[0].Rows[i]["HExRate"]);
                    this.DetailEmpColl.Add(oSubModel);
                }
                // Success is reported only after all three sets of rows have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // sReturn is a ref parameter, so the caller's variable gets the message before the
                // exception propagates.
                sReturn = er.Message;
                throw er;
            }

        }
    }
}

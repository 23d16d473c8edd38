/*
 * Loads a lading bill (提单) from its header table Xs_LadingBillMain and its detail table
 * Xs_LadingBillSub into omodel and DetailColl. ShowBill reads the header row for the given
 * HInterID and stops with false when there is none. Otherwise it replaces the contents of
 * DetailColl with one object per detail row carrying the same HInterID. Both queries run on the
 * base class connection oCn without a transaction, and any exception is rethrown after its message
 * is placed in sReturn.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Model;
using DBUtility;
using Pub_Class;


namespace DAL
{
    public class ClsXs_LadingBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill, overwritten field by field on each ShowBill call that finds
        /// the row.
        /// </summary>
        public Model.ClsXs_LadingBillMain omodel = new Model.ClsXs_LadingBillMain();
        /// <summary>
        /// Detail rows of the loaded bill. ShowBill clears the list before refilling it, so after a
        /// call that reaches the detail query it holds rows of one bill only.
        /// </summary>
        public List<Model.ClsXs_LadingBillSub> DetailColl = new List<Model.ClsXs_LadingBillSub>();

        public ClsXs_LadingBill()
        {
            // The main and detail table names match the two tables queried in ShowBill; the extra
            // detail keys stay empty.
            MvarItemKeySub = "Xs_LadingBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_LadingBillMain";

            MvarReportTitle = "提单";

            // BillType and HBillSubType are both set to the same code here.
            BillType = "1480";//单据类型
            HBillSubType = "1480";
        }
        /// <summary>
        /// The finalizer only drops the detail list reference, when the garbage collector finalizes
        /// the object.
        /// </summary>
        ~ClsXs_LadingBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回执行信息</param>
        /// <returns>失败/成功</returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // Looks up the header by internal ID; only the first row of the first table is
                // read.
                DataSet DS = oCn.RunProcReturn("Select * from Xs_LadingBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_LadingBillMain");
                // On no match, false is returned before omodel and DetailColl are touched, so both
                // still hold the previously loaded bill, if any.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and flag columns go through the ClsPub converters. Columns read
                // with ToString().Trim(), such as HBillNo and the audit names and dates, turn a
                // database NULL into an empty string.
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

                // Shipping-document text fields of the lading bill, all read as strings through
                // isStrNull.
                omodel.HTO = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HTO"]);
                omodel.HTDBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HTDBillNo"]);
                omodel.HShpper = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShpper"]);
                omodel.HConsignee = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HConsignee"]);
                omodel.HNotify = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNotify"]);
                omodel.HDescriptionOfGood = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDescriptionOfGood"]);
                omodel.HTermsOfDelivery = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HTermsOfDelivery"]);
                
                // Detail rows are selected by the header's HInterID without ORDER BY, so
                // DetailColl follows whatever row order the database returns.
                DataSet ds = oCn.RunProcReturn("Select * from Xs_LadingBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_LadingBillSub");
                // Clearing first stops repeated ShowBill calls from appending to an earlier bill's
                // rows. If a later row read throws, the list keeps only the rows added so far.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_LadingBillSub oModelDetail = new Model.ClsXs_LadingBillSub();
                    oModelDetail.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oModelDetail.HBillNo_bak = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillNo_bak"]);
                    oModelDetail.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    oModelDetail.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelDetail.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelDetail.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelDetail.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModelDetail.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    oModelDetail.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelDetail.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    oModelDetail.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    oModelDetail.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelDetail.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Goods columns are read as follows: material and unit IDs as longs; HSPEC,
                    // HDescription, HCBM and HBales as text; and the net and gross weights as
                    // doubles through isDoule.
                    oModelDetail.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    oModelDetail.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    oModelDetail.HSPEC = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSPEC"]);
                    oModelDetail.HDescription = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HDescription"]);
                    oModelDetail.HCBM = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCBM"]);
                    oModelDetail.HBales = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBales"]);
                    oModelDetail.HNetWeight = ClsPub.isDoule(ds.Tables[0].Rows[i]["HNetWeight"]);
                    oModelDetail.HGrossWeight = ClsPub.isDoule(ds.Tables[0].Rows[i]["HGrossWeight"]);
                    this.DetailColl.Add(oModelDetail);
                }


                sReturn = "显示单据成功！";

                return true;

            }
            catch (System.Exception error)
            {
                // Failure handling records the message and rethrows. By then omodel may already be
                // partly overwritten and DetailColl partly refilled.
                sReturn = error.Message;
                throw error;

            }

        }

    }
}

/*
 * Loads one sample request bill from the database. Its header holds a request type, make type,
 * employee and department, and each detail line holds material, unit, quantity, date, project
 * number, employee and intended use. The constructor registers the table, view, title and bill
 * type keys with the inherited base bill. ShowBill reads the header row by internal ID through the
 * inherited oCn into omodel, then rebuilds DetailColl from the detail table ordered by HEntryID.
 * Both should be read only after it returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility; //20160108 ADD
namespace DAL
{
    /// <summary>
    /// 样品需求申请单单据
    /// </summary>
    public class ClsSup_SampleRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded; it is reused, not replaced, on each ShowBill call.
        /// </summary>
        public Model.ClsSup_SampleRequestBillMain omodel = new Model.ClsSup_SampleRequestBillMain();
        /// <summary>
        /// Detail lines of that bill, emptied and refilled by each ShowBill call that finds a
        /// header.
        /// </summary>
        public List<Model.ClsSup_SampleRequestBillSub> DetailColl = new List<Model.ClsSup_SampleRequestBillSub>();

        public List<Model.ClsSup_SampleRequestBillSub> DetailColl_Source = new List<Model.ClsSup_SampleRequestBillSub>();
        /// <summary>
        /// Of the four detail keys, only the first names a table; the rest are empty, and BillType
        /// and HBillSubType share one code.
        /// </summary>
        public ClsSup_SampleRequestBill()
        {
            this.MvarItemKeyForWeb = "h_v_Sup_SampleRequestBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_Sup_SampleRequestBillSub_ForWeb";
            this.MvarItemKeySub = "Sup_SampleRequestBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sup_SampleRequestBillMain";
            this.MvarReportTitle = "样品需求申请单";
            this.BillType = "1509";
            this.HBillSubType = "1509";
        }

        /// <summary>
        /// When the object is finalized, the detail list reference is cleared.
        /// </summary>
        ~ClsSup_SampleRequestBill()
        {
            this.DetailColl = null;
        }
        /// <summary>
        /// Returns true only after the header and every detail row are copied. The key goes into
        /// both queries as decimal text; key 1005 produces "Where HInterID=1005 order by HEntryID"
        /// for the details.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                // 读取单据


                DataSet ods = this.oCn.RunProcReturn("Select * from Sup_SampleRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_SampleRequestBillMain");
                // When the key matches no header, the method returns before touching omodel or
                // DetailColl, so they keep any earlier bill's data.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 单据赋值
                // Only the first returned row is used as the header.
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);//100515
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);//100505
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);//100505
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Request type and make type are read with ToString().Trim(), so a DBNull value
                // becomes an empty string.
                omodel.HRequestType = ods.Tables[0].Rows[0]["HRequestType"].ToString().Trim();
                omodel.HMakeType = ods.Tables[0].Rows[0]["HMakeType"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                #endregion
                // 读取单据明细
                DataSet odsDetail = this.oCn.RunProcReturn("Select * from Sup_SampleRequestBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sup_SampleRequestBillSub");
                // Emptying here keeps lines from a previously shown bill out of this one.
                DetailColl.Clear();
                for (int i = 0; i < odsDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSup_SampleRequestBillSub model = new Model.ClsSup_SampleRequestBillSub();
                    model.HInterID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = odsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = odsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(odsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(odsDetail.Tables[0].Rows[i]["HCloseType"]);
                    model.HEntryCloseDate = ClsPub.isDate(odsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = odsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    #region 单据体行赋值
                    model.HMaterID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HMaterID"]);
                    model.HUnitID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HUnitID"]);
                    model.HQty = ClsPub.isDoule(odsDetail.Tables[0].Rows[i]["HQty"]);
                    // The needed-by date is kept as a string, while the header HDate is converted
                    // with isDate.
                    model.HDate = ClsPub.isStrNull(odsDetail.Tables[0].Rows[i]["HDate"]);
                    model.HProjectNo = odsDetail.Tables[0].Rows[i]["HProjectNo"].ToString().Trim();
                    // Each line's HEmpID comes from its own column and can differ from the
                    // header's HEmpID; nothing here copies one into the other.
                    model.HEmpID = ClsPub.isLong(odsDetail.Tables[0].Rows[i]["HEmpID"]);
                    model.HSampleUse = odsDetail.Tables[0].Rows[i]["HSampleUse"].ToString().Trim();
                    #endregion

                    DetailColl.Add(model);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message reaches the caller through the ref argument even though the
                // exception is rethrown; omodel may already hold the new header at that point.
                sReturn = e.Message;
                throw e;
            }
        }


    }
}

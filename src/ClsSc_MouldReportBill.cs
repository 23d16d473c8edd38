/*
 * Loads one bill, stored as a header row in Sc_MouldReportBillMain and entry rows in
 * Sc_MouldReportBillSub linked by HInterID, into the public omodel and DetailColl members. The
 * constructor registers the table keys, bill type code and print title on the ClsXt_BaseBill base.
 * ShowBill then runs two queries through the inherited oCn connection, maps the header's first row
 * onto omodel and rebuilds DetailColl from the entry rows sorted by HEntryID. Besides the
 * source-link fields, the entry rows carry material, unit, batch, life, employee, time-range,
 * quantity, defect and price columns. Both members are overwritten by each ShowBill call that
 * finds its header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Subclass of ClsXt_BaseBill whose ShowBill override fills omodel and DetailColl for one bill
    /// key.
    /// </summary>
    public class ClsSc_MouldReportBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded, overwritten field by field; a lookup that finds no
        /// header leaves the previous values in place.
        /// </summary>
        public ClsSc_MouldReportBillMain omodel = new ClsSc_MouldReportBillMain();
        /// <summary>
        /// Entry rows of the last bill loaded, which ShowBill clears and refills in HEntryID order.
        /// </summary>
        public List<ClsSc_MouldReportBillSub> DetailColl = new List<ClsSc_MouldReportBillSub>();


        /// <summary>
        /// Maps one entry table only: keys 2 to 4 stay empty and the bill type code registered is
        /// 3805.
        /// </summary>
        public ClsSc_MouldReportBill()
        {
            //这里设置本类对应的单据序列, 这个序列包含以下是:
            base.MvarItemKeySub = "Sc_MouldReportBillSub"; ;  	        //对应的分录号1, 比如  Ic_InBillSub，如果没有，设为 “”
            base.MvarItemKeySub2 = "";  	//对应的分录号2, 比如  Ic_InBillSub2，如果没有，设为 “”
            base.MvarItemKeySub3 = "";  	//对应的分录号3, 比如  Ic_InBillSub3，如果没有，设为 “”
            base.MvarItemKeySub4 = "";  	//对应的分录号4, 比如  Ic_InBillSub4，如果没有，设为 “”

            base.MvarItemKey = "Sc_MouldReportBillMain";        //对应的序列,比如  Ic_InBillMain , 这个是对应的头表序列
            base.MvarReportTitle = "模具汇报单";   //在单据上面打印的 标题
            base.BillType = "3805";              //本序列对应的 单据类型, 这是对应一个内码，通过 oBasicInf.GetInterIDByNumber("HBillTypeID", ref  格式进行查询

        }
        /// <summary>
        /// The finalizer drops the entry list reference and leaves omodel untouched.
        /// </summary>
        ~ClsSc_MouldReportBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a not-found message when the header query returns no rows, and true
        /// once the header and all entries are copied; on an exception it writes the message to
        /// sReturn and then rethrows.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // For lngBillKey 2048 the header query ends with Where HInterID=2048, and only row
                // 0 of the result is used.
                DataSet ods = oCn.RunProcReturn("Select * from Sc_MouldReportBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldReportBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //单据头
                omodel.HYear = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                // Columns read through ToString and Trim turn a database null into an empty
                // string, while the remaining columns go through the ClsPub converters.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates stay as trimmed text,
                // while HDate is converted with isDate.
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
                // The header also carries its own HCloseType flag, read through isBool, separate
                // from the entry-level HCloseType read in the loop.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //单据头字段
                omodel.HMouldID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HMouldID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HGroupID"]);
                // HSumTimes is converted with isLong at header level, while each entry's HTimes
                // below uses isSingle.
                omodel.HSumTimes = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HSumTimes"]);
                omodel.HExplanation = ods.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ods.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                //单据体

                DataSet osub = oCn.RunProcReturn("Select * from Sc_MouldReportBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldReportBillSub");
                // The list is cleared only after the header row is found, so a failed lookup keeps
                // the previous entries, and a header with no entry rows yields an empty list.
                DetailColl.Clear();
                // Follows the HEntryID order from the query, so index 0 holds the lowest entry
                // number: stored entries 5, 2, 9 appear in the list as 2, 5, 9.
                for (int i = 0; i < osub.Tables[0].Rows.Count; i++)
                {
                    // Creating a new model object for each row keeps the list items independent.
                    Model.ClsSc_MouldReportBillSub iewsub = new ClsSc_MouldReportBillSub();

                    iewsub.HInterID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HInterID"]);
                    iewsub.HEntryID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HEntryID"]);
                    iewsub.HSourceInterID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HSourceInterID"]);
                    iewsub.HSourceEntryID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HSourceEntryID"]);
                    iewsub.HSourceBillType = osub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    iewsub.HSourceBillNo = osub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    iewsub.HRelationQty = Pub_Class.ClsPub.isDoule(osub.Tables[0].Rows[i]["HRelationQty"]);
                    iewsub.HRelationMoney = Pub_Class.ClsPub.isDoule(osub.Tables[0].Rows[i]["HRelationMoney"]);
                    iewsub.HCloseMan = Pub_Class.ClsPub.isStrNull(osub.Tables[0].Rows[i]["HCloseMan"]);
                    iewsub.HCloseType = Pub_Class.ClsPub.isBool(osub.Tables[0].Rows[i]["HCloseType"]);
                    iewsub.HEntryCloseDate = Pub_Class.ClsPub.isDate(osub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    iewsub.HRemark = osub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    //单据体字段
                    iewsub.HMaterID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HMaterID"]);
                    iewsub.HPropertyID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HPropertyID"]);
                    iewsub.HSecUnitID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HSecUnitID"]);
                    // HSecUnitRate is converted with isLong, not isDoule as HQty and HPrice are.
                    iewsub.HSecUnitRate = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HSecUnitRate"]);
                    iewsub.HUnitID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HUnitID"]);
                    iewsub.HBatchNo = osub.Tables[0].Rows[i]["HBatchNo"].ToString().Trim();
                    // Design life and remaining life are both converted with isLong.
                    iewsub.HDesignLife = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HDesignLife"]);
                    iewsub.HLeaveLife = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HLeaveLife"]);
                    iewsub.HEmpID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HEmpID"]);
                    iewsub.HEmpNumber = osub.Tables[0].Rows[i]["HEmpNumber"].ToString().Trim();
                    iewsub.HSourceID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HSourceID"]);
                    // HRelBeginDate and HRelEndDate are parsed with isDate, unlike the header's
                    // audit dates, which are kept as text.
                    iewsub.HRelBeginDate = Pub_Class.ClsPub.isDate(osub.Tables[0].Rows[i]["HRelBeginDate"]);
                    iewsub.HRelEndDate = Pub_Class.ClsPub.isDate(osub.Tables[0].Rows[i]["HRelEndDate"]);
                    iewsub.HTimes = Pub_Class.ClsPub.isSingle(osub.Tables[0].Rows[i]["HTimes"]);
                    // Quantities, price and money use isDoule, while the defect and waste counts
                    // on the following lines use isLong.
                    iewsub.HQty = Pub_Class.ClsPub.isDoule(osub.Tables[0].Rows[i]["HQty"]);
                    iewsub.HCheckQty = Pub_Class.ClsPub.isDoule(osub.Tables[0].Rows[i]["HCheckQty"]);
                    iewsub.HBadCount = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HBadCount"]);
                    iewsub.HWasterQty = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HWasterQty"]);
                    iewsub.HWasterQty2 = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HWasterQty2"]);
                    iewsub.HPrice = Pub_Class.ClsPub.isDoule(osub.Tables[0].Rows[i]["HPrice"]);
                    iewsub.HMoney = Pub_Class.ClsPub.isDoule(osub.Tables[0].Rows[i]["HMoney"]);
                    iewsub.HCheckEmpID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HCheckEmpID"]);
                    iewsub.HProcID = Pub_Class.ClsPub.isLong(osub.Tables[0].Rows[i]["HProcID"]);
                   

                    // Rows are added in query order, which keeps DetailColl aligned with HEntryID.
                    DetailColl.Add(iewsub);
                }

                sReturn = "显示单据成功！";
                return true;
            }

            catch (Exception er)
            {
                // Setting sReturn before rethrowing lets a caller that catches the exception still
                // read the message. A header or entry column absent from the result set also lands
                // here, because the DataRow indexer throws for unknown column names.
                sReturn = er.Message;
                throw er;
            }
        }
    }
}

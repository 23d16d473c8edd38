/*
 * Loads one equipment repair work order from the database into memory. The header row of
 * Sb_EquipRepairWorkBillMain goes into omodel, and its detail rows from Sb_EquipRepairWorkBillSub
 * go into DetailColl, both matched on HInterID. The constructor fills the table keys, report title
 * and bill type fields inherited from ClsXt_BaseBill. ShowBill runs both queries through the
 * inherited oCn, cast to ClsSqlHelper. Callers read omodel and DetailColl after ShowBill returns
 * true; on a false return neither of them has been changed.
 */
using System.Collections.Generic;
using Model;
using Pub_Class;
using DBUtility;
using System.Data;
namespace DAL
{
    /// <summary>
    /// 设备维修工单--摘要说明。
    /// </summary>
    public class ClsSb_EquipRepairWorkBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header values for the loaded bill. ShowBill assigns its fields in place rather than
        /// replacing the object, so any field ShowBill does not read keeps whatever value it held
        /// before.
        /// </summary>
        public ClsSb_EquipRepairWorkBillMain omodel = new ClsSb_EquipRepairWorkBillMain();
        /// <summary>
        /// Detail lines in HEntryID order, emptied and refilled by each ShowBill call that finds
        /// the header.
        /// </summary>
        public List<ClsSb_EquipRepairWorkBillSub> DetailColl = new List<ClsSb_EquipRepairWorkBillSub>();
        public ClsSb_EquipRepairWorkBill()
        {
            // Detail table name. Only one detail table is used, so the other three sub keys are
            // left as empty strings.
            MvarItemKeySub = "Sb_EquipRepairWorkBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            //设置主表类型和单据标题；
            MvarItemKey = "Sb_EquipRepairWorkBillMain";
            MvarReportTitle = "设备维修工单";
            // Bill type and bill sub type are both set to the same code.
            BillType = "3910";
            HBillSubType = "3910";
        }
        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSb_EquipRepairWorkBill()
        {
            DetailColl = null;

        }
        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet sqlData1;

                //显示主表
                sqlData1 = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sb_EquipRepairWorkBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipRepairWorkBillMain");
                // Only the first row of the header query is read. If there is no row, the method
                // returns false before touching omodel or DetailColl, so both still hold whatever
                // an earlier call loaded.
                if (sqlData1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and flag columns go through ClsPub converters, while many text
                // columns use ToString().Trim(). A database NULL in those text columns therefore
                // becomes an empty string, because DBNull.ToString() returns an empty string.
                omodel.HYear = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(sqlData1.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = sqlData1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(sqlData1.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = sqlData1.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // These audit timestamps are kept as trimmed strings, unlike HDate and the repair
                // begin and end dates, which go through ClsPub.isDate.
                omodel.HBackDate = sqlData1.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = sqlData1.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = sqlData1.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = sqlData1.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = sqlData1.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = sqlData1.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = sqlData1.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = sqlData1.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = sqlData1.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = sqlData1.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(sqlData1.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = sqlData1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = sqlData1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // HRepairID and HEmpID also appear on each detail line and are read separately
                // there, so header and line values can differ.
                omodel.HEquipID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HEquipID"]);
                omodel.HRepairID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HRepairID"]);
                omodel.HManagerID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HManagerID"]);
                omodel.HEmpID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HEmpID"]);
                omodel.HRepairBeginDate = ClsPub.isDate(sqlData1.Tables[0].Rows[0]["HRepairBeginDate"]);
                omodel.HRepairEndDate = ClsPub.isDate(sqlData1.Tables[0].Rows[0]["HRepairEndDate"]);
                omodel.HRepairContent = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HRepairContent"]);
                omodel.HCycleUnit = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HCycleUnit"]);
                // Planned and actual times are read as single-precision values, not as doubles
                // like the detail quantities.
                omodel.HPlanTimes = ClsPub.isSingle(sqlData1.Tables[0].Rows[0]["HPlanTimes"]);
                omodel.HTimes = ClsPub.isSingle(sqlData1.Tables[0].Rows[0]["HTimes"]);
                omodel.HDeptID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HInnerBillNo"]);

                //显示专用单据详细信息；
                sqlData1 = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sb_EquipRepairWorkBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sb_EquipRepairWorkBillSub");

                // The list is cleared only after the detail query has returned. Clearing it keeps
                // lines from a bill loaded earlier out of this bill's list.
                DetailColl.Clear();
                for (int i = 0; i < sqlData1.Tables[0].Rows.Count; i++)
                {
                    ClsSb_EquipRepairWorkBillSub DetailRow = new ClsSb_EquipRepairWorkBillSub();
                    DetailRow.HInterID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HInterID"]);
                    DetailRow.HEntryID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HEntryID"]);
                    DetailRow.HSourceInterID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSourceInterID"]);
                    DetailRow.HSourceEntryID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSourceEntryID"]);
                    DetailRow.HSourceBillType = sqlData1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    DetailRow.HSourceBillNo = sqlData1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    DetailRow.HRelationQty = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HRelationQty"]);
                    DetailRow.HRelationMoney = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HRelationMoney"]);
                    DetailRow.HCloseMan = ClsPub.isStrNull(sqlData1.Tables[0].Rows[i]["HCloseMan"]);
                    DetailRow.HCloseType = ClsPub.isBool(sqlData1.Tables[0].Rows[i]["HCloseType"]);
                    DetailRow.HEntryCloseDate = ClsPub.isDate(sqlData1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    DetailRow.HRemark = sqlData1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    DetailRow.HRepairExplanation = ClsPub.isStrNull(sqlData1.Tables[0].Rows[i]["HRepairExplanation"]);
                    DetailRow.HRepairID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HRepairID"]);
                    DetailRow.HEmpID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HEmpID"]);


                    // Lines are appended in the order the query returned them, which is ascending
                    // HEntryID.
                    DetailColl.Add(DetailRow);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception x)
            {
                // The message is stored in sReturn before the exception is rethrown, so a caller
                // that catches it can still read the text through its ref argument.
                sReturn = x.Message;
                throw x;
            }

        }
    }

}

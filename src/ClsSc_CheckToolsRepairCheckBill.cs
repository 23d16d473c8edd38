/*
 * Loads a check-tool repair acceptance bill (table Sc_CheckToolsRepairCheckBillMain with lines in
 * Sc_CheckToolsRepairCheckBillSub) into a header object and a list of line objects. ShowBill looks
 * up the header by HInterID and returns false if no row is found; otherwise it fills the header
 * and then rebuilds the line list in HEntryID order. Both collections are public fields on the
 * object, which a caller reads after a successful ShowBill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using DBUtility;//Please add references
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
namespace DAL
{
    /// <summary>
    /// Bill object for bill type "4115"; it has the same load pattern as the out bill, but with its
    /// own header columns and repair-check detail columns.
    /// </summary>
    public class ClsSc_CheckToolsRepairCheckBill : ClsXt_BaseBill
    {
        #region 定义字段
        /// <summary>
        /// Header of the last bill loaded; its properties are overwritten in place on each
        /// successful load.
        /// </summary>
        public ClsSc_CheckToolsRepairCheckBillMain omodel = new ClsSc_CheckToolsRepairCheckBillMain();
        /// <summary>
        /// Detail lines of the last bill loaded, rebuilt by ShowBill.
        /// </summary>
        public List<ClsSc_CheckToolsRepairCheckBillSub> DetailColl = new List<ClsSc_CheckToolsRepairCheckBillSub>();
        #endregion

        #region 类属性
        public ClsSc_CheckToolsRepairCheckBill()
        {
            // Only one detail table is used; the remaining sub-table keys stay empty.
            MvarItemKeySub = "Sc_CheckToolsRepairCheckBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Header table name; the report title and the bill type codes follow.
            MvarItemKey = "Sc_CheckToolsRepairCheckBillMain";
            MvarReportTitle = "检具维修验收单";
            BillType = "4115";
            HBillSubType = "4115";
        }
        ~ClsSc_CheckToolsRepairCheckBill()
        {
            DetailColl = null;
        }
        #endregion 类属性结束

        #region 自定义方法
        //显示单据，数据从网络服务器读取
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDS;
                // Only row 0 is read; HInterID is expected to match a single header.
                oDS = oCn.RunProcReturn("Select * from Sc_CheckToolsRepairCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_CheckToolsRepairCheckBillMain");
                // If the bill is missing, false is returned and the earlier omodel and DetailColl
                // contents are left unchanged.
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HMaker = oDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();

                omodel.HCheckDate = oDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // This bill's own header columns: the tool being checked, the check start date and
                // the result, the people and department, then the explanation and inner bill
                // number.
                omodel.HCheckToolsID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckToolsID"]);
                omodel.HCheckBeginDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HCheckBeginDate"]);
                // The check result is kept as trimmed text; a DBNull value becomes an empty
                // string.
                omodel.HCheckResult = oDS.Tables[0].Rows[0]["HCheckResult"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HDeptID"]);
                // Here HExplanation and HInnerBillNo are read with ToString().Trim(), not the
                // isStrNull helper used in the out bill.
                omodel.HExplanation = oDS.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = oDS.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // Detail rows are fetched only after the header is loaded, and are ordered by
                // HEntryID.
                oDS = oCn.RunProcReturn("Select * from Sc_CheckToolsRepairCheckBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_CheckToolsRepairCheckBillSub");
                // Cleared only once the detail query has returned, so a failed query keeps the old
                // lines.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsSc_CheckToolsRepairCheckBillSub pp = new ClsSc_CheckToolsRepairCheckBillSub();

                    pp.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HInterID"]);
                    pp.HEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HEntryID"]);
                    pp.HSourceInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSourceInterID"]);
                    pp.HSourceEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HSourceEntryID"]);
                    pp.HSourceBillType = oDS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    pp.HSourceBillNo = oDS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    pp.HRelationQty = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HRelationQty"]);
                    pp.HRelationMoney = ClsPub.isDoule(oDS.Tables[0].Rows[i]["HRelationMoney"]);
                    pp.HCloseMan = ClsPub.isStrNull(oDS.Tables[0].Rows[i]["HCloseMan"]);
                    pp.HCloseType = ClsPub.isBool(oDS.Tables[0].Rows[i]["HCloseType"]);
                    pp.HEntryCloseDate = ClsPub.isDate(oDS.Tables[0].Rows[i]["HEntryCloseDate"]);
                    pp.HRemark = oDS.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Each line records a repair-check item id, its content text and a manager id,
                    // after the common source-link and close columns.
                    pp.HRepairCheckID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HRepairCheckID"]);
                    pp.HRepairCheckContent = oDS.Tables[0].Rows[i]["HRepairCheckContent"].ToString().Trim();
                    pp.HManagerID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HManagerID"]);
                    
                    DetailColl.Add(pp);
                }

                // Success text passed back through sReturn.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is set before the rethrow, so sReturn carries the error text even
                // though the exception still propagates.
                sReturn = e.Message;
                throw (e);
            }
        }
        #endregion 自定义方法结束
	}
}

/*
 * Loads one purchase order bill for display: its header row from Cg_POOrderBillMain and its lines
 * from Cg_POOrderBillSub go into the public omodel and DetailColl. The constructor fills the
 * inherited table keys, report title and bill type codes. ShowBill runs the two queries keyed on
 * HInterID and copies each column into the models. Callers should read omodel and DetailColl after
 * ShowBill returns true. Fun_AllowDeleteBill answers whether a bill may be deleted, and at present
 * it allows every bill.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

using DBUtility;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// Derives from ClsXt_BaseBill, which supplies oCn and the Mvar and BillType fields that the
    /// constructor assigns.
    /// </summary>
    public class ClsCg_POOrderBill : ClsXt_BaseBill
	{
        /// <summary>
        /// Header model that ShowBill fills. ShowBill overwrites its fields on each call and never
        /// creates a new instance, so a caller holding this reference sees the most recently loaded
        /// bill.
        /// </summary>
        public Model.ClsCg_POOrderBillMain omodel = new Model.ClsCg_POOrderBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, one element per Cg_POOrderBillSub row with the same
        /// HInterID. ShowBill clears and refills it.
        /// </summary>
        public List<Model.ClsCg_POOrderBillSub> DetailColl = new List<Model.ClsCg_POOrderBillSub>();
        public List<Model.ClsCg_POOrderBillSub> DetailColl_Source = new List<Model.ClsCg_POOrderBillSub>();

        #region 公共类

        /// <summary>
        /// MvarItemKey and MvarItemKeySub equal the main and detail table names that ShowBill
        /// queries. The empty Sub2 to Sub4 keys leave the bill with that single detail table.
        /// BillType and HBillSubType get the same code.
        /// </summary>
        public ClsCg_POOrderBill()
        {
            MvarItemKeySub = "Cg_POOrderBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Cg_POOrderBillMain";
            MvarReportTitle = "采购订单";
            BillType = "1102";//单据类型
            HBillSubType = "1102";
	    }
        ~ClsCg_POOrderBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 判断是否允许进行删除
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool Fun_AllowDeleteBill(long lngBillKey, ref string sReturn)
        {
            // Returns true for any lngBillKey. sReturn is written only in the catch, so on success
            // the caller's string is left as it was.
            try
            {
                // 要判断是否存在下游单据，目前无下游单据，直接返回true
                
                return true;
            }
            catch (Exception ex)
            {
                sReturn = "判断关联数量失败,202行," + ex.Message;
                return false;
            }

        }
        #endregion


        #region 页面数据绑定
        /// <summary>
        /// Returns false with "单据未找到！" when no header row has HInterID equal to lngBillKey, and
        /// then omodel and DetailColl keep whatever the previous call left. Any exception puts its
        /// message in sReturn and is rethrown, so the caller gets an exception, not false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {	
                // The long key is formatted into the SQL text, so lngBillKey 1005 gives "... Where
                // HInterID=1005". Only Rows[0] is read below, even if more than one row matches.
                DataSet b = oCn.RunProcReturn("Select * from Cg_POOrderBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_POOrderBillMain");
                if (b.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, bool and date columns go through the ClsPub converters. Audit columns
                // such as HBackDate, HCheckDate and HMaker are kept as trimmed strings, and for
                // those a NULL column becomes an empty string, because DBNull's ToString returns
                // empty.
                omodel.HYear = ClsPub.isLong(b.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(b.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(b.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(b.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(b.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(b.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = b.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(b.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(b.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(b.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(b.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = b.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = b.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = b.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = b.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = b.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = b.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = b.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = b.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = b.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = b.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = b.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(b.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate= b.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = b.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                
                omodel.HAddress = ClsPub.isStrNull(b.Tables[0].Rows[0]["HAddress"]);
                omodel.HSSID = ClsPub.isLong(b.Tables[0].Rows[0]["HSSID"]);
                omodel.HPSStyleID = ClsPub.isLong(b.Tables[0].Rows[0]["HPSStyleID"]);
                omodel.HSupID = ClsPub.isLong(b.Tables[0].Rows[0]["HSupID"]);
                omodel.HCurID = ClsPub.isLong(b.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(b.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(b.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(b.Tables[0].Rows[0]["HManagerID"]);
                omodel.HDeptID = ClsPub.isLong(b.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(b.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(b.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HSSDate = ClsPub.isDate(b.Tables[0].Rows[0]["HSSDate"]);

                // Details are fetched only after the header is found. The query has no ORDER BY,
                // so lines arrive in whatever order the database returns them, not sorted by
                // HEntryID.
                DataSet c = oCn.RunProcReturn("Select * from Cg_POOrderBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_POOrderBillSub");
                // Clearing first keeps lines from a previously shown bill out of the list. A bill
                // with no detail rows leaves it empty and still returns true.
                DetailColl.Clear();
                for (int i = 0; i < c.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCg_POOrderBillSub omodel1 = new Model.ClsCg_POOrderBillSub();
                    omodel1.HInterID = ClsPub.isLong(c.Tables[0].Rows[i]["HInterID"]);
                    omodel1.HEntryID = ClsPub.isLong(c.Tables[0].Rows[i]["HEntryID"]);
                    // HSourceInterID, HSourceEntryID and, further down, HSourceQty are read as
                    // strings through isStrNull, while HInterID and HEntryID are converted to
                    // long.
                    omodel1.HSourceInterID = ClsPub.isStrNull(c.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel1.HSourceEntryID = ClsPub.isStrNull(c.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel1.HSourceBillType = c.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel1.HSourceBillNo = c.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel1.HRelationQty = ClsPub.isDoule(c.Tables[0].Rows[i]["HRelationQty"]);
                    omodel1.HRelationMoney = ClsPub.isDoule(c.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel1.HCloseMan = ClsPub.isStrNull(c.Tables[0].Rows[i]["HCloseMan"]);
                    omodel1.HCloseType = ClsPub.isBool(c.Tables[0].Rows[i]["HCloseType"]);
                    omodel1.HEntryCloseDate = ClsPub.isDate(c.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel1.HRemark = c.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel1.HMaterID = ClsPub.isLong(c.Tables[0].Rows[i]["HMaterID"]);
                    omodel1.HUnitID = ClsPub.isLong(c.Tables[0].Rows[i]["HUnitID"]);
                    omodel1.HQty = ClsPub.isDoule(c.Tables[0].Rows[i]["HQty"]);
                    omodel1.HPrice = ClsPub.isDoule(c.Tables[0].Rows[i]["HPrice"]);
                    omodel1.HMoney = ClsPub.isDoule(c.Tables[0].Rows[i]["HMoney"]);
                    omodel1.HTaxPrice = ClsPub.isDoule(c.Tables[0].Rows[i]["HTaxPrice"]);
                    omodel1.HTaxRate = ClsPub.isSingle(c.Tables[0].Rows[i]["HTaxRate"]);
                    omodel1.HTaxMoney = ClsPub.isDoule(c.Tables[0].Rows[i]["HTaxMoney"]);
                    omodel1.HlineTotal = ClsPub.isDoule(c.Tables[0].Rows[i]["HlineTotal"]);
                    omodel1.HlineTotalBB = ClsPub.isDoule(c.Tables[0].Rows[i]["HlineTotalBB"]);
                    omodel1.HDate = ClsPub.isDate(c.Tables[0].Rows[i]["HDate"]);
                    omodel1.HSourceQty = ClsPub.isStrNull(c.Tables[0].Rows[i]["HSourceQty"]);
                    omodel1.HDiscountRate = ClsPub.isDoule(c.Tables[0].Rows[i]["HDiscountRate"]);
                    omodel1.HRelTaxPrice = ClsPub.isDoule(c.Tables[0].Rows[i]["HRelTaxPrice"]);
                    omodel1.HInStockQty = ClsPub.isDoule(c.Tables[0].Rows[i]["HInStockQty"]);
                    omodel1.HInvoiceQty = ClsPub.isDoule(c.Tables[0].Rows[i]["HInvoiceQty"]);

                    // The HSeOrder columns keep the bill number as a string and the inter and
                    // entry IDs as long.
                    omodel1.HSeOrderBillNo = ClsPub.isStrNull(c.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodel1.HSeOrderInterID = ClsPub.isLong(c.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel1.HSeOrderEntryID = ClsPub.isLong(c.Tables[0].Rows[i]["HSeOrderEntryID"]);

                    DetailColl.Add(omodel1);
                }

                // The success message is set only after the header and every detail row have been
                // copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }	
}

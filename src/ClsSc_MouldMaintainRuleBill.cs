/*
 * Loads mould maintenance rule bills, each made of one header from Sc_MouldMaintainRuleBillMain
 * and two detail sets keyed by the same HInterID. The first set holds material lines from
 * Sc_MouldMaintainRuleBillSub, and the second holds maintenance item lines from
 * Sc_MouldMaintainRuleBillSub_Item. ShowBill writes into the public omodel, DetailColl_Mater and
 * DetailColl_Pay fields rather than returning objects, so callers read those fields after a true
 * result. The header is read first and acts as a gate: if it is absent, the method returns false
 * and none of the three fields change. The constructor gives the header name, both detail table
 * names and the bill type to the inherited fields.
 */
using System;
using System.Data;
using System.Linq;
using DBUtility;
using Pub_Class;
using Model;
using System.Collections.Generic;

namespace DAL
{
    public class ClsSc_MouldMaintainRuleBill:ClsXt_BaseBill
    {
        #region 构造函数、属性及方法
        public ClsSc_MouldMaintainRuleBillMain omodel = new ClsSc_MouldMaintainRuleBillMain();
        /// <summary>
        /// Holds material lines from the first detail table: material, unit, quantity and required
        /// quantity, plus source and close fields.
        /// </summary>
        public List<ClsSc_MouldMaintainRuleBillSub> DetailColl_Mater = new List<ClsSc_MouldMaintainRuleBillSub>();
        /// <summary>
        /// Holds rows from Sc_MouldMaintainRuleBillSub_Item: maintenance item ID and text, part,
        /// claim text and manager ID, along with the common source and close fields.
        /// </summary>
        public List<ClsSc_MouldMaintainRuleBillSub_Item> DetailColl_Pay = new List<ClsSc_MouldMaintainRuleBillSub_Item>();
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_MouldMaintainRuleBill()
        {
            // Sub and Sub2 carry the two detail table names that ShowBill queries. Sub3 and Sub4
            // stay empty because only two detail tables are loaded.
            MvarItemKeySub = "Sc_MouldMaintainRuleBillSub";//单据体_1表头ID 
            MvarItemKeySub2 = "Sc_MouldMaintainRuleBillSub_Item";//单据体_2表头ID
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldMaintainRuleBillMain";//单据头表头ID  
            MvarReportTitle = "模具保养规程";//报表标题
            // Only BillType is assigned here, so HBillSubType keeps its inherited value.
            BillType = "3833";//模具保养规程   
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsSc_MouldMaintainRuleBill()
        {
            DetailColl_Mater = null;
            DetailColl_Pay = null;
        }
        /// <summary>
        /// 显示单据内容
        /// </summary>
        /// <param name="lngBillKey">单据主表ID</param>
        /// <param name="sReturn">返回值</param>
        /// <returns>成功：TRUE 失败：失败原因</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            string sSql = "";
            try
            {
                // The key is numeric and concatenated directly into the query. Only the first
                // returned row is used as the header.
                sSql = "Select * from Sc_MouldMaintainRuleBillMain Where HInterID="
                        +lngBillKey.ToString();
                DataSet ds=oCn.RunProcReturn(sSql,"Sc_MouldMaintainRuleBillMain");
                // The return here comes before either list is cleared, so both collections and
                // omodel keep the previous bill's data.
                if (ds.Tables[0].Rows.Count ==0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region  单据头
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus =ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // The header has its own HCloseType, read through isBool. HExplanation and
                // HInnerBillNo use ToString().Trim(), so a DBNull becomes "".
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HCheckCycle = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HCycleUnit = ds.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                #endregion

                #region 单据体
                // Material lines are sorted by HEntryID, so list order follows entry order.
                sSql="Select * from Sc_MouldMaintainRuleBillSub Where HInterID="
                        +lngBillKey.ToString() +" order by HEntryID ";
                ds = oCn.RunProcReturn(sSql, "Sc_MouldMaintainRuleBillSub");
                // Clearing before the refill keeps repeated calls on the same instance from piling
                // up rows.
                DetailColl_Mater.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldMaintainRuleBillSub model = new ClsSc_MouldMaintainRuleBillSub();
                    model.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    model.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    
                    // These are the material-specific columns; the ones above are shared with the
                    // item detail table.
                    model.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    model.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    model.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    model.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQtyMust"]);
                    DetailColl_Mater.Add(model);
                }

                // This second query runs on its own. A bill with no item rows gets an empty
                // DetailColl_Pay, while its material lines still load.
                sSql = "Select * from Sc_MouldMaintainRuleBillSub_Item Where HInterID="
                        +lngBillKey.ToString() +" order by HEntryID ";
                ds = oCn.RunProcReturn(sSql, "Sc_MouldMaintainRuleBillSub_Item");
                // Cleared and refilled just like the material list, so it always mirrors the
                // current bill's item table.
                DetailColl_Pay.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldMaintainRuleBillSub_Item model = new ClsSc_MouldMaintainRuleBillSub_Item();
                    model.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    model.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    
                    // These are the item-specific columns: item ID and text, part, claim and
                    // manager ID.
                    model.HMaintainItemID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaintainItemID"]);
                    model.HMaintainItem = ds.Tables[0].Rows[i]["HMaintainItem"].ToString().Trim();
                   
                    model.HMaintainPart = ds.Tables[0].Rows[i]["HMaintainPart"].ToString().Trim();
                    model.HClaim = ds.Tables[0].Rows[i]["HClaim"].ToString().Trim();
                    model.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[i]["HManagerID"]);
                   
                    DetailColl_Pay.Add(model);
                }
                #endregion

                // The method returns true even when both detail tables are empty; only a missing
                // header counts as failure.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // If an exception is thrown after the header is read, omodel and any list already
                // rebuilt hold the new bill, while a later list may still be empty or partly
                // filled. The message is copied to sReturn and the exception is rethrown.
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion

    }
}

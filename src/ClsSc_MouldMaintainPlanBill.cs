/*
 * Loads and approves mould maintenance plan bills, which are stored as one header row in
 * Sc_MouldMaintainPlanBillMain and detail rows in Sc_MouldMaintainPlanBillSub, both keyed by
 * HInterID. ShowBill fills the public omodel and DetailColl fields in place, so callers read the
 * bill from those fields after it returns true. If the header is missing, it returns false with a
 * message instead of throwing. CheckBill does its work in one transaction on oCn: it stamps the
 * current user and date as checker, then asks the h_p_Kf_MoveStockBill_Add procedure to add a bill
 * with a newly generated ID and number.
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
    public class ClsSc_MouldMaintainPlanBill: ClsXt_BaseBill
    {
        #region 构造函数、属性及方法
        /// <summary>
        /// The header model is reused across calls, and ShowBill overwrites its properties from
        /// each loaded row instead of creating a new instance.
        /// </summary>
        public ClsSc_MouldMaintainPlanBillMain omodel = new ClsSc_MouldMaintainPlanBillMain();
        /// <summary>
        /// Holds the detail rows of the last bill loaded.
        /// </summary>
        public List<ClsSc_MouldMaintainPlanBillSub> DetailColl = new List<ClsSc_MouldMaintainPlanBillSub>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_MouldMaintainPlanBill()
        {
            // Only one detail table is loaded here, so the second to fourth detail slots stay
            // empty strings.
            MvarItemKeySub = "Sc_MouldMaintainPlanBillSub";//单据体_1表头ID 
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // CheckBill builds its UPDATE statement from this name, so it must match the header
            // table that ShowBill reads.
            MvarItemKey = "Sc_MouldMaintainPlanBillMain";//单据头表头ID  
            MvarReportTitle = "模具保养计划表";//报表标题
            // Both BillType and HBillSubType are given the same code.
            BillType = "3818";//模具保养计划表   
            HBillSubType= "3818";//模具保养计划表   
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsSc_MouldMaintainPlanBill()
        {
            DetailColl = null;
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
                // The key is a long, so concatenating it puts only digits into the SQL text. Only
                // row 0 of the result is read, so one header per HInterID is assumed.
                sSql = "Select * from Sc_MouldMaintainPlanBillMain Where HInterID="
                        + lngBillKey.ToString();
                DataSet ds = oCn.RunProcReturn(sSql, "Sc_MouldMaintainPlanBillMain");
                // Returning here happens before anything is cleared. So omodel and DetailColl
                // still hold the previously shown bill, and the caller gets false and a message,
                // not an exception.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region  单据头
                // The audit dates (HMakeDate, HCheckDate, HCloseDate and so on) are kept as
                // trimmed strings, and only HDate goes through isDate. Because DBNull.ToString()
                // is an empty string, null audit columns become "".
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HCycleUnit = ds.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HCheckCycle = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HBeginDate = ds.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
                omodel.HEndDate = ds.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                #endregion

                #region 单据体
                // Ordering by HEntryID makes the list index follow entry order. For example,
                // entries 3, 1, 2 load as 1, 2, 3.
                sSql = "Select * from Sc_MouldMaintainPlanBillSub Where HInterID="
                        + lngBillKey.ToString() + " order by HEntryID ";
                ds = oCn.RunProcReturn(sSql, "Sc_MouldMaintainPlanBillSub");
                // The list is cleared only after the header load succeeds, and then rebuilt.
                // Repeated calls on one instance therefore replace rows rather than add to them.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldMaintainPlanBillSub model = new ClsSc_MouldMaintainPlanBillSub();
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
                    
                    // These are the material-specific columns; the ones above are the common
                    // source, close and remark fields.
                    model.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    model.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    model.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    model.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQtyMust"]);
                    DetailColl.Add(model);
                }
                #endregion

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is copied to sReturn before the rethrow, so a caller that catches
                // still has the text. Database errors propagate, unlike the not-found case.
                sReturn = e.Message;
                throw e;
            }
        }

        //单据的审核
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                //获取当前用户、当前时间
                string sYecOperator = ClsPub.CurUserName; //审核人
                string sYecCheckedDate = ClsPub.GetServerDate(-1);  //审核日期
                string sSql;
                // Single quotes are doubled so the name stays one SQL literal; a null name becomes
                // an empty string. For example, a'b is written as 'a''b'.
                string sSqlOperator = (sYecOperator ?? "").Replace("'", "''");

                //更新单据
                sSql = " Update " + this.MvarItemKey + " set HChecker='" + sSqlOperator + "',"
                 + " HCheckDate='" + sYecCheckedDate + "'"
                 + " Where HInterID=" + lngBillKey;
                // The checker and date are written in one transaction with the transfer, so a
                // failure in the later steps leaves the plan unapproved.
                oCn.BeginTran();
                oCn.RunProc(sSql);

                // Both generators get the same code "1207", so the new ID and number belong to one
                // bill type. They report through the shared static ClsPub.sExeReturnInfo, not
                // through sReturn.
                long lngTypeID = ClsPub.CreateBillID("1207", ref ClsPub.sExeReturnInfo);
                string BillCode = ClsPub.CreateBillCode("1207", ref ClsPub.sExeReturnInfo, true);


                // The arguments go in this order: plan key, new ID, new number, escaped operator.
                // For example, key 105, ID 88 and user a'b produce exec h_p_Kf_MoveStockBill_Add
                // 105,88,'<number>','a''b'.
                sSql = "exec h_p_Kf_MoveStockBill_Add " + lngBillKey.ToString() + "," + lngTypeID.ToString() + ",'" + BillCode + "','" + sSqlOperator + "'";
                oCn.RunProc(sSql);
                // The commit runs only after both the update and the procedure call succeed. An
                // empty sReturn signals success.
                oCn.Commit();

                sReturn = "";
                return true;

            }
            catch (Exception e)
            {

                sReturn = e.Message;
                // Rolling back undoes the checker stamp together with anything the procedure
                // wrote. The exception is then rethrown, so the caller gets both it and sReturn.
                oCn.RollBack();
                //异常:将异常信息返回给上一层程序
                throw (e);
            }

        }
        #endregion

    }
}

/*
 * Reads, checks and updates one bill stored as a header row in Pay_ErrWorkTimesSendBillMain and
 * detail rows in Pay_ErrWorkTimesSendBillSub, both keyed by HInterID. The constructor sets the
 * table keys and type codes the inherited base bill works with. ShowBill fills the shared omodel
 * header and the DetailColl list from the database, and callers read them after a true result.
 * DeptGroup is a pre-save duplicate check, UpdateNowStatus writes the current status and, for one
 * status value, runs a stored procedure, and CheckBill stamps the checker and dates. Each method
 * runs its SQL through the inherited connection oCn cast to ClsSqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Bill class built on DBUtility.ClsXt_BaseBill; the Mvar* keys set in the constructor tell the
    /// base class which tables this bill uses.
    /// </summary>
    public class ClsPay_ErrWorkTimesSendBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill; UpdateNowStatus also overwrites its
        /// HInterID.
        /// </summary>
        public Model.ClsPay_ErrWorkTimesSendBillMain omodel = new Model.ClsPay_ErrWorkTimesSendBillMain();
        /// <summary>
        /// Detail rows of the last loaded bill in HEntryID order; ShowBill clears and refills it on
        /// each successful header read.
        /// </summary>
        public List<Model.ClsPay_ErrWorkTimesSendBillSub> DetailColl = new List<Model.ClsPay_ErrWorkTimesSendBillSub>();

        public ClsPay_ErrWorkTimesSendBill()
        {
            // Detail table name; MvarItemKey below is the header table name, and CheckBill builds
            // its UPDATE statement from it.
            MvarItemKeySub = "Pay_ErrWorkTimesSendBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_ErrWorkTimesSendBillMain";
            MvarReportTitle = "异常工时派工单";
            // BillType and HBillSubType get the same code here.
            BillType = "2232"; //异常工时派工单
            HBillSubType = "2232";
        }

        /// <summary>
        /// Finalizer that drops the reference to the detail list.
        /// </summary>
        ~ClsPay_ErrWorkTimesSendBill()
        {
            DetailColl = null;
        }

        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            ClsSqlHelper helper = (ClsSqlHelper)oCn;
            try
            {
                DataSet LdS;
                string lsSql;

                // lngBillKey is a long, so the key is concatenated into the query as plain digits.
                lsSql = "Select * from Pay_ErrWorkTimesSendBillMain Where HInterID=" + lngBillKey.ToString();
                LdS = helper.RunProcReturn(lsSql, MvarItemKey);
                // With no header row the method returns false, and omodel and DetailColl keep
                // whatever the previous ShowBill loaded.
                if (LdS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned row is read, and each column goes through a ClsPub
                // converter that sets the model field's type.
                omodel.HYear = ClsPub.isLong(LdS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(LdS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(LdS.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = LdS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(LdS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = LdS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates and names are kept as
                // trimmed strings; a DBNull column gives an empty string here.
                omodel.HBackDate = LdS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = LdS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = LdS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = LdS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = LdS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = LdS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = LdS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = LdS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = LdS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = LdS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(LdS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = LdS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = LdS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //增加自己的表头字段
                omodel.HEmpID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HWorkShopID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HWorkShopID"]);
                omodel.HMaterID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HMaterID"]);
                omodel.HDeptID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HWorkTypeID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HWorkTypeID"]);
                omodel.HMangerID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HMangerID"]);
                omodel.HSumRequestTimes = ClsPub.isDoule(LdS.Tables[0].Rows[0]["HSumRequestTimes"]);
                omodel.HSumRelTimes = ClsPub.isDoule(LdS.Tables[0].Rows[0]["HSumRelTimes"]);
                omodel.HExplanation = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HSourceInterID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(LdS.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSourceBillNo = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel.HSourceBillType = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HType = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HType"]);
                omodel.HPlanMan = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HPlanMan"]);
                omodel.HWorkShopEmp = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HWorkShopEmp"]);
                omodel.HNowStatus = ClsPub.isStrNull(LdS.Tables[0].Rows[0]["HNowStatus"]);
                omodel.HPlanQty = ClsPub.isDoule(LdS.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HAccDate = ClsPub.isDate(LdS.Tables[0].Rows[0]["HAccDate"]);

                //显示单据体
                lsSql = "Select * from Pay_ErrWorkTimesSendBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";
                LdS = helper.RunProcReturn(lsSql, MvarItemKeySub);
                // Clearing first stops detail rows of a previously shown bill from mixing in; a
                // bill without detail rows leaves the list empty and still returns true.
                DetailColl.Clear();
                // The loop runs from 0 to Count - 1, so it does nothing when no detail rows come
                // back.
                for (int i = 0; i <= LdS.Tables[0].Rows.Count - 1; i++)
                {
                    Model.ClsPay_ErrWorkTimesSendBillSub p = new Model.ClsPay_ErrWorkTimesSendBillSub();

                    p.HInterID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HInterID"]);
                    p.HEntryID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HEntryID"]);
                    p.HSourceInterID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HSourceInterID"]);
                    p.HSourceEntryID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HSourceEntryID"]);
                    p.HSourceBillType = LdS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    p.HSourceBillNo = LdS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    p.HRelationQty = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HRelationQty"]);
                    p.HRelationMoney = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HRelationMoney"]);
                    p.HCloseMan = ClsPub.isStrNull(LdS.Tables[0].Rows[i]["HCloseMan"]);
                    p.HCloseType = ClsPub.isBool(LdS.Tables[0].Rows[i]["HCloseType"]);
                    p.HEntryCloseDate = ClsPub.isDate(LdS.Tables[0].Rows[i]["HEntryCloseDate"]);
                    p.HRemark = LdS.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    //增加自己的表体字段
                    p.HEmpID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HEmpID"]);
                    p.HWorkTypeID = ClsPub.isLong(LdS.Tables[0].Rows[i]["HWorkTypeID"]);
                    p.HPayMoney = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HPayMoney"]);
                    p.HTimes = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HTimes"]);
                    p.HRelTimes = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HRelTimes"]);
                    p.HRelPay = ClsPub.isDoule(LdS.Tables[0].Rows[i]["HRelPay"]);
                    p.HBTimes = ClsPub.isDate(LdS.Tables[0].Rows[i]["HBTimes"]);
                    p.HETimes = ClsPub.isDate(LdS.Tables[0].Rows[i]["HETimes"]);

                    DetailColl.Add(p);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message goes into sReturn and the exception is rethrown, so callers get
                // both, and omodel may hold a partly filled header.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Returns false when another header row has the same HSourceInterID, HDeptID and HGroupID.
        /// The hinterid &lt;&gt; HInterID filter leaves out the bill being saved so it does not
        /// match itself. For example, saving bill 15 with source 7, department 3 and group 2 fails
        /// only if some other bill, say 18, has those same three values. There is no try/catch, so
        /// database errors reach the caller, and sReturn is left unchanged on true.
        /// </summary>
        public bool DeptGroup(long HDeptID, long HGroupID, long HSourceInterID, long HInterID, ref string sReturn)
        {
            ClsSqlHelper helper = (ClsSqlHelper)oCn;
            DataSet LdS = helper.RunProcReturn("select * from Pay_ErrWorkTimesSendBillMain where HSourceInterID="
                    + HSourceInterID.ToString() + "  and hdeptid=" + HDeptID.ToString() + " and hgroupid=" + HGroupID.ToString()
                    + " and hinterid<>" + HInterID.ToString(), "Pay_ErrWorkTimesSendBillMain");
            if (LdS.Tables[0].Rows.Count > 0)
            {
                sReturn = "存在相同部门班组，不允许保存！";
                return false;
            }
            else
            {
                return true;
            }
        }

        public bool UpdateNowStatus(long lngBillKey, string sNowStatus, ref string sReturn)
        {
            ClsSqlHelper helper = (ClsSqlHelper)oCn;
            try
            {
                DataSet LdS = null;

                // Single quotes in the status are doubled so the value stays inside the SQL
                // literal, and a null status is written as an empty string.
                LdS = helper.RunProcReturn("update Pay_ErrWorkTimesSendBillMain set HNowStatus='" + (sNowStatus ?? "").Replace("'", "''") + "' Where HInterID=" + lngBillKey.ToString(), "Pay_ErrWorkTimesSendBillMain");

                // Sets the model key so the procedure call below uses this bill; omodel's other
                // fields stay as they were last loaded.
                omodel.HInterID = lngBillKey;

                // An exact string match, so only this status value runs the stored procedure, and
                // it runs after the status UPDATE has been issued.
                if (sNowStatus == "完工")
                {
                    helper.RunProc("exec h_p_Pay_GetErrWorkTimesSendBillCheckFlow " + omodel.HInterID.ToString());
                }

                sReturn = "修改单据状态成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        //审核
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            ClsSqlHelper helper = (ClsSqlHelper)oCn;
            string lsChecker, isToday;
            try
            {
                // The current user becomes the checker, and one server-date string is written to
                // both HCheckDate and HAccDate.
                lsChecker = ClsPub.CurUserName;
                isToday = ClsPub.GetServerDate(-1);

                // The checker name has its quotes doubled like the status in UpdateNowStatus; the
                // table name comes from MvarItemKey, set in the constructor.
                helper.RunProc(" Update " + MvarItemKey + " set HChecker='" + (lsChecker ?? "").Replace("'", "''") + "',HCheckDate='" + isToday + "',HAccDate='" + isToday + "' Where HInterID=" + lngBillKey.ToString());

                // On success sReturn is set to an empty string, not to a success message as in the
                // other methods.
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}

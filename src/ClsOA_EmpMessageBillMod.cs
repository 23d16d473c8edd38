/*
 * Loads one personal message change bill into memory for the base bill class. The constructor
 * names the main and detail tables and sets the bill type codes. ShowBill then reads the matching
 * main row into omodel and its detail rows into DetailColl, and callers read those two fields
 * after a true result. The detail list is rebuilt only once a main row is found, so a miss leaves
 * both fields as the last successful call filled them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    //1.子类继承DBUtility.ClsXt_BaseBill
    //2.继承时带入公共的主表和子表

    public class ClsOA_EmpMessageBillMod : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        ///个人消息变更---主表
        /// </summary>
        public ClsOA_EmpMessageBillModMain omodel = new ClsOA_EmpMessageBillModMain();


        /// <summary>
        ///个人消息变更---子表
        /// </summary>
        public List<ClsOA_EmpMessageBillModSub> DetailColl = new List<ClsOA_EmpMessageBillModSub>();

        /// <summary>
        /// Names the tables that ShowBill reads: MvarItemKey is the main table and MvarItemKeySub
        /// the detail table. The other detail slots stay empty because only one detail table is
        /// used.
        /// </summary>
        public ClsOA_EmpMessageBillMod()
        {
            //单据名称
            this.MvarItemKeySub = "OA_EmpMessageBillModSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "OA_EmpMessageBillModMain";
            this.MvarReportTitle = "个人消息";
            this.BillType = "4526";
            this.HBillSubType = "4526";
        }
        ~ClsOA_EmpMessageBillMod()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Returns false with a not-found message when no main row matches lngBillKey, and true
        /// with a success message once both tables are loaded. Any query or conversion error is
        /// rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet;
                // The key is appended as text, so lngBillKey 15 gives Where HItemID=15. Only the
                // first returned row is mapped.
                oDataSet = this.oCn.RunProcReturn("Select * from OA_EmpMessageBillModMain Where HItemID=" + lngBillKey.ToString(), "OA_EmpMessageBillModMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HItemID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HItemID"]);
                omodel.HStopflag = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRemark"]);
                omodel.HUser = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HUser"]);
                omodel.HSendBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSendBillType"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HReceiveMan = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HReceiveMan"]);
                omodel.HSendMessage = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSendMessage"]);
                omodel.HSendType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSendType"]);
                DataSet oDataSet2;
                // Detail rows point back to the main row through HInterID, which holds the same
                // value as the main HItemID. Ordering by HEntryID keeps DetailColl in entry order.
                oDataSet2 = this.oCn.RunProcReturn("Select * from OA_EmpMessageBillModSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "OA_EmpMessageBillModSub");
                // The list is cleared before filling so that a repeated call does not append to
                // the previous bill's rows.
                DetailColl.Clear();
                for (int i = 0; i < oDataSet2.Tables[0].Rows.Count; i++)
                {
                    ClsOA_EmpMessageBillModSub oSub = new ClsOA_EmpMessageBillModSub();
                    oSub.HInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = oDataSet2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = oDataSet2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(oDataSet2.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(oDataSet2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = oDataSet2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    DetailColl.Add(oSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Because sReturn is a ref parameter, the caller's variable keeps this message
                // even though the exception is rethrown.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}

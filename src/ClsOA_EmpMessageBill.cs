/*
 * Shows a personal message bill (BillType 4510) and records that the current user has read it.
 * ShowBill fills omodel from the OA_EmpMessageBillMain row and then calls isRead, so every
 * successful display also marks the message read. No detail rows are loaded, and ModifyBill always
 * refuses. GetICMOSortInfoByID builds omodel.HDescription from a row of a production task view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsOA_EmpMessageBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header filled by ShowBill; GetICMOSortInfoByID overwrites only its HDescription.
        /// </summary>
        public Model.ClsOA_EmpMessageBillMain omodel = new Model.ClsOA_EmpMessageBillMain();
        public List<Model.ClsOA_EmpMessageBillSub> DetailColl = new List<Model.ClsOA_EmpMessageBillSub>();
        public ClsOA_EmpMessageBill()
        {
            MvarItemKeySub = "OA_EmpMessageBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OA_EmpMessageBillMain";
            MvarReportTitle = "个人消息";
            BillType = "4510";
        }
        ~ClsOA_EmpMessageBill()
        {
            DetailColl = null;
        }


        //编辑单据
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // Editing is not supported here: it always returns false and leaves sReturn unchanged.
            return false;
        }

        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Unlike the other readers, every exception here is caught and turned into false with
            // its message. A failed isRead call after the fields are filled therefore also returns
            // false, even though omodel already holds the bill.
            try
            {
                DataSet objDs = oCn.RunProcReturn("Select * from OA_EmpMessageBillMain Where HInterID=" + lngBillKey.ToString(), "OA_EmpMessageBillMain");
                if (objDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HBillNo = objDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // Convert.ToDateTime throws on an empty or non-date value, which lands in the
                // catch and gives a false return.
                omodel.HDate = Convert.ToDateTime(objDs.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(objDs.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(objDs.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = objDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HDescription = objDs.Tables[0].Rows[0]["HDescription"].ToString().Trim();
                omodel.HSendMan = objDs.Tables[0].Rows[0]["HSendMan"].ToString().Trim();
                omodel.HReceiveMan = objDs.Tables[0].Rows[0]["HReceiveMan"].ToString().Trim();
                omodel.HRelationInterID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HRelationInterID"]);
                omodel.HRelationEntryID = ClsPub.isLong(objDs.Tables[0].Rows[0]["HRelationEntryID"]);
                omodel.HRelationBillNo = ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HRelationBillNo"]);
                omodel.HRelationBillType = ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HRelationBillType"]);
                omodel.HMaker = objDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = objDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = objDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = objDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate = objDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = objDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = objDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = objDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = objDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = objDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                
                // Marks the message read only after the row has been found and copied.
                isRead(lngBillKey);
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        //根据ICMOSortByID显示生产任务单及计划信息
        public bool GetICMOSortInfoByID(long lngBillKey, ref string sReturn)
        {
            // Uses only the first view row matching HMainID and replaces HDescription with four
            // lines joined by CR LF. They hold the planned date as a short date, the production
            // task number, the material preparation status and the execution confirmation. Other
            // omodel fields are untouched, and exceptions are rethrown.
            try
            {
                DataSet objDs = oCn.RunProcReturn("Select * from h_v_Sc_ICMOSortBillList Where HMainID=" + lngBillKey.ToString(), "h_v_Sc_ICMOSortBillList");
                if (objDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HDescription = "计划日期：" + ClsPub.isDate(objDs.Tables[0].Rows[0]["日期"]).ToShortDateString()
                    + "\r\n生产任务单号：" + objDs.Tables[0].Rows[0]["生产任务单号"].ToString().Trim()
                    + "\r\n备料状态：" + objDs.Tables[0].Rows[0]["备料状态"].ToString().Trim()
                    + "\r\n执行确认：" + objDs.Tables[0].Rows[0]["执行确认"].ToString().Trim();

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        //标记已读
        public void isRead(long lngBillKey)
        {
            try
            {
                // Passes the bill key and the escaped current user name to the read procedure; the
                // returned DataSet is discarded.
                oCn.RunProcReturn("exec h_p_OA_EmpMessageBill_Read " + lngBillKey.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "'", "gy_czygl");
            }
            catch (Exception ex1)
            {
                throw ex1;
            }
        }

        /// <summary>
        /// Doubles single quotes for a quoted SQL literal, e.g. it'b becomes it''b; null becomes
        /// empty.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}

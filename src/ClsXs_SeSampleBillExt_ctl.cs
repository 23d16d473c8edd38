/*
 * Manages the requirement review sign-off record in Xs_SeSampleBill_Extend, found by bill number.
 * AddBill inserts a record and, in the same transaction, runs h_p_GetNextChecker_SeSample, rolling
 * back unless it reports success. CheckBill runs h_p_Xs_SeSampleBill_Extend_Check for the current
 * user, then asks for the next checker again. CloseBill marks the record as returned, after which
 * ShowBill no longer finds it, while DeleteBill removes a record by item ID. Text placed into SQL
 * passes through SqlText, and omodel is the shared buffer that AddBill reads and ShowBill fills.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;

using DBUtility;
namespace DAL
{
    public class ClsXs_SeSampleBill_Extend_Ctl : ClsXt_BaseBill
    {
        /// <summary>
        /// This class's own connection object. Every query and transaction call in the class goes
        /// through it.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Shared buffer: callers fill it before AddBill, and ShowBill overwrites it.
        /// </summary>
        public ClsXs_SeSampleBill_Extend_Model omodel = new ClsXs_SeSampleBill_Extend_Model();
        public ClsXs_SeSampleBill_Extend_Ctl()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SeSampleBill_Extend";
            MvarReportTitle = "需求评审会签表";

            BillType = "";
            HBillSubType = "";
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, O'Brien becomes O''Brien.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            return true;
        }


        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The insert and the checker setup share one transaction, so a failure in the
                // second step undoes the inserted row.
                oCn.BeginTran();
                // HStatus is concatenated unquoted as a number, while every other value is quoted
                // text. HRequesterDate is written as whatever string the model holds.
                oCn.RunProc("Insert Into Xs_SeSampleBill_Extend   " +
                   "(HBillNo,HCusNumber,HSelType,HReceiveStatus,HRequester,HRequesterDate,HRequesterNote,HStatus) " +
                    " values" +
                    "('" + SqlText(omodel.HBillNo) + "','" + SqlText(omodel.HCusNumber) + "','" + SqlText(omodel.HSelType) + "','" + SqlText(omodel.HReceiveStatus) + "','" + SqlText(omodel.HRequester) + "','" + SqlText(omodel.HRequesterDate) + "','" + SqlText(omodel.HRequesterNote) + "'," + omodel.HStatus.ToString() + ") ");

                // The procedure's first row decides the outcome. A first column of 99 lets the
                // insert commit, and any other value makes the second column the error message. An
                // empty result also rolls back.
                DataSet dsChecker = oCn.RunProcReturn("exec h_p_GetNextChecker_SeSample '" + SqlText(omodel.HBillNo) + "'", "Gy_Czygl");
                if (dsChecker.Tables[0].Rows.Count == 0)
                {
                    sReturn = "创建审核流失败！";
                    oCn.RollBack();
                    return false;
                }
                else
                {
                    if (ClsPub.isLong(dsChecker.Tables[0].Rows[0][0]) != 99)
                    {
                        sReturn = ClsPub.isStrNull(dsChecker.Tables[0].Rows[0][1]);
                        oCn.RollBack();
                        return false;
                    }
                }


                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Looks up by HBillNo, and only where HBacker is empty or null, so a record returned
        /// through CloseBill reads as not found. When nothing matches, omodel keeps its previous
        /// contents.
        /// </summary>
        public bool ShowBill(string lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsMain = oCn.RunProcReturn("Select * from Xs_SeSampleBill_Extend Where HBillNo='" + SqlText(lngBillKey) + "' and isnull(HBacker,'')=''", "Xs_SeSampleBill_Extend");

                if (dsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first matching row is used if several share the bill number.
                omodel.HItemID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HItemID"]);
                omodel.HBillNo = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillNo"]);
                omodel.HCusNumber = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HBacker = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBacker"]);
                // HBackDate stays a DateTime, while each reviewer date below is formatted with
                // ToShortDateString, which follows the current culture's short date format.
                omodel.HBackDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HBackDate"]);
                omodel.HSelType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HSelType"]);
                omodel.HReceiveMoney = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HReceiveMoney"]);
                omodel.HReceiveStatus = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HReceiveStatus"]);
                omodel.HRequester = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HRequester"]);
                omodel.HRequesterDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HRequesterDate"]).ToShortDateString();
                omodel.HRequesterNote = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HRequesterNote"]);
                omodel.HManager = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HManager"]);
                omodel.HManagerDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HManagerDate"]).ToShortDateString();
                omodel.HManagerNote = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HManagerNote"]);
                omodel.HAccManager = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HAccManager"]);
                omodel.HAccManagerDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HAccManagerDate"]).ToShortDateString();
                omodel.HAccManagerNote = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HAccManagerNote"]);
                omodel.HLstManager = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HLstManager"]);
                omodel.HLstManagerDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HLstManagerDate"]).ToShortDateString();
                omodel.HLstManagerNote = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HLstManagerNote"]);
                omodel.HProdMan = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HProdMan"]);
                omodel.HProdManDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HProdManDate"]).ToShortDateString();
                omodel.HProdManNote = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HProdManNote"]);

                omodel.HStatus = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HStatus"]);

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        //删除单据
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Deletes by the numeric HItemID, not by bill number as the other methods do. A
                // key with no row still reports success.
                oCn.RunProc("Delete From Xs_SeSampleBill_Extend  where HItemID=" + lngBillKey.ToString());

                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;


            }
        }
        /// <summary>
        /// Records one check step for the bill number and current user, then asks for the next
        /// checker. On success it returns true, with sReturn holding the check procedure's first
        /// column. The 99 rule from AddBill applies to the checker step. No transaction spans the
        /// two calls, so a checker failure does not undo the check step.
        /// </summary>
        public bool CheckBill(string lngBillKey, Double sMoney, string sHCheckItem, string sNote, ref string sReturn)
        {
            try
            {
                DataSet dsChecker;
                string strCheckErMan = ClsPub.CurUserName;
                // The procedure receives the bill number, amount, check item, note and user name
                // in that order.
                DataSet dsResult = oCn.RunProcReturn("exec h_p_Xs_SeSampleBill_Extend_Check '" + SqlText(lngBillKey) + "'," + sMoney.ToString() + ",'" + SqlText(sHCheckItem) + "','" + SqlText(sNote) + "','" + SqlText(strCheckErMan) + "'", "Gy_Czygl");

                //判断返回是成功
                if (dsResult.Tables[0].Rows.Count == 0)
                {
                    sReturn = "审核失败！"; return false;
                }
                else
                {
                    // The first column of the first row becomes the message passed back, and it
                    // stays there when the later checker step succeeds.
                    sReturn = ClsPub.isStrNull(dsResult.Tables[0].Rows[0][0]);
                }

                dsChecker = oCn.RunProcReturn("exec h_p_GetNextChecker_SeSample '" + SqlText(lngBillKey) + "'", "Gy_Czygl");
                if (dsChecker.Tables[0].Rows.Count == 0 || dsChecker == null)
                {
                    sReturn = "创建审核流失败！";
                    return false;
                }
                else
                {
                    if (ClsPub.isLong(dsChecker.Tables[0].Rows[0][0]) != 99)
                    {
                        sReturn = ClsPub.isStrNull(dsChecker.Tables[0].Rows[0][1]);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        public bool CloseBill(string lngBillKey, ref string sReturn)
        {
            try
            {
                String strHCloseMan = ClsPub.CurUserName;
                String strCloseDate = ClsPub.GetServerDate(-1);

                // 退回后状态为废弃
                oCn.RunProc(" Update Xs_SeSampleBill_Extend set HBacker='" + SqlText(strHCloseMan) + "'" +
                    ",HBackDate='" + SqlText(strCloseDate) + "' Where HBillNo='" + SqlText(lngBillKey) + "'");

                ClsPub.Add_Log("", "退回产品需求单:" + lngBillKey, ClsPub.CurUserName);


                // Success leaves sReturn empty rather than holding a message.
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

    /// <summary>
    /// Plain field holder for one Xs_SeSampleBill_Extend row. Reviewer dates are strings already
    /// formatted by ShowBill, while HBackDate is a DateTime.
    /// </summary>
    public class ClsXs_SeSampleBill_Extend_Model
    {
        public Int64 HItemID;
        public Int64 HInterID;
        public String HBillNo;
        public String HInnerBillNo;
        public String HCusNumber;
        public String HBacker;
        public DateTime HBackDate;
        public String HSelType;
        public String HRequester;
        public String HRequesterDate;
        public String HRequesterNote;
        public Double HReceiveMoney;
        public String HReceiveStatus;
        public String HManager;
        public String HManagerDate;
        public String HManagerNote;
        public String HAccManager;
        public String HAccManagerDate;
        public String HAccManagerNote;
        public String HLstManager;
        public String HLstManagerDate;
        public String HLstManagerNote;
        public String HProdMan;
        public String HProdManDate;
        public String HProdManNote;
        public String HNowChecker;
        public String HNextChecker;
        public Int64 HStatus;
    }
}

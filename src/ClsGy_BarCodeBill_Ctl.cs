/*
 * Maintains barcode records in table Gy_BarCodeBill: a duplicate-number check, print-count
 * updates, stopping and restoring a barcode, and a batch of statements run as one unit. All
 * methods work through the instance's single oCn connection. HavParentCode and Set_BPrintQty run
 * without a transaction. The other data methods open one, commit on success and roll back before
 * rethrowing. Text values pass through SqlText before being spliced into SQL, and status text from
 * each call goes to the shared static ClsPub.sExeReturnInfo.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;


namespace DAL
{
    public class ClsGy_BarCodeBill_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        public Model.ClsGy_BarCodeBill_WMS_Model oModel = new Model.ClsGy_BarCodeBill_WMS_Model();
        public string HOldNumber;
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_BarCodeBill_Ctl()
        {
            // Used as the table name in HavParentCode and as the name of its result table.
            MvarItemKey = "Gy_BarCodeBill";
            MvarReportTitle = "条码档案设置";
            oModel = new Model.ClsGy_BarCodeBill_WMS_Model();
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.Commit();
                return true;
            }
            catch (Exception ex)  // 错误处理
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.Commit();
                return true;
            }
            catch (Exception ex)  // 错误处理
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 判断是否存在相同的编码档案
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            DataSet oDS = new DataSet();
            try
            {
                // Stopped rows and the row whose HItemID equals sItemID are excluded, so an edited
                // record does not match itself; e.g. code A01 with sItemID 7 hits only active A01
                // rows whose ID is not 7.
                oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0) return false;
                // Only the first match is read, and its ID is left in oModel for the caller.
                oModel.HItemID = Convert.ToInt64(oDS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)  // 错误处理
            {
                throw ex;
            }
        }
        /// <summary>
        /// 设置打印次数
        /// </summary>
        public bool Set_PrintQty(string sBarCode)
        {
            try
            {
                oCn.BeginTran();
                // isnull turns a NULL count into 0 before adding 1, so the first print stores 1. A
                // barcode with no row still commits and returns true.
                oCn.RunProc("update Gy_BarCodeBill set HPrintQty=isnull(HPrintQty,0)+1 where HBarCode='" + SqlText(sBarCode) + "'", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        public bool Set_EPrintQty(string sBarCode)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("exec h_p_Gy_BarCodePrintQty_Update '" + SqlText(sBarCode) + "'", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Returns true when the procedure gives no rows or flags row 0 with "1"; sReturn then
        /// holds the text from column 1, or "null未知错误" when there are no rows. Otherwise it returns
        /// false with "正常！". Every non-throwing path closes and disposes oCn first.
        /// </summary>
        public bool Set_BPrintQty(string sBarCode, ref string sReturn)
        {
            try
            {
                DataSet oDS = oCn.RunProcReturn("exec h_p_Gy_BarCodeBPrintQty '" + SqlText(sBarCode) + "'", "h_p_Gy_BarCodeBPrintQty", ref ClsPub.sExeReturnInfo);
                if (oDS == null || oDS.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误";
                    return true;
                }
                if (ClsPub.isStrNull(oDS.Tables[0].Rows[0][0]) == "1")
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = ClsPub.isStrNull(oDS.Tables[0].Rows[0][1]);
                    return true;

                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "正常！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }

        }
        public bool Cancelltion(string sBarCode)
        {
            try
            {
                oCn.BeginTran();
                // Rows with HStopflag 1 are skipped by HavParentCode, so a stopped barcode no
                // longer counts as a duplicate.
                oCn.RunProc("update Gy_BarCodeBill set HStopflag=1 where HBarCode='" + SqlText(sBarCode) + "'", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        public bool UnCancelltion(string sBarCode)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("update Gy_BarCodeBill set HStopflag=0 where HBarCode='" + SqlText(sBarCode) + "'", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Statements run in array order inside one transaction, so one failure rolls back all
        /// earlier ones. sReturn gets only the status left by the last statement, and an empty
        /// array just commits.
        /// </summary>
        public bool DeleteByMul(string[] sSQL, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                for (int i = 0; i < sSQL.Length; i++)
                {
                    oCn.RunProc(sSQL[i], ref ClsPub.sExeReturnInfo);
                }
                sReturn = ClsPub.sExeReturnInfo;
                oCn.Commit();
                return true;
            }
            catch (Exception ex)  // 错误处理
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Null becomes an empty string and each single quote is doubled, e.g. A'B becomes A''B,
        /// keeping the value inside its quoted literal.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }
    }
}

/*
 * Saves dealer rows in the Gy_Dealer table from the public oModel, which the caller fills before
 * calling AddNew or ModifyByID. Text values pass through SqlText before they are concatenated into
 * SQL. Each write runs in a transaction on oCn that commits after all of its statements, or rolls
 * back and rethrows. After saving, the parent row named by HParentID has HEndflag cleared.
 * HavParentCode checks for another active row with a given number.
 */
using System;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsGy_Dealer_Ctl :DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_Dealer_Model oModel = new Model.ClsGy_Dealer_Model();
        /// <summary>
        /// Holds the record's number from before the edit. ModifyByID passes it to
        /// h_p_Gy_UpdateNumber, so set it before calling that method.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Dealer_Ctl()
        {
            MvarItemKey = "Gy_Dealer";
            MvarReportTitle = "经销商设置";
            oModel = new Model.ClsGy_Dealer_Model();
        }
        private static string SqlText(string sValue)
        {
            // Doubles single quotes so a value stays inside a '...' literal: a'b becomes a''b. A
            // null value is returned unchanged and then concatenates as an empty string.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 增加新的数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HItemID is not in the column list, so the table supplies its value. Booleans are
                // written as 0 or 1 through Convert.ToInt32, and HOfficeID is written as a plain
                // number.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HOfficeID) "
                    + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'"
                    + "," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToInt32(oModel.HEndFlag) + "," + Convert.ToInt32(oModel.HStopflag)
                    + ",'" + SqlText(oModel.HRemark) + "'" + "," + oModel.HOfficeID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Clears the parent's end flag inside the same transaction. If the parent ID
                // matches no row, this update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e1)
            {
                oCn.RollBack();
                throw e1;
            }
        }
        /// <summary>
        /// 根据ID修改信息
        /// </summary>
        /// <param name="sItemID">ID值</param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The row to change is chosen by the sItemID argument, not by oModel.HItemID.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                    + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEndflag=" + Convert.ToInt32(oModel.HEndFlag) + ",HStopflag=" + Convert.ToInt32(oModel.HStopflag) + ",HOfficeID=" + oModel.HOfficeID.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Runs after the row update and before commit. It passes the table name plus the
                // new and old numbers, each with a trailing dot, so a null HOldNumber is sent as
                // ".".
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e1)
            {
                oCn.RollBack();
                throw e1;

            }
        }
        /// <summary>
        /// 判断是否存在同一个父编号,如存在更改内存中的值
        /// </summary>
        /// <param name="sCode">编号</param>
        /// <param name="sItemID">内码</param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // Side effect: oModel.HItemID takes the first matching row's ID, so code that
                // reads it afterwards sees the other row's ID.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
    }
}

/*
 * Writes rows of the OF_ReceiveExpressPassWord table, which pairs a user name with an express
 * password. AddNew replaces any row for the model's user name, ModifyByID rewrites a row by
 * HItemID and then renumbers through a stored procedure, and HavParentCode looks up another active
 * row by number. Text values are wrapped with SqlStr before they go into SQL, and this class runs
 * every statement on its own ClsCN connection. AddNew and ModifyByID each run their statements in
 * one transaction.
 */
using System;
using System.Linq;
using Model;
using SQLHelper;
using System.Data;
using Pub_Class;
using DBUtility;
namespace DAL
{ 
    /// <summary>
    /// 快递密码设置
    /// </summary>
    public class ClsOF_ReceiveExpressPassWord_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();

        public Model.ClsOF_ReceiveExpressPassWord oModel = new Model.ClsOF_ReceiveExpressPassWord();

        /// <summary>
        /// Number the row had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set before that call.
        /// </summary>
        public string HOldNumber;

        public ClsOF_ReceiveExpressPassWord_Ctl()
        {
            MvarItemKey = "OF_ReceiveExpressPassWord";
            MvarReportTitle = "收件密码设置";
            oModel = new ClsOF_ReceiveExpressPassWord();
        }

        /// <summary>
        /// Doubles single quotes so that a value fits inside a SQL string literal, and turns null
        /// into empty text; for example, a'b becomes a''b.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()      
        {
            try
            {
                oCn.BeginTran();
                // Deleting the user's row before inserting means this path leaves one row per user
                // name. The insert writes only HUserName and HExpressPsd.
                oCn.RunProc("delete " + MvarItemKey + " where HUserName='" + SqlStr(oModel.HUserName) + "'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Insert into " + MvarItemKey + "  (HUserName,HExpressPsd)  Values('" + SqlStr(oModel.HUserName) + "','" + SqlStr(oModel.HExpressPsd) + "')", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {                
                oCn.RollBack();
                throw (ex);
            }
        }

        public override  bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID="
                    + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString((oModel.HEndFlag == false) ? 0 : 1) + ",HStopflag=" + Convert.ToString((oModel.HStopflag == false) ? 0 : 1) + ",HUserName='" + SqlStr(oModel.HUserName) + "',HExpressPsd='" + SqlStr(oModel.HExpressPsd) + "',HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // A period is appended to both the new and the old number before they are passed,
                // together with the table name.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the main update and clears HEndflag on the row whose HItemID equals
                // the model's HParentID.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }

        /// <summary>
        /// 判断是否存在此种父类
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Only the first match's HItemID is copied into oModel. The HItemID<>sItemID
                // condition keeps the row being edited out of the search.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }  
    }
}

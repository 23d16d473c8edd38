/*
 * Saves payment-method records to Gy_PaymentMode, a tree of rows linked through HParentID, with
 * HEndFlag marking leaves. A caller fills oModel, and HOldNumber before a modify, then calls
 * AddNew or ModifyByID. Each runs its statements in one oCn transaction, rolling back and
 * rethrowing on any error. After either write, the parent row's HEndflag is set to 0.
 * HavParentCode reports whether another active row already uses a number; if so, it stores that
 * row's ID in oModel.HItemID.
 */
using SQLHelper;
using System;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;


namespace DAL
{
    public class ClsGy_PaymentMode_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_PaymentMode_Model oModel = new ClsGy_PaymentMode_Model();

        /// <summary>
        /// The number before editing, which ModifyByID passes to the renumbering procedure. If it
        /// is null, the old-number argument becomes just '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_PaymentMode_Ctl()
        {
            MvarItemKey = "Gy_PaymentMode";
            MvarReportTitle = "支付方式";
            oModel = new ClsGy_PaymentMode_Model();
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; null passes through
        /// unchanged.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            string sField;
            string sSQL;
            try
            {
                sField = " (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEnglishName) ";
                // Text fields are quoted and escaped through SqlText; HParentID, HLevel and the
                // 1/0 flags are written unquoted, as numbers.
                sSQL = "Insert into " + MvarItemKey + sField + " Values('" +
                    SqlText(oModel.HNumber) + "','" +
                    SqlText(oModel.HName) + "','" +
                    SqlText(oModel.HHelpCode) + "','" +
                    SqlText(oModel.HShortNumber) + "'," +
                    oModel.HParentID + "," +
                    oModel.HLevel + "," +
                    Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" +
                    SqlText(oModel.HRemark) + "','" +
                    SqlText(oModel.HEnglishName) + "')";
                oCn.BeginTran();
                oCn.RunProc(sSQL, ref ClsPub.sExeReturnInfo);
                // Clears the parent's leaf flag now that it has a child.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// Three steps in one transaction: update the row; call h_p_Gy_UpdateNumber with the new
        /// and old numbers, each followed by a dot (e.g. '02.' and '01.'); then clear the parent's
        /// leaf flag.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HEnglishName='" + SqlText(oModel.HEnglishName) + "',HRemark= '" + SqlText(oModel.HRemark) +
                    "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rolls back and rethrows, so a failure never appears as a false return.
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// True when an active row other than sItemID already has the number sCode. A match
        /// overwrites oModel.HItemID with that row's ID.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                sSQL = "Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID;
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oTb.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(oTb.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

/*
 * Writes stock-out style records to the Gy_StockOutStyle table from the public oModel, which
 * callers fill before calling AddNew or ModifyByID. Each write runs between BeginTran and Commit
 * on the private oCn. The row is inserted or updated, then the row named by HParentID gets
 * HEndflag=0. Any exception rolls back and is rethrown. ModifyByID also calls h_p_Gy_UpdateNumber
 * with the new number and HOldNumber, so the caller must set HOldNumber to the number held before
 * the edit. HavParentCode checks whether another active row already uses a number.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_StockOutStyle_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_StockOutStyle_Model oModel = new ClsGy_StockOutStyle_Model();
        public string HOldNumber;

        public ClsGy_StockOutStyle_Ctl()
        {
            MvarItemKey = "Gy_StockOutStyle";
            MvarReportTitle = "出库类型设置";
            oModel = new ClsGy_StockOutStyle_Model();
        }

        /// <summary>
        /// Doubles single quotes for use inside quoted SQL literals, e.g. A'1 becomes A''1; a null
        /// value concatenates as an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans become 1 or 0, IDs and level go in unquoted, and HItemID is not
                // supplied; with HParentID 0 the follow-up update targets HItemID=0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" +
                    SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                //将父节点下的结束标志为改为否
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolling back before the rethrow ends the transaction opened by BeginTran, so a
                // failure in a later statement undoes the earlier ones in this call.
                oCn.RollBack();
                throw (ex);
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The row to change comes from sItemID, not oModel.HItemID, so HavParentCode
                // overwriting that field does not redirect this update.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                             ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot before being passed, e.g. new 0102 and old 0101
                // become '0102.' and '0101.'; a null HOldNumber is passed as '.' alone.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                //将父节点下的结束标志为改为否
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

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only active rows count, and sItemID is excluded so a record does not match its
                // own number; e.g. editing item 7 to A01 while item 3 holds A01 returns true.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result means the number is free; on a match, oModel.HItemID is
                // overwritten with the other row's ID (3 in the example above).
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                //如果找到，则记录相关数据信息
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }
}

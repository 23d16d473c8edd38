/*
 * Loads one settlement method record from Gy_SettleStyle into a ClsGy_SettleStyle_Model and sets
 * the query strings used for lists. GetInfoByID and GetInfoByNumber query the table named by
 * MvarItemKey and return false on no match. Otherwise they pass the DataSet to GetInfo, which
 * copies the first row into a fresh omodel. Callers read omodel after a true result.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
   public class ClsGy_SettleStyle_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new instance on each successful load, so earlier references keep their old
        /// values.
        /// </summary>
        public ClsGy_SettleStyle_Model omodel = new ClsGy_SettleStyle_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_SettleStyle_View()
        {
            ViewNameForWeb = "h_v_Gy_SettleStyle_ForWeb";
            MvarReportTitle = "结算方式设置";
            MvarItemKey = "Gy_SettleStyle";
            // The full list holds rows with HStopflag 0, in HItemID order.
            SQLName = "Select HItemID,HNumber 结算方式代码,HName 结算方式 from Gy_SettleStyle where HStopflag=0 Order by HItemID ";
            // Returns at most 30 rows. The filter and ordering are in the next two strings, each
            // starting with spaces so the three can be concatenated directly.
            SQLNameForDown = " Select top 30 HItemID,HNumber 结算方式代码,HName 结算方式 from Gy_SettleStyle ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes to keep the value inside its literal: a'b becomes a''b. Null
            // passes through and concatenates as an empty string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            // Only suppresses finalization; oCn is not touched.
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is quoted, giving HItemID='42' for 42.
                DataSet objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(objDs);
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(objDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        /// <summary>
        /// Reads only row 0 of the first table, so it throws on an empty table. Both lookups check
        /// Rows.Count before calling.
        /// </summary>
        public override bool GetInfo(DataSet Ds )
        {
            try
            {
                omodel = new ClsGy_SettleStyle_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
       }

}

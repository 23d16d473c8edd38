/*
 * Loads one sales method record from Gy_SellStyle into a ClsGy_SellStyle_Model and supplies the
 * query strings the base view uses for lists. GetInfoByID and GetInfoByNumber query the table
 * named by MvarItemKey and return false when nothing matches. Otherwise they pass the DataSet to
 * GetInfo, which copies the first row into a new omodel. Callers read the record from omodel after
 * a true return.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
   public class ClsGy_SellStyle_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new instance on each successful load.
        /// </summary>
        public ClsGy_SellStyle_Model omodel = new ClsGy_SellStyle_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_SellStyle_View()
        {
            ViewNameForWeb = "h_v_Gy_SellStyle_ForWeb";
            MvarReportTitle = "销售方式设置";
            MvarItemKey = "Gy_SellStyle";
            // The full list holds rows with HStopflag 0, in HItemID order.
            SQLName = "Select HItemID,HNumber 销售方式代码,HName 销售方式 from Gy_SellStyle where HStopflag=0 Order by HItemID ";
            // Returns at most 30 rows. Its filter and ordering are kept in the next two strings,
            // and each string begins with spaces so that all three can be joined directly.
            SQLNameForDown = " Select top 30 HItemID,HNumber 销售方式代码,HName 销售方式 from Gy_SellStyle ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes so the value stays inside its quoted literal: O'Brien becomes
            // O''Brien. Null stays null and concatenates as an empty string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            // Only suppresses finalization; oCn is left as it is.
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is quoted, so 42 becomes HItemID='42'.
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
        /// Reads only row 0 of the first table, so an empty table throws here. GetInfoByID and
        /// GetInfoByNumber check Rows.Count before calling.
        /// </summary>
        public override bool GetInfo(DataSet Ds )
        {
            try
            {
                omodel = new ClsGy_SellStyle_Model();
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

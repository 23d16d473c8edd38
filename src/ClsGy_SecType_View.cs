/*
 * Loads one service type record from Gy_SecType into a ClsGy_SecType_Model. The constructor sets
 * the table key, the report title and the list query. GetInfoByID and GetInfoByNumber run a Select
 * * on the table named by MvarItemKey and return false when no row matches. Otherwise they pass
 * the DataSet to GetInfo, which copies the first row's columns into a fresh omodel. Callers read
 * the result from omodel after a true return.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;


namespace DAL
{
   public class ClsGy_SecType_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the last loaded record. GetInfo assigns a new instance each time, so references
        /// taken earlier keep the old values.
        /// </summary>
        public ClsGy_SecType_Model omodel = new ClsGy_SecType_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_SecType_View()
        {
            MvarReportTitle = "服务类型设置";
            MvarItemKey = "Gy_SecType";
            // Lists only rows with HStopflag 0, ordered by HItemID, with display aliases on
            // HNumber and HName.
            SQLName = "Select HItemID,HNumber 服务类型代码,HName 服务类型 from Gy_SecType where HStopflag=0 Order by HItemID ";
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes so the value stays inside its quoted literal; for example, a'b
            // becomes a''b. Null passes through and concatenates as an empty string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            // Only suppresses finalization; it does not touch oCn.
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Quotes the numeric ID, so 42 produces HItemID='42'.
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
        /// Reads only row 0 of the first table and throws on an empty table. The two lookups avoid
        /// this by checking Rows.Count first.
        /// </summary>
        public override bool GetInfo(DataSet Ds )
        {
            try
            {
                omodel = new ClsGy_SecType_Model();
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

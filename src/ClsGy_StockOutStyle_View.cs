/*
 * Loads one stock-out style record from the Gy_StockOutStyle table into omodel, by HItemID or by
 * HNumber. Each lookup queries through the private oCn and returns false on no match. Otherwise it
 * passes the DataSet to GetInfo, which builds a new omodel from the first row. The constructor
 * sets the base-class item key, which is also used as the table name, together with the report
 * title, the web view name, and a list query limited to rows with HStopflag=0 and ordered by
 * HItemID.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_StockOutStyle_View : ClsGy_Base_View
    {
        public ClsGy_StockOutStyle_Model omodel = new ClsGy_StockOutStyle_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_StockOutStyle_View()
        {            
            ViewNameForWeb = "h_v_Gy_StockOutStyle_ForWeb";
            MvarReportTitle = "出库类型设置";
            MvarItemKey = "Gy_StockOutStyle";
            // HItemID stays the first column of the list, and the ordering is part of this string
            // rather than a separate field.
            SQLName = "Select HItemID,HNumber 出库类型代码,HName 出库类型 from Gy_StockOutStyle where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Only suppresses finalization of this object; it does not dispose oCn or anything
            // else.
            System.GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes, e.g. O'Neil becomes O''Neil, so the value fits inside a
            // quoted SQL literal; null passes through and concatenates as an empty string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is quoted in the filter, so 12 gives HItemID='12'; the call reports its
                // return information into ClsPub.sExeReturnInfo.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(oDs));
            }
            catch (Exception ex)
            {
                throw (ex);
            }

        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // If more than one row has this number, GetInfo uses whichever comes first in the
                // result.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(oDs));
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Replacing omodel first means a partial failure below leaves a half-filled new
                // model rather than old values; Rows[0] relies on the row-count check done by the
                // callers.
                omodel = new ClsGy_StockOutStyle_Model();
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
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }	
}

/*
 * Loads one stock-in style record from the Gy_StockInStyle table into omodel, found either by
 * HItemID or by HNumber. Both lookups run a Select through the private oCn connection and return
 * false when no row matches. Otherwise they pass the DataSet to GetInfo, which rebuilds omodel
 * from the first row. The constructor fills the base-class settings: the item key, which is also
 * used as the table name, the report title, the web view name, and a list query that shows only
 * rows with HStopflag=0, ordered by HItemID.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_StockInStyle_View : ClsGy_Base_View
    {
        public ClsGy_StockInStyle_Model omodel = new ClsGy_StockInStyle_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_StockInStyle_View()
        {            
            ViewNameForWeb = "h_v_Gy_StockInStyle_ForWeb";
            MvarReportTitle = "入库类型设置";
            MvarItemKey = "Gy_StockInStyle";
            // The list query keeps HItemID as the first column and gives HNumber and HName display
            // captions; the ordering is written into this string itself.
            SQLName = "Select HItemID,HNumber 入库类型代码,HName 入库类型 from Gy_StockInStyle where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Only tells the garbage collector to skip finalization of this object; no other
            // cleanup happens here.
            System.GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null stays null, and concatenating null yields an empty
            // string, so it ends up as ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is written as a quoted literal, so 5 becomes HItemID='5';
                // ClsPub.sExeReturnInfo receives the call's return information by reference.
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
                // Nothing here requires HNumber to be unique: if several rows share the number,
                // GetInfo takes the first row of the result.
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
                // A fresh model is created first so no field from an earlier lookup survives;
                // Rows[0] needs at least one row, which both lookups check before calling, and a
                // missing column makes the DataRow indexer throw.
                omodel = new ClsGy_StockInStyle_Model();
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

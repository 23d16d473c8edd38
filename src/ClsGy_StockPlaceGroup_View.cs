/*
 * Loads one stock-place group from the Gy_StockPlaceGroup table into omodel, by HItemID or by
 * HNumber. Each lookup queries through the private oCn and returns false when nothing matches.
 * Otherwise it passes the result to GetInfo, which builds a new omodel from the first row,
 * including the HWHID link. The constructor sets the base-class item key, which is also used as
 * the table name, the report title, and two list queries. A full list of active groups ordered by
 * HItemID sits in SQLName. A shorter one is split into select, where and order pieces.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Pub_Control;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_StockPlaceGroup_View : ClsGy_Base_View
    {
        public ClsGy_StockPlaceGroup_Model omodel = new ClsGy_StockPlaceGroup_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_StockPlaceGroup_View()
        {            
            MvarReportTitle = "仓位组设置";
            MvarItemKey = "Gy_StockPlaceGroup";
            SQLName = "Select HItemID,HNumber 仓位组代码,HName 仓位组 from Gy_StockPlaceGroup where HStopflag=0 Order by HItemID ";
            // The shorter list's select caps the result at 30 rows and is ordered by HNumber
            // rather than HItemID; its filter and ordering are kept in separate fields.
            SQLNameForDown = " Select top 30 HItemID,HNumber 仓位组代码,HName 仓位组 from Gy_StockPlaceGroup ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; no connection or other resource is released here.
            System.GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes for a quoted SQL literal, e.g. O'Neil becomes O''Neil; null
            // stays null and concatenates as empty.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is quoted, e.g. 8 becomes HItemID='8'; return information is
                // written into ClsPub.sExeReturnInfo.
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
                // Duplicate numbers are not rejected here: the first row returned is the one
                // loaded.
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
                // A fresh model drops values from any earlier lookup; the HWHID column must exist
                // in the result or the DataRow indexer throws.
                omodel = new ClsGy_StockPlaceGroup_Model();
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
                omodel.HWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWHID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }
}

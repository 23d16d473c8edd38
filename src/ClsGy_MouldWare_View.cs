/*
 * Loads one Gy_MouldWare row into omodel. GetInfoByID and GetInfoByNumber query through oCn and
 * call GetInfo only when a row exists. GetInfo fills a new model from the first row, and callers
 * read omodel after a true return. SQLName is the list query for active rows.
 */
using Model;
using System;
using System.Data;
using Pub_Class;
using DBUtility;
namespace DAL
{
    public class ClsGy_MouldWare_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_MouldWare_Model omodel = new ClsGy_MouldWare_Model();

        public ClsGy_MouldWare_View()
        {
            MvarReportTitle = "仓库设置";
            MvarItemKey = "Gy_MouldWare";

            // Includes only HStopflag=0 rows, ordered by HItemID; the aliases are the captions for
            // the code and name columns.
            SQLName = "Select HItemID,HNumber 模具仓库代码,HName 模具仓库名称 from Gy_MouldWare where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; nothing else is released.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
         
 
        public override bool GetInfoByID(long sItemID)
        {

            try
            {
                // The ID is compared as a quoted literal. When nothing matches, the method returns
                // false and omodel still holds the result of any earlier lookup.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override bool GetInfoByNumber( string sNumber)
        {
            try
            {
                // Stopped rows are included; when the number is not unique, GetInfo reads the
                // first row returned.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Quote(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model, so values from a previous lookup never mix with this row.
                omodel = new ClsGy_MouldWare_Model();
                // Only row 0 of table 0 is read; the lookups confirm it exists before calling.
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
                omodel.HAddress  = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}

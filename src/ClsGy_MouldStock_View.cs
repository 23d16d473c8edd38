/*
 * Loads one Gy_MouldStock row into omodel. GetInfoByID and GetInfoByNumber each query through oCn
 * and, if a row comes back, pass the DataSet to GetInfo. GetInfo fills a fresh model from the
 * first row, so callers read omodel after a true return. SQLName holds the list query.
 */
using Model;
using System;
using System.Data;
using Pub_Class;
using DBUtility;
namespace DAL
{
    public class ClsGy_MouldStock_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_MouldStock_Model omodel = new ClsGy_MouldStock_Model();

        public ClsGy_MouldStock_View()
        {
            MvarReportTitle = "仓位设置";
            MvarItemKey = "Gy_MouldStock";

            // Lists only rows with HStopflag=0, ordered by HItemID; the aliases give the captions
            // for the code and name columns.
            SQLName = "Select HItemID,HNumber 模具仓位代码,HName 模具仓位名称 from Gy_MouldStock where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; it does nothing with oCn.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
         
 
        public override bool GetInfoByID(long sItemID)
        {

            try
            {
                // The ID is compared as a quoted literal. When no row matches, the method returns
                // false and omodel keeps what an earlier lookup put there.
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
                // There is no HStopflag filter, so stopped rows are found too; when several share
                // the number, GetInfo takes the first.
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
                // A new instance, so fields from an earlier lookup cannot carry over into this
                // one.
                omodel = new ClsGy_MouldStock_Model();
                // Only row 0 of table 0 is read. An empty table would fail here, which is why both
                // lookups check the row count first.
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

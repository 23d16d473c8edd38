/*
 * Loads one Gy_MouldType row into omodel. GetInfoByID and GetInfoByNumber query through oCn and,
 * when a row exists, call GetInfo. GetInfo builds a new model from the first row, including
 * HMakeTime as text, and callers read omodel after a true result. SQLName is the list query.
 */
using Model;
using System;
using System.Data;
using Pub_Class;
using DBUtility;
namespace DAL
{
    public class ClsGy_MouldType_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_MouldType_Model omodel = new ClsGy_MouldType_Model();

        public ClsGy_MouldType_View()
        {
            MvarReportTitle = "模具分类设置";
            MvarItemKey = "Gy_MouldType";

            // Returns only rows with HStopflag=0, sorted by HItemID; the aliases are the captions
            // for the code and name columns.
            SQLName = "Select HItemID,HNumber 模具分类代码,HName 模具分类 from Gy_MouldType where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; oCn is left as it is.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
         
 
        public override bool GetInfoByID(long sItemID)
        {

            try
            {
                // Matches HItemID against a quoted literal. With no row the method returns false
                // and leaves omodel unchanged from any earlier lookup.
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
                // Stopped rows are not filtered out here; if the number occurs more than once,
                // GetInfo uses the first row.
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
                // Replaced each time, so no field from a previous lookup survives into this one.
                omodel = new ClsGy_MouldType_Model();
                // Reads only the first row of the first table; both callers check that it exists.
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
                omodel.HMakeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}

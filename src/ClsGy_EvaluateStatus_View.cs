/*
 * Loads one Gy_EvaluateStatus row into a fresh model and sets the list query. Lookups by ID or by
 * number run a Select * and hand the result to GetInfo, which copies the first row into omodel. A
 * false result means no row and leaves omodel unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsGy_EvaluateStatus_View:DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// GetInfo replaces this object, so code holding the old reference does not see new loads.
        /// </summary>
        public Model.ClsGy_EvaluateStatus_Model omodel = new Model.ClsGy_EvaluateStatus_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_EvaluateStatus_View()
        {
            MvarReportTitle = "评价情况设置";
            MvarItemKey = "Gy_EvaluateStatus";
            // Only the full list query is set here, filtered to active rows and ordered by ID.
            SQLName = "Select HItemID,HNumber 评价情况代码,HName 评价情况 from Gy_EvaluateStatus where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization and releases nothing.
        /// </summary>
        public void Dispose() { GC.SuppressFinalize(this); }
        /// <summary>
        /// The ID is compared as a quoted literal, so 9 becomes HItemID='9'.
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                // No row returns false and keeps the old omodel.
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Exact match on HNumber, which also finds stopped rows.
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Quote(sNumber) + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                // No match returns false.
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Uses only the first row, so an empty first table makes Rows[0] throw.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_EvaluateStatus_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                // HParentID and HLevel are converted with isLong, matching the long values the Ctl
                // class writes.
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel= ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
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

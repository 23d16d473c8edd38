/*
 * Reads one Gy_ExpenseStatus row into a new model and sets the list query. GetInfoByID and
 * GetInfoByNumber fetch with Select * and delegate to GetInfo, which fills omodel from the first
 * row. The data is in omodel only after a true return.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsGy_ExpenseStatus_View:DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// GetInfo replaces this instance, so earlier references keep stale values.
        /// </summary>
        public Model.ClsGy_ExpenseStatus_Model omodel = new Model.ClsGy_ExpenseStatus_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_ExpenseStatus_View()
        {
            MvarReportTitle = "费用情况设置";
            MvarItemKey = "Gy_ExpenseStatus";
            // Lists active rows ordered by ID, with the columns given caption aliases.
            SQLName = "Select HItemID,HNumber 费用情况代码,HName 费用情况 from Gy_ExpenseStatus where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization and releases nothing.
        /// </summary>
        public void Dispose() { GC.SuppressFinalize(this); }
        /// <summary>
        /// The ID goes into a quoted literal, so 3 becomes HItemID='3'.
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                // Returns false when nothing matches, leaving omodel as it was.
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
        /// Exact number match with no stop filter, so stopped rows are found too.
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
        /// Reads only Rows[0], which throws if the first table is empty.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_ExpenseStatus_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel= ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                // The 0/1 stop flag is read as a bool through isBool.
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

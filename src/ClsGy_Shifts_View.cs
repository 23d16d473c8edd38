/*
 * Reads one shift record from Gy_Shifts into the public omodel, by HItemID or by HNumber, and
 * supplies the query text used to list shifts. Both lookups run a select and return false when it
 * yields no rows. Otherwise they hand the DataSet to GetInfo, which copies the first row's columns
 * into a new model.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using System.Windows.Forms;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_Shifts_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Shifts_Model omodel = new Model.ClsGy_Shifts_Model();

        public ClsGy_Shifts_View()
        {
            MvarReportTitle = "班次设置";
            MvarItemKey = "Gy_Shifts";
            // The full list holds only rows with HStopflag=0, ordered by ID, and gives the code
            // and name columns display aliases.
            this.SQLName = "Select HItemID,HNumber 班次代码,HName 班次 "
                                     + "from Gy_Shifts where HStopflag=0 Order by HItemID ";
            // The drop-down query is kept as separate select, where and order pieces, and top 30
            // caps the list at thirty rows.
            this.SQLNameForDown = " Select top 30 HItemID,HNumber 班次代码,HName 班次 from Gy_Shifts ";
            this.SQLOrderForDown = "  Order by HNumber ";
            this.SQLWhereForDown = "  where HStopflag=0  ";
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization; it releases no connection or other resource.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        override public bool GetInfoByID(long sItemID)
        {

            DataSet oDS;
            try
            {
                // No row gives false and leaves omodel as it was.
                oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                if (!GetInfo(oDS))
                {
                    return false;
                }
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        override public bool GetInfoByNumber(string sNumber)
        {

            DataSet oDS;
            try
            {
                // The number is quote-escaped first. If several rows share the number, only the
                // first one returned is loaded.
                oDS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDS);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        override public bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model on each call keeps fields from an earlier lookup from surviving.
                // Only row 0 of the first table is read, and the method either returns true or
                // throws.
                omodel = new Model.ClsGy_Shifts_Model();
              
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
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HBeginTimes = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBeginTimes"]);
                omodel.HEndTimes = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEndTimes"]);
                omodel.HWorkTimes = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HWorkTimes"]);
               
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

    }
}

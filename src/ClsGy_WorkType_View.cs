/*
 * Loads one work-type record from the Gy_WorkType table into a model object, and supplies the
 * query text an inherited lookup view uses to list and filter work types. The constructor fills
 * the inherited title, table key and SQL pieces. GetInfoByID and GetInfoByNumber each select rows
 * from the table named by MvarItemKey and pass them to GetInfo, which rebuilds omodel from the
 * first row. Callers read omodel after a true result.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_WorkType_View : ClsGy_Base_View
    {
        /// <summary>
        /// GetInfo assigns a fresh instance on each successful lookup, so a reference kept from an
        /// earlier lookup still shows the older values.
        /// </summary>
        public ClsGy_WorkType_Model omodel = new ClsGy_WorkType_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_WorkType_View()
        {
            MvarReportTitle = "工种设置";
            // MvarItemKey is also the table name concatenated into both lookup queries.
            MvarItemKey = "Gy_WorkType";
            // Only rows with HStopflag=0 are listed, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 工种代码,HName 工种 from Gy_WorkType where HStopflag=0 Order by HItemID ";
            // The drop-down query is stored as separate head, filter and order pieces, and the
            // head caps the result at 30 rows.
            SQLNameForDown = " Select top 30 HItemID,HNumber 工种代码,HName 工种 from Gy_WorkType ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        public void Dispose()
        {
            // Nothing is released here; the only effect is suppressing finalization.
            System.GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet Ds;
                // The key is a long, so its text holds only digits and an optional minus sign
                // before it is placed inside quotes.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    // An empty result returns false and leaves omodel as it was.
                    return false;
                }
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds;
                // A null number is treated as an empty string, and single quotes are doubled, so
                // A'1 becomes 'A''1' in the where clause.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads only row 0 and expects at least one row, which both lookups check first; if
        /// several rows share a number, the database's row order decides which one is used.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_WorkType_Model();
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
                omodel.HForEmp = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HForEmp"]);
                omodel.HPayMoney = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HPayMoney"]);
                omodel.HDayMoney = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HDayMoney"]);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

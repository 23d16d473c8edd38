/*
 * Loads one safety item record from the Gy_Safety table into a ClsGy_Safety_Model. The constructor
 * sets the table key, the report title and the list query. GetInfoByID and GetInfoByNumber each
 * run a Select * on the table named by MvarItemKey and return false when no row comes back.
 * Otherwise they pass the DataSet to GetInfo, which copies the first row into a new omodel. After
 * a true result, callers read the record from omodel.
 */
using System;
 using System.Data;
using SQLHelper;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using Model;
namespace DAL
{
    public class ClsGy_Safety_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the record from the last successful GetInfo call; each load replaces it rather
        /// than updating it.
        /// </summary>
        public ClsGy_Safety_Model omodel = new ClsGy_Safety_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Safety_View()
        {
            MvarReportTitle = "安全项目设置";
            MvarItemKey = "Gy_Safety";
            // Lists only rows with HStopflag 0, in HItemID order, giving aliases to HNumber and
            // HName but not to HItemID.
            SQLName = "Select HItemID,HNumber 安全项目代码,HName 安全项目 from Gy_Safety where HStopflag=0 Order by HItemID ";
        }

        private static string SqlText(string sValue)
        {
            // Doubling each single quote keeps the value inside its quoted SQL literal, so O'Brien
            // becomes O''Brien. Null stays null, and concatenation then turns it into an empty
            // string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is written inside quotes, so for 42 the filter reads HItemID='42'.
                DataSet objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(objDs);
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(objDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads only row 0 of the first table. An empty table makes Rows[0] throw, which is why
        /// both lookups check Rows.Count before calling here.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_Safety_Model();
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
            catch (Exception e)
            {
                throw e;
            }
        }

      }

}

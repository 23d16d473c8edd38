/*
 * Loads one project-stage row from Gy_ProjectStep into the public omodel field. GetInfoByID and
 * GetInfoByNumber each run one SELECT through oCn, return false on no match, and otherwise call
 * GetInfo. GetInfo copies the first row of the result into a newly created model. The constructor
 * sets SQLName to list active rows with Chinese column aliases.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsGy_ProjectStep_View : DBUtility.ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Replaced on each successful lookup; valid only after a true return.
        /// </summary>
        public ClsGy_ProjectStep_Model omodel = new ClsGy_ProjectStep_Model();
        public ClsGy_ProjectStep_View()
        {
            MvarReportTitle = "项目阶段";
            MvarItemKey = "Gy_ProjectStep";
            // Stopped rows (HStopflag not 0) are left out; the result is ordered by HItemID.
            SQLName = "Select HItemID,HNumber 项目阶段代码,HName 项目阶段 from Gy_ProjectStep where HStopflag=0 Order by HItemID ";

        }
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public void Dispose()
        {
            // Only suppresses finalization; oCn is not closed.
            System.GC.SuppressFinalize(this);
        }


        public override bool GetInfoByID(Int64 sItemID)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                // The numeric ID is compared as a quoted literal.
                sSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'";
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Returning false here keeps GetInfo from reading Rows[0] of an empty table.
                if (oTb.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oTb);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        public override bool GetInfoByNumber(string sNumber)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                // Exact match on HNumber; if several rows share it, only the first returned row is
                // used.
                sSQL = "Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'";
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oTb.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oTb);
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
                // A new model each time, so values from a previous lookup are not kept.
                omodel = new ClsGy_ProjectStep_Model();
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
               omodel.HEnglishName =   ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

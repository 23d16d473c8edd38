/*
 * Loads one Gy_ComSort row into omodel, either by ID or by number, and holds in SQLName the list
 * query of active rows. Both lookups return false on an empty result and otherwise delegate to
 * GetInfo, which replaces omodel with a new object filled from the first row. After a false result
 * omodel still holds whatever the last successful lookup left there.
 */
using System;
using System.Data;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// 查询类
    /// </summary>
    public class ClsGy_ComSort_View : ClsGy_Base_View
    {
        public Model.ClsGy_ComSort_Model omodel = new Model.ClsGy_ComSort_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_ComSort_View()
        {
            MvarReportTitle = "公司类别设置";
            MvarItemKey = "Gy_ComSort";
            // Lists only rows with HStopflag=0, ordered by HItemID, with captions on the number
            // and name columns.
            SQLName = "Select HItemID,HNumber 公司类别代码,HName 公司类别 from Gy_ComSort where HStopflag=0 Order by HItemID ";

        }
         
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Suppresses finalization and nothing more.
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is written inside quotes, for example HItemID='8'.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='"  + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);

            }
            catch (Exception er)
            {

                throw er;
            }

        }
        public override bool GetInfoByNumber(string  sNumber)
        {
            try
            {
                // No HStopflag filter here, so stopped rows are found. With duplicate numbers only
                // the first row returned is used.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Quote(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);

            }
            catch (Exception er)
            {

                throw er;
            }

        }
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                // Fresh object per call, so values from a previous lookup never remain. Row 0 is
                // read, which requires a non-empty result; both callers check this first.
                omodel = new Model.ClsGy_ComSort_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag  = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                return true;

            }
            catch (Exception er)
            {
                throw er;
            }
        }
    }
}

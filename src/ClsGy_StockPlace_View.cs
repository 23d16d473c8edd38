using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// Read side for storage locations. The drop-down lists up to 30 active locations by code,
    /// while SQLName lists all active ones by id.
    /// </summary>
    public class ClsGy_StockPlace_View : ClsGy_Base_View
    {
        public ClsGy_StockPlace_Model omodel = new ClsGy_StockPlace_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_StockPlace_View()
        {            
            MvarReportTitle = "仓位设置";
            MvarItemKey = "Gy_StockPlace";
            SQLName = "select HItemID,HNumber 库位代码,HName 库位 from Gy_StockPlace where HStopflag=0 Order by HItemID";
            // The drop-down query is split into select, where and order parts that the base class
            // joins together.
            SQLNameForDown = " Select top 30 HItemID,HNumber 仓位代码,HName 仓位 from Gy_StockPlace ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
       
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Looks up by numeric id and returns false when the row does not exist.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(oDs));
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // An exact match on code that includes stopped locations; only the first row is
                // used.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(oDs));
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>
        /// Builds a new omodel from row 0, including the group link and the HStandard flag.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_StockPlace_Model();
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
                omodel.HSPGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPGroupID"]);
                omodel.HStandard = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStandard"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }
}

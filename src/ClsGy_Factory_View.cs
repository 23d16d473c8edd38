/*
 * Loads one Gy_Factory record at a time into omodel. GetInfoByID and GetInfoByNumber query through
 * this instance's ClsCN and return false when no row matches, leaving omodel as it was. Otherwise
 * GetInfo builds a new model from the first returned row and returns true. Exceptions are rethrown
 * to the caller.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsGy_Factory_View : ClsGy_Base_View
	{
        /// <summary>
        /// Public result of the last successful lookup; GetInfo replaces the whole object rather
        /// than updating it.
        /// </summary>
        public Model.ClsGy_Factory_Model omodel = new ClsGy_Factory_Model();
        SQLHelper.ClsCN oCn = new ClsCN();
		public ClsGy_Factory_View()
		{
            MvarReportTitle = "车辆厂家设置";
            MvarItemKey = "Gy_Factory";
            // This list query reads the table of the lookups below (MvarItemKey), active rows only.
            SQLName = "Select HItemID,HNumber 车名代码,HName 车名 from Gy_Factory where HStopflag=0 Order by HItemID ";
		}
        public void Dispose()
        {
            // Calls GC.SuppressFinalize and nothing more; oCn is not released.
            GC.SuppressFinalize(this);
        }
        private static string SqlText(string sValue)
        {
            // Quotes are doubled so a'b becomes a''b inside the SQL literal; null becomes an empty
            // string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        ////////////////
        //
        //根据ID显示详细信息
        //
        ////////////////
        public override bool  GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet oData;
                // The numeric id is embedded as a quoted string, e.g. HItemID='7'.
                oData = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oData.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        ////////////////
        //
        //根据Number获取详细信息
        //
        ////////////////
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oData;
                // Matching is on HNumber alone, so rows with HStopflag=1 are found here even
                // though the list query hides them.
                oData = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oData.Tables[0].Rows.Count == 0)
                    return false;
                return  GetInfo(oData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        ////////////////
        //
        //向模型赋值
        //
        ////////////////
        public override bool GetInfo(System.Data.DataSet DS)
        {
            try
            {
                omodel = new ClsGy_Factory_Model();
                // Numeric and boolean columns throw InvalidCastException on DBNull. Text columns
                // become empty strings through ToString() and are trimmed of padding.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel= Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (Boolean)(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = (Boolean)(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark  = (string)DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }catch (Exception ex)
            {
                throw ex;
            }
        }        
    }
}

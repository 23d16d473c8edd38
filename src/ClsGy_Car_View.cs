/*
 * Reads single vehicle records from the Gy_Car table into a ClsGy_Car_Model held in omodel.
 * GetInfoByID and GetInfoByNumber each run a query through the instance's own ClsCN. They return
 * false when no row matches and otherwise pass the data set to GetInfo, which copies the first
 * row's columns into a new model. SQLName holds a separate list query of active rows for display.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsGy_Car_View:ClsGy_Base_View 
    {
        /// <summary>
        /// GetInfo replaces this on every call, so callers should read it only after a lookup
        /// returns true.
        /// </summary>
        public Model.ClsGy_Car_Model omodel = new ClsGy_Car_Model();
        SQLHelper.ClsCN oCn = new ClsCN();
		public ClsGy_Car_View()
		{
            MvarReportTitle = "车辆设置";
			MvarItemKey="Gy_Car";
            // Lists only rows with HStopflag=0, ordered by HItemID, with display aliases on the
            // code and name columns.
            SQLName = "Select HItemID,HNumber 车辆代码,HName 车辆 from Gy_Car where HStopflag=0 Order by HItemID ";                  

		}
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string.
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
                // The id is written as a quoted literal, e.g. HItemID='42'. ClsPub.sExeReturnInfo
                // is a shared static that each call passes by ref.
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
                omodel = new ClsGy_Car_Model();
                // Only the first row is read. Convert.ToInt64 and the Boolean casts below throw on
                // a DBNull value, while ToString turns DBNull into an empty string.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HFactoryID = Convert.ToInt64(DS.Tables[0].Rows[0]["HFactoryID"]);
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

/*
 * Reads single error type records from Gy_ErrType into a new ClsGy_ErrType_Model held in omodel.
 * Lookups by id or by number query through the instance's ClsCN and return false when nothing
 * matches. Otherwise they pass the data set to GetInfo, which copies the first row, HBarCode
 * included, into a fresh model. SQLName holds a list query of active rows for display.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsGy_ErrType_View : ClsGy_Base_View
	{
        /// <summary>
        /// Each GetInfo call replaces this; read it only after a lookup returns true.
        /// </summary>
        public Model.ClsGy_ErrType_Model omodel = new ClsGy_ErrType_Model();
        SQLHelper.ClsCN oCn = new ClsCN();
		public ClsGy_ErrType_View()
		{
            MvarReportTitle = "异常类型设置";
            MvarItemKey = "Gy_ErrType";
            SQLName = "Select HItemID,HNumber 异常类型代码,HName 异常类型 from Gy_ErrType where HStopflag=0 Order by HItemID ";
		}
        public void Dispose()
        {
            // Only suppresses finalization; no field, including oCn, is released here.
            GC.SuppressFinalize(this);
        }
        private static string SqlText(string sValue)
        {
            // Doubles single quotes for use inside a quoted SQL literal, so a'b becomes a''b; null
            // gives an empty string.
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
                // On a false return omodel keeps its previous contents, since GetInfo is not
                // reached.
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
                // The number is matched exactly. If several rows share it, GetInfo keeps only the
                // first one returned.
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
                omodel = new ClsGy_ErrType_Model();
                // Convert.ToInt64 and the Boolean casts throw on DBNull. ToString().Trim() turns a
                // DBNull text column into an empty string and strips padding.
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
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                return true;
            }catch (Exception ex)
            {
                throw ex;
            }
        }        
    }
}

/*
 * Loads single scrap reason records from Gy_ScrapReason into omodel, including the department,
 * process and bar code columns. GetInfoByID and GetInfoByNumber query through the instance's ClsCN
 * and hand any non-empty result to GetInfo, which builds a new model from the first row. GetInfo
 * converts each column through the ClsPub helpers isLong, isStrNull and isBool rather than direct
 * casts.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsGy_ScrapReason_View : ClsGy_Base_View
	{
        /// <summary>
        /// Holds the last loaded record. GetInfo replaces it, so an older reference will not see
        /// later loads.
        /// </summary>
        public Model.ClsGy_ScrapReason_Model omodel = new ClsGy_ScrapReason_Model();
        SQLHelper.ClsCN oCn = new ClsCN();
		public ClsGy_ScrapReason_View()
		{
            MvarReportTitle = "报废原因设置";
            MvarItemKey = "Gy_ScrapReason";
            // List query over active rows only, ordered by HItemID, with display aliases for code
            // and name.
            SQLName = "Select HItemID,HNumber 报废原因代码,HName 报废原因 from Gy_ScrapReason where HStopflag=0 Order by HItemID ";
		}
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        private static string SqlText(string sValue)
        {
            // Doubles single quotes for a quoted SQL literal, e.g. a'b becomes a''b; null yields
            // an empty string.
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
                // A false return leaves omodel untouched, because GetInfo is only reached when a
                // row exists.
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
                // Stopped rows are matched too, since only HNumber is filtered.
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
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                // Building a new model first means no field can carry over from an earlier lookup.
                omodel = new ClsGy_ScrapReason_Model();

                // Reads only row 0. The result must include every column name used below, or the
                // DataRow indexer throws.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);

                omodel.HLevel= ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);

                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HProcID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HProcID"]);

                omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                return true;
            }catch (Exception ex)
            {
                throw ex;
            }
        }        
    }
}

/*
 * Loads one Gy_WorkCenter row by ID, number or name into the public omodel field. Each lookup
 * builds a Select, runs it on oCn, and returns false when nothing matches. Otherwise it passes the
 * DataSet to GetInfo, which replaces omodel with values from the first row. The constructor sets
 * the inherited title, table key, and query strings that list active work centers and feed a
 * top-30 dropdown ordered by HNumber.
 */
using System;
using System.Linq;
using SQLHelper;
using Model;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;

namespace DAL
{
   public  class ClsGy_WorkCenter_View:DBUtility.ClsGy_Base_View
    {
       

        /// <summary>
        /// Holds the last record loaded. A lookup that returns false leaves it unchanged.
        /// </summary>
        public Model.ClsGy_WorkCenter_Model omodel = new Model.ClsGy_WorkCenter_Model();

        SQLHelper.ClsCN oCn = new ClsCN();

        private static string SqlStr(object value)
        {
            // Doubles single quotes for use inside quoted SQL literals, e.g. a'b becomes a''b.
            // Null gives an empty string.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }


        public ClsGy_WorkCenter_View()
           
		{
            MvarReportTitle = "工作中心设置";
            MvarItemKey = "Gy_WorkCenter";
            SQLName = "Select HItemID,HNumber 工作中心代码,HName 工作中心 from Gy_WorkCenter where HStopflag=0 Order by HItemID ";
            SQLNameForDown = " Select top 30 HItemID,HNumber 工作中心代码,HName 工作中心 from Gy_WorkCenter ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        public void Dispose()
        {
             GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(Int64 sItemID)
        {
            DataSet Ds = new DataSet();
            try
            {
                // The numeric ID is compared as a quoted literal, e.g. HItemID='15'.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return this.GetInfo(Ds);

            }
            catch (Exception err)
            {

                throw err;

            }
        }
        public override bool GetInfoByNumber(String sNumber)
        {
            DataSet Ds = new DataSet();
            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return this.GetInfo(Ds);

            }
            catch (Exception err)
            {

                throw err;

            }
        }
        /// <summary>
        /// Matches on HName even though the parameter is named sNumber. With duplicate names, only
        /// the first row returned is loaded.
        /// </summary>
        public override bool GetInfoByName(string sNumber)
        {
            DataSet Ds = new DataSet();
            try
            {
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return this.GetInfo(Ds);

            }
            catch (Exception err)
            {

                throw err;

            }
        }
        /// <summary>
        /// Columns are converted directly here. A DBNull in any numeric or boolean column makes
        /// Convert or the cast throw, and the exception goes back to the caller. Text columns come
        /// back trimmed, and DBNull becomes an empty string through ToString.
        /// </summary>
        public override bool GetInfo(DataSet DS)
      {
          try
          {
              omodel = new Model.ClsGy_WorkCenter_Model();
              omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
              omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
              omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
              omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
              omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
              omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
              omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
              // The direct cast needs the column to arrive as a bool, as a SQL bit column does.
              // Any other type throws InvalidCastException.
              omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
              omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
              omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
              omodel.HDeptID = Convert.ToInt64(DS.Tables[0].Rows[0]["HDeptID"]);
              omodel.HQty = Convert.ToInt64(DS.Tables[0].Rows[0]["HQty"]);
              omodel.HWorkTimes = Convert.ToDouble(DS.Tables[0].Rows[0]["HWorkTimes"]);
              // Reads the HBarCodeForBase column into HBarCode, the same pairing
              // ClsGy_WorkCenter_Ctl uses when writing.
              omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCodeForBase"].ToString().Trim();
              omodel.HDeptNumber = DS.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
              omodel.HProcID = Convert.ToInt64(DS.Tables[0].Rows[0]["HProcID"]);
              omodel.HDayMoney = Convert.ToDouble(DS.Tables[0].Rows[0]["HDayMoney"]);

              return true;
          }
          catch (Exception err)
          {

              throw err;

          }
      }
    }
}

/*
 * Reads single rows of the Gy_Warehouse table into the public omodel field. GetInfoByID and
 * GetInfoByNumber each build a Select, run it through oCn, and return false when no row matches.
 * Otherwise they hand the DataSet to GetInfo, which fills a new model from the first row. The
 * constructor sets the inherited query strings that list active warehouses (HStopflag=0) and the
 * pieces a top-30 dropdown lookup is built from.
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
  public class ClsGy_Warehouse_View  :DBUtility.ClsGy_Base_View
  {


      /// <summary>
      /// Replaced by GetInfo on each successful lookup, so read it only after a true return. A
      /// false return leaves the previous record in place.
      /// </summary>
      public Model.ClsGy_Warehouse_Model omodel = new ClsGy_Warehouse_Model();

      SQLHelper.ClsCN oCn = new ClsCN();

      /// <summary>
      /// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. a'b becomes
      /// a''b. A null value becomes an empty string.
      /// </summary>
      private static string SqlStr(object value)
      {
          return value == null ? "" : value.ToString().Replace("'", "''");
      }

        public  ClsGy_Warehouse_View()
		{
            ViewNameForWeb = "h_v_Gy_Warehouse_ForWeb";
            MvarReportTitle = "仓库设置";
            MvarItemKey = "Gy_Warehouse";
            SQLName = "Select HItemID,HNumber 仓库代码,HName 仓库 from Gy_Warehouse where HStopflag=0 Order by HItemID ";
            SQLNameForDown = " Select top 30 HItemID,HNumber 仓库代码,HName 仓库 from Gy_Warehouse ";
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
                // The ID is written as a quoted literal, so for sItemID 42 the filter reads
                // HItemID='42'.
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
                // If several rows share the number, GetInfo loads only the first one returned.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return this.GetInfo(Ds);

            }
            catch (Exception err)
            {

                throw err;

            }
        }
        public override bool GetInfo(DataSet Ds)
      {
          try
          {
              // A new model is built first, so no field from an earlier record carries over. Only
              // row 0 of the first table is read, and the values are converted through the ClsPub
              // helpers.
              omodel = new Model.ClsGy_Warehouse_Model();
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
              omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
              omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
              omodel.HPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPhone"]);
              omodel.HUseFlag = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HUseFlag"]);

              return true;
          }
          catch (Exception err)
          {

              throw err;

          }
      }
  }
}

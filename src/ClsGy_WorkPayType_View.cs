/*
 * Loads one Gy_WorkPayType row by ID or number into the public omodel field. Both lookups run a
 * Select on oCn and return false when no row matches. Otherwise they call GetInfo, which builds a
 * new model from the first row through the ClsPub conversion helpers. The constructor sets the
 * inherited title, table key and the query strings for listing active pay types and for a top-30
 * dropdown ordered by HNumber.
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
   public  class ClsGy_WorkPayType_View:DBUtility.ClsGy_Base_View
    {
       

        /// <summary>
        /// Holds the last record loaded. It is unchanged after a lookup returns false.
        /// </summary>
        public Model.ClsGy_WorkPayType_Model omodel = new Model.ClsGy_WorkPayType_Model();

        SQLHelper.ClsCN oCn = new ClsCN();

        /// <summary>
        /// Doubles single quotes so the number fits in a quoted literal, e.g. a'b becomes a''b.
        /// Null becomes an empty string.
        /// </summary>
        private static string SqlStr(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }


        public ClsGy_WorkPayType_View()
           
		{
            MvarReportTitle = "工资类型设置";
            MvarItemKey = "Gy_WorkPayType";
            SQLName = "Select HItemID,HNumber 工资类型代码,HName 工资类型 from Gy_WorkPayType where HStopflag=0 Order by HItemID ";
            SQLNameForDown = " Select top 30 HItemID,HNumber 工资类型代码,HName 工资类型 from Gy_WorkPayType ";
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
                // Compares the ID as a quoted literal, e.g. HItemID='8'.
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
                // With duplicate numbers, only the first row returned is loaded.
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
        /// Reads only row 0 of the first table. The callers have already checked that it exists, so
        /// a direct call with an empty DataSet throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
      {
          try
          {
              // A fresh model is built before any field is set, so nothing from the previous
              // record remains.
              omodel = new Model.ClsGy_WorkPayType_Model();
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
          catch (Exception err)
          {

              throw err;

          }
      }
    }
}

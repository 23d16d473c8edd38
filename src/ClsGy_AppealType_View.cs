/*
 * Loads one Gy_AppealType row into the public omodel for display or editing, and supplies SQLName,
 * the list query of active rows. GetInfoByID and GetInfoByNumber each fetch matching rows and hand
 * the DataSet to GetInfo. GetInfo copies the first row's columns, converted by ClsPub helpers,
 * into a new model.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL 
{
    public class ClsGy_AppealType_View : ClsGy_Base_View  
    {
        /// <summary>
        /// Replaced by a new object on each successful load, so references taken earlier keep the
        /// old values.
        /// </summary>
        public Model.ClsGy_AppealType_Model omodel = new Model.ClsGy_AppealType_Model();

        private ClsCN oCn = new ClsCN();

        #region 属性 方法定义

        public ClsGy_AppealType_View()
        {
            this.MvarReportTitle = "投诉分类设置";

            this.MvarItemKey = "Gy_AppealType";

            // List query: id, code and name of rows whose HStopflag is 0, with Chinese column
            // captions, ordered by id.
            this.SQLName = "Select HItemID,HNumber 投诉分类代码,HName 投诉分类 from Gy_AppealType where HStopflag=0 Order by HItemID ";
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes for use inside a quoted SQL literal; null becomes an empty
            // string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            // Only suppresses finalization; no resource is released here.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is compared as a quoted literal.
                DataSet Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);

                // Returns false for an unknown id before GetInfo could touch a missing row.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);

            }
            catch (Exception err) { throw err; }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // If several rows share the number, GetInfo keeps only the first one returned.
                DataSet Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);

            }
            catch (Exception err) { throw err; }
        }

        /// <summary>
        /// Expects at least one row in the first table; with none, the Rows[0] lookup throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model means fields from an earlier load cannot carry over.
                omodel = new Model.ClsGy_AppealType_Model();

                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);

                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);

                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);

                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);

                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);

                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);

                // Flag columns go through ClsPub.isBool, id and level columns through isLong, and
                // text columns through isStrNull.
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);

                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);

                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);

                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                return true;
            }
            catch (Exception err) { throw err; }
        }



        #endregion
    }

}

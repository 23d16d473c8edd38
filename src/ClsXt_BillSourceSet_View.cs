/*
 * Loads one Xt_BillSourceSet row into the public omodel and supplies SQLName, the list query of
 * active rows. GetInfoByID and GetInfoByNumber fetch matching rows and pass the DataSet to
 * GetInfo. GetInfo builds a new model from the first row, converting each column through ClsPub
 * helpers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL 
{
    public class ClsXt_BillSourceSet_View : ClsGy_Base_View  
    {
        /// <summary>
        /// Replaced by a new object on each successful load; earlier references keep the old
        /// values.
        /// </summary>
        public Model.ClsXt_BillSourceSet_Model omodel = new Model.ClsXt_BillSourceSet_Model();

        private ClsCN oCn = new ClsCN();

        #region 属性 方法定义

        public ClsXt_BillSourceSet_View()
        {
            this.MvarReportTitle = "源单设置";

            this.MvarItemKey = "Xt_BillSourceSet";

            // Shows id, code and name of rows whose HStopflag is 0, with Chinese captions, ordered
            // by id.
            this.SQLName = "Select HItemID,HNumber 源单代码,HName 源单 from Xt_BillSourceSet where HStopflag=0 Order by HItemID ";
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes for use inside a quoted SQL literal; null becomes an empty
            // string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            // Only suppresses finalization; no resource is released.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is compared as a quoted literal.
                DataSet Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);

                // An unknown id returns false before GetInfo would read a row that is not there.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);

            }
            catch (Exception err) { throw err; }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // When several rows share the number, GetInfo keeps only the first one returned.
                DataSet Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);

            }
            catch (Exception err) { throw err; }
        }

        /// <summary>
        /// Needs at least one row in the first table; with none, the Rows[0] lookup throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Starting from a fresh model keeps values from an earlier load from leaking into
                // this one.
                omodel = new Model.ClsXt_BillSourceSet_Model();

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

                // HRedBlueFlag goes through ClsPub.isBool like the other flags, ids and levels
                // through isLong, and text columns through isStrNull.
                omodel.HRedBlueFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HRedBlueFlag"]);

                omodel.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);

                omodel.HSourceBillTypeName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillTypeName"]);

                // The view name, report title, condition, order and key-column texts are read back
                // exactly as AddNew and ModifyByID stored them.
                omodel.HViewName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HViewName"]);

                omodel.HReportTitle = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HReportTitle"]);

                omodel.HCondtion = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCondtion"]);

                omodel.HOrderSql = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HOrderSql"]);

                omodel.HKeyCol = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HKeyCol"]);

                return true;
            }
            catch (Exception err) { throw err; }
        }



        #endregion
    }

}

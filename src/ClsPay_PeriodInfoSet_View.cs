/*
 * Loads one Pay_PeriodInfoSet row into the public omodel and provides SQLName, the list query of
 * active rows showing year and month. GetInfoByID fetches the row by id and passes the DataSet to
 * GetInfo, which copies the first row's columns into a new model through ClsPub conversion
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
    public class ClsPay_PeriodInfoSet_View : ClsGy_Base_View  
    {
        /// <summary>
        /// Replaced on each successful load; references taken earlier keep the previous values.
        /// </summary>
        public Model.ClsPay_PeriodInfoSet_Model omodel = new Model.ClsPay_PeriodInfoSet_Model();

        private ClsCN oCn = new ClsCN();

        #region 属性 方法定义

        public ClsPay_PeriodInfoSet_View()
        {
            this.MvarReportTitle = "月度信息设置";

            this.MvarItemKey = "Pay_PeriodInfoSet";

            // Lists id, year and month of rows whose HStopflag is 0, with Chinese captions,
            // ordered by id.
            this.SQLName = "Select HItemID,HYear 年,HPeriod 月 from Pay_PeriodInfoSet where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; nothing is released.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);

                // An unknown id returns false before GetInfo would read a missing row.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);

            }
            catch (Exception err) { throw err; }
        }

        /// <summary>
        /// Needs at least one row in the first table, or the Rows[0] lookup throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsPay_PeriodInfoSet_Model();

                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);

                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);

                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);

                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);

                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);

                // Work times, overtime and base pay are read through ClsPub.isSingle, year and
                // period through isLong.
                omodel.HWorkTimes = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HWorkTimes"]);

                omodel.HOverWorkTimes = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HOverWorkTimes"]);

                omodel.HBasePay = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HBasePay"]);

                return true;
            }
            catch (Exception err) { throw err; }
        }



        #endregion
    }

}

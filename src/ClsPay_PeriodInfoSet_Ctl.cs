/*
 * Saves monthly settings rows (year, period, work times, overtime, base pay) to Pay_PeriodInfoSet
 * from the public oModel. AddNew and ModifyByID each run inside a transaction on one ClsCN
 * connection, committing and returning true or rolling back and rethrowing. HavSameYearPeriod lets
 * a caller check, before saving, whether another row already uses a year and period. Unlike the
 * item-tree tables, these rows carry no number, parent or level.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL 
{
	public class ClsPay_PeriodInfoSet_Ctl: ClsGy_Base_Ctl  
	{

        #region 常见公共 变量

        /// <summary>
        /// All statements and transaction calls of this instance run on this connection.
        /// </summary>
        private ClsCN oCn = new ClsCN();

        public string HOldNumber;

        #endregion

        /// <summary>
        /// Source of every value AddNew and ModifyByID write.
        /// </summary>
        public Model.ClsPay_PeriodInfoSet_Model oModel = new Model.ClsPay_PeriodInfoSet_Model();

        public ClsPay_PeriodInfoSet_Ctl()
		{
            this.MvarItemKey = "Pay_PeriodInfoSet";

            this.MvarReportTitle = "月度信息设置";

            oModel = new Model.ClsPay_PeriodInfoSet_Model();
			
		}

        private static string SqlText(string sValue)
        {
            // Doubles single quotes for a quoted SQL literal; null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 常见公共功能

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // Numeric fields are written unquoted through ToString, and the stop flag as 1 or
                // 0.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HStopflag,HRemark ,HYear,HPeriod,HWorkTimes,HOverWorkTimes,HBasePay) Values( " + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HYear.ToString() + "," + oModel.HPeriod.ToString() + "," + oModel.HWorkTimes.ToString() + "," + oModel.HOverWorkTimes.ToString() + "," + oModel.HBasePay.ToString() + ")");

                oCn.Commit();

                return true;

            }
            catch (Exception err)
            {
                // Undoes the insert and rethrows; failure is never reported as false.
                oCn.RollBack();
                throw err;
            }

        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Overwrites all stored columns of the row whose id is sItemID.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HYear=" + oModel.HYear.ToString() + ",HPeriod=" + oModel.HPeriod.ToString() + ",HWorkTimes=" + oModel.HWorkTimes.ToString() + ",HOverWorkTimes=" + oModel.HOverWorkTimes.ToString() + ",HBasePay=" + oModel.HBasePay.ToString() + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();

                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }

        #endregion

        #region 业务代码

        /// <summary>
        /// Returns true when any row other than sItemID has the given year and period; both are
        /// compared as quoted literals and escaped first.
        /// </summary>
        public bool HavSameYearPeriod(long sItemID, string sYear, string sPeriod)
        {
            try
            {
                // Excluding sItemID lets an edited row keep its own year and period without
                // counting as a clash.
                DataSet Ds = oCn.RunProcReturn("Select HItemID from " + this.MvarItemKey + " Where HItemID<>" + sItemID.ToString() + " and HYear='" + SqlText(sYear) + "' and HPeriod='" + SqlText(sPeriod) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0) return false;

                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        #endregion

    } 
}

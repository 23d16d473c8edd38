/*
 * Maintains the Kf_BillDatePeriod table, where each row maps a year and period to a begin date and
 * an end date. The public fields HYear, HPeriod, HBeginDate and HEndDate act as the record buffer.
 * GetInfoByID fills them, AddNew inserts them, and ModifyByID writes them over the row matched by
 * the year and period passed in. Each method catches its exceptions and returns false instead, so
 * for the two lookups a database error and an absent row give the same result.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// TableModel。
	/// </summary>
	public class ClsKf_BillDatePeriod
	{
        private string _mvarItemKey;
        private string _mvarReportTitle;
        /// <summary>
        /// Each instance creates its own connection object, and every method here uses it.
        /// </summary>
        SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();

        public int HYear;
        public int HPeriod;
        /// <summary>
        /// The dates are held as text and placed inside quotes in the SQL. GetInfoByID fills them
        /// as short date strings in the current culture's format.
        /// </summary>
        public string HBeginDate;
        public string HEndDate;

        public string MvarItemKey
        {
            get { return _mvarItemKey; }
            set { _mvarItemKey = value; }
        }

        public string MvarReportTitle
        {
            get { return _mvarReportTitle; }
            set { _mvarReportTitle = value; }
        }

        public ClsKf_BillDatePeriod()
        {
            MvarItemKey = ("Kf_BillDatePeriod");
            MvarReportTitle = "单据日期期间设置";
        }

        /// <summary>
        /// Doubles single quotes so the text stays inside its quoted literal; a null input becomes
        /// an empty literal through concatenation.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool AddNew()
        {
            try
            {
                oCN.BeginTran();
                // All four fields are inserted as one row. Any exception rolls back the
                // transaction and returns false without rethrowing.
                oCN.RunProc("Insert into Kf_BillDatePeriod  (HYear,HPeriod,HBeginDate,HEndDate)  Values(" + HYear.ToString() + "," + HPeriod.ToString() + ",'" + SqlText(HBeginDate) + "','" + SqlText(HEndDate) + "')");
                oCN.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCN.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool ModifyByID(int sYear, int sPeriod)
        {
            try
            {
                oCN.BeginTran();
                // The SET clause takes the fields and the WHERE clause takes the arguments, so
                // this can move a row to a new key. For example, with HPeriod 3 and sPeriod 2, the
                // period-2 row of year sYear becomes period 3.
                oCN.RunProc("Update Kf_BillDatePeriod set  HYear=" + HYear.ToString() + ",HPeriod=" + HPeriod.ToString() + ",HBeginDate='" + SqlText(HBeginDate) + "',HEndDate='" + SqlText(HEndDate) + "' Where  HYear=" + sYear.ToString() + "  and  HPeriod=" + sPeriod.ToString());
                oCN.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCN.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteByID(int sYear, int sPeriod)
        {
            try
            {
                // Unlike AddNew and ModifyByID, the delete runs without BeginTran. True means only
                // that no exception was raised.
                oCN.RunProc("Delete from Kf_BillDatePeriod where HYear=" + sYear.ToString() + "  and  HPeriod=" + sPeriod.ToString());
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 查询有无相同的主键
        /// </summary>
        public bool HavSameNumber(int sYear, int sPeriod)
        {
            try
            {
                DataSet ods = oCN.RunProcReturn("Select HYear " +
                                                " from Kf_BillDatePeriod" +
                                                " Where HYear=" + sYear.ToString() + " and HPeriod=" + sPeriod.ToString(), "Kf_BillDatePeriod");
                // Any matching row means the pair exists. A failed query goes to the catch and
                // also returns false.
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public bool GetInfoByID(int sYear, int sPeriod)
        {
            try
            {
                DataSet ods = oCN.RunProcReturn("Select * from Kf_BillDatePeriod Where HYear=" + sYear.ToString() + " and HPeriod=" + sPeriod.ToString(), "Kf_BillDatePeriod");
                // When no row matches, the fields keep their previous values.
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                HYear = ClsPub.isInt(ods.Tables[0].Rows[0]["HYear"]);
                HPeriod = ClsPub.isInt(ods.Tables[0].Rows[0]["HPeriod"]);
                // The dates are read through isDate and stored back as short date strings, so the
                // time part is dropped.
                HBeginDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HBeginDate"]).ToShortDateString();
                HEndDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HEndDate"]).ToShortDateString();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
	}
}

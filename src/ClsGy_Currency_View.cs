/*
 * Loads one currency row from Gy_Currency into omodel and holds the SQL strings used to list
 * currencies. Each lookup builds a Select * query, runs it on the private oCn with
 * ClsPub.sExeReturnInfo passed by ref, and, when a row comes back, hands the DataSet to GetInfo,
 * which rebuilds omodel from the first row. The supplier and customer lookups first read HCurID
 * from that partner's table and then reuse GetInfoByID. When no currency is set they fall back to
 * GetInfoByName with "人民币". Callers read the result from omodel after a true return.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using DBUtility;
using Pub_Class;

namespace DAL
{
    #region 币种设置

    public class ClsGy_Currency_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the currency from the last successful lookup. GetInfo replaces the instance each
        /// time, so a reference taken earlier keeps the old values.
        /// </summary>
        public Model.ClsGy_Currency_Model omodel = new Model.ClsGy_Currency_Model();
        private ClsCN oCn = new ClsCN();


        /// <summary>
        /// SQLName is one complete query that already drops stopped currencies and orders by
        /// HItemID. The top 30 list keeps its select, where and order parts in three separate
        /// fields.
        /// </summary>
        public ClsGy_Currency_View()
            : base()
        {
            ViewNameForWeb = "h_v_Gy_Currency_ForWeb";

            MvarReportTitle = "货币设置";
            MvarItemKey = "Gy_Currency";
            SQLName = "Select HItemID,HNumber 货币代码,HName 货币 from Gy_Currency where HStopflag=0 Order by HItemID ";
            SQLNameForDown = " Select top 30 HItemID,HNumber 货币代码,HName 货币,HExchangeRate 汇率 from Gy_Currency ";
            SQLOrderForDown = "  Order by HItemID ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        /// <summary>
        /// Declared with new, so it hides rather than overrides the base method. A call through a
        /// ClsGy_Base_View reference runs the base version, and this one only suppresses
        /// finalization.
        /// </summary>
        public new void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b. A null value becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 功  能：根据ID查找。
        /// </summary>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is written as a quoted literal. A missing row returns false and leaves
                // omodel unchanged.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 功  能：根据Number查找。
        /// </summary>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is searched as an empty code, because SqlText turns null into an
                // empty string.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 功  能：根据Name查找。
        /// </summary>
        /// <returns></returns>
        public override bool GetInfoByName(string sName)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + SqlText(sName) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Unlike the ID and number lookups, this one also returns false when the DataSet
                // itself is null.
                if (Ds == null || Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 功  能：根据供应商iD取单据显示货币类型。
        /// </summary>
        /// <returns></returns>
        public bool GetInfoBySupplier(long iSupID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select HCurID from Gy_Supplier Where HItemID=" + iSupID, "Gy_Supplier", ref ClsPub.sExeReturnInfo);
                // Column 0 is HCurID. Example: HCurID 3 loads currency 3, while HCurID 0, or no
                // supplier row, takes the named fallback below.
                if (Ds != null && Ds.Tables[0].Rows.Count != 0 && ClsPub.isLong(Ds.Tables[0].Rows[0][0]) != 0)
                {
                    // Passes on the lookup result as it is. If HCurID points at a missing
                    // currency, this returns false and no fallback is tried.
                    if (GetInfoByID(ClsPub.isLong(Ds.Tables[0].Rows[0][0])))
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (GetInfoByName("人民币"))
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception)
            {
                // Any exception, including those rethrown by GetInfoByID or GetInfo, becomes
                // false, so callers cannot tell a query failure from a missing currency.
                return false;
            }
        }

        /// <summary>
        /// 功  能：根据客户iD取单据显示货币类型。
        /// </summary>
        /// <returns></returns>
        public bool GetInfoByCustomer(long iCusID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select HCurID from Gy_Customer Where HItemID=" + iCusID, "Gy_Customer", ref ClsPub.sExeReturnInfo);
                // Same choice as GetInfoBySupplier: a non-zero HCurID is looked up by ID, and zero
                // or a missing customer falls back to "人民币".
                if (Ds != null && Ds.Tables[0].Rows.Count != 0 && ClsPub.isLong(Ds.Tables[0].Rows[0][0]) != 0)
                {
                    if (GetInfoByID(ClsPub.isLong(Ds.Tables[0].Rows[0][0])))
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (GetInfoByName("人民币"))
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 功  能：查询返回来的Dataset，给Model赋值。
        /// </summary>
        /// <param name="Ds">返回的Dataset</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is created first so that no field from a previous lookup survives
                // if this row lacks a value.
                omodel = new Model.ClsGy_Currency_Model();
                // Only the first row is read. Every named column must exist in the result or the
                // DataRow indexer throws, which the Select * queries satisfy.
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
                omodel.HScale = ClsPub.isLong(Ds.Tables[0].Rows[0]["HScale"]);
                omodel.HExchangeRate = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HExchangeRate"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }


    #endregion
}

/*
 * Loads one currency record from the h_v_IF_Currency view into the public omodel field. It looks
 * records up by ID, code or name, or by the currency set on a supplier or customer. Each direct
 * lookup returns false when no row matches, and otherwise passes the DataSet to GetInfo, which
 * rebuilds omodel from the first row. GetInfoBySupplier and GetInfoByCustomer first read the
 * partner's HCurID and then reuse GetInfoByID. When the partner has no usable currency, they fall
 * back to GetInfoByName with the currency named 人民币 (renminbi).
 */
using System;
using System.Data;
using System.Windows.Forms;
using Model;
using DBUtility;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 数据库访问类:
    /// </summary>
    public class ClsIF_Currency_View: ClsGy_Base_View
    {
        #region 变量定义
        /// <summary>
        /// Result of the last successful lookup. A false return leaves the earlier value in place.
        /// </summary>
        public ClsGy_Currency_Model omodel = new ClsGy_Currency_Model();    //数据库访问类型

        //==============================================
        // 功能描述:供类调用数据库访问 常用SQL 操作类
        //==============================================
        private ClsCN oCn = new ClsCN();        //供类调用数据库访问 常用SQL 操作类
        #endregion

        /// <summary>
        /// 类构造函数
        /// </summary>
        public ClsIF_Currency_View()
            : base()
        {
            MvarReportTitle = "币别设置";
            MvarItemKey = "h_v_IF_Currency";


            // Lists only records with HStopflag=0, ordered by code.
            SQLName = "Select HItemID,HNumber 币别代码,HName 币别 from h_v_IF_Currency where HStopflag=0 Order by HNumber ";

            SQLNameForDown = " Select top 30 HItemID,HNumber 币别代码,HName 币别 from h_v_IF_Currency ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
     
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization; nothing else is released.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 通过HItemID，得到一个单据对象
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {

            try
            {
                // The ID is sent as a quoted literal; the shared static ClsPub.sExeReturnInfo
                // receives any message RunProcReturn writes.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return GetInfo(Ds);
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// 通过编码（HNumber）得到一个单据对象
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                // A null code becomes an empty string, and single quotes are doubled so the value
                // stays one SQL literal.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return GetInfo(Ds);
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        public override bool GetInfoByName(string sName)
        {
            try
            {
                // Matches on the exact name after the same quote doubling. If several rows share
                // the name, GetInfo keeps only the first.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + (sName ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds == null || Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return GetInfo(Ds);
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        /// <summary>
        /// Unlike the other lookups, this method never lets an exception escape; any failure
        /// returns false.
        /// </summary>
        public bool GetInfoBySupplier(long iSupID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select HCurID from h_v_IF_Supplier Where HItemID=" + iSupID.ToString(), "h_v_IF_Supplier", ref ClsPub.sExeReturnInfo);
                // Falls back to the currency named 人民币 in three cases: no result, no supplier row,
                // or an HCurID that converts to 0. For example, supplier 15 with HCurID 0 loads
                // 人民币, and a supplier with HCurID 3 loads currency ID 3.
                if (Ds == null || Ds.Tables[0].Rows.Count == 0 || ClsPub.isLong(Ds.Tables[0].Rows[0][0]) == 0)
                {
                    if (GetInfoByName("人民币"))
                    {
                        return true;
                    }
                    return false;
                }
                if (GetInfoByID(ClsPub.isLong(Ds.Tables[0].Rows[0][0])))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public bool GetInfoByCustomer(long iCusID)
        {
            try
            {
                // Same flow as GetInfoBySupplier, but it reads HCurID from the customer view.
                DataSet Ds = oCn.RunProcReturn("Select HCurID from h_v_IF_Customer Where HItemID=" + iCusID.ToString(), "h_v_IF_Customer", ref ClsPub.sExeReturnInfo);
                if (Ds == null || Ds.Tables[0].Rows.Count == 0 || ClsPub.isLong(Ds.Tables[0].Rows[0][0]) == 0)
                {
                    if (GetInfoByName("人民币"))
                    {
                        return true;
                    }
                    return false;
                }
                if (GetInfoByID(ClsPub.isLong(Ds.Tables[0].Rows[0][0])))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 返回数据集的列表
        /// </summary>
        /// <param name="DS"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_Currency_Model();

                // Convert.ToInt64 throws on a DBNull ID, and the catch rethrows it.
                // DBNull.ToString gives an empty string, so an empty code or name becomes "".
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);

                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();

                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();

                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                omodel.HScale=ClsPub.isLong(DS.Tables[0].Rows[0]["HScale"]);
                // The exchange rate is stored as a single-precision value through ClsPub.isSingle,
                // and HScale through ClsPub.isLong.
                omodel.HExchangeRate = ClsPub.isSingle(DS.Tables[0].Rows[0]["HExchangeRate"]);

                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

    }
}

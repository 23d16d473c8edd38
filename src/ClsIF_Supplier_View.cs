/*
 * Loads one supplier record from the h_v_IF_Supplier view into the public omodel field, and holds
 * the SQL text for listing suppliers. Lookups by ID, by code, or by ID together with the using
 * organization return false when no row matches. Otherwise they pass the DataSet to GetInfo, which
 * builds a new model from the first row. Callers read omodel after a true result; a false result
 * leaves the earlier supplier in place.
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
    /// 根据表(h_v_IF_Supplier)创建
    /// </summary>
    public class ClsIF_Supplier_View: ClsGy_Base_View
    {
        #region 变量定义
        /// <summary>
        /// Result of the last successful lookup.
        /// </summary>
        public ClsGy_Supplier_Model omodel = new ClsGy_Supplier_Model();    //数据库访问类型

        //==============================================
        // 功能描述:供类调用数据库访问 常用SQL 操作类
        //==============================================
        private ClsCN oCn = new ClsCN();        //供类调用数据库访问 常用SQL 操作类
        #endregion

        /// <summary>
        /// 类构造函数
        /// </summary>
        public ClsIF_Supplier_View()
            : base()
        {
            MvarReportTitle = "供应商设置";
            MvarItemKey = "h_v_IF_Supplier";

            //主界面输入时可修改的
            SQLName = "Select HItemID,HNumber 供应商代码,HName 供应商 from h_v_IF_Supplier ";
            // Unlike the other views, the list query is split into separate select, filter and
            // order parts: active suppliers ordered by internal ID.
            SQLWhere = @" where HStopflag=0 ";
            SQLOrder = " Order by HItemID";

            // Selects every column with no filter or order; the trailing space allows a clause to
            // be appended.
            SQLList = "Select * from " + MvarItemKey + " ";

            // Dropdown fragments: at most 30 rows, active suppliers only, ordered by code.
            SQLNameForDown = " Select top 30 HItemID,HNumber 供应商代码,HName 供应商 from h_v_IF_Supplier ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown =  "  where HStopflag=0  ";
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization.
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
                // The ID is sent as a quoted literal; any message goes to the shared static
                // ClsPub.sExeReturnInfo.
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

                // A null code becomes an empty string, and single quotes are doubled before the
                // code is placed in the literal.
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
        /// <summary>
        /// 通过HItemID和使用组织（HUSEORGID）得到一个单据对象
        /// </summary>
        /// <param name="sItemID"></param>
        /// <param name="HOrgID"></param>
        /// <returns></returns>
        public bool GetInfoByIDandOrgID(long sItemID,long HOrgID)
        {
            try
            {

                // Both values are unquoted numbers, and both must match. For example, supplier 8
                // with organization 2 loads only a row where HItemID is 8 and HUSEORGID is 2;
                // otherwise the method returns false.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID=" + sItemID.ToString() + " and HUSEORGID = "+HOrgID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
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
        /// 返回数据集的列表
        /// </summary>
        /// <param name="DS"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model is built from the first row only.
                omodel = new ClsGy_Supplier_Model();

                // Convert.ToInt64 throws on a DBNull ID. Code, name and barcode go through
                // ToString and Trim, so DBNull becomes "".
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

                return true;

            }
            catch (Exception E)
            {
                throw E;
            }
        }

    }
}

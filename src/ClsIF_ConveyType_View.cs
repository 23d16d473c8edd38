/*
 * Loads one transport-method record from the h_v_IF_ConveyType view into the public omodel field,
 * and supplies the SQL text used to list these records. The constructor fills in the inherited
 * view key and query strings. GetInfoByID and GetInfoByNumber query the view and return false when
 * no row matches; otherwise they pass the DataSet to GetInfo, which builds a fresh model from the
 * first row. Callers should read omodel only after a lookup returns true, because a failed lookup
 * leaves the previous model in place.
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
    public class ClsIF_ConveyType_View: ClsGy_Base_View
    {
        #region 变量定义
        /// <summary>
        /// Holds the result of the last successful lookup. GetInfo replaces it, and a lookup that
        /// finds no row leaves it untouched.
        /// </summary>
        public ClsGy_ConveyType_Model omodel = new ClsGy_ConveyType_Model();    //数据库访问类型

        //==============================================
        // 功能描述:供类调用数据库访问 常用SQL 操作类
        //==============================================
        private ClsCN oCn = new ClsCN();        //供类调用数据库访问 常用SQL 操作类
        #endregion

        /// <summary>
        /// 类构造函数
        /// </summary>
        public ClsIF_ConveyType_View()
            : base()
        {
            MvarReportTitle = "运输方式设置";
            // The key serves both as the view the lookups query and as the table name given to the
            // returned DataSet.
            MvarItemKey = "h_v_IF_ConveyType";


            // Lists only records with HStopflag=0, ordered by internal ID rather than by code.
            SQLName = "Select HItemID,HNumber 运输方式代码,HName 运输方式 from h_v_IF_ConveyType where HStopflag=0 Order by HItemID ";
            // The dropdown query is kept as separate select, filter and order fragments. Each has
            // leading spaces, so joining them by plain concatenation gives valid SQL. The select
            // returns at most 30 rows.
            SQLNameForDown = " Select top 30 HItemID,HNumber 运输方式代码,HName 运输方式 from h_v_IF_ConveyType ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization; the class releases nothing else here.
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
                // The numeric ID is written as a quoted literal, so the database converts it
                // before comparing. ClsPub.sExeReturnInfo is a shared static passed by ref, so
                // RunProcReturn can write its message into it.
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

                // A null code becomes an empty string, and each single quote is doubled. For
                // example, the code A'1 is sent as 'A''1' and stays one literal.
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
        /// 返回数据集的列表
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created so that no field from an earlier record carries over into
                // this one.
                omodel = new ClsGy_ConveyType_Model();

                // Only the first row is read; any further matching rows are ignored.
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
            catch (Exception E)
            {
                throw E;
            }
        }

    }
}

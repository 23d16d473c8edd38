/*
 * Loads one settlement-method record from the h_v_IF_SettleStyle view into the public omodel
 * field, and supplies the SQL text used to list these records. The constructor fills in the view
 * key and the query strings. GetInfoByID and GetInfoByNumber return false on no match, and
 * otherwise call GetInfo, which builds a fresh model from the first row. A false result leaves the
 * previous model in omodel, so callers check the return value first.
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
    public class ClsIF_SettleStyle_View: ClsGy_Base_View
    {
        #region 变量定义
        /// <summary>
        /// Replaced by GetInfo on each successful lookup.
        /// </summary>
        public ClsGy_SettleStyle_Model omodel = new ClsGy_SettleStyle_Model();    //数据库访问类型

        //==============================================
        // 功能描述:供类调用数据库访问 常用SQL 操作类
        //==============================================
        private ClsCN oCn = new ClsCN();        //供类调用数据库访问 常用SQL 操作类
        #endregion

        /// <summary>
        /// 类构造函数
        /// </summary>
        public ClsIF_SettleStyle_View()
            : base()
        {
            MvarReportTitle = "结算方式设置";
            MvarItemKey = "h_v_IF_SettleStyle";


            // Lists only records with HStopflag=0, ordered by code.
            SQLName = "Select HItemID,HNumber 结算方式代码,HName 结算方式 from h_v_IF_SettleStyle where HStopflag=0 Order by HNumber ";

            // Dropdown fragments: at most 30 rows, active records only, ordered by code. Each
            // starts with spaces so concatenation stays valid.
            SQLNameForDown = " Select top 30 HItemID,HNumber 结算方式代码,HName 结算方式 from h_v_IF_SettleStyle ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
      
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

                // A null code becomes an empty string, and single quotes are doubled so the code
                // stays one literal.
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
        /// <param name="DS"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // Fresh model per load; only the first row is read.
                omodel = new ClsGy_SettleStyle_Model();

                // Convert.ToInt64 throws if HItemID is DBNull. The text columns read through
                // ToString become "" for DBNull.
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

/*
 * Loads one user record from the h_v_IF_User view into the public omodel field, and holds the SQL
 * text for listing users. GetInfoByID and GetInfoByNumber return false when no row matches, and
 * otherwise call GetInfo, which copies only the ID, code and name from the first row into a new
 * model. The user list applies no stop-flag filter, and no dropdown fragments are set.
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
    public class ClsIF_User_View: ClsGy_Base_View
    {
        #region 变量定义
        /// <summary>
        /// Result of the last successful lookup; left unchanged when a lookup returns false.
        /// </summary>
        public ClsGy_User_Model omodel = new ClsGy_User_Model();    //数据库访问类型

        //==============================================
        // 功能描述:供类调用数据库访问 常用SQL 操作类
        //==============================================
        private ClsCN oCn = new ClsCN();        //供类调用数据库访问 常用SQL 操作类
        #endregion

        /// <summary>
        /// 类构造函数
        /// </summary>
        public ClsIF_User_View()
            : base()
        {
            MvarReportTitle = "用户设置";
            MvarItemKey = "h_v_IF_User";


            // Lists every user ordered by code; the HNumber column is shown under the label 职位.
            SQLName = "Select HItemID,HNumber 职位,HName 用户 from h_v_IF_User  Order by HNumber ";

            // Selects every column with no filter or order; the trailing space allows a clause to
            // be appended.
            SQLList = "Select * from " + MvarItemKey + " ";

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
                omodel = new ClsGy_User_Model();

                // Convert.ToInt64 throws on a DBNull ID. The code and name become "" for DBNull,
                // then are trimmed.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);

                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

    }
}

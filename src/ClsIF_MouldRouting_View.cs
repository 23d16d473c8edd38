/*
 * Loads one process-routing record from the h_v_IF_MouldRouting view into the public omodel field,
 * and holds the SQL text for listing these records. GetInfoByID and GetInfoByNumber return false
 * on no match, and otherwise call GetInfo, which builds a new model from the first row. Unlike the
 * other settings views, neither list query filters on a stop flag, and no dropdown filter is set.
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
    public class ClsIF_MouldRouting_View: ClsGy_Base_View
    {
        #region 变量定义
        /// <summary>
        /// The model is a routing bill header rather than an item model, so GetInfo maps the item
        /// columns onto bill fields.
        /// </summary>
        public ClsGy_MouldRoutingBillMain omodel = new ClsGy_MouldRoutingBillMain();    //数据库访问类型

        //==============================================
        // 功能描述:供类调用数据库访问 常用SQL 操作类
        //==============================================
        private ClsCN oCn = new ClsCN();        //供类调用数据库访问 常用SQL 操作类
        #endregion

        /// <summary>
        /// 类构造函数
        /// </summary>
        public ClsIF_MouldRouting_View()
            : base()
        {
            MvarReportTitle = "工艺路线设置";
            MvarItemKey = "h_v_IF_MouldRouting";


            // Lists every routing, including stopped ones, ordered by internal ID.
            SQLName = "Select HItemID,HNumber 工艺路线代码,HName 工艺路线 from h_v_IF_MouldRouting Order by HItemID ";
            // The dropdown select returns at most 30 rows; with no filter fragment set here, only
            // the order fragment follows it.
            SQLNameForDown = " Select top 30 HItemID,HNumber 工艺路线代码,HName 工艺路线 from h_v_IF_MouldRouting ";
            SQLOrderForDown = "  Order by HNumber ";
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
        /// <param name="sHNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sHNumber)
        {
            try
            {

                // A null code becomes an empty string, and single quotes are doubled before the
                // code is placed in the literal.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sHNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if ( Ds.Tables[0].Rows.Count == 0)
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
                // The view's HItemID fills HInterID, and HNumber fills HBillNo. Only the first
                // row's ID, code and name are copied, and a DBNull ID makes Convert.ToInt64 throw.
                omodel = new ClsGy_MouldRoutingBillMain();
                omodel.HInterID=Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HBillNo=DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName=DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

    }
}

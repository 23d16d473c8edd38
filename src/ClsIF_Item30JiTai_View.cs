/*
 * Loads one machine record from the h_v_IF_Item30JiTai view into the public omodel field, and
 * holds the SQL text for listing these records. The constructor sets the view key, the full list
 * query, the name query and the dropdown fragments. GetInfoByID and GetInfoByNumber return false
 * when no row matches, and otherwise call GetInfo, which builds a new model from the first row. A
 * failed lookup leaves the previous model in omodel.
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
    /// 根据表(h_v_IF_Item30JiTai)创建
    /// </summary>
    public class ClsIF_Item30JiTai_View : ClsGy_Base_View
    {
        #region 变量定义
        /// <summary>
        /// Replaced on each successful lookup; keeps its old value when a lookup returns false.
        /// </summary>
        public ClsGy_Item30JiTai_Model omodel = new ClsGy_Item30JiTai_Model();    //数据库访问类型

        //==============================================
        // 功能描述:供类调用数据库访问 常用SQL 操作类
        //==============================================
        private ClsCN oCn = new ClsCN();        //供类调用数据库访问 常用SQL 操作类
        #endregion
        /// <summary>
        /// 类构造函数
        /// </summary>
        public ClsIF_Item30JiTai_View()
            : base()
        {
            MvarReportTitle = "机台设置";
            MvarItemKey = "h_v_IF_Item30JiTai";

            //主界面输入时可修改的
            SQLName = "Select HItemID,HNumber 机台代码,HName 机台号 from h_v_IF_Item30JiTai where HStopflag=0 Order by HNumber ";

            // Selects every column of every row, with no stop-flag filter and no order. The
            // trailing space leaves room to append a clause.
            SQLList = "Select * from " + MvarItemKey + " ";

            // Dropdown fragments: at most 30 rows, only active records, ordered by code. The
            // leading spaces keep them valid when concatenated.
            SQLNameForDown = " Select top 30 HItemID,HNumber 机台代码,HName 机台号 from h_v_IF_Item30JiTai ";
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
                // The ID is sent as a quoted literal; any message from RunProcReturn goes to the
                // shared static ClsPub.sExeReturnInfo.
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

                // A null code becomes an empty string, and doubled quotes keep a code such as A'1
                // as the single literal 'A''1'.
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
                // A fresh model means that fields not set here keep the model's defaults, not
                // values from an earlier record.
                omodel = new ClsGy_Item30JiTai_Model();

                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);

                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);


                // Besides ID, code and name, only the address and barcode are copied from the
                // first row.
                omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);

                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

    }
}

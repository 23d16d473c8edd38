/*
 * Loads one Gy_BadReason row into the public omodel and supplies the SQL text used to list or pick
 * bad-reason records. GetInfoByID and GetInfoByNumber query by key or by number, return false when
 * nothing matches, and otherwise pass the DataSet to GetInfo, which copies its first row into a
 * new model. Errors are rethrown unchanged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;
namespace DAL
{
	public class ClsGy_BadReason_View : DBUtility.ClsGy_Base_View
	{
        private ClsCN oCn = new ClsCN();
        public ClsGy_BadReason_Model omodel = new ClsGy_BadReason_Model();

        #region 构造函数和析构函数
        public ClsGy_BadReason_View()
		{
            //报表标题
            MvarReportTitle = "不良原因设置";
            MvarItemKey = "Gy_BadReason";

            //为基础资料相关关联的SQL语句初始化
            SQLName = "Select HItemID,HNumber 不良原因代码,HName 不良原因 from Gy_BadReason where HStopflag=0 Order by HItemID ";
            // Unlike SQLName, this text has no WHERE or ORDER BY and is capped at 30 rows;
            // SQLWhereForDown and SQLOrderForDown keep those parts apart, each with a leading
            // space so they can be appended.
            SQLNameForDown = " Select top 30 HItemID,HNumber 不良原因代码,HName 不良原因 from Gy_BadReason ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
		}
        #endregion

        #region IDispose 成员 释放内存
        public void Dispose()
        {
            // Only suppresses finalization; no connection or field is released here.
            System.GC.SuppressFinalize(this);
        }
        #endregion

        #region 根据类型(组)主键获得该类型(组)
        /// <summary>
        /// 查询某个档案(HItemKey为主键)的方法
        /// </summary>
        /// <param name="sItemID">档案的主键值</param>
        /// <returns>查询是否成功，若成功返回True,不成功返回False。</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // A Rows.Count of 0 means no record with this key and is reported as false rather
                // than as an exception.
                if (DsTemp.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DsTemp);
            }
            catch (Exception er) { throw er; }

        }


        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Doubles quotes inline, the same way SqlText does in the Ctl classes; a null
                // number is searched as an empty string.
                DataSet DsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DsTemp.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DsTemp);
            }
            catch (Exception er) { throw er; }

        }
        #endregion

        #region 获得某个不良原因的信息
        /// <summary>
        /// 从某个数据集中获得某个不良原因的信息
        /// </summary>
        /// <param name="Ds">数据集</param>
        /// <returns>成功返回True 不成功返回False</returns>
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                // A fresh model is created so no value from an earlier read survives; only the
                // first row of the first table is read, so the DataSet must hold at least one row
                // or indexing throws.
                omodel = new ClsGy_BadReason_Model();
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
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HProcID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HProcID"]);
                return true;
            }
            catch (Exception er) { throw er; }
        }
        #endregion

        
       
    }
}

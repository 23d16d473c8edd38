/*
 * Reads Gy_ProductSpec rows for listing and editing. SQLName gives the base class a list of active
 * product specs with code and name headers. GetInfoByID and GetInfoByNumber run a keyed query and,
 * if rows come back, pass them to GetInfo, which fills a new omodel from the first row. After a
 * false return, omodel is whatever the last successful lookup left.
 */
using System;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// 产品特性设置
    /// </summary>
	#region ClsGy_ProductSpec_View
    public class ClsGy_ProductSpec_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Connection helper private to this view.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();//SQL通用函数
        /// <summary>
        /// A new instance replaces this on each successful GetInfo, so earlier references keep
        /// stale values.
        /// </summary>
        public Model.ClsGy_ProductSpec_Model omodel = new Model.ClsGy_ProductSpec_Model();//数据存储模型

        #region 构造函数
        public ClsGy_ProductSpec_View()
		{
            MvarReportTitle = "产品特性设置";//窗口显示名
            MvarItemKey = "Gy_ProductSpec";//数据库表
            // Lists rows with HStopflag=0 only, ordered by HItemID, using the aliases as column
            // headers.
            SQLName = "Select HItemID,HNumber 产品特性代码,HName 产品特性 from Gy_ProductSpec where HStopflag=0 Order by HItemID ";		
        }
        #endregion

        #region Dispose 释放内存
        /// <summary>
        /// Only suppresses finalization; it does not close or release oCn.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion

        #region SqlText 转义SQL字符串
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #endregion

        #region  GetInfoByID	根据ID取得信息

        /// <summary>
        /// 根据ID取得信息
        /// </summary>
        /// <param name="sItemID">唯一值</param>
        /// <returns>存在:bool:true;不存在:bool:false</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false without calling GetInfo when the ID has no row, so omodel is left
                // as it was.
                DataSet os = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (os.Tables[0].Rows.Count == 0)
                { return false; }
                else { return GetInfo(os); }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region  GetInfoByNumber	根据代码取得信息

        /// <summary>
        /// 根据代码取得信息
        /// </summary>
        /// <param name="sNumber">唯一值</param>
        /// <returns>存在:bool:true;不存在:bool:false</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Stopped specs match as well. If the code occurs more than once, GetInfo takes
                // the first row returned.
                DataSet os = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (os.Tables[0].Rows.Count == 0)
                { return false; }
                else { return GetInfo(os); }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region  GetInfo			将数据集数据传入模型

        /// <summary>
        /// 将数据集数据传入模型
        /// </summary>
        /// <param name="Ds">数据集</param>	
        /// <returns>成功:bool:true;失败:bool:false </returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is built so no value from a previous read lingers.
                omodel = new Model.ClsGy_ProductSpec_Model();
                // All fields come from row 0; both callers ensure the table has at least one row
                // before getting here.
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
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
	}
	#endregion
}

/*
 * Loads single Gy_ICCard rows into omodel. GetInfoByID and GetInfoByNumber, which matches on
 * HCardNo, each query the table in MvarItemKey. Both return false when no row comes back and
 * otherwise pass the DataSet to GetInfo. GetInfo converts the first row's columns directly with
 * Convert, ToString and a cast into a new model.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using Model;
using DBUtility;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public  class ClsGy_ICCard_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public Model.ClsGy_ICCard_Model omodel = new Model.ClsGy_ICCard_Model();

        public ClsGy_ICCard_View()
        {
            MvarReportTitle = "IC卡管理设置";
            MvarItemKey ="Gy_ICCard";
            // Lists active cards only, ordered by HItemID, with display aliases on the card number
            // and card id columns.
            SQLName = "Select HItemID,HCardNo IC卡号,HCardID IC卡内码 from Gy_ICCard where HStopflag=0 Order by HItemID ";
        }

        private string SqlStr(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        #region IDisposable 成员

        /// <summary>
        /// Only suppresses finalization; nothing, oCn included, is released here.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);     //不再调用终结器
        }
        #endregion



        /// <summary>
        /// 在数据库中由ID查询并获取资料
        /// </summary>
        /// <param name="sItemID">资料ID</param>
        /// <returns>查询结果</returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 在数据库中由卡号查询并获取资料
        /// </summary>
        /// <param name="sNumber">IC卡号</param>
        /// <returns>查询结果</returns>
        public override bool GetInfoByNumber( string sNumber)
        {
            try
            {
                // Matches HCardNo exactly, stopped cards included; if more than one card shared
                // the number, only the first row returned is loaded.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HCardNo='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// 获取数据对象资料
        /// </summary>
        /// <param name="DS">资料集</param>
        /// <returns>是否转换成功</returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new Model.ClsGy_ICCard_Model();
                // HItemID, HCardID, HEmpID, HK3UserID and HMakeDate must be non-null, because
                // Convert.ToInt64 and Convert.ToDateTime throw on DBNull and the catch rethrows.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // ToString on a DBNull gives empty text, so a null card number, remark, maker or
                // type becomes "" after Trim.
                omodel.HCardNo = DS.Tables[0].Rows[0]["HCardNo"].ToString().Trim();
                omodel.HCardID = Convert.ToInt64(DS.Tables[0].Rows[0]["HCardID"]);
                omodel.HEmpID = Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HCardType = DS.Tables[0].Rows[0]["HCardType"].ToString().Trim();
                omodel.HMakeDate = Convert.ToDateTime(DS.Tables[0].Rows[0]["HMakeDate"]);
                // This is a direct cast, so HStopflag must come back as a non-null bit value;
                // DBNull or any other type throws InvalidCastException.
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HK3UserID = Convert.ToInt64(DS.Tables[0].Rows[0]["HK3UserID"]);                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
    }

}

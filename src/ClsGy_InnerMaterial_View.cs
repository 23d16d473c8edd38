/*
 * Loads one Gy_InnerMaterial row at a time into omodel. GetInfoByID and GetInfoByNumber each
 * select all columns from the table in MvarItemKey and return false on an empty result. Otherwise
 * they return what GetInfo gives, and GetInfo rebuilds omodel from the first row through the
 * ClsPub helpers. SQLName holds the list query for active rows, ordered by HItemID with display
 * aliases.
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
    public  class ClsGy_InnerMaterial_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_InnerMaterial_Model omodel = new Model.ClsGy_InnerMaterial_Model();

       public ClsGy_InnerMaterial_View()
        {
            MvarReportTitle = "填充材质";
            MvarItemKey = "Gy_InnerMaterial";
            // Only rows with HStopflag=0 appear, ordered by HItemID; the id column keeps its own
            // name while the number and name columns get display aliases.
            SQLName = "Select HItemID,HNumber 填充材质代码,HName 填充材质名称 from Gy_InnerMaterial where HStopflag=0 Order by HItemID ";

        }

        private string SqlStr(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        #region IDisposable 成员

        /// <summary>
        /// Suppresses finalization only; the connection helper is left as is.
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
                // HItemID is compared against a quoted text literal of the id; any row count above
                // zero goes on to GetInfo, which reads just the first row.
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
        /// 在数据库中由编号查询并获取资料
        /// </summary>
        /// <param name="sNumber">资料表中的物料编号</param>
        /// <returns>查询结果</returns>
        public override bool GetInfoByNumber( string sNumber)
        {
            try
            {
                // The number match includes stopped rows, so a number hidden from SQLName's list
                // can still be loaded here.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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
        /// <param name="Ds">资料集</param>
        /// <returns>是否转换成功</returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Each call replaces omodel with a new instance before filling it; a DataSet with
                // no rows in its first table makes Rows[0] throw, which is rethrown.
                omodel = new Model.ClsGy_InnerMaterial_Model();
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

}

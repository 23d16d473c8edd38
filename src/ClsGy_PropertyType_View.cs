/*
 * Loads Gy_PropertyType rows into a ClsGy_PropertyType_Model. The constructor sets the table name
 * in MvarItemKey and a list query in SQLName covering rows with HStopflag=0, ordered by HItemID.
 * GetInfoByID and GetInfoByNumber each run one select through oCn and return false on an empty
 * result. Otherwise they call GetInfo, which replaces omodel with a model filled from the first
 * returned row.
 */
using System;
using DBUtility;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;//2010/4/27 增加
using Model;//2010/4/27 增加

namespace DAL
{
    public class ClsGy_PropertyType_View :ClsGy_Base_View
    {
        /// <summary>
        /// After a true return from a lookup, this holds the found record. It is replaced rather
        /// than updated, so an older reference does not see new values.
        /// </summary>
        public ClsGy_PropertyType_Model omodel = new ClsGy_PropertyType_Model();
        public ClsGy_PropertyType_View()
        {
            MvarReportTitle = "辅助属性类别设置";
            MvarItemKey = "Gy_PropertyType";
            SQLName = "Select HItemID,HNumber 辅助属性类别代码,HName 辅助属性类别 from Gy_PropertyType where HStopflag=0 Order by HItemID ";
        }

        ClsCN oCn = new ClsCN();

        private static string SqlText(string sValue)
        {
            // Escapes quotes by doubling them, so a'b becomes a''b. A null value yields "".
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据内码找到辅助属性类别信息
        /// </summary>
        /// <param name="sItemID">内码</param>
        /// <returns>找到匹配记录TRUE否则FAULSE</returns>
        public override Boolean GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                // GetInfo indexes Rows[0] directly, so it is only called once at least one row
                // exists.
                if (dsTemp.Tables[0].Rows.Count < 1) return false;

                return GetInfo(dsTemp);
            }
            catch (Exception err)
            {

                throw err;
            }
        }

        /// <summary>
        /// 通过编码找到辅助属性类别内码
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Stopped rows match as well. When the number is not unique, the first row
                // returned wins.
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (dsTemp.Tables[0].Rows.Count<1) return false;

                return GetInfo(dsTemp);            
            }
            catch (Exception err)
            {

                throw err;
            }
            
        }

        /// <summary>
        /// 数据集信息取至类中
        /// </summary>
        /// <param name="Ds">数据集</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_PropertyType_Model();
                // Reads ten columns from the first row of the first table. If a column is absent,
                // the exception propagates to the caller.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]); ;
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
            catch (Exception err)
            {

                throw err;
            }
        }
    }
}

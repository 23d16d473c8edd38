/*
 * Loads Gy_Project rows into a ClsGy_Project_Model. The constructor sets the table name in
 * MvarItemKey, which every query here concatenates. It also sets a list query in SQLName that
 * shows only rows with HStopflag=0, ordered by HItemID. GetInfoByID and GetInfoByNumber query
 * through this instance's oCn and return false when no row comes back. Otherwise they pass the
 * DataSet to GetInfo, which builds a new omodel from the first row, so callers read the result
 * from omodel after a true return.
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
    public class ClsGy_Project_View :ClsGy_Base_View
    {
        /// <summary>
        /// Holds the result of the last successful lookup. GetInfo assigns a fresh instance each
        /// time, so a reference taken earlier keeps the old values.
        /// </summary>
        public ClsGy_Project_Model omodel = new ClsGy_Project_Model();
        public ClsGy_Project_View()
        {
            MvarReportTitle = "项目工程设置";
            MvarItemKey = "Gy_Project";
            SQLName = "Select HItemID,HNumber 项目工程代码,HName 项目工程 from Gy_Project where HStopflag=0 Order by HItemID ";
        }

        ClsCN oCn = new ClsCN();

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal. For
            // example, O'Neil becomes O''Neil, and null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据项目内码得到项目工程类型基本信息
        /// </summary>
        /// <param name="sItemID">项目工程类型ID</param>
        /// <returns>依据ID找到信息返回TRUE,未找到返回FLASE</returns>
        public override Boolean GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                // The count check has to come first, because GetInfo reads Rows[0] without
                // checking and that index throws on an empty table.
                if (dsTemp.Tables[0].Rows.Count < 1) return false;

                return GetInfo(dsTemp);
            }
            catch (Exception err)
            {

                throw err;
            }
        }

        /// <summary>
        /// 通过编码查找项目工程类型内码
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is not filtered on HStopflag, so stopped rows are found too. If
                // several rows share the number, GetInfo uses whichever row comes first.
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
        /// 数据集信息取至类中信息
        /// </summary>
        /// <param name="Ds">内存数据集</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_Project_Model();
                // Only the first row is read. A missing column makes the DataRow indexer throw,
                // and the catch passes that exception on to the caller.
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
                // HCusID, HDeptID and HEmpID are read here as well, besides the columns shared
                // with the other lookup classes.
                omodel.HCusID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                return true;
            }
            catch (Exception err)
            {

                throw err;
            }
        }
    }
}

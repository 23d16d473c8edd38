/*
 * Loads Gy_RepairCheck rows into a ClsGy_RepairCheck_Model. The constructor sets MvarItemKey to
 * the table name and SQLName to a list of rows with HStopflag=0, ordered by HItemID. GetInfoByID
 * and GetInfoByNumber fetch rows via oCn and return false when none come back. Otherwise they call
 * GetInfo, which replaces omodel with a model built from the first row.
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
    public class ClsGy_RepairCheck_View :ClsGy_Base_View
    {
        /// <summary>
        /// Holds the record from the last lookup that returned true, and is replaced rather than
        /// modified.
        /// </summary>
        public ClsGy_RepairCheck_Model omodel = new ClsGy_RepairCheck_Model();
        public ClsGy_RepairCheck_View()
        {
            MvarReportTitle = "维修验收项目设置";
            MvarItemKey = "Gy_RepairCheck";
            SQLName = "Select HItemID,HNumber 维修验收项目代码,HName 维修验收项目 from Gy_RepairCheck where HStopflag=0 Order by HItemID ";
        }

        ClsCN oCn = new ClsCN();

        private static string SqlText(string sValue)
        {
            // Doubles single quotes for use inside a SQL literal, so it's becomes it''s. Null maps
            // to "".
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据维修验收项目内码得到维修验收项目基本信息
        /// </summary>
        /// <param name="sItemID">维修验收项目ID</param>
        /// <returns>依据ID找到信息返回TRUE,未找到返回FLASE</returns>
        public override Boolean GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                // The early false return protects the unchecked Rows[0] access in GetInfo.
                if (dsTemp.Tables[0].Rows.Count < 1) return false;

                return GetInfo(dsTemp);
            }
            catch (Exception err)
            {

                throw err;
            }
        }

        /// <summary>
        /// 通过编码查找维修验收项目内码
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Stopped rows can match here, and if several rows share the number, the first one
                // is used.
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
                omodel = new ClsGy_RepairCheck_Model();
                // Copies ten columns from the first row. A missing column throws, and the
                // exception is rethrown unchanged.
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

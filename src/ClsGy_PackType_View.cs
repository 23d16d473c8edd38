/*
 * Reads packaging-method rows from Gy_PackType into the public omodel field. GetInfoByID,
 * GetInfoByNumber and GetInfoByName each run one SELECT through oCn and return false when no row
 * matches. Otherwise they hand the DataSet to GetInfo, which copies the first row column by column
 * into a freshly created model. Callers read omodel after a true result. The constructor also
 * stores two listing queries, SQLName and SQLList, on the base class.
 */
using System;
using System.Data;
using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// ClsGy_PackType 的摘要说明
    /// </summary>
    public class ClsGy_PackType_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Connection helper used for every query in this class.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the last record loaded. GetInfo replaces the object on each call, so references
        /// taken earlier keep the old data.
        /// </summary>
        public ClsGy_PackType_Model omodel = new ClsGy_PackType_Model();
        /// <summary>
        /// 具体化构造函数
        /// </summary>
        public ClsGy_PackType_View()
        {
            MvarReportTitle = "包装方式";
            MvarItemKey = "Gy_PackType";
            // Lists only active rows (HStopflag=0), ordered by HItemID, with Chinese column
            // aliases as headings.
            SQLName = "Select HItemID,HNumber 包装方式代码 ,HName 包装方式 from Gy_PackType where HStopflag=0 Order by HItemID ";
            // Unlike SQLName, this returns every column and includes stopped rows.
            SQLList = "Select * from " + MvarItemKey + " ";
        }
        private static string SqlText(string sValue)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal; null is
            // returned unchanged.
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 注销时调用
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization; it does not close or release oCn.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        ///  根据ID获得数据
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                // The numeric ID is compared as a quoted literal.
                sSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'";
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result returns false here, before GetInfo, because GetInfo reads
                // Rows[0] without checking.
                if (oTb.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oTb);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 根据代码获得数据
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                // Exact match on HNumber. If several rows share the number, GetInfo takes
                // whichever row the database returns first.
                sSQL = "Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'";
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oTb.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oTb);
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// 根据名称获得数据
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByName(string sNumber)
        {
            string sSQL;
            DataSet oTb;
            try
            {
                // The parameter is matched exactly against HName, not HNumber.
                sSQL = "Select * from " + MvarItemKey + " Where HName='" + SqlText(sNumber) + "'";
                oTb = oCn.RunProcReturn(sSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oTb.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oTb);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        ///  获取数据
        /// </summary>
        /// <param name="Ds"></param>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created on each call, so no value from a previous lookup
                // survives.
                omodel = new ClsGy_PackType_Model();
                // HItemID is read with isInt here, while HParentID, HLevel and the dimensions use
                // isLong.
                omodel.HItemID = ClsPub.isInt(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HUseFlag = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HUseFlag"]);
                omodel.HMakeTime = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);
                omodel.HMakeEmp = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeEmp"]);
                omodel.HPackMaterial = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPackMaterial"]);
                omodel.HLenhth = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLenhth"]);
                omodel.HWidth = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWidth"]);
                omodel.HHeight = ClsPub.isLong(Ds.Tables[0].Rows[0]["HHeight"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

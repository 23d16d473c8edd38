/*
 * Loads one Gy_DotCheck row into the public omodel by internal ID or by number. Each lookup
 * returns false when its query is empty and otherwise lets GetInfo fill a new model from the first
 * row. The list query set in the constructor shows only rows with HStopflag=0, in HItemID order.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_DotCheck_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Each successful GetInfo replaces this object, so callers should read it again after
        /// every lookup.
        /// </summary>
        public Model.ClsGy_DotCheck_Model omodel = new Model.ClsGy_DotCheck_Model();
        ClsCN oCn = new ClsCN();

        public ClsGy_DotCheck_View()
        {
            MvarReportTitle = "点检项目设置";
            MvarItemKey = "Gy_DotCheck";
            // Only active rows appear in the list, and the number and name columns carry aliases
            // as headings.
            SQLName = "Select HItemID,HNumber 点检项目代码,HName 点检项目 from Gy_DotCheck where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The ID is compared inside quotes. No match returns false and leaves omodel as it
                // was.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Each single quote is doubled, e.g. a'b becomes a''b. A null number is sent as an
                // empty string.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? sNumber : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception e1)
            {
                throw e1;
            }

        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="Ds">传入数据集</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Only row 0 is copied. A column missing from the data set throws from the DataRow
                // indexer, and the exception is rethrown.
                omodel = new Model.ClsGy_DotCheck_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]); 
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]); 
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag =ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag =ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e1)
            {
                throw e1;
            }

        }
    }
}

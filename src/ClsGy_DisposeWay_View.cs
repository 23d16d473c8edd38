/*
 * Fetches one Gy_DisposeWay row into the public omodel, either by internal ID or by number. The
 * lookup methods return false on an empty result and otherwise delegate to GetInfo, which fills a
 * freshly created model from row 0. The constructor sets the list query, which shows only rows
 * whose HStopflag is 0, ordered by HItemID.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_DisposeWay_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// A new instance replaces this one on each successful lookup, so earlier references keep
        /// stale values.
        /// </summary>
        public Model.ClsGy_DisposeWay_Model omodel = new Model.ClsGy_DisposeWay_Model();
        ClsCN oCn = new ClsCN();

        public ClsGy_DisposeWay_View()
        {
            MvarReportTitle = "处理方案";
            MvarItemKey = "Gy_DisposeWay";
            // Filters out stopped rows and aliases the number and name columns for display.
            SQLName = "Select HItemID,HNumber 处理方案代码,HName 处理方案 from Gy_DisposeWay where HStopflag=0 Order by HItemID ";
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
                // The ID is compared as a quoted literal. With no match, the method returns false
                // and omodel is not touched.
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
                // Quote doubling keeps the number inside the literal, e.g. a'b becomes a''b. A
                // null number searches for an empty HNumber.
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
                // Reads the first row only. A missing column throws from the DataRow indexer, and
                // the exception goes back to the caller.
                omodel = new Model.ClsGy_DisposeWay_Model();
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
            catch (Exception e1)
            {
                throw e1;
            }

        }
    }
}

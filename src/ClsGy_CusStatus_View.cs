/*
 * Loads one customer-status row from the Gy_CusStatus table into the public omodel field, found
 * either by internal ID or by number. Both lookups run a SELECT, return false when no row comes
 * back, and otherwise pass the data set to GetInfo, which copies the first row into a new model.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_CusStatus_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// GetInfo replaces this object on each successful lookup, so a reference taken earlier
        /// keeps the old values.
        /// </summary>
        public Model.ClsGy_CusStatus_Model omodel = new Model.ClsGy_CusStatus_Model();
        ClsCN oCn = new ClsCN();

        public ClsGy_CusStatus_View()
        {
            MvarReportTitle = "客户状态设置";
            MvarItemKey = "Gy_CusStatus";
            // The list query keeps only rows with HStopflag=0, sorted by HItemID, and renames the
            // number and name columns through aliases.
            SQLName = "Select HItemID,HNumber 客户状态代码,HName 客户状态 from Gy_CusStatus where HStopflag=0 Order by HItemID ";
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
                // The ID is compared as a quoted string literal. When nothing matches, the method
                // returns false and omodel keeps its previous contents.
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
                // Single quotes are doubled so the number stays inside the literal, turning a'b
                // into a''b. A null number concatenates as an empty string, so the query looks for
                // HNumber=''.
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
                // Only row 0 is read. Any listed column missing from the set makes the DataRow
                // indexer throw, and the catch passes that exception on to the caller.
                omodel = new Model.ClsGy_CusStatus_Model();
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

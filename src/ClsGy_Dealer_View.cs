/*
 * Reads one dealer row from Gy_Dealer into the public omodel, looked up by internal ID or by
 * number. Each lookup returns false when its SELECT finds no row; otherwise GetInfo builds a new
 * model from the first row. Unlike the simpler setup views, the model also carries HOfficeID. The
 * constructor's list query shows only rows whose HStopflag is 0.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_Dealer_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// This field is overwritten with a new instance by each successful GetInfo call; it is not
        /// updated in place.
        /// </summary>
        public Model.ClsGy_Dealer_Model omodel = new Model.ClsGy_Dealer_Model();
        ClsCN oCn = new ClsCN();

        public ClsGy_Dealer_View()
        {
            MvarReportTitle = "经销商设置";
            MvarItemKey = "Gy_Dealer";
            // Lists only active rows (HStopflag=0) in HItemID order, with aliased headings for the
            // code and name columns.
            SQLName = "Select HItemID,HNumber 经销商代码,HName 经销商 from Gy_Dealer where HStopflag=0 Order by HItemID ";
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
                // The numeric ID is wrapped in quotes and compared as text. If no row matches, the
                // method returns false without touching omodel.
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
                // Doubles quotes inside the number, e.g. a'b becomes a''b. A null number becomes
                // an empty string in the query.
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
                // Reads only the first row. If a column such as HOfficeID is absent from the set,
                // the DataRow indexer throws and the catch rethrows it.
                omodel = new Model.ClsGy_Dealer_Model();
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
                omodel.HOfficeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HOfficeID"]);
                return true;
            }
            catch (Exception e1)
            {
                throw e1;
            }

        }
    }
}

/*
 * Reads single Gy_GoodsSupplyComp rows into omodel. GetInfoByID and GetInfoByNumber each run a
 * Select * on the table in MvarItemKey and return false when it yields no rows. Otherwise they
 * hand the DataSet to GetInfo, which copies the first row's columns into a fresh model through the
 * ClsPub conversion helpers. SQLName, set in the constructor, lists only active rows (HStopflag=0)
 * ordered by HItemID, with display aliases on the number and name columns.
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
    public class ClsGy_GoodsSupplyComp_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_GoodsSupplyComp_Model omodel = new Model.ClsGy_GoodsSupplyComp_Model();
        public ClsGy_GoodsSupplyComp_View()
        {
            MvarReportTitle = "货代公司设置";
            MvarItemKey = "Gy_GoodsSupplyComp";
            SQLName = "Select HItemID,HNumber 货代公司代码,HName 货代公司 from Gy_GoodsSupplyComp where HStopflag=0 Order by HItemID ";
        }

        private string SqlStr(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization; oCn and the other fields are not released here.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);     //不再调用终结器
        }

        /// <summary>
        /// 在数据库中由ID查询并获取资料
        /// </summary>
        /// <param name="sItemID">资料ID</param>
        /// <returns>查询结果</returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The id is sent as a quoted literal; if several rows came back, GetInfo would
                // still read only the first.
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
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Matches HNumber exactly with stopped rows included, unlike SQLName, so a stopped
                // record can still be loaded by its number.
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
                // A new model is built on each call, so a caller still holding the old omodel
                // reference keeps the previous values; Ds must have a row in its first table, or
                // Rows[0] throws and the catch rethrows.
                omodel = new Model.ClsGy_GoodsSupplyComp_Model();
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
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

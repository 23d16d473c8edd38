/*
 * Loads one Gy_EquipMent row into a new model and defines the query strings for equipment lists.
 * GetInfoByID and GetInfoByNumber each run a Select * and pass the DataSet to GetInfo, which
 * copies the first row's columns into omodel through the ClsPub converters. omodel holds the
 * loaded record only after a true return. A false return means no row matched and leaves omodel as
 * it was.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsGy_EquipMent_View: DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// GetInfo replaces this object on each load, so a reference taken earlier keeps the old
        /// values.
        /// </summary>
        public Model.ClsGy_EquipMent_Model omodel = new Model.ClsGy_EquipMent_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_EquipMent_View()
        {
            MvarReportTitle = "设备设置";
            MvarItemKey = "Gy_EquipMent";
            // Returns only active rows, ordered by ID, with the number and name columns given
            // caption aliases.
            SQLName = "Select HItemID,HNumber 设备代码,HName 设备 from Gy_EquipMent where HStopflag=0 Order by HItemID ";
            // The select, where and order parts are kept in separate strings, each padded with
            // spaces so they can be joined by plain concatenation. The select part returns at most
            // 30 rows.
            SQLNameForDown = " Select top 30 HItemID,HNumber 设备代码,HName 设备 from Gy_EquipMent ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        /// <summary>
        /// Only suppresses finalization. It releases nothing and does not touch oCn.
        /// </summary>
        public void Dispose() { GC.SuppressFinalize(this); }
        /// <summary>
        /// Writes the ID inside quotes, so 12 becomes HItemID='12'.
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                // No row returns false and leaves the previous omodel in place.
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Exact match on HNumber. Unlike HavParentCode in the Ctl class, it also finds stopped
        /// rows.
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Quote(sNumber) + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(oDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Reads only Rows[0], so the caller must pass a DataSet with at least one row in its first
        /// table. Otherwise the indexer throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_EquipMent_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel= ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // The two amount columns, which only this equipment table has, are read as
                // single-precision values.
                omodel.HMadeMoney = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HMadeMoney"]);
                omodel.HStdPay = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HStdPay"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

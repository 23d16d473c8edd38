/*
 * Reads a Gy_Value record into the public omodel field. GetInfoByID and GetInfoByNumber each query
 * the table named by MvarItemKey and return false on an empty result. Otherwise they call GetInfo,
 * which builds a new model from the first row of the first table. SQLName gives the list query:
 * rows that are not stopped, in HItemID order, with renamed columns.
 */
using System;
using System.Data;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsGy_Value_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Value_Model omodel = new ClsGy_Value_Model();
        public ClsGy_Value_View()
        {
            MvarReportTitle = "产值项目设置";
            MvarItemKey = "Gy_Value";
            SQLName = "Select HItemID,HNumber 产值项目代码,HName 产值项目 from Gy_Value where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Suppresses finalization only; no connection is closed.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet oDs = new DataSet();
                // For ID 7 the condition becomes HItemID='7', a quoted literal compared with the
                // column; on no match omodel keeps its earlier values.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDs = new DataSet();
                // Quotes are doubled and null becomes empty; if two rows shared a number, only the
                // first returned row would reach GetInfo.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override Boolean GetInfo(DataSet Ds)
        {
            try
            {
                // Text columns go through isStrNull, IDs and levels through isLong and flags
                // through isBool; a fresh model is built each time and any conversion error is
                // rethrown.
                omodel = new ClsGy_Value_Model();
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
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

/*
 * Loads one Gy_SubsidyItem row into omodel, looked up by HItemID or by HNumber. Both lookups
 * return false when no row matches. Otherwise they hand the DataSet to GetInfo, which copies the
 * first row's columns into a freshly created model, and errors are rethrown. SQLName lists only
 * rows with HStopflag=0, ordered by HItemID, with renamed column headings.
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
    public class ClsGy_SubsidyItem_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_SubsidyItem_Model omodel = new ClsGy_SubsidyItem_Model();
        public ClsGy_SubsidyItem_View()
        {
            MvarReportTitle = "补贴设置";
            MvarItemKey = "Gy_SubsidyItem";
            SQLName = "Select HItemID,HNumber 补贴代码,HName 补贴 from Gy_SubsidyItem where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; oCn and omodel are not released here.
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
                // The ID is compared against a quoted literal, so ID 42 gives HItemID='42', and
                // ClsPub.sExeReturnInfo is passed by reference to the query helper.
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
                // A null number is treated as an empty string, and single quotes are doubled
                // before the lookup.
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
                // A new model replaces omodel on every call, so a reference taken earlier keeps
                // the old values; only row 0 is read even if several rows match.
                omodel = new ClsGy_SubsidyItem_Model();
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

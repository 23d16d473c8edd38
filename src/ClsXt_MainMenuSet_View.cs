/*
 * Fetches one Xt_MainMenuSet menu node into omodel by ID or by number. Both lookups return false
 * if nothing matches. Otherwise they pass the result to GetInfo, which copies the first row,
 * including HShowFlag and HSelFlag, into a new model. SQLName provides the list of active nodes
 * ordered by HItemID.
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
    public class ClsXt_MainMenuSet_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsXt_MainMenuSet_Model omodel = new ClsXt_MainMenuSet_Model();
        public ClsXt_MainMenuSet_View()
        {
            MvarReportTitle = "主菜单设置";
            MvarItemKey = "Xt_MainMenuSet";
            SQLName = "Select HItemID,HNumber 菜单代码,HName 菜单 from Xt_MainMenuSet where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Nothing is released here beyond suppressing finalization.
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
                // The ID is quoted in the SQL; an empty result returns false and leaves omodel as
                // it was, since GetInfo is not reached.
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
                // Single quotes in the number are doubled, and a null number searches for an empty
                // HNumber.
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
                // The model is recreated before filling and only row 0 is read; a missing column
                // or conversion error is rethrown to the caller.
                omodel = new ClsXt_MainMenuSet_Model();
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
                // Besides the fields shared with the other item views, the menu's two display
                // flags are read here.
                omodel.HShowFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HShowFlag"]);
                omodel.HSelFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HSelFlag"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

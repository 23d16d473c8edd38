/*
 * Saves and loads rows of the Gy_Post table, which form a code tree linked through HParentID.
 * ClsGy_Post_Ctl writes from oModel: AddNew inserts a row, and ModifyByID rewrites one and calls
 * h_p_Gy_UpdateNumber with the old and new codes. Both run in one transaction that also clears
 * HEndflag on the parent. HavParentCode checks for a duplicate active code. ClsGy_Post_View loads
 * one row by ID or code and copies it into omodel through GetInfo.
 */
using System;



using System.Data;

using System.Data.SqlClient;

using DBUtility;

using SQLHelper;

using Pub_Class;

using Model;





namespace DAL
{
    public class ClsGy_Post_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Must hold the row's code from before the edit, because ModifyByID passes it to the
        /// renumbering procedure next to the new code.
        /// </summary>
        public string HOldNumber;
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text values go through ClsSqlText.Esc before being quoted, while the numbers and
                // the two flags go in unquoted, so HEndFlag true and HStopflag false become
                // ...,1,0,...
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + ClsSqlText.Esc(oModel.HNumber) + "','" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // For HParentID 7, row 7 gets HEndflag=0 and stops counting as a leaf. Because
                // this shares the transaction with the insert, Commit keeps both changes or the
                // catch undoes both.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw (Err);
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Esc(oModel.HNumber) + "',HName='" + ClsSqlText.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
               //刷新所有下级代码
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);  

                // The procedure called above gets the table name and both codes with a dot added,
                // for example '01.02.' and '01.01.'. This step marks only the new parent as
                // non-leaf, so a former parent keeps HEndflag=0 even when it has no children left.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw (Err);
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Stopped rows don't count, and the row sItemID is skipped, so saving a record
                // with its own unchanged code is not reported as a clash.
                DataSet ChDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ChDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // The first clashing row's ID is left in oModel.HItemID for the caller to
                    // read.
                    oModel.HItemID = Convert.ToInt64(ChDs.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Post_Model oModel = new Model.ClsGy_Post_Model();






        public ClsGy_Post_Ctl()
        {
            MvarItemKey = "Gy_Post";
            MvarReportTitle = "岗位设置";
            oModel = new ClsGy_Post_Model();
        }

    }

public class ClsGy_Post_View : ClsGy_Base_View
{
    public Model.ClsGy_Post_Model omodel = new Model.ClsGy_Post_Model();
    private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();









    public  ClsGy_Post_View()
    {
        MvarReportTitle = "岗位设置";
        MvarItemKey = "Gy_Post";
        SQLName = "Select HItemID,HNumber 岗位代码,HName 岗位 from Gy_Post where HStopflag=0 Order by HItemID ";
        // Drop-down lookups join this text with the WHERE and ORDER BY pieces below, which gives
        // at most 30 active rows sorted by code.
        SQLNameForDown = " Select top 30 HItemID,HNumber 岗位代码,HName 岗位 from Gy_Post ";
        SQLOrderForDown = "  Order by HNumber ";
        SQLWhereForDown = "  where HStopflag=0  ";

    }
    /// <summary>
    /// Only stops the finalizer from running for this object and releases nothing.
    /// </summary>
    public  void Dispose()
    {
        GC.SuppressFinalize(this);
    }
    public override bool GetInfoByID(long sItemID)
    {
        try
        {
            // The ID is quoted, so the database converts the text to compare it with HItemID. A
            // missing row gives false.
            DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
            if (Ds.Tables[0].Rows.Count == 0)
                return false;
            else
                return GetInfo(Ds);
        }
        catch (Exception Err)
        {
            throw Err;
        }
    }
    public override bool GetInfoByNumber(string sNumber)
    {
        try
        {
            // Stopped rows are found here too, and if the code repeats, only the first row
            // returned is loaded.
            DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
            if (Ds.Tables[0].Rows.Count == 0)
                return false;
            else
                return GetInfo(Ds);
        }
        catch (Exception Err)
        {
            throw Err;
        }
    }

    public override bool GetInfo(DataSet Ds)
    {
        try
        {

            // A fresh model each call keeps values from an earlier record from carrying over. Only
            // row 0 is read, so callers check the row count first, as both lookups above do.
            omodel = new Model.ClsGy_Post_Model();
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
        catch (Exception Err)
        {
            throw Err;
        }
    }
}
}

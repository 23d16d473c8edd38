/*
 * Saves and loads rows of the Gy_ProcComm table, which form a code tree linked by HParentID and
 * also carry a numeric HSNo. ClsGy_ProcComm_Ctl inserts or rewrites a row from oModel inside one
 * transaction and clears HEndflag on the parent. On an edit it also runs h_p_Gy_UpdateNumber with
 * the old and new codes. HavParentCode looks for another active row with the same code.
 * ClsGy_ProcComm_View loads one row by ID or code into omodel through GetInfo.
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
    public class ClsGy_ProcComm_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Set this to the code from before the edit, because the renumbering call in ModifyByID
        /// uses it as the old code.
        /// </summary>
        public string HOldNumber;
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HSNo is the tenth column and is written unquoted from its numeric value, so HSNo
                // 5 ends the statement with ...,'remark',5).
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HSNo)  Values('" + ClsSqlText.Esc(oModel.HNumber) + "','" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "'," + oModel.HSNo.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Clearing the parent's HEndflag sits in the same transaction as the insert, so
                // Commit keeps both changes and the catch rolls both back.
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

                // Every field, HSNo included, is rewritten, so oModel must hold the whole record
                // and not just the changed values.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Esc(oModel.HNumber) + "',HName='" + ClsSqlText.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HSNo=" + oModel.HSNo.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
               //刷新所有下级代码
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);  

                // Runs after the renumbering call, which receives the table name and both codes
                // with a dot appended, such as '02.' and '03.'. Only the parent named by the new
                // HParentID is marked non-leaf.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Rolls back on any error before throwing it again.
                oCn.RollBack();
                throw (Err);
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // A code held only by stopped rows, or by the row sItemID itself, does not count
                // as taken.
                DataSet ChDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ChDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // On a clash, the first matching ID is kept in oModel.HItemID.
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
        public Model.ClsGy_ProcComm_Model oModel = new Model.ClsGy_ProcComm_Model();






        public ClsGy_ProcComm_Ctl()
        {
            MvarItemKey = "Gy_ProcComm";
            MvarReportTitle = "委外工序设置";
            oModel = new ClsGy_ProcComm_Model();
        }

    }

public class ClsGy_ProcComm_View : ClsGy_Base_View
{
    public Model.ClsGy_ProcComm_Model omodel = new Model.ClsGy_ProcComm_Model();
    private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();









    public  ClsGy_ProcComm_View()
    {
        MvarReportTitle = "委外工序设置";
        MvarItemKey = "Gy_ProcComm";
        SQLName = "Select HItemID,HNumber 委外工序代码,HName 委外工序 from Gy_ProcComm where HStopflag=0 Order by HItemID ";

    }
    /// <summary>
    /// Frees no resources and only suppresses finalization.
    /// </summary>
    public  void Dispose()
    {
        GC.SuppressFinalize(this);
    }
    public override bool GetInfoByID(long sItemID)
    {
        try
        {
            // The ID goes in as quoted text and is converted by the database for the comparison.
            // An empty result gives false.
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
            // Has no HStopflag filter, and when a code repeats, the first row returned is the one
            // loaded.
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

            // Starts from a new model so nothing from a previous record remains. Row 0 must exist,
            // which both lookups check before calling.
            omodel = new Model.ClsGy_ProcComm_Model();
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
            // Read with the same ClsPub.isLong helper as HParentID and HLevel, to match the
            // unquoted numeric value the Ctl class writes.
            omodel.HSNo = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSNo"]);

            return true;
        }
        catch (Exception Err)
        {
            throw Err;
        }
    }
}
}

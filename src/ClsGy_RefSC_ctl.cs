using System;



using System.Data;

using System.Data.SqlClient;

using DBUtility;

using SQLHelper;

using Pub_Class;

using Model;





namespace DAL
{
#if false // a repeat of ClsSqlText.Esc (ClsGy_Process_Ctl.cs), kept out of the build
    internal static class ClsSqlText
    {
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null value becomes an empty string, so it is stored as ''
        /// rather than NULL.
        /// </summary>
        public static string Esc(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }
#endif

    /// <summary>
    /// Writes purchase-method records to the Gy_PoStockStyle table. It fills the table name in the
    /// constructor and reads the fields from oModel.
    /// </summary>
    public class ClsGy_PoStockStyle_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + ClsSqlText.Esc(oModel.HNumber) + "','" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Having a child makes the parent non-leaf. This runs in the same transaction as
                // the insert, so a failure in either statement leaves neither change.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Undoes the partial work on any failure, then throws the same exception again to
                // the caller.
                oCn.RollBack();
                throw (Err);
            }
        }
        /// <summary>
        /// HOldNumber must hold the code from before the edit, because the renumbering step uses it
        /// to find the child codes.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Esc(oModel.HNumber) + "',HName='" + ClsSqlText.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
               //刷新所有下级代码
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);  

                // Runs after the update so the parent named by the new HParentID is marked
                // non-leaf. The old parent keeps HEndflag=0 even if it now has no children.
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
                // Only records that are not stopped count as duplicates, and the record itself is
                // left out by ID, so an unchanged code still passes on edit. When there is a
                // clash, the clashing ID is left in oModel.HItemID.
                DataSet ChDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ChDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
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
        public Model.ClsGy_PoStockStyle_Model oModel = new Model.ClsGy_PoStockStyle_Model();






        public ClsGy_PoStockStyle_Ctl()
        {
            MvarItemKey = "Gy_PoStockStyle";
            MvarReportTitle = "采购方式设置";
            oModel = new ClsGy_PoStockStyle_Model();
        }

    }

public class ClsGy_PoStockStyle_View : ClsGy_Base_View
{
    public Model.ClsGy_PoStockStyle_Model omodel = new Model.ClsGy_PoStockStyle_Model();
    private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();









    public  ClsGy_PoStockStyle_View()
    {
        ViewNameForWeb = "h_v_Gy_PoStockStyle_ForWeb";
        MvarReportTitle = "采购方式设置";
        MvarItemKey = "Gy_PoStockStyle";
        SQLName = "Select HItemID,HNumber 采购方式代码,HName 采购方式 from Gy_PoStockStyle where HStopflag=0 Order by HItemID ";
        // Drop-down lookups are limited to 30 rows, built as this text plus the WHERE and ORDER BY
        // pieces below.
        SQLNameForDown = " Select top 30 HItemID,HNumber 采购方式代码,HName 采购方式 from Gy_PoStockStyle ";
        SQLOrderForDown = "  Order by HNumber ";
        SQLWhereForDown = "  where HStopflag=0  ";

    }
    public  void Dispose()
    {
        GC.SuppressFinalize(this);
    }
    public override bool GetInfoByID(long sItemID)
    {
        try
        {
            // The ID is quoted as text here. SQL Server converts it when comparing with HItemID.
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
            // If several records share the code, only the first row returned is loaded.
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

    /// <summary>
    /// Reads only the first row of the first table. Callers must make sure that row exists. A fresh
    /// model is created each time, so nothing is left over from an earlier read.
    /// </summary>
    public override bool GetInfo(DataSet Ds)
    {
        try
        {

            omodel = new Model.ClsGy_PoStockStyle_Model();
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

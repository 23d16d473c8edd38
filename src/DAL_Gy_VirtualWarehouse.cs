/*
 * Keeps the Gy_VirtualWarehouse table, whose rows form a tree through HParentID and carry contact,
 * owner and HSPFlag fields. The controller builds INSERT and UPDATE text from its public oModel.
 * Each write runs with an update that sets HEndflag=0 on the parent, in one transaction on its
 * ClsCN connection, and the controller rolls back and rethrows on failure. ModifyByID also needs
 * HOldNumber to hold the number from before the edit, for the renumbering procedure. The view
 * loads one row into omodel by id or by number and sets the SQL fragments for the list and
 * drop-down lookups.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;


namespace DAL
{
    #region 虚仓仓库设置
    /// <summary>
    /// Write side: callers fill oModel, set HOldNumber before an edit, and then call AddNew,
    /// ModifyByID or UPDateSPFlag.
    /// </summary>
    public class ClsGy_VirtualWarehouse_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Single connection for this instance; the statements run on it between BeginTran and
        /// Commit or RollBack are grouped as one unit.
        /// </summary>
        private ClsCN   oCn  = new ClsCN();
        public ClsGy_VirtualWarehouse_Model oModel = new ClsGy_VirtualWarehouse_Model();
        public string HOldNumber;

        public ClsGy_VirtualWarehouse_Ctl()
        {

            MvarItemKey = "Gy_VirtualWarehouse";
            MvarReportTitle = "虚仓仓库设置";
            oModel = new ClsGy_VirtualWarehouse_Model();

        }
        #region AddNew AddNewME AddNewSP          
        /// <summary>
        /// Inserts oModel as a new row, with HSPFlag and the other booleans written as 1 or 0, and
        /// then sets HEndflag=0 on the row whose HItemID equals HParentID. Both statements commit
        /// together or roll back together. HMakeTime is not written here.
        /// </summary>
        public override bool AddNew()
        {
            try
            {

                oCn.BeginTran();

                oCn.RunProc("Insert into " + MvarItemKey
                    + "  (HNumber,HName,HShortNumber,HParentID,HLevel,HEndFlag,"
                    + "HStopflag,HRemark,HHelpCode,HUseFlag,HMakeEmp,HEmpID,"
                    + "HAddress,HPhone,HSPFlag,HVirtualSPGroupID) "
                    + " Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + ","
                    + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "'"
                    + ",'" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HUseFlag) + "','" + ClsSqlText.Quote(oModel.HMakeEmp) + "'," + oModel.HEmpID.ToString() + ",'" + ClsSqlText.Quote(oModel.HAddress) + "'"
                    + ",'" + ClsSqlText.Quote(oModel.HPhone) + "'," + Convert.ToString(oModel.HSPFlag ? 1 : 0) + "," + oModel.HVirtualSPGroupID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // A row that now has a child is no longer a leaf. When HParentID matches no row,
                // this update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;

            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }
        #endregion
       
        #region Modify 
        /// <summary>
        /// Inside one transaction it rewrites every editable column of row sItemID from oModel. It
        /// then calls h_p_Gy_UpdateNumber with the new and old numbers and marks the new parent as
        /// non-leaf.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                ",HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "',HUseFlag='" + ClsSqlText.Quote(oModel.HUseFlag) + "',HMakeEmp='" + ClsSqlText.Quote(oModel.HMakeEmp) + "',HEmpID=" + oModel.HEmpID.ToString() +
                ",HAddress='" + ClsSqlText.Quote(oModel.HAddress) + "',HPhone='" + ClsSqlText.Quote(oModel.HPhone) + "',HSPFlag=" + Convert.ToString(oModel.HSPFlag ? 1 : 0) + ",HVirtualSPGroupID=" + oModel.HVirtualSPGroupID.ToString()+
                ",HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Each number gets a trailing dot, so HNumber 02.01 with HOldNumber 02 sends
                // '02.01.' and '02.'. A null HOldNumber sends only '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Undoes all three statements, so a failed edit leaves the row, its number and the
                // parent flag unchanged, and then rethrows.
                oCn.RollBack();
                throw err;
            }
        }
        #endregion

        #region HavParentCode
        /// <summary>
        /// Looks for a row other than sItemID that has the number sCode and HEndflag=0, meaning a
        /// row already marked non-leaf; unlike the other tables, this filters on HEndflag and not
        /// on HStopflag. On a match it writes the first row's HItemID into oModel.HItemID and
        /// returns true.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet olDataCn;
                olDataCn = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HEndflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (olDataCn.Tables[0].Rows.Count == 0) return false; else
                {
                    oModel.HItemID = Convert.ToInt64(olDataCn.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion

        #region UPDateSPFlag
        /// <summary>
        /// Sets HSPFlag=1 on row sItemID outside any transaction that this class starts. It returns
        /// true whether or not a row matched, so only an exception signals failure, and the DataSet
        /// that comes back is discarded.
        /// </summary>
        public bool UPDateSPFlag(Int64 sItemID)
        {
            try
            {
                oCn.RunProcReturn("update " + MvarItemKey +" set HSPFlag=1 Where HItemID=" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion
    }
    #endregion

    #region 虚仓仓库设置
    /// <summary>
    /// Read side: it loads one row into omodel and sets the SQL fragments for the full list
    /// (SQLName) and for the drop-down of up to 30 rows.
    /// </summary>
    public class ClsGy_VirtualWarehouse_View : ClsGy_Base_View
    {
        public ClsGy_VirtualWarehouse_Model omodel = new ClsGy_VirtualWarehouse_Model();
        private ClsCN oCn = new ClsCN();
        public ClsGy_VirtualWarehouse_View()
        {
            ViewNameForWeb = "h_v_Gy_VirtualWarehouse_ForWeb";
            MvarReportTitle = "虚仓仓库设置";
            MvarItemKey = "Gy_VirtualWarehouse";
            // SQLName carries its own WHERE and ORDER BY, so a filter appended to it would land
            // after the ORDER BY.
            SQLName = "Select HItemID,HNumber 虚仓仓库代码,HName 虚仓仓库名称 from Gy_VirtualWarehouse where HStopflag=0 Order by HItemID ";
            // The drop-down query is split into three parts; joined in order with SQLWhereForDown
            // and SQLOrderForDown, they return at most 30 non-stopped rows sorted by number.
            SQLNameForDown = " Select top 30 HItemID,HNumber 仓库代码,HName 仓库 from Gy_VirtualWarehouse ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";


        }
        /// <summary>
        /// Only suppresses finalization; it releases no connection or other resource itself.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Returns false and leaves omodel untouched when no row has this id; otherwise GetInfo
        /// fills omodel.
        /// </summary>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {

                DataSet olDataCn;
                olDataCn = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (olDataCn.Tables[0].Rows.Count == 0) return false; else
                {
                    return GetInfo(olDataCn);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Matches HNumber exactly; when the number is duplicated, the first row in the result is
        /// used.
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                DataSet olDataCn;
                olDataCn = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Quote(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (olDataCn.Tables[0].Rows.Count == 0) return false; else
                {
                    return GetInfo(olDataCn);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// Unlike the other views, this one reads columns with direct conversions. A DBNull in
        /// HItemID, HParentID, HLevel, HEmpID, HVirtualSPGroupID, HMakeTime or any of the three
        /// bool columns throws, and the catch rethrows it. Text columns become "" for DBNull and
        /// are then trimmed.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_VirtualWarehouse_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HUseFlag = DS.Tables[0].Rows[0]["HUseFlag"].ToString().Trim();
                // HMakeTime is only read here; neither AddNew nor ModifyByID in this file writes
                // it.
                omodel.HMakeTime = Convert.ToDateTime(DS.Tables[0].Rows[0]["HMakeTime"]);
                omodel.HMakeEmp = DS.Tables[0].Rows[0]["HMakeEmp"].ToString().Trim();
                omodel.HEmpID = Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HAddress = DS.Tables[0].Rows[0]["HAddress"].ToString().Trim();
                omodel.HPhone = DS.Tables[0].Rows[0]["HPhone"].ToString().Trim();
                omodel.HSPFlag = (bool)DS.Tables[0].Rows[0]["HSPFlag"];
                omodel.HVirtualSPGroupID = Convert.ToInt64(DS.Tables[0].Rows[0]["HVirtualSPGroupID"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

    }
    #endregion
}

/*
 * Keeps the Gy_VirtualStockPlace table, whose rows form a tree through HParentID, with a
 * controller that writes and a view that reads. The controller builds INSERT or UPDATE text from
 * its public oModel. It runs that text together with a step that clears HEndflag on the parent,
 * and both commit or roll back as one unit. The view loads a single row into its omodel by id or
 * by number. RefreshViewByWh shows a picker filtered by warehouse and copies the chosen row's id,
 * number and name into oModel. Text values pass through ClsSqlText.Quote before they are embedded,
 * and numbers and flags are written as plain digits.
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
    #region 虚仓仓位设置
    /// <summary>
    /// Write side for the table named by MvarItemKey: callers fill oModel, set HOldNumber before
    /// ModifyByID, and then call the write methods.
    /// </summary>
    public class ClsGy_VirtualStockPlace_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection shared by every method of this instance; the statements run between BeginTran
        /// and Commit or RollBack on it are grouped as one unit.
        /// </summary>
        private ClsCN   oCn  = new ClsCN();
        public ClsGy_VirtualStockPlace_Model oModel = new ClsGy_VirtualStockPlace_Model();
        /// <summary>
        /// Number the row had before editing, which ModifyByID passes to h_p_Gy_UpdateNumber. If it
        /// is left null, Quote returns null, concatenation treats that as empty, and the argument
        /// becomes just ".".
        /// </summary>
        public string HOldNumber;

        public ClsGy_VirtualStockPlace_Ctl()
        {

            // MvarItemKey is also the table name in every statement built below, so it must match
            // the database table exactly.
            MvarItemKey = "Gy_VirtualStockPlace";
            MvarReportTitle = "虚仓仓位设置";
            oModel = new ClsGy_VirtualStockPlace_Model();
        }
        #region AddNew   
        /// <summary>
        /// Inserts oModel as a new row and then marks its parent as no longer a leaf. Booleans
        /// become 1 or 0, so HEndFlag=true and HStopflag=false are written as ...,1,0,... in the
        /// VALUES list. Any failure rolls back both statements and rethrows, and success always
        /// returns true.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HVirtualSPGroupID,HStandard)  Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "'," + oModel.HVirtualSPGroupID.ToString() + "," + ClsPub.BoolToString(oModel.HStandard) + ")", ref ClsPub.sExeReturnInfo);
                // Runs after the insert inside the same transaction, so a parent that gains a
                // child gets HEndflag=0. With HParentID=5, row 5 is updated; an HParentID that
                // matches no row updates nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Undoes the insert and the parent update before the exception goes up, so a
                // failed add leaves neither change behind.
                oCn.RollBack();
                throw err;
            }
        }
        #endregion

        #region Modify 
        /// <summary>
        /// Overwrites every editable column of row sItemID from oModel, calls the renumbering
        /// procedure, and flags the new parent, all in one transaction. The row is chosen by
        /// sItemID, not by oModel.HItemID.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                    ",HVirtualSPGroupID=" + oModel.HVirtualSPGroupID.ToString() +
                    ",HStandard=" + ClsPub.BoolToString(oModel.HStandard) +
                   ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID.ToString(), ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot: a new number 01.02 and an HOldNumber of 01.01
                // are sent as '01.02.' and '01.01.'. This call runs after the row update, within
                // the same transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // If the edit moved the row under a different parent, that parent now has a child
                // and is set to non-leaf. The HEndflag of the old parent is left as it was.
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

        #region HavParentCode
        /// <summary>
        /// Returns true when another non-stopped row, with an HItemID other than sItemID, already
        /// has the number sCode. As a side effect it stores that row's HItemID in oModel.HItemID,
        /// and with several matches only the first returned row is used.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet olDataCn;
                olDataCn = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);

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
    }
    #endregion

    #region 虚仓仓位设置
    /// <summary>
    /// Read side for the same table: it fills its own omodel from the database and sets the SQL
    /// fragments SQLName, SQLList, SQLWhere and SQLOrder.
    /// </summary>
    public class ClsGy_VirtualStockPlace_View : ClsGy_Base_View
    {
        public ClsGy_VirtualStockPlace_Model omodel = new ClsGy_VirtualStockPlace_Model();
        private ClsCN oCn = new ClsCN();
        public ClsGy_VirtualStockPlace_View()
        {
            MvarReportTitle = "虚仓仓位设置";
            MvarItemKey = "Gy_VirtualStockPlace";
            // SQLName already ends in a WHERE clause, so anything put into SQLWhere must start
            // with "and", as RefreshViewByWh does. RefreshViewByWh reads its first three columns
            // by position.
            SQLName = "Select HItemID,HNumber 虚仓仓位代码,HName 虚仓仓位 from h_v_Gy_VirtualStockPlace where HStopflag=0 ";
            SQLList = "Select * from " + MvarItemKey + " ";
            SQLWhere = " ";
            SQLOrder = " order by hnumber ";
           
        }
        /// <summary>
        /// Only suppresses finalization; it releases no connection or other resource itself.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Loads the row whose id is sItemID into omodel. When no row matches it returns false and
        /// leaves omodel unchanged.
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
        /// Works like GetInfoByID but matches HNumber exactly; if several rows share the number,
        /// GetInfo takes whichever comes first in the result.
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
        /// Replaces omodel with a new instance and copies the first row of the first table into it
        /// through the ClsPub converters. It expects at least one row, which both callers check
        /// first.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_VirtualStockPlace_Model();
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
                omodel.HVirtualSPGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HVirtualSPGroupID"]);
                omodel.HStandard = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStandard"]);
           
               
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        #region RefreshViewByWh
        /// <summary>
        /// Shows a modal picker of non-stopped rows whose HWhID equals the argument, ordered by
        /// number. On OK it copies the current row's id, number and name into oModel. Returns false
        /// when the query gives null or no rows, when the dialog is not confirmed with OK, or when
        /// no row is current. SQLWhere keeps the warehouse filter after the call.
        /// </summary>
        public bool RefreshViewByWh(Int64 HWhID)
        {
            try
            {
                Pub_Control.frmHlpInfo_View frmV = new Pub_Control.frmHlpInfo_View();
                SQLWhere = " and HWhID=" + HWhID.ToString();
                // For HWhID=3 this gives SQLName + " and HWhID=3" + " order by hnumber ", which
                // extends the WHERE clause already in SQLName.
                string sSQL = SQLName + SQLWhere + SQLOrder;
                frmV.sTitle = MvarReportTitle;
                frmV.sBill = MvarItemKey;
                frmV.txtFindInfo.Text = WherePart;
                DataSet olD;
                ClsSqlHelper oHelper = new ClsSqlHelper();
                olD = oHelper.RunProcReturn(sSQL, MvarItemKey);
                if (olD == null || olD.Tables[0].Rows.Count == 0)
                {
                    return false;

                }

                frmV.grdShow.DataSource = olD.Tables[0].DefaultView;
                olD.Dispose();
                olD = null;
                frmV.grdShow.SuspendLayout();
                // Column 0 is HItemID; it is hidden from view but still read back below as the
                // selected id.
                frmV.grdShow.Columns[0].Visible = false;
                frmV.ShowDialog();
                // These positions follow SQLName's column order (0 HItemID, 1 number, 2 name), so
                // a change to that SELECT needs a change here too.
                int HNumberPos = 1, HNamePos = 2;
                if (frmV.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    if (frmV.grdShow.CurrentRow == null)
                    {
                        return false;
                    }
                    
                    // Only the id, number and name are set; every other field of the new oModel
                    // keeps its default.
                    oModel = new ClsGy_VirtualStockPlace_Model();
                    oModel.HItemID = ClsPub.isLong(frmV.grdShow.Rows[frmV.grdShow.CurrentRow.Index].Cells[0].Value);
                    oModel.HNumber = ClsPub.isStrNull(frmV.grdShow.Rows[frmV.grdShow.CurrentRow.Index].Cells[HNumberPos].Value);
                    oModel.HName = ClsPub.isStrNull(frmV.grdShow.Rows[frmV.grdShow.CurrentRow.Index].Cells[HNamePos].Value);

                    
                    
                }
                else
                {
                    return false;
                }
                frmV.Dispose();
                frmV = null;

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
}

/*
 * Reads stock-place records from the Gy_StockPlace table and lets the user pick one place of a
 * warehouse. GetInfoByID and GetInfoByNumber query through the private oCn and return false on no
 * match. Otherwise GetInfo builds omodel from the first row, including HSPGroupID and HStandard.
 * RefreshViewByWh runs a separate query that adds a warehouse filter to the list query. It shows
 * the rows in a dialog and copies the chosen row into oModel, a different field from omodel. The
 * constructor sets the list query, its ordering and a shorter query split into pieces.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
using Pub_Control;

namespace DAL
{
    public class ClsGy_StockPlace_View : ClsGy_Base_View
    {
        public ClsGy_StockPlace_Model omodel = new ClsGy_StockPlace_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_StockPlace_View()
        {            
            MvarReportTitle = "仓位设置";
            MvarItemKey = "Gy_StockPlace";
            // The order stands in SQLOrder, so that RefreshViewByWh's " and HWhID=..." follows the where clause.
            SQLName = "select HItemID,HNumber 库位代码,HName 库位 from Gy_StockPlace where HStopflag=0 ";
            SQLOrder = " Order by HItemID";
            // The shorter list's select caps the result at 30 rows and orders by HNumber; its
            // filter and ordering are kept in separate fields.
            SQLNameForDown = " Select top 30 HItemID,HNumber 仓位代码,HName 仓位 from Gy_StockPlace ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
       
        public void Dispose()
        {
            // Only suppresses finalization of this object; oCn is not touched.
            System.GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes, e.g. O'Neil becomes O''Neil; null stays null and becomes ''
            // once concatenated into a query.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is quoted, e.g. 9 becomes HItemID='9'; return information goes into
                // ClsPub.sExeReturnInfo.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(oDs));
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // With duplicate numbers, the first returned row is the one loaded.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(oDs));
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is created first; HSPGroupID and HStandard must be present in the
                // result, or the DataRow indexer throws.
                omodel = new ClsGy_StockPlace_Model();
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
                omodel.HSPGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPGroupID"]);
                omodel.HStandard = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStandard"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
		#region  RefreshViewByWh
        /// <summary>
        /// Returns true only when the user confirms the dialog with a current row; an empty result,
        /// cancelling, or confirming with no row selected all return false.
        /// </summary>
        public bool RefreshViewByWh(long HWhID)
        {
            try
            {
                frmHlpInfo_View o = new frmHlpInfo_View();

                // SQLWhere is a field, so this filter stays set after the call; with HWhID 4 the
                // query reads "...where HStopflag=0  and HWhID=4 Order by HItemID".
                SQLWhere = " and HWhID=" + HWhID.ToString();
                String S = SQLName + SQLWhere + SQLOrder;
                o.sTitle = MvarReportTitle;
                o.sBill = MvarItemKey;
                // The base class's WherePart becomes the dialog's initial find text.
                o.txtFindInfo.Text = WherePart;
                DataSet ds;
                ClsSqlHelper CSq = new ClsSqlHelper();
                // The query runs through a new ClsSqlHelper rather than oCn; a null or empty
                // result returns false before the dialog is shown.
                ds = CSq.RunProcReturn(S, MvarItemKey);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    o.grdShow.DataSource = ds.Tables[0].DefaultView;
                    ds.Dispose();
                    ds = null;
                }
                o.grdShow.SuspendLayout();
                // Column 0 is HItemID: it is hidden in the grid but still read after the dialog
                // closes.
                o.grdShow.Columns[0].Visible = false;

                // ShowDialog blocks until the user closes the dialog, and OKTag then tells whether
                // the choice was confirmed.
                o.ShowDialog();
                // Cell indexes 0, 1 and 2 follow the column order of SQLName: HItemID, place
                // number and place name.
                int n0 = 0, n1 = 1, n2 = 2;
                if (o.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    if (o.grdShow.CurrentRow == null)
                    {
                        return false;
                    }
                    // Only the ID, number and name are set; every other field keeps the new
                    // model's defaults, and omodel is left unchanged.
                    oModel = new Model.ClsGy_StockPlace_Model();
                    oModel.HItemID = ClsPub.isLong(o.grdShow.Rows[o.grdShow.CurrentRow.Index].Cells[n0].Value);
                    oModel.HNumber = ClsPub.isStrNull(o.grdShow.Rows[o.grdShow.CurrentRow.Index].Cells[n1].Value);
                    oModel.HName = ClsPub.isStrNull(o.grdShow.Rows[o.grdShow.CurrentRow.Index].Cells[n2].Value);
                }
                else
                    return false;

                o.Dispose();
                o = null;
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        #endregion
    }
}

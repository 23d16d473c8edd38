/*
 * Loads Gy_StockPlace rows into models and offers a pick list filtered by warehouse. The lookups
 * by ID and by code run a query and hand the DataSet to GetInfo, which copies only the first row
 * into a new omodel. RefreshViewByWh builds a filtered list from SQLName and shows it in a
 * frmHlpInfo_View dialog. When the user confirms a row, it puts that row's ID, code and name into
 * oModel. The constructor sets the SQL texts that the list and dropdown queries use.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Pub_Control;
using Model;
using DBUtility;
using System.Data.SqlClient ;
namespace DAL
{
	public class ClsGy_StockPlace_View : ClsGy_Base_View
	{
        public Model.ClsGy_StockPlace_Model omodel = new ClsGy_StockPlace_Model();
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Doubles single quotes, e.g. O'Neil becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public ClsGy_StockPlace_View()
        {
            MvarReportTitle = "仓位设置";
            MvarItemKey = "Gy_StockPlace";

            // Column order matters: RefreshViewByWh hides column 0 and reads cells 0, 1 and 2 as
            // ID, code and name, and it splices its filter in front of the exact text ' Order by
            // HItemID '.
            SQLName = "Select HItemID,HNumber 仓位代码,HName 仓位 from Gy_StockPlace where HStopflag=0 Order by HItemID ";
            // The top-30 dropdown query is kept in three pieces: the select, the where (active
            // rows only) and the order (by code).
            SQLNameForDown = " Select top 30 HItemID,HNumber 仓位代码,HName 仓位 from Gy_StockPlace ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        /// <summary>
        /// Only suppresses finalization; nothing is released.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
		#region  GetInfoByID
		public override Boolean GetInfoByID(long sItemID)
		{
			try
			{
				DataSet Ds;
				Ds = oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID.ToString() +"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (Ds.Tables[0].Rows.Count ==0)
					return false;
				return GetInfo(Ds);
			}
			catch(Exception Err)
			{
				throw Err;
			}
		}
		#endregion
		#region  GetInfoByNumber
		public override Boolean GetInfoByNumber(String sNumber)
		{
			try
			{
				DataSet Ds;
				Ds = oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlText(sNumber) +"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (Ds.Tables[0].Rows.Count ==0)
					return false;
				return GetInfo(Ds);
			}
			catch(Exception Err)
			{
				throw Err;
			}
		}
        #endregion
		#region  GetInfo
		public override Boolean GetInfo(DataSet Ds)
		{
			try
			{
				// A fresh model on each call, so fields from an earlier record never carry over.
				omodel = new ClsGy_StockPlace_Model();
				omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				omodel.HSPGroupID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPGroupID"]);
                omodel.HStandard = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStandard"]);
				return true;
			}
			catch(Exception Err)
			{
				throw Err;
			}
		}
		#endregion
		#region  RefreshViewByWh
        public bool RefreshViewByWh(long HWhID)
        {
            try
            {
                frmHlpInfo_View o = new frmHlpInfo_View();

                // Example: with HWhID 5 the text becomes '... where HStopflag=0  and HWhID=5 Order
                // by HItemID ' followed by SQLOrder. If SQLName no longer contains ' Order by
                // HItemID ', the Replace does nothing and the warehouse filter is dropped.
                // SQLWhere stays set on the object after the call.
                SQLWhere = " and HWhID=" + HWhID.ToString();
                String S = SQLName.Replace(" Order by HItemID ", SQLWhere + " Order by HItemID ") + SQLOrder;
                o.sTitle = MvarReportTitle;
                o.sBill = MvarItemKey;
                o.txtFindInfo.Text = WherePart;
                DataSet ds;
                ClsSqlHelper CSq = new ClsSqlHelper();
                ds = CSq.RunProcReturn(S, MvarItemKey);
                // A null or empty result returns false without showing the dialog.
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
                o.grdShow.Columns[0].Visible = false;

                o.ShowDialog();
                // Cancelling, or confirming with no current row, returns false and leaves oModel
                // unchanged.
                if (o.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    if (o.grdShow.CurrentRow == null)
                    {
                        return false;
                    }
                    // The pick goes into oModel, a different field from the omodel that GetInfo
                    // fills.
                    oModel = new Model.ClsGy_StockPlace_Model();
                    oModel.HItemID = ClsPub.isLong(o.grdShow.Rows[o.grdShow.CurrentRow.Index].Cells[0].Value);
                    oModel.HNumber = ClsPub.isStrNull(o.grdShow.Rows[o.grdShow.CurrentRow.Index].Cells[1].Value);
                    oModel.HName = ClsPub.isStrNull(o.grdShow.Rows[o.grdShow.CurrentRow.Index].Cells[2].Value);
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

/*
 * Loads stock place records from the h_v_IF_StockPlace view into omodel, and lets the user pick a
 * stock place of one warehouse from a dialog. The single-key lookups, and the overloads that add
 * an HWHID condition, each run one select through oCn. On a non-empty result they call GetInfo,
 * which copies the first row, including the group and warehouse fields, into a fresh
 * ClsGy_StockPlace_Model. RefreshViewByWh works separately: it queries h_v_IF_StockPlaceByWH with
 * another helper, shows frmHlpInfo_View, and on OK writes the chosen row into the base class's
 * oModel rather than omodel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;
using SQLHelper;
using System.Windows.Forms;
namespace DAL
{

	/// <summary>
	/// 数据访问类:ClsIF_StockPlace_View
	/// </summary>
	public partial class ClsIF_StockPlace_View : ClsGy_Base_View
	{
		
		#region  BasicMethod
		public ClsGy_StockPlace_Model omodel = new ClsGy_StockPlace_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		
		public ClsIF_StockPlace_View()
		{	
			MvarReportTitle = "仓位设置";
			MvarItemKey = "h_v_IF_StockPlace";
			SQLName = "Select HItemID,HNumber 仓位代码,HName 仓位 from h_v_IF_StockPlace where HStopflag=0 Order by HItemID ";
			SQLList = "Select * from " + MvarItemKey + " ";
 
			SQLNameForDown = " Select top 30 HItemID,HNumber 仓位代码,HName 仓位 from h_v_IF_StockPlace ";
            SQLOrderForDown = "  Order by HNumber ";
			SQLWhereForDown = "  where HStopflag=0  ";
		}
		
		public void Dispose()
		{
            System.GC.SuppressFinalize(this);
		}


		/// <summary>
		/// 根据ID获取单据信息
		/// </summary>
		/// <param name="sItemID"></param>
		/// <returns></returns>
		public override bool GetInfoByID(long sItemID)
		{
            try
            {
                string sql = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'";
                DataSet DS = oCn.RunProcReturn(sql, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception er)
            {
               throw er;
            }
		}


        /// <summary>
        /// 根据编号获取单据信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                string sql = "Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'";
                DataSet DS = oCn.RunProcReturn(sql, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception er)
            {
                throw er;
            }
        }


 		/// <summary>
		/// 根据ID和仓库内码获取单据信息
		/// </summary>
		/// <param name="sItemID"></param>
        /// <param name="sHWHID"></param>
        /// <returns></returns>
        public bool GetInfoByID(long sItemID, long sHWHID)
        {
            try
            {
                // Both ids are longs and are written without quotes, for example HItemID=5 and
                // HWHID=2. Because of the warehouse condition, a stock place id stored under
                // another warehouse returns false.
                string sql = "Select * from " + MvarItemKey + " Where HItemID=" + sItemID + " and HWHID=" + sHWHID + "";
                DataSet DS = oCn.RunProcReturn(sql, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// 根据编号和仓库内码获取单据信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <param name="sHWHID"></param>
        /// <returns></returns>
        public bool GetInfoByNumber(string sNumber, long sHWHID)
        {
            try
            {
                // The number is quoted as in the single-argument overload, and the warehouse id is
                // added without quotes; number A1 with warehouse 2 gives HNumber='A1' and HWHID=2.
                string sql = "Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "' and HWHID=" + sHWHID + "";
                DataSet DS = oCn.RunProcReturn(sql, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

		/// <summary>
		/// 根据数据集获取单据信息
		/// </summary>
		/// <param name="DS"></param>
		/// <returns></returns>
		public override bool GetInfo (DataSet DS )
		{    		
				try
				{
					// A new model per call keeps values of the previous record out of this one. A
					// missing column or a null HItemID throws before return true is reached.
					omodel=new ClsGy_StockPlace_Model();

					omodel.HItemID = System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
 					omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
 					omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
 					omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
 					omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
 					omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
 					omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
 					omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
 					omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
 					omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
 					omodel.HSPGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSPGroupID"]);
 					omodel.HWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWHID"]);
 					// HWhNumber and HWhName come from the view row itself, so no separate
 					// warehouse lookup is made.
 					omodel.HWhNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HWhNumber"]);
 					omodel.HWhName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HWhName"]);
					
					return true;
				}
                catch (Exception e)
                {
                    throw e;
                }
		}
	
		#endregion  BasicMethod
	}
	
    public partial class ClsIF_StockPlace_View : ClsGy_Base_View
    {
    	
        /// <summary>
        /// 根据仓库内码显示选取特定仓位
        /// </summary>
        /// <param name="sWHID"></param>
        /// <returns></returns>
        public bool RefreshViewByWh(long sWHID)
        {
            try
            {
                frmHlpInfo_View frmFind = new frmHlpInfo_View();

                // Lists only the given warehouse's stock places, with no HStopflag filter, ordered
                // by number. The order of the selected columns defines the indices 0, 1 and 2 used
                // after the dialog closes.
                string SQL = "Select HitemID,HNumber 仓位代码,HName 仓位 from h_v_IF_StockPlaceByWH where  HWhID=" + sWHID + "" +
                    "  Order by HNumber ";

                frmFind.sTitle = MvarReportTitle;
                frmFind.sBill = MvarItemKey;
                // The base class's WherePart becomes the starting text of the dialog's find box.
                frmFind.txtFindInfo.Text = WherePart;

                DataSet DS;
                // This local ClsSqlHelper hides the oCn field inside this method. Its
                // RunProcReturn takes only the SQL and the key, and its result is checked for null
                // as well as for having no rows.
                ClsSqlHelper oCn = new ClsSqlHelper();
                DS = oCn.RunProcReturn(SQL, MvarItemKey);

                if (DS == null || DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                // The grid keeps its own reference to the table's view, so releasing DS afterwards
                // does not unbind the rows.
                frmFind.grdShow.DataSource = DS.Tables[0].DefaultView;
                DS.Dispose();
                DS = null;
                frmFind.grdShow.SuspendLayout();


                // Column 0 holds HitemID; hiding it leaves code and name visible, while the id can
                // still be read from the cell.
                frmFind.grdShow.Columns[0].Visible = false;

                // ShowDialog blocks until the form closes, and OKTag then tells whether the user
                // confirmed a row.
                frmFind.ShowDialog();

                int iColItemid, iColNumber, iColName;

                iColItemid = 0;
                iColNumber = 1;
                iColName = 2;

                // On OK, the grid's current row is copied into a new base-class oModel using the
                // fixed column indices; any other tag returns false.
                if (frmFind.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    oModel = new ClsGy_Base_Model();
                    oModel.HItemID = ClsPub.isLong(frmFind.grdShow.Rows[frmFind.grdShow.CurrentRow.Index].Cells[iColItemid].Value);
                    oModel.HNumber = ClsPub.isStrNull(frmFind.grdShow.Rows[frmFind.grdShow.CurrentRow.Index].Cells[iColNumber].Value);
                    oModel.HName = ClsPub.isStrNull(frmFind.grdShow.Rows[frmFind.grdShow.CurrentRow.Index].Cells[iColName].Value);
                }
                else
                {
                    return false;
                }

                frmFind.Dispose();
                frmFind = null;

                return true;

            }
            catch (Exception er)
            {
                throw er;
            }
        }

    }
}

/*
 * Loads mould records from h_v_IF_Mould into a ClsGy_Mould_Model by id or by number, and offers a
 * picker dialog through RefreshView. GetInfo replaces omodel from the first row. RefreshView
 * instead writes the chosen grid row into the existing omodel. GetMouldLife adds design, used and
 * remaining life from a separate stock view into the current omodel without replacing it. To get a
 * full record plus life figures, a caller can run a lookup first and then GetMouldLife, since a
 * later lookup would discard the life values.
 */
using System;
using DAL;
using Model;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 模具设置
    /// </summary>
    public class ClsIF_Mould_View :  DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Each GetInfo assigns a new model here, but RefreshView and GetMouldLife write into
        /// whatever instance is current.
        /// </summary>
        public ClsGy_Mould_Model omodel = new ClsGy_Mould_Model();
        ClsCN oCn = new ClsCN();


        public ClsIF_Mould_View()  
        {
            MvarReportTitle = "模具设置";
            MvarItemKey = "h_v_IF_Mould";
            // Column order matters: RefreshView reads cells by position, so HItemID is 0, HNumber
            // 1, HName 2, HModel 3, HDesignLife 4 and HPicNo 5.
            SQLName = "Select HItemID,HNumber 模具代码,HName 模具名称, HModel 模具规格,HDesignLife  设计寿命,HPicNo 图号 from h_v_IF_Mould  Order by HNumber ";

            // Depends on MvarItemKey being set on the line above.
            SQLList = "Select * from " + MvarItemKey + " ";
        }
        // 覆盖 Dispose 方法
        public   void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                string strSQL;
                // The id goes in quoted, e.g. 15 gives HItemID='15'.
                strSQL = "Select * from " + MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'";


                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn(strSQL, MvarItemKey,ref ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(DS);
                }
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
                string strSQL;
                // Quotes are doubled, so M'1 becomes 'M''1'; null becomes an empty string.
                strSQL = "Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'";


                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn(strSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(DS);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        public override bool GetInfo(DataSet DS)
        {
            try
            {


                omodel = new ClsGy_Mould_Model();
                omodel.HItemID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);
                omodel.HModel = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HModel"]);
                omodel.HDesignLife =  ClsPub.isLong(DS.Tables[0].Rows[0]["HDesignLife"]);
                omodel.HPicNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPicNo"]);
                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


         public  override bool RefreshView()       
        {
        string sSQL;

        try
        {
            // The dialog shows SQLName's result and reports through OKTag whether the user
            // confirmed a row.
            frmHlpInfo_View fHlpInfo = new frmHlpInfo_View();

            sSQL = SQLName;

            fHlpInfo.sTitle = MvarReportTitle;
            fHlpInfo.sBill = "h_v_IF_Mould";
            // Pre-fills the dialog's find box with the base class's WherePart.
            fHlpInfo.txtFindInfo.Text = WherePart;

            DataSet DsExec;
            ClsSqlHelper osqlhelper = new ClsSqlHelper();
            // This runs through a ClsSqlHelper, not through oCn as the lookups do.
            DsExec = osqlhelper.RunProcReturn(sSQL, "h_v_IF_Mould");       //Select
            // Returns false without opening the dialog when the query yields no data.
            if (DsExec == null || DsExec.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            // The grid keeps the table's DefaultView, so the data set reference can be dropped
            // next.
            fHlpInfo.grdShow.DataSource = DsExec.Tables[0].DefaultView;

            DsExec.Dispose();
            DsExec = null;

            fHlpInfo.grdShow.SuspendLayout();

            // Hides HItemID while still allowing it to be read from cell 0.
            fHlpInfo.grdShow.Columns[0].Visible = false;

            fHlpInfo.ShowDialog();

            int HNumberIndex, HNameIndex, HModelIndex, HDesignLifeIndex;

            // These indexes follow SQLName's column order. If that select is reordered, they must
            // change too.
            HNumberIndex = 1;
            HNameIndex = 2;
            HModelIndex = 3;
            HDesignLifeIndex = 4;
         
        

            // Only a confirmed choice writes to omodel; HPicNo in cell 5 is not copied. Any other
            // outcome returns false.
            if (fHlpInfo.OKTag == Pub_Class.ClsPub.Enum_OKTag.OKButton)
            {
                // The current row decides the choice, so the values come from wherever the grid
                // cursor was when the dialog closed.
                omodel.HItemID = ClsPub.isLong(fHlpInfo.grdShow.Rows[fHlpInfo.grdShow.CurrentRow.Index].Cells[0].Value);
                omodel.HNumber = ClsPub.isStrNull(fHlpInfo.grdShow.Rows[fHlpInfo.grdShow.CurrentRow.Index].Cells[HNumberIndex].Value);
                omodel.HName = ClsPub.isStrNull(fHlpInfo.grdShow.Rows[fHlpInfo.grdShow.CurrentRow.Index].Cells[HNameIndex].Value);
                omodel.HModel = ClsPub.isStrNull(fHlpInfo.grdShow.Rows[fHlpInfo.grdShow.CurrentRow.Index].Cells[HModelIndex].Value);
                omodel.HDesignLife = ClsPub.isLong(fHlpInfo.grdShow.Rows[fHlpInfo.grdShow.CurrentRow.Index].Cells[HDesignLifeIndex].Value);
            }
            else
            {
                return false;
            }


            fHlpInfo.Dispose();
            fHlpInfo = null;
            return true;
        }
        catch (Exception ex)
        {
            throw ex;
        }
     }

         /// <summary>
         /// Reads life figures for one mould from h_v_Sc_MouldStockBillList, matching on HMaterID.
         /// </summary>
         public bool GetMouldLife(Int64 HMouldID)
         {
             try
             {
                 string strSQL;
                 // The id is numeric and appended unquoted: 15 gives HMaterID=15.
                 strSQL = "Select * from h_v_Sc_MouldStockBillList  Where HMaterID=" + HMouldID.ToString();


                 DataSet DS = new DataSet();
                 // MvarItemKey is passed only as the result name; the query itself targets the
                 // stock view.
                 DS = oCn.RunProcReturn(strSQL, MvarItemKey, ref ClsPub.sExeReturnInfo);
               
                 // Without a row, false is returned and the omodel life fields stay as they were.
                 if (DS.Tables[0].Rows.Count == 0)
                 {
                     return false;
                 }
                 else
                 {
                     // Columns are read by their aliased names in the stock view; only the first
                     // row is used, and omodel is not replaced.
                     omodel.HDesignLife = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["设计寿命"]);
                     omodel.HUseLife = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["使用寿命"]);
                     omodel.HLeaveLife = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["剩余寿命"]);

                     return true;
                 }
             }
             
             catch (Exception ex)
             {
                 throw ex;
             }
         }
    }
}

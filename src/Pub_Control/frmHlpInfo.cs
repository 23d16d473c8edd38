using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Pub_Control
{
    /// <summary>
    /// Record picker that loads its rows itself: every column of the view named in sBill, where
    /// the number or name contains the find text, plus the extra condition sOtherItem (" and ...").
    /// Several rows can be selected. Enter or double-click in the grid, or the OK button, sets
    /// OKTag to OK; Cancel or Esc leaves it Cancel.
    /// </summary>
    public class frmHlpInfo : frmHlpInfo_View
    {
        public string sOtherItem = "";

        public frmHlpInfo()
        {
            this.grdShow.MultiSelect = true;
            this.Name = "frmHlpInfo";
        }

        protected override void Sub_Find()
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            string sSQL = "select * from " + sBill + " where 1=1";
            SqlParameter[] prams = new SqlParameter[0];
            string sFind = txtFindInfo.Text.Trim();
            if (sFind.Length > 0)
            {
                sSQL = sSQL + " and (HNumber like @HFind or HName like @HFind)";
                prams = new SqlParameter[] { oCn.MakeInParam("@HFind", SqlDbType.VarChar, 200, "%" + sFind + "%") };
            }
            sSQL = sSQL + " " + sOtherItem;
            DataSet ds;
            try
            {
                ds = oCn.RunProcReturn(sSQL, prams, sBill);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示");
                return;
            }
            grdShow.DataSource = ds.Tables[0].DefaultView;
            if (grdShow.Columns.Count > 0) grdShow.Columns[0].Visible = false;
        }
    }
}

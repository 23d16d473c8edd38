/*
 * A dialog that picks a record from a DataView, which the caller binds to grdShow. Load sets the
 * caption from sTitle, resets OKTag and runs Sub_Find once. Sub_Find narrows the view with a
 * RowFilter built from the find text, and derived forms may replace it. Picking only sets OKTag
 * and closes the form; the chosen record is whatever grdShow's current row or selection is at that
 * moment.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pub_Class;

namespace Pub_Control
{
    /// <summary>
    /// Record picker over the rows the caller binds to grdShow (a DataView). The find box filters
    /// those rows. Enter or double-click in the grid, or the OK button, picks the current row and
    /// sets OKTag to OK; Cancel or Esc leaves it Cancel.
    /// </summary>
    public class frmHlpInfo_View : Form
    {
        public string sTitle = "";
        public string sBill = "";
        public ClsPub.Enum_OKTag OKTag = ClsPub.Enum_OKTag.Cancel;

        public TextBox txtFindInfo;
        public DataGridView grdShow;
        private Label lblFind;
        private Button cmdFind;
        private Button cmdOK;
        private Button cmdCancel;
        private Panel pTop;
        private Panel pBottom;

        public frmHlpInfo_View()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pTop = new Panel();
            this.lblFind = new Label();
            this.txtFindInfo = new TextBox();
            this.cmdFind = new Button();
            this.grdShow = new DataGridView();
            this.pBottom = new Panel();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdShow)).BeginInit();
            this.pTop.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.lblFind);
            this.pTop.Controls.Add(this.txtFindInfo);
            this.pTop.Controls.Add(this.cmdFind);
            this.pTop.Dock = DockStyle.Top;
            this.pTop.Name = "pTop";
            this.pTop.Size = new Size(584, 36);
            // 
            // lblFind
            // 
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new Point(9, 12);
            this.lblFind.Name = "lblFind";
            this.lblFind.Text = "查找内容";
            // 
            // txtFindInfo
            // 
            this.txtFindInfo.Location = new Point(72, 8);
            this.txtFindInfo.Name = "txtFindInfo";
            this.txtFindInfo.Size = new Size(300, 21);
            this.txtFindInfo.TabIndex = 0;
            // 
            // cmdFind
            // 
            this.cmdFind.Location = new Point(380, 7);
            this.cmdFind.Name = "cmdFind";
            this.cmdFind.Size = new Size(75, 23);
            this.cmdFind.TabIndex = 1;
            this.cmdFind.Text = "查找";
            this.cmdFind.Click += new EventHandler(this.cmdFind_Click);
            // 
            // grdShow
            // 
            this.grdShow.AllowUserToAddRows = false;
            this.grdShow.AllowUserToDeleteRows = false;
            this.grdShow.BackgroundColor = Color.White;
            this.grdShow.Dock = DockStyle.Fill;
            this.grdShow.MultiSelect = false;
            this.grdShow.Name = "grdShow";
            this.grdShow.ReadOnly = true;
            this.grdShow.RowTemplate.Height = 23;
            this.grdShow.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdShow.TabIndex = 2;
            this.grdShow.CellDoubleClick += new DataGridViewCellEventHandler(this.grdShow_CellDoubleClick);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.cmdOK);
            this.pBottom.Controls.Add(this.cmdCancel);
            this.pBottom.Dock = DockStyle.Bottom;
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new Size(584, 40);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdOK.Location = new Point(416, 8);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "确定";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdCancel.Location = new Point(497, 8);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "取消";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // frmHlpInfo_View
            // 
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(584, 412);
            this.Controls.Add(this.grdShow);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.pTop);
            this.Name = "frmHlpInfo_View";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.frmHlpInfo_View_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdShow)).EndInit();
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void frmHlpInfo_View_Load(object sender, EventArgs e)
        {
            this.Text = sTitle;
            // Reset on every load, so a dialog that is shown again does not keep an earlier OK.
            OKTag = ClsPub.Enum_OKTag.Cancel;
            Sub_Find();
        }

        // Keeps the rows whose text columns contain the find text.
        protected virtual void Sub_Find()
        {
            DataView dv = grdShow.DataSource as DataView;
            // Does nothing when the grid is not bound to a DataView.
            if (dv == null) return;
            string sFind = txtFindInfo.Text.Trim();
            string sFilter = "";
            if (sFind.Length > 0)
            {
                string sValue = EscapeLike(sFind);
                foreach (DataColumn col in dv.Table.Columns)
                {
                    // Only string columns are searched; number and date columns are skipped.
                    if (col.DataType != typeof(string)) continue;
                    if (sFilter.Length > 0) sFilter = sFilter + " or ";
                    // Column names are bracketed with ] escaped. The find text "ab" over HNumber
                    // and HName gives [HNumber] like '%ab%' or [HName] like '%ab%'.
                    sFilter = sFilter + "[" + col.ColumnName.Replace("]", "\\]") + "] like '%" + sValue + "%'";
                }
                // Find text with no string column to search gives 1=0 and shows no rows; an empty
                // find text clears the filter and shows every row.
                if (sFilter.Length == 0) sFilter = "1=0";
            }
            dv.RowFilter = sFilter;
        }

        private static string EscapeLike(string s)
        {
            string sOut = "";
            foreach (char c in s)
            {
                // Wildcard and bracket characters are wrapped in brackets so they match literally,
                // and a quote is doubled, so 50%'s becomes 50[%]''s.
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sOut = sOut + "[" + c + "]";
                else if (c == '\'')
                    sOut = sOut + "''";
                else
                    sOut = sOut + c;
            }
            return sOut;
        }

        private void Sub_OK()
        {
            OKTag = ClsPub.Enum_OKTag.OK;
            this.Close();
        }

        // Enter searches in the find box and picks in the grid.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true consumes the key, so in the grid Enter picks the row instead of
            // moving down to the next one.
            if (keyData == Keys.Enter)
            {
                if (txtFindInfo.Focused)
                {
                    Sub_Find();
                    return true;
                }
                if (grdShow.ContainsFocus)
                {
                    Sub_OK();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void cmdFind_Click(object sender, EventArgs e)
        {
            Sub_Find();
        }

        private void grdShow_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicks on the column header (row index -1) are ignored.
            if (e.RowIndex >= 0) Sub_OK();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Sub_OK();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            OKTag = ClsPub.Enum_OKTag.Cancel;
            this.Close();
        }
    }
}

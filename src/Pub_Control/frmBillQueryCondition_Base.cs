/*
 * Builds a select over a view from rows of conditions the user fills in. Load reads the view's
 * column names through a query that returns no rows, then resets the grid to blank conditions. OK
 * turns each row that has both a field and a value into a quoted comparison, joins the rows with
 * and or or, and keeps only the bracket characters from the bracket cells. The base
 * Sub_GridKeyView ignores keys; derived forms override it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pub_Class;

namespace Pub_Control
{
    /// <summary>
    /// Query-condition dialog over the fields of the view ViewName. Each row of the condition grid
    /// is: 0 and/or, 1 left brackets, 2 field (caption), 3 comparison, 4 value, 5 right brackets.
    /// A key pressed while a text cell is being edited goes to Sub_GridKeyView (F7 pickers in the
    /// derived forms). OK sets SqlStr to "select * from ViewName where ..." and Tag to "OK".
    /// </summary>
    public class frmBillQueryCondition_Base : Form
    {
        public string SqlStr = "";
        public string ViewName = "";
        public string ModName = "";

        /// <summary>
        /// Number of blank condition rows that Load and Restore put in the grid.
        /// </summary>
        private const int iRowCount = 10;

        private DataGridView grdCondition;
        private DataGridViewComboBoxColumn colLogic;
        private DataGridViewTextBoxColumn colLeft;
        private DataGridViewComboBoxColumn colField;
        private DataGridViewComboBoxColumn colCompare;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewTextBoxColumn colRight;
        private Panel pBottom;
        private Button cmdRestore;
        private Button cmdOK;
        private Button cmdCancel;

        public frmBillQueryCondition_Base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 快捷键处理
        /// </summary>
        public virtual void Sub_GridKeyView(int sKeyCode, int sRow, int sCol, DataGridView grdCondition, DataGridViewTextBoxEditingControl oEdit)
        {
        }

        private void InitializeComponent()
        {
            this.grdCondition = new DataGridView();
            this.colLogic = new DataGridViewComboBoxColumn();
            this.colLeft = new DataGridViewTextBoxColumn();
            this.colField = new DataGridViewComboBoxColumn();
            this.colCompare = new DataGridViewComboBoxColumn();
            this.colValue = new DataGridViewTextBoxColumn();
            this.colRight = new DataGridViewTextBoxColumn();
            this.pBottom = new Panel();
            this.cmdRestore = new Button();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdCondition)).BeginInit();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // colLogic
            // 
            this.colLogic.HeaderText = "逻辑";
            this.colLogic.Items.AddRange(new object[] { "并且", "或者" });
            this.colLogic.Name = "colLogic";
            this.colLogic.Width = 60;
            // 
            // colLeft
            // 
            this.colLeft.HeaderText = "(";
            this.colLeft.Name = "colLeft";
            this.colLeft.Width = 40;
            // 
            // colField
            // 
            this.colField.HeaderText = "字段名称";
            this.colField.Name = "colField";
            this.colField.Width = 160;
            // 
            // colCompare
            // 
            this.colCompare.HeaderText = "比较";
            this.colCompare.Items.AddRange(new object[] { "=", "<>", ">", ">=", "<", "<=", "包含" });
            this.colCompare.Name = "colCompare";
            this.colCompare.Width = 70;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "比较值";
            this.colValue.Name = "colValue";
            this.colValue.Width = 220;
            // 
            // colRight
            // 
            this.colRight.HeaderText = ")";
            this.colRight.Name = "colRight";
            this.colRight.Width = 40;
            // 
            // grdCondition
            // 
            this.grdCondition.AllowUserToAddRows = false;
            this.grdCondition.AllowUserToDeleteRows = false;
            this.grdCondition.BackgroundColor = Color.White;
            this.grdCondition.Columns.AddRange(new DataGridViewColumn[] {
            this.colLogic,
            this.colLeft,
            this.colField,
            this.colCompare,
            this.colValue,
            this.colRight});
            this.grdCondition.Dock = DockStyle.Fill;
            this.grdCondition.EditMode = DataGridViewEditMode.EditOnEnter;
            this.grdCondition.Name = "grdCondition";
            this.grdCondition.RowHeadersVisible = false;
            this.grdCondition.RowTemplate.Height = 23;
            this.grdCondition.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.grdCondition.TabIndex = 0;
            this.grdCondition.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.grdCondition_EditingControlShowing);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.cmdRestore);
            this.pBottom.Controls.Add(this.cmdOK);
            this.pBottom.Controls.Add(this.cmdCancel);
            this.pBottom.Dock = DockStyle.Bottom;
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new Size(640, 40);
            // 
            // cmdRestore
            // 
            this.cmdRestore.Location = new Point(12, 8);
            this.cmdRestore.Name = "cmdRestore";
            this.cmdRestore.Size = new Size(75, 23);
            this.cmdRestore.TabIndex = 1;
            this.cmdRestore.Text = "恢复";
            this.cmdRestore.Click += new EventHandler(this.cmdRestore_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdOK.Location = new Point(472, 8);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "确定";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdCancel.Location = new Point(553, 8);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "取消";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // frmBillQueryCondition_Base
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(640, 360);
            this.Controls.Add(this.grdCondition);
            this.Controls.Add(this.pBottom);
            this.Name = "frmBillQueryCondition_Base";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "过滤条件";
            this.Load += new EventHandler(this.frmBillQueryCondition_Base_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdCondition)).EndInit();
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void frmBillQueryCondition_Base_Load(object sender, EventArgs e)
        {
            // The field list is the column list of the view.
            colField.Items.Clear();
            // A blank first item, so the empty field that Sub_ClearRows gives each row is a valid
            // combo value.
            colField.Items.Add("");
            if (ViewName.Trim().Length > 0)
            {
                SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
                // The condition "where 1=0" returns no rows but the full column list. On failure
                // the message goes to ClsPub.sExeReturnInfo, ds is null and only the blank item
                // stays in the list.
                DataSet ds = oCn.RunProcReturn("select * from " + ViewName + " where 1=0", ViewName, ref ClsPub.sExeReturnInfo);
                if (ds != null)
                {
                    foreach (DataColumn col in ds.Tables[0].Columns)
                    {
                        colField.Items.Add(col.ColumnName);
                    }
                }
            }
            Sub_ClearRows();
        }

        private void Sub_ClearRows()
        {
            grdCondition.Rows.Clear();
            for (int i = 0; i < iRowCount; i++)
            {
                // Each row starts as 并且 (joined with and), with no brackets, an empty field, = and
                // an empty value. These defaults have to be items of the combo columns.
                grdCondition.Rows.Add("并且", "", "", "=", "", "");
            }
        }

        private void grdCondition_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses one editing control, so the handler is attached once.
            DataGridViewTextBoxEditingControl oEdit = e.Control as DataGridViewTextBoxEditingControl;
            if (oEdit != null)
            {
                oEdit.KeyDown -= new KeyEventHandler(this.oEdit_KeyDown);
                oEdit.KeyDown += new KeyEventHandler(this.oEdit_KeyDown);
            }
        }

        private void oEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (grdCondition.CurrentCell == null) return;
            // The row and column tell the hook which condition, and which part of it, is being
            // edited.
            Sub_GridKeyView(e.KeyValue, grdCondition.CurrentCell.RowIndex, grdCondition.CurrentCell.ColumnIndex, grdCondition, (DataGridViewTextBoxEditingControl)sender);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited; otherwise the text just typed would be missing
            // from the rows read below.
            grdCondition.EndEdit();
            string sWhere = "";
            foreach (DataGridViewRow oRow in grdCondition.Rows)
            {
                string sField = ClsPub.isStrNull(oRow.Cells[2].Value).Trim();
                string sValue = ClsPub.isStrNull(oRow.Cells[4].Value).Trim();
                // Rows without a field or a value are skipped, so blank rows add nothing to the
                // query.
                if (sField.Length == 0 || sValue.Length == 0) continue;
                // Only the count of bracket characters is kept and any other text in the cell is
                // dropped: "((x" splits into three parts and gives "((".
                string sLeft = new string('(', ClsPub.isStrNull(oRow.Cells[1].Value).Split('(').Length - 1);
                string sRight = new string(')', ClsPub.isStrNull(oRow.Cells[5].Value).Split(')').Length - 1);
                string sCompare = ClsPub.isStrNull(oRow.Cells[3].Value);
                string sItem;
                if (sCompare == "包含")
                {
                    // 包含 becomes like '%value%' with single quotes doubled; a % or _ typed by the
                    // user keeps its wildcard meaning.
                    sItem = sField + " like '%" + sValue.Replace("'", "''") + "%'";
                }
                else
                {
                    // Any comparison that is not one of the column's items falls back to =.
                    if (!colCompare.Items.Contains(sCompare)) sCompare = "=";
                    sItem = sField + " " + sCompare + " '" + sValue.Replace("'", "''") + "'";
                }
                if (sWhere.Length > 0)
                {
                    // The logic cell decides the joiner only from the second used row onward; the
                    // first used row's logic is ignored.
                    sWhere = sWhere + (ClsPub.isStrNull(oRow.Cells[0].Value) == "或者" ? " or " : " and ");
                }
                sWhere = sWhere + sLeft + sItem + sRight;
            }
            SqlStr = "select * from " + ViewName + " where 1=1";
            if (sWhere.Length > 0)
            {
                // All conditions are wrapped in one pair of parentheses after 1=1. For example, A
                // = 1 followed by a 或者 row B = 2 gives "where 1=1 and (A = '1' or B = '2')". With
                // no usable rows, the query selects the whole view.
                SqlStr = SqlStr + " and (" + sWhere + ")";
            }
            // Tag is set to the string "OK", not to an Enum_OKTag value; Cancel and Esc close
            // without touching Tag or SqlStr.
            this.Tag = "OK";
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdRestore_Click(object sender, EventArgs e)
        {
            // Restore resets only the rows; the field list read in Load stays as it is.
            Sub_ClearRows();
        }
    }
}

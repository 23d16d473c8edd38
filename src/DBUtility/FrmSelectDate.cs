using System;
using System.Drawing;
using System.Windows.Forms;

namespace DBUtility
{
    /// <summary>
    /// Date picker dialog. isSelected is true only when the user confirms (OK button or Enter);
    /// the chosen date is MC1's selection.
    /// </summary>
    public class FrmSelectDate : Form
    {
        public bool isSelected = false;
        public MonthCalendar MC1;
        private Button cmdOK;
        private Button cmdCancel;

        public FrmSelectDate()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.MC1 = new MonthCalendar();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            // 
            // MC1
            // 
            this.MC1.Location = new Point(9, 9);
            this.MC1.MaxSelectionCount = 1;
            this.MC1.Name = "MC1";
            this.MC1.TabIndex = 0;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new Point(24, 180);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "确定";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new Point(116, 180);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "取消";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // FrmSelectDate
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(216, 214);
            this.Controls.Add(this.MC1);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelectDate";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选择日期";
            this.ResumeLayout(false);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            isSelected = true;
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            isSelected = false;
            this.Close();
        }
    }
}

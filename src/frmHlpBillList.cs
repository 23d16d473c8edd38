/*
 * Shows a list of bills for the user to pick from. Soon after the form opens, timer2 shows the
 * query condition dialog. If the user confirms, timer1 loads the grid layout and runs Display,
 * which queries the database, binds the result to grdMain, fills the totals row in grdSum and
 * shows bill and record counts. The return button checks the selected rows and then sets OKTag to
 * OK and hides the form; exit sets Cancel and hides it. The caller sets ViewName, tSQL and
 * sPrimaryCol beforehand and reads OKTag and grdMain afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DAL
{
	/// <summary>
	/// 通用单据Lov列表.
	/// </summary>
	public class frmHlpBillList : System.Windows.Forms.Form
	{

		/// <summary>
		/// Passed to the condition dialog as view and module name, used as the result table name,
		/// and used as the key for column alignment.
		/// </summary>
		public string ViewName;
		/// <summary>
		/// SQL text that Display runs through Sub_SQLWhere and then appends to the condition
		/// dialog's query.
		/// </summary>
		public string tSQL;
		public frmBillQueryCondition_New frmCondition;
		/// <summary>
		/// Column whose value must match across every selected row before a return is allowed; an
		/// empty string skips the check, and the value must not be null because AllowBack trims it.
		/// </summary>
		public string sPrimaryCol;
		public Pub_Class.ClsPub.Enum_OKTag OKTag;
		private System.Windows.Forms.Panel pPic;
		public string sBillName = "";
		private System.Windows.Forms.ToolStrip Tool;
		/// <summary>
		/// Totals helper; the Load handler binds it to grdMain and grdSum.
		/// </summary>
		private Pub_Class.ClsGridListSum oSumGrid = new Pub_Class.ClsGridListSum();
		private System.Windows.Forms.ToolStripButton yl;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton dy;
		private System.Windows.Forms.ToolStripButton view;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton cx;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tc;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripButton mrlk;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripButton bclk;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolStripButton sx;
		private System.Windows.Forms.ToolStripButton fh;
		private System.Windows.Forms.Timer timer2;
		public System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.DataGridView grdSum;
		private System.Windows.Forms.Label lbljl;
		private System.Windows.Forms.Label lbldj;
		public System.Windows.Forms.DataGridView grdMain;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmHlpBillList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}


		private void initGrid()
		{
			//显示表格
			DBUtility.Xt_BaseBillFun.initGridList(grdMain, this.Name);    //网格定义函数放到业务类里
		}

		public int Fun_GetCol(string sCol)
		{
			return DBUtility.Xt_BaseBillFun.Fun_GetCol(sCol, this.grdMain);
		}

		void Display()
		{
			SQLHelper.ClsCN oCn1 = new SQLHelper.ClsCN();

			DataSet oData;
			string sSQL = "";
			string sTmp;
			sTmp = tSQL;
			DBUtility.Xt_BaseBillFun.Sub_SQLWhere(ref sTmp);
			// Nothing is queried until the condition dialog has produced SQL.
			if (this.frmCondition.SqlStr.Trim().Length == 0) return;

			sSQL = this.frmCondition.SqlStr + sTmp;

			oData = oCn1.RunProcReturn(sSQL, ViewName, ref Pub_Class.ClsPub.sExeReturnInfo);

			// A failed query leaves the current grid contents in place and shows the error text
			// that was returned.
			if (oData == null)
			{
				MessageBox.Show("没有返回任何结果,请在过滤框中点击【恢复】按钮,尝试再次查询！" +
				Pub_Class.ClsPub.sExeReturnInfo);
				return;
			}
			// Frozen columns are released before the new view is bound.
			DBUtility.Xt_BaseBillFun.CancelFrozenCol(this.grdMain);
			this.grdMain.DataSource = oData.Tables[0].DefaultView;

			string sTotalCols = "";
			sTotalCols = DBUtility.Gy_BaseFun.GetTotalCols(oData);

			DBUtility.Xt_BaseBillFun.DisplayGridDuiQi(this.grdMain, this.ViewName);
			// The columns to total arrive as one comma-separated string that is split into one
			// entry per column for the sum grid.
			string[] sPriceSumCols = sTotalCols.Split(Convert.ToChar(","));
			oSumGrid.BuildTotalCols(sPriceSumCols);

			int iType = 0;
			string isDef = "是";
			DBUtility.Xt_BaseBillFun.DisplayGrid(this.grdMain, this.Name, isDef, iType);
			GraphLine();
			Total();
		}

		/// <summary>
		/// Turns itself off first so it runs only once each time it is enabled; the refresh button
		/// and timer2 enable it.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
			initGrid();
			Display();
		}

		private void tc_Click(object sender, System.EventArgs e)
		{
			OKTag = Pub_Class.ClsPub.Enum_OKTag.Cancel;
			this.Visible = false;
		}

		private void sx_Click(object sender, System.EventArgs e)
		{
			timer1.Enabled = true;
		}

		private void frmHlpBillList_Load(object sender, System.EventArgs e)
		{
			frmCondition = new frmBillQueryCondition_New();
			oSumGrid.ogrdMain = this.grdMain;
			oSumGrid.oGridsum = this.grdSum;
			initGrid();
		}

		private void cx_Click(object sender, System.EventArgs e)
		{

			frmCondition = new frmBillQueryCondition_New();
			frmCondition.Tag = "";
			frmCondition.ViewName = this.ViewName;
			frmCondition.ModName = this.ViewName;
			frmCondition.ShowDialog();
			if (frmCondition.Tag.ToString() == "OK")
			{
				Display();
			}
		}

		private void bclk_Click(object sender, System.EventArgs e)
		{
			Pub_Class.ClsPub.SaveGridView(this.grdMain, this.Name, Pub_Class.ClsPub.AppPath);
		}

		private void mrlk_Click(object sender, System.EventArgs e)
		{
			DBUtility.Xt_BaseBillFun.DefaultGridView(this.grdMain, this.Name);
		}

		private void GraphicsGrid()
		{
			DBUtility.Xt_BaseBillFun.GraphicsGrid(this.grdMain);
		}

		private void GraphLine()
		{
			int p_Hmainid = Fun_GetCol("hmainid");
			int p_Hsubid = Fun_GetCol("hsubid");
			string p_Zx = "是";//储存直升列
			long iRw = 0;
			DBUtility.Xt_BaseBillFun.GraphLine(this.grdMain, p_Hmainid, p_Hsubid, p_Zx, ref iRw);
			lbldj.Text = "查询出 " + iRw + " 张单据";
			lbljl.Text = "共有 " + this.grdMain.RowCount + " 条记录";
		}

		/// <summary>
		/// Returns false only when two selected rows hold different non-empty values in
		/// sPrimaryCol, e.g. A, A gives true and A, B gives false. The first non-empty value
		/// becomes the reference for the rows after it.
		/// </summary>
		private bool AllowBack()
		{
			string sTmp = "";
			if (this.sPrimaryCol.Trim() != "")
			{
				int index = Fun_GetCol(sPrimaryCol);
				// A column index of 0 skips the comparison.
				if (index == 0)
				{
					return true;
				}
				else
				{
					for (int i = 0; i <= this.grdMain.SelectedRows.Count - 1; i++)
					{
						if (sTmp == "")
						{
							sTmp = Pub_Class.ClsPub.isStrNull(this.grdMain.Rows[grdMain.SelectedRows[i].Index].Cells[index].Value);
						}
						if (sTmp != Pub_Class.ClsPub.isStrNull(this.grdMain.Rows[grdMain.SelectedRows[i].Index].Cells[index].Value)) return false;
					}
				}
			}
			else
			{
				return true;
			}
			return true;
		}

		private void Total()
		{
			// Totals are computed only when the grid has both rows and columns.
			if (this.grdMain.Rows.Count > 0 && this.grdMain.ColumnCount > 0)
			{
				oSumGrid.SetGridsum();
				oSumGrid.Total();
			}
		}

		/// <summary>
		/// Totals are recomputed when column widths change so the sum grid stays lined up with the
		/// main grid.
		/// </summary>
		private void grdMain_ColumnWidthChanged(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
		{
			Total();
		}

		private void grdMain_CellMouseUp(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{
			Total();
		}

		private void Sub_DataBack()
		{
			if (!AllowBack())
			{
				MessageBox.Show("不允许选择不同的" + this.sPrimaryCol + "！", "提示");
				return;
			}
			this.OKTag = Pub_Class.ClsPub.Enum_OKTag.OK;
			this.Visible = false;
		}

		/// <summary>
		/// Enabled in the designer, so it fires once right after the form shows. On OK it enables
		/// timer1 instead of calling Display, so the grid layout is loaded before the data.
		/// </summary>
		private void timer2_Tick(object sender, System.EventArgs e)
		{
			timer2.Enabled = false;
			frmCondition = new frmBillQueryCondition_New();
			frmCondition.Tag = "";
			frmCondition.ViewName = this.ViewName;
			frmCondition.ModName = this.ViewName;
			frmCondition.ShowDialog();
			if (frmCondition.Tag.ToString() == "OK")
			{
				timer1.Enabled = true;
			}
		}

		/// <summary>
		/// The grid's custom drawing is redone on every paint.
		/// </summary>
		private void grdMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			GraphicsGrid();

		}
		#region Dispose

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Dispose
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHlpBillList));
			this.pPic = new System.Windows.Forms.Panel();
			this.lbljl = new System.Windows.Forms.Label();
			this.lbldj = new System.Windows.Forms.Label();
			this.lblCaption = new System.Windows.Forms.Label();
			this.Tool = new System.Windows.Forms.ToolStrip();
			this.yl = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.dy = new System.Windows.Forms.ToolStripButton();
			this.view = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.sx = new System.Windows.Forms.ToolStripButton();
			this.cx = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.fh = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tc = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.mrlk = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.bclk = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.grdMain = new System.Windows.Forms.DataGridView();
			this.grdSum = new System.Windows.Forms.DataGridView();
			this.pPic.SuspendLayout();
			this.Tool.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdSum)).BeginInit();
			this.SuspendLayout();
			// 
			// pPic
			// 
			this.pPic.BackColor = System.Drawing.Color.White;
			this.pPic.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pPic.BackgroundImage")));
			this.pPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pPic.Controls.Add(this.lbljl);
			this.pPic.Controls.Add(this.lbldj);
			this.pPic.Controls.Add(this.lblCaption);
			this.pPic.Dock = System.Windows.Forms.DockStyle.Top;
			this.pPic.Location = new System.Drawing.Point(0, 47);
			this.pPic.Name = "pPic";
			this.pPic.Size = new System.Drawing.Size(902, 55);
			this.pPic.TabIndex = 19;
			// 
			// lbljl
			// 
			this.lbljl.AutoSize = true;
			this.lbljl.Location = new System.Drawing.Point(723, 34);
			this.lbljl.Name = "lbljl";
			this.lbljl.Size = new System.Drawing.Size(11, 12);
			this.lbljl.TabIndex = 6;
			this.lbljl.Text = " ";
			// 
			// lbldj
			// 
			this.lbldj.AutoSize = true;
			this.lbldj.Location = new System.Drawing.Point(723, 16);
			this.lbldj.Name = "lbldj";
			this.lbldj.Size = new System.Drawing.Size(0, 12);
			this.lbldj.TabIndex = 5;
			// 
			// lblCaption
			// 
			this.lblCaption.AutoSize = true;
			this.lblCaption.BackColor = System.Drawing.Color.Transparent;
			this.lblCaption.Cursor = System.Windows.Forms.Cursors.No;
			this.lblCaption.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblCaption.Location = new System.Drawing.Point(12, 16);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(64, 19);
			this.lblCaption.TabIndex = 4;
			this.lblCaption.Text = "TITLE";
			// 
			// Tool
			// 
			this.Tool.AutoSize = false;
			this.Tool.BackColor = System.Drawing.SystemColors.Control;
			this.Tool.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Tool.BackgroundImage")));
			this.Tool.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Tool.ImageScalingSize = new System.Drawing.Size(22, 22);
			this.Tool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.yl,
            this.toolStripSeparator4,
            this.dy,
            this.view,
            this.toolStripSeparator2,
            this.sx,
            this.cx,
            this.toolStripSeparator1,
            this.fh,
            this.toolStripSeparator3,
            this.tc,
            this.toolStripSeparator8,
            this.mrlk,
            this.toolStripSeparator7,
            this.bclk,
            this.toolStripSeparator9});
			this.Tool.Location = new System.Drawing.Point(0, 0);
			this.Tool.Name = "Tool";
			this.Tool.Padding = new System.Windows.Forms.Padding(0);
			this.Tool.Size = new System.Drawing.Size(902, 47);
			this.Tool.Stretch = true;
			this.Tool.TabIndex = 18;
			this.Tool.Text = "toolStrip1";
			// 
			// yl
			// 
			this.yl.AutoSize = false;
			this.yl.Image = ((System.Drawing.Image)(resources.GetObject("yl.Image")));
			this.yl.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.yl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.yl.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.yl.Name = "yl";
			this.yl.Size = new System.Drawing.Size(35, 42);
			this.yl.Text = "引出";
			this.yl.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.yl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 47);
			// 
			// dy
			// 
			this.dy.AutoSize = false;
			this.dy.Image = ((System.Drawing.Image)(resources.GetObject("dy.Image")));
			this.dy.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.dy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.dy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.dy.Name = "dy";
			this.dy.Size = new System.Drawing.Size(35, 42);
			this.dy.Text = "打印";
			this.dy.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.dy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			// 
			// view
			// 
			this.view.AutoSize = false;
			this.view.Image = ((System.Drawing.Image)(resources.GetObject("view.Image")));
			this.view.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.view.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.view.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.view.Name = "view";
			this.view.Size = new System.Drawing.Size(35, 42);
			this.view.Text = "预览";
			this.view.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.view.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 47);
			// 
			// sx
			// 
			this.sx.AutoSize = false;
			this.sx.Image = ((System.Drawing.Image)(resources.GetObject("sx.Image")));
			this.sx.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.sx.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.sx.ImageTransparentColor = System.Drawing.Color.White;
			this.sx.Name = "sx";
			this.sx.Size = new System.Drawing.Size(36, 42);
			this.sx.Text = "刷新";
			this.sx.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.sx.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.sx.Click += new System.EventHandler(this.sx_Click);
			// 
			// cx
			// 
			this.cx.AutoSize = false;
			this.cx.Image = ((System.Drawing.Image)(resources.GetObject("cx.Image")));
			this.cx.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cx.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cx.ImageTransparentColor = System.Drawing.Color.White;
			this.cx.Name = "cx";
			this.cx.Size = new System.Drawing.Size(35, 42);
			this.cx.Text = "查询";
			this.cx.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cx.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.cx.Click += new System.EventHandler(this.cx_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AccessibleDescription = "C";
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 47);
			// 
			// fh
			// 
			this.fh.AccessibleDescription = "C";
			this.fh.AutoSize = false;
			this.fh.Image = ((System.Drawing.Image)(resources.GetObject("fh.Image")));
			this.fh.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.fh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.fh.ImageTransparentColor = System.Drawing.Color.White;
			this.fh.Name = "fh";
			this.fh.Size = new System.Drawing.Size(33, 42);
			this.fh.Text = "返回";
			this.fh.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.fh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.fh.Click += new System.EventHandler(this.fh_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 47);
			// 
			// tc
			// 
			this.tc.AutoSize = false;
			this.tc.Image = ((System.Drawing.Image)(resources.GetObject("tc.Image")));
			this.tc.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tc.ImageTransparentColor = System.Drawing.Color.White;
			this.tc.Name = "tc";
			this.tc.Size = new System.Drawing.Size(35, 42);
			this.tc.Text = "退出";
			this.tc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.tc.Click += new System.EventHandler(this.tc_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 47);
			// 
			// mrlk
			// 
			this.mrlk.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.mrlk.Image = ((System.Drawing.Image)(resources.GetObject("mrlk.Image")));
			this.mrlk.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.mrlk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.mrlk.ImageTransparentColor = System.Drawing.Color.White;
			this.mrlk.Name = "mrlk";
			this.mrlk.Size = new System.Drawing.Size(60, 44);
			this.mrlk.Text = "默认列宽";
			this.mrlk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.mrlk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.mrlk.Click += new System.EventHandler(this.mrlk_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 47);
			// 
			// bclk
			// 
			this.bclk.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.bclk.Image = ((System.Drawing.Image)(resources.GetObject("bclk.Image")));
			this.bclk.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.bclk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.bclk.ImageTransparentColor = System.Drawing.Color.White;
			this.bclk.Name = "bclk";
			this.bclk.Size = new System.Drawing.Size(60, 44);
			this.bclk.Text = "保存列宽";
			this.bclk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.bclk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.bclk.Click += new System.EventHandler(this.bclk_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(6, 47);
			// 
			// timer1
			// 
			this.timer1.Interval = 10;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Enabled = true;
			this.timer2.Interval = 10;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// grdMain
			// 
			this.grdMain.AllowUserToAddRows = false;
			this.grdMain.AllowUserToDeleteRows = false;
			this.grdMain.BackgroundColor = System.Drawing.Color.White;
			this.grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdMain.Location = new System.Drawing.Point(0, 102);
			this.grdMain.Name = "grdMain";
			this.grdMain.ReadOnly = true;
			this.grdMain.RowTemplate.Height = 23;
			this.grdMain.Size = new System.Drawing.Size(902, 380);
			this.grdMain.TabIndex = 48;
			this.grdMain.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdMain_CellMouseUp);
			this.grdMain.Paint += new System.Windows.Forms.PaintEventHandler(this.grdMain_Paint);
			this.grdMain.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grdMain_ColumnWidthChanged);
			// 
			// grdSum
			// 
			this.grdSum.AllowUserToAddRows = false;
			this.grdSum.AllowUserToDeleteRows = false;
			this.grdSum.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdSum.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdSum.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grdSum.Location = new System.Drawing.Point(0, 482);
			this.grdSum.Name = "grdSum";
			this.grdSum.ReadOnly = true;
			this.grdSum.RowTemplate.Height = 23;
			this.grdSum.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.grdSum.Size = new System.Drawing.Size(902, 19);
			this.grdSum.TabIndex = 49;
			// 
			// frmHlpBillList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(902, 501);
			this.Controls.Add(this.grdMain);
			this.Controls.Add(this.grdSum);
			this.Controls.Add(this.pPic);
			this.Controls.Add(this.Tool);
			this.Name = "frmHlpBillList";
			this.Text = "TITLE";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmHlpBillList_Load);
			this.pPic.ResumeLayout(false);
			this.pPic.PerformLayout();
			this.Tool.ResumeLayout(false);
			this.Tool.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdSum)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		/// <summary>
		/// Return goes through the same-value check before setting OK.
		/// </summary>
		private void fh_Click(object sender, System.EventArgs e)
		{
			Sub_DataBack();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.grdMain.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		}
	}
}

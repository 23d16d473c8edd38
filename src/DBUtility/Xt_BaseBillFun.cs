using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// 单据公用函数：会计期间、自定义字段、列表网格
    /// </summary>
    public static class Xt_BaseBillFun
    {
        /// <summary>
        /// 取单据日期所在的会计年度、期间(单据日期期间设置 Kf_BillDatePeriod)；不在任何期间内返回 false
        /// </summary>
        public static bool Fun_AllowYearPeriod(DateTime HDate, ref int HYear, ref int HPeriod, ref string sReturn)
        {
            try
            {
                SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
                SqlParameter[] prams = {
                    oCn.MakeInParam("@HDate", SqlDbType.DateTime, 8, HDate.Date)
                };
                DataSet ds = oCn.RunProcReturn("Select HYear,HPeriod from Kf_BillDatePeriod where HBeginDate<=@HDate and HEndDate>=@HDate order by HYear,HPeriod", prams, "Kf_BillDatePeriod");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据日期" + HDate.ToShortDateString() + "不在任何会计期间内，请先设置单据日期期间！";
                    return false;
                }
                HYear = ClsPub.isInt(ds.Tables[0].Rows[0]["HYear"]);
                HPeriod = ClsPub.isInt(ds.Tables[0].Rows[0]["HPeriod"]);
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 在工资单表体增加扣补项目的字段(在调用者的连接和事务中执行)
        /// </summary>
        public static void Fun_AddField(string sColumnName, string sDataType, string sLength, SQLHelper.ClsCN oCn)
        {
            if (!Regex.IsMatch(sColumnName ?? "", "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new ArgumentException("字段名不合法：" + sColumnName);
            }
            string sType = (sDataType ?? "").Trim().ToLower();
            if (!Regex.IsMatch(sType, "^[a-z]+$"))
            {
                throw new ArgumentException("数据类型不合法：" + sDataType);
            }
            int iLength = ClsPub.isInt(sLength);
            if ((sType == "varchar" || sType == "nvarchar" || sType == "char" || sType == "nchar") && iLength > 0)
            {
                sType = sType + "(" + iLength.ToString() + ")";
            }
            oCn.RunProc("alter table Pay_PayMentBillSub add " + sColumnName + " " + sType);
        }

        //列表网格的初始样式
        public static void initGridList(DataGridView grdMain, string sFormName)
        {
            grdMain.ReadOnly = true;
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            grdMain.AllowUserToOrderColumns = true;
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdMain.MultiSelect = true;
        }

        /// <summary>
        /// 按列名(不分大小写，也比较绑定字段和列标题)取列号；找不到返回 0
        /// </summary>
        public static int Fun_GetCol(string sCol, DataGridView grdMain)
        {
            if (sCol == null)
            {
                return 0;
            }
            string sName = sCol.Trim();
            foreach (DataGridViewColumn oCol in grdMain.Columns)
            {
                if (string.Equals(oCol.Name, sName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(oCol.DataPropertyName, sName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(oCol.HeaderText, sName, StringComparison.OrdinalIgnoreCase))
                {
                    return oCol.Index;
                }
            }
            return 0;
        }

        /// <summary>
        /// 把附加条件改成可接在已有 where 之后的形式：开头的 where 换成 and
        /// </summary>
        public static void Sub_SQLWhere(ref string sSql)
        {
            string s = (sSql ?? "").Trim();
            if (s.Length >= 5 && string.Compare(s.Substring(0, 5), "where", StringComparison.OrdinalIgnoreCase) == 0
                && (s.Length == 5 || char.IsWhiteSpace(s[5]) || s[5] == '('))
            {
                s = "and" + s.Substring(5);
            }
            sSql = s.Length == 0 ? "" : " " + s;
        }

        //取消冻结列
        public static void CancelFrozenCol(DataGridView grdMain)
        {
            foreach (DataGridViewColumn oCol in grdMain.Columns)
            {
                oCol.Frozen = false;
            }
        }

        //对齐：数字列靠右，其余靠左
        public static void DisplayGridDuiQi(DataGridView grdMain, string sViewName)
        {
            foreach (DataGridViewColumn oCol in grdMain.Columns)
            {
                Type t = oCol.ValueType;
                bool bNum = t == typeof(decimal) || t == typeof(double) || t == typeof(float)
                    || t == typeof(int) || t == typeof(long) || t == typeof(short);
                oCol.DefaultCellStyle.Alignment = bNum ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
            }
        }

        /// <summary>
        /// 按保存的列设置(ClsPub.SaveGridView)显示网格：列宽、顺序、是否显示
        /// </summary>
        public static void DisplayGrid(DataGridView grdMain, string sFormName, string isDef, int iType)
        {
            string sFile = GridViewFile(sFormName);
            if (!File.Exists(sFile))
            {
                return;
            }
            List<string[]> oSet = new List<string[]>();
            foreach (string sLine in File.ReadAllLines(sFile, Encoding.UTF8))
            {
                string[] a = sLine.Split('\t');
                if (a.Length >= 4 && grdMain.Columns.Contains(a[0]))
                {
                    oSet.Add(a);
                }
            }
            oSet.Sort(delegate (string[] x, string[] y) { return ClsPub.isInt(x[1]).CompareTo(ClsPub.isInt(y[1])); });
            int i = 0;
            foreach (string[] a in oSet)
            {
                DataGridViewColumn oCol = grdMain.Columns[a[0]];
                if (i < grdMain.Columns.Count)
                {
                    oCol.DisplayIndex = i;
                }
                i++;
                int iWidth = ClsPub.isInt(a[2]);
                if (iWidth > 0)
                {
                    oCol.Width = iWidth;
                }
                oCol.Visible = a[3] == "1";
            }
        }

        //恢复默认列宽：删除保存的列设置
        public static void DefaultGridView(DataGridView grdMain, string sFormName)
        {
            string sFile = GridViewFile(sFormName);
            if (File.Exists(sFile))
            {
                File.Delete(sFile);
            }
            for (int i = 0; i < grdMain.Columns.Count; i++)
            {
                grdMain.Columns[i].DisplayIndex = i;
                grdMain.Columns[i].Width = 100;
                grdMain.Columns[i].Visible = true;
            }
        }

        private static string GridViewFile(string sFormName)
        {
            return Path.Combine(Path.Combine(ClsPub.AppPath, "GridView"), sFormName + ".txt");
        }

        //行头显示行号
        public static void GraphicsGrid(DataGridView grdMain)
        {
            if (!grdMain.RowHeadersVisible || grdMain.Rows.Count == 0)
            {
                return;
            }
            using (Graphics g = grdMain.CreateGraphics())
            {
                int iFirst = grdMain.FirstDisplayedScrollingRowIndex;
                if (iFirst < 0)
                {
                    return;
                }
                int iCount = grdMain.DisplayedRowCount(true);
                for (int i = iFirst; i < iFirst + iCount && i < grdMain.Rows.Count; i++)
                {
                    Rectangle r = grdMain.GetRowDisplayRectangle(i, true);
                    Rectangle rHead = new Rectangle(r.Left, r.Top, grdMain.RowHeadersWidth, r.Height);
                    TextRenderer.DrawText(g, (i + 1).ToString(), grdMain.RowHeadersDefaultCellStyle.Font ?? grdMain.Font, rHead,
                        grdMain.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
                }
            }
        }

        /// <summary>
        /// 按主内码分组：统计单据张数；sZx 为"是"时相邻的不同单据用底色区分
        /// </summary>
        public static void GraphLine(DataGridView grdMain, int iMainIDCol, int iSubIDCol, string sZx, ref long lngBillCount)
        {
            lngBillCount = 0;
            if (grdMain.Columns.Count == 0 || iMainIDCol < 0 || iMainIDCol >= grdMain.Columns.Count)
            {
                return;
            }
            HashSet<string> oBills = new HashSet<string>();
            string sLast = null;
            bool bAlt = false;
            foreach (DataGridViewRow oRow in grdMain.Rows)
            {
                if (oRow.IsNewRow)
                {
                    continue;
                }
                string sMain = ClsPub.isStrNull(oRow.Cells[iMainIDCol].Value);
                oBills.Add(sMain);
                if (sLast != null && sMain != sLast)
                {
                    bAlt = !bAlt;
                }
                sLast = sMain;
                if (sZx == "是")
                {
                    oRow.DefaultCellStyle.BackColor = bAlt ? Color.FromArgb(235, 241, 250) : Color.Empty;
                }
            }
            lngBillCount = oBills.Count;
        }
    }
}

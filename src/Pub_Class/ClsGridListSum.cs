/*
 * Keeps a one-row totals grid lined up with a list grid and fills it with column sums. A caller
 * sets ogrdMain and oGridsum and names the columns with BuildTotalCols. SetGridsum then copies the
 * main grid's columns, widths, visibility and display order, and makes sure the single row exists.
 * Total writes each sum into row 0 at the main grid's column index, so it relies on SetGridsum
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Pub_Class
{
    /// <summary>
    /// The one-row totals grid (oGridsum) under a list grid (ogrdMain).
    /// </summary>
    public class ClsGridListSum
    {
        public DataGridView ogrdMain;
        public DataGridView oGridsum;
        /// <summary>
        /// Empty by default, so Total writes nothing until BuildTotalCols has been called.
        /// </summary>
        private string[] sTotalCols = new string[0];

        // The names of the columns to sum.
        public void BuildTotalCols(string[] sCols)
        {
            sTotalCols = sCols;
        }

        // Gives the totals grid the main grid's columns, widths and order, and one row.
        public void SetGridsum()
        {
            // Columns are rebuilt only when the counts differ. A grid with the same count keeps
            // its columns, and the loop below matches them to the main grid by index alone.
            if (oGridsum.Columns.Count != ogrdMain.Columns.Count)
            {
                oGridsum.Rows.Clear();
                oGridsum.Columns.Clear();
                foreach (DataGridViewColumn oCol in ogrdMain.Columns)
                {
                    oGridsum.Columns.Add(oCol.Name, oCol.HeaderText);
                }
            }
            oGridsum.ColumnHeadersVisible = false;
            oGridsum.RowHeadersVisible = ogrdMain.RowHeadersVisible;
            oGridsum.RowHeadersWidth = ogrdMain.RowHeadersWidth;
            List<DataGridViewColumn> oCols = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn oCol in ogrdMain.Columns)
            {
                oCols.Add(oCol);
            }
            // Display indexes are applied in ascending order, so each assignment lands after the
            // ones already placed. A main grid shown in order 2,0,1 is replayed as positions 0, 1,
            // 2.
            oCols.Sort(delegate (DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            foreach (DataGridViewColumn oCol in oCols)
            {
                DataGridViewColumn oSum = oGridsum.Columns[oCol.Index];
                oSum.Width = oCol.Width;
                oSum.Visible = oCol.Visible;
                oSum.DisplayIndex = oCol.DisplayIndex;
            }
            if (oGridsum.Rows.Count == 0)
            {
                oGridsum.Rows.Add();
            }
        }

        // Sums the total columns over the rows of the main grid into the totals row.
        public void Total()
        {
            foreach (string sName in sTotalCols)
            {
                string sCol = sName.Trim();
                if (sCol == "" || !ogrdMain.Columns.Contains(sCol))
                {
                    continue;
                }
                int iCol = ogrdMain.Columns[sCol].Index;
                double dSum = 0;
                foreach (DataGridViewRow oRow in ogrdMain.Rows)
                {
                    if (!oRow.IsNewRow)
                    {
                        // Null, blank or unparsable cells count as 0 through isDoule, so a column
                        // holding "", 2 and "x" sums to 2.
                        dSum += ClsPub.isDoule(oRow.Cells[iCol].Value);
                    }
                }
                // The main grid's index is valid here only because SetGridsum built the totals
                // columns in the same order.
                oGridsum.Rows[0].Cells[iCol].Value = dSum;
            }
        }
    }
}

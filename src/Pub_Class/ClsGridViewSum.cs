/*
 * Keeps a one-row totals grid under an entry grid. SetGridsum copies column count, widths,
 * visibility, freezing and scroll offset from the main grid so each total sits under its column.
 * Total sums the configured columns into that single row. The copy is one-off, so later changes to
 * the main grid's widths or scroll position only show in the totals grid when SetGridsum runs
 * again.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Pub_Class
{
    /// <summary>
    /// 录入表格加合计表格：oGridsum 放在 ogrdMain 下方，列与主表格对齐，合计列求和
    /// </summary>
    public class ClsGridViewSum : ClsGridViewFun
    {
        public DataGridView oGridsum;
        public Cell OldCell = new Cell();
        protected List<int> TotalCols = new List<int>();

        public void BuildTotalCols(string[] sCols)
        {
            TotalCols.Clear();
            foreach (string s in sCols)
            {
                if (s.Trim() != "") TotalCols.Add(ClsPub.isInt(s));
            }
        }

        /// <summary>合计表格的列数、列宽、显示与滚动位置跟随主表格</summary>
        public void SetGridsum()
        {
            if (oGridsum == null || ogrdMain.ColumnCount == 0) return;
            oGridsum.AllowUserToAddRows = false;
            oGridsum.ColumnHeadersVisible = false;
            oGridsum.RowHeadersVisible = ogrdMain.RowHeadersVisible;
            oGridsum.RowHeadersWidth = ogrdMain.RowHeadersWidth;
            oGridsum.ReadOnly = true;
            // Setting ColumnCount adds or drops plain columns to match the main grid, and the
            // totals grid is forced to exactly one row.
            if (oGridsum.ColumnCount != ogrdMain.ColumnCount) oGridsum.ColumnCount = ogrdMain.ColumnCount;
            if (oGridsum.RowCount != 1) oGridsum.RowCount = 1;
            for (int i = 0; i < ogrdMain.ColumnCount; i++)
            {
                oGridsum.Columns[i].Width = ogrdMain.Columns[i].Width;
                oGridsum.Columns[i].Visible = ogrdMain.Columns[i].Visible;
                oGridsum.Columns[i].Frozen = ogrdMain.Columns[i].Frozen;
            }
            oGridsum.HorizontalScrollingOffset = ogrdMain.HorizontalScrollingOffset;
        }

        /// <summary>主表格初始时按行编号</summary>
        public void SetGridMain()
        {
            RefreshNoCol();
        }

        /// <summary>合计列求和，写入合计表格</summary>
        public void Total()
        {
            if (oGridsum == null || oGridsum.RowCount == 0) return;
            foreach (int c in TotalCols)
            {
                // Column indexes outside either grid are skipped instead of throwing.
                if (c < 0 || c >= ogrdMain.ColumnCount || c >= oGridsum.ColumnCount) continue;
                double d = 0;
                for (int r = 0; r < ogrdMain.RowCount; r++)
                {
                    // Blank or non-numeric cells count as 0 and a cell holding true counts as 1,
                    // so cells 2, "3.5" and "" total 5.5.
                    d += ClsPub.isDoule(ogrdMain.Rows[r].Cells[c].Value);
                }
                oGridsum.Rows[0].Cells[c].Value = d;
            }
        }

        /// <summary>记下离开的单元格</summary>
        public void LeaveCell()
        {
            if (ogrdMain.CurrentCell == null) return;
            OldCell = new Cell();
            OldCell.Row = ogrdMain.CurrentCell.RowIndex;
            OldCell.Col = ogrdMain.CurrentCell.ColumnIndex;
        }

        /// <summary>当前行是最后一行时，在后面补一行空行</summary>
        public void DisplayCurRow()
        {
            // Adds a blank row when the user reaches the last row, so entry can keep moving down
            // without an explicit add.
            if (ogrdMain.CurrentRow != null && ogrdMain.CurrentRow.Index == ogrdMain.RowCount - 1)
            {
                ogrdMain.Rows.Add();
                RefreshNoCol();
            }
        }
    }

    /// <summary>列表表格下方的合计行</summary>
    public class ClsGridListSum : ClsGridViewSum
    {
    }
}

/*
 * Supports an entry grid. It keeps a set of editable column indexes parsed from strings and
 * inserts or removes the current row. After each row change it renumbers the sequence column and
 * sets EditStatus, so the caller can tell the grid was modified.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Pub_Class
{
    /// <summary>
    /// 录入表格：允许修改的列、增行、删行、刷新序号列(NoCol)
    /// </summary>
    public class ClsGridViewFun
    {
        public DataGridView ogrdMain;
        public int NoCol;
        public bool EditStatus;
        protected List<long> AllowEditCols = new List<long>();

        /// <summary>
        /// Blank entries are skipped; other text goes through isLong, so "3.7" gives column 3 and
        /// unparsable text gives column 0.
        /// </summary>
        public void BuildAllowEditCols(string[] sCols)
        {
            AllowEditCols.Clear();
            foreach (string s in sCols)
            {
                if (s.Trim() != "") AllowEditCols.Add(ClsPub.isLong(s));
            }
        }

        public bool FindAllowEditCol(long lCol)
        {
            return AllowEditCols.Contains(lCol);
        }

        /// <summary>在当前行插入一行(无当前行时加在末尾)</summary>
        public void Sub_AddRow()
        {
            if (ogrdMain.CurrentRow == null) ogrdMain.Rows.Add();
            else ogrdMain.Rows.Insert(ogrdMain.CurrentRow.Index, 1);
            RefreshNoCol();
            EditStatus = true;
        }

        /// <summary>删除当前行</summary>
        public void Sub_DelRow()
        {
            if (ogrdMain.CurrentRow == null) return;
            ogrdMain.Rows.RemoveAt(ogrdMain.CurrentRow.Index);
            RefreshNoCol();
            EditStatus = true;
        }

        /// <summary>序号列按行重新编号</summary>
        public void RefreshNoCol()
        {
            // A NoCol outside the grid's columns, such as -1, turns numbering off.
            if (NoCol < 0 || NoCol >= ogrdMain.ColumnCount) return;
            for (int i = 0; i < ogrdMain.RowCount; i++)
            {
                ogrdMain.Rows[i].Cells[NoCol].Value = (i + 1).ToString();
            }
        }
    }
}

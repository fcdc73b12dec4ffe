/*
 * Static helpers shared by the bill-entry, list, report and kanban forms of a Windows Forms
 * application, all working on controls and grids that the calling form passes in. One group checks
 * whether a bill date falls in an accounting period that is still open, and whether the current
 * user made or checked a bill. Another group resets the editable controls on a panel, styles a
 * DataGridView for editing, listing or reporting, and then applies the layout that ClsPub stores
 * per grid name under ClsPub.AppPath. Some helpers run SQL or stored procedures through ClsCN or
 * ClsCNK3, fetching K3 bill numbers and internal IDs, adding custom fields and loading per-user
 * column alignment. initKanBan reads KanbanInfo.ini to style a kanban screen and set its paging
 * timers. The static fields Changelock, EditStatus and NoCol are shared by every caller, and NoCol
 * must point at a real column before the row-deletion and renumbering helpers run.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using SQLHelper;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// Every member is static, so the three fields below hold one value for the whole process, not
    /// one per form.
    /// </summary>
    public class Xt_BaseBillFun
    {
        /// <summary>
        /// Sub_DelRowDH sets this true and then straight back to false at each of its steps, so it
        /// reads false again once that method returns.
        /// </summary>
        public static bool Changelock;
	    /// <summary>
	    /// Sub_DelRowDH clears this after each row it removes; nothing else in this class sets it.
	    /// </summary>
	    public static bool EditStatus;
        /// <summary>
        /// Column index that RefreshNoCol writes row numbers into. It starts at 0, and callers set
        /// it for the grid they pass before Sub_DelRowDH or RefreshNoCol runs.
        /// </summary>
        public static int NoCol;

        #region 随便写的一点东西

        public static void Sub_SQLWhere(ref string sWhere)
        {
        }

        #endregion

        #region 判断日期是否符合要求

        /// <summary>
        /// Returns true when dtpHDate lies in an accounting period that is not earlier than the
        /// current one. The date's own year and period come back through sYear and sPeriod. s is
        /// written only when the method returns false.
        /// </summary>
        public static bool Fun_AllowYearPeriod(DateTime dtpHDate, ref int sYear, ref int sPeriod, ref string s)
        {
            // Receive the current period from ClsPub.Sub_GetCurPeriod; they are compared with the
            // date's period below.
            int sYear1 = 0;
            int sPeriod1 = 0;
            if (!ClsPub.Sub_GetCurPeriod(ref sYear1, ref sPeriod1))
            {
                s = "获取会计期间失败!";
                return false;
            }

            // sYear and sPeriod are filled here with the period the date belongs to, and the
            // caller sees them even when the check later fails.
            if (ClsPub.Sub_GetPeriodByDate(ClsPub.isDate(dtpHDate), ref sYear, ref sPeriod))
            {
                // year*100+period turns a pair into one sortable number while periods stay below
                // 100. For example, year 5 period 12 gives 512, which is less than 601 for a
                // current period of year 6 period 1, so the date is refused as a closed period.
                if ((sYear * 100 + sPeriod) < (sYear1 * 100 + sPeriod1))
                {
                    s = "您选择的日期的会计期间已结账！请与管理员联系";
                    return false;
                }
            }
            else
            {
                s = "您选择的日期不属于合理的会计期间！请与管理员联系";
                return false;
            }

            // A period equal to or later than the current one passes, so dates ahead of the
            // current period are accepted.
            return true;
        }

        /// <summary>
        /// Same check as Fun_AllowYearPeriod, but both the current period and the date's period
        /// come from the _Pay variants of the ClsPub lookups. The messages and the year*100+period
        /// comparison are unchanged.
        /// </summary>
        public static bool Fun_AllowYearPeriod_Pay(DateTime dtpHDate, ref int sYear, ref int sPeriod, ref string s)
        {
            int sYear1 = 0;
            int sPeriod1 = 0;
            if (!ClsPub.Sub_GetCurPeriod_Pay(ref sYear1, ref sPeriod1))
            {
                s = "获取会计期间失败!";
                return false;
            }

            if (ClsPub.Sub_GetPeriodByDate_Pay(ClsPub.isDate(dtpHDate), ref sYear, ref sPeriod))
            {
                if ((sYear * 100 + sPeriod) < (sYear1 * 100 + sPeriod1))
                {
                    s = "您选择的日期的会计期间已结账！请与管理员联系";
                    return false;
                }
            }
            else
            {
                s = "您选择的日期不属于合理的会计期间！请与管理员联系";
                return false;
            }

            return true;
        }

        /// <summary>
        /// K3 variant: it does not fetch the current period itself but compares against
        /// ClsPub.CurYear and ClsPub.CurPeriod. Those must already hold the current period when it
        /// is called. Only a failed date lookup or an earlier period makes it return false.
        /// </summary>
        public static bool Fun_AllowYearPeriodK3(DateTime dtpHDate, ref int sYear, ref int sPeriod, ref string s)
        {
            if (ClsPub.Sub_GetPeriodByDateK3(ClsPub.isDate(dtpHDate), ref sYear, ref sPeriod))
            {
                // Same ordering rule as above: for example, 512 against a current 601 is refused,
                // while 601 or later passes.
                if ((sYear * 100 + sPeriod) < (ClsPub.CurYear * 100 + ClsPub.CurPeriod))
                {
                    s = "您选择的日期的会计期间已结账！请与管理员联系";
                    return false;
                }
            }
            else
            {
                s = "您选择的日期不属于合理的会计期间！请与管理员联系";
                return false;
            }

            return true;
        }


        #endregion

        #region 是否允许结案、关闭、取消操作
        /// <summary>
        /// Each object-taking overload in this region and the next returns true without reading
        /// oBill or writing s.
        /// </summary>
        public static bool Fun_AllowCloseBill(object oBill, ref string s)
        {
            return true;
        }
        public static bool Fun_AllowCancelBill(object oBill, ref string s)
        {
            return true;
        }
        public static bool Fun_AllowCancelltionBill(object oBill, ref string s)
        {
            return true;
        }
        public static bool Fun_AllowAbandonCancelltionBill(object oBill, ref string s)
        {
            return true;
        }
        public static bool Fun_AllowAbandonCheckBill(object oBill, ref string s)
        {
            return true;
        }
        public static bool Fun_AllowCheckBill(object oBill, ref string s)
        {
            return true;
        }
        #endregion

        #region 判断操作是否符合单据是否符合要求
        public static bool Fun_AllowDeleteBill(object oBill, ref string s)
        {
            return true;
        }
        public static bool Fun_AllowEditBill(object oBill, ref string s)
        {
            return true;
        }
        /// <summary>
        /// Passes only when HChecker equals ClsPub.CurUserName by ordinal, case-sensitive string
        /// comparison. s is never written, so a false result carries no message.
        /// </summary>
        public static bool Fun_AllowAbandonCheckBill(string HChecker, ref string s)
        {
            if (HChecker != ClsPub.CurUserName)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same rule as the checker test above, applied to the bill's maker: only the user who made
        /// the bill passes.
        /// </summary>
        public static bool Fun_AllowDeleteBill(string HMaker, ref string s)
        {
            if (HMaker != ClsPub.CurUserName)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Editing uses the same maker-equals-current-user rule as deleting.
        /// </summary>
        public static bool Fun_AllowEditBill(string HMaker, ref string s)
        {
            if (HMaker != ClsPub.CurUserName)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 操作单据的常规方法
        /// <summary>
        /// 清空单据
        /// </summary>
        /// <param name="gbUp"></param>
        public static void Sub_ClearBill2(SplitterPanel gbUp)
        {
            // Only direct children of the panel are visited, so controls inside a nested container
            // keep their values. Matching is on the exact runtime type name, so a subclass such as
            // a custom TextBox falls through every case.
            foreach (Control oControl in gbUp.Controls)
            {
                string SControlName = oControl.GetType().Name;
                switch (SControlName)
                {
                    case "ListBox":
                        ((ListBox)oControl).Items.Clear();
                        break;
                    case "CheckBox":
                        break;
                    case "RadioButton":
                        break;
                    // Setting SelectedIndex to 0 needs at least one item in the ComboBox; an empty
                    // one throws ArgumentOutOfRangeException here.
                    case "ComboBox":
                        ((ComboBox)oControl).SelectedIndex = 0;
                        break;
                    case "TextBox":
                        ((TextBox)oControl).Text = "";
                        break;
                    // This overload resets dates to the local machine's DateTime.Today, while the
                    // TabPage and GroupBox versions use ClsPub.GetServerDate(0). Check boxes and
                    // radio buttons are left untouched here.
                    case "DateTimePicker":
                        ((DateTimePicker)oControl).Value = DateTime.Today;
                        break;
                }
            }
        }

        /// <summary>
        /// Same reset as Sub_ClearBill2 for the controls directly on a TabPage. Date pickers take
        /// the date returned by ClsPub.GetServerDate(0) after conversion through ClsPub.isDate.
        /// </summary>
        public static void Sub_ClearBill1(System.Windows.Forms.TabPage gbUp)
        {
            foreach (System.Windows.Forms.Control oControl in gbUp.Controls)
            {
                string SControlName = oControl.GetType().Name;
                switch (SControlName)
                {
                    case "ListBox":
                        ((ListBox)oControl).Items.Clear();
                        break;
                    case "CheckBox":
                        break;
                    case "RadioButton":
                        break;
                    case "ComboBox":
                        ((ComboBox)oControl).SelectedIndex = 0;
                        break;
                    case "TextBox":
                        ((TextBox)oControl).Text = "";
                        break;
                    // One server-date lookup is made for each DateTimePicker on the page.
                    case "DateTimePicker":
                        ((DateTimePicker)oControl).Value = ClsPub.isDate(ClsPub.GetServerDate(0));
                        break;
                }
            }
        }

        /// <summary>
        /// GroupBox version: unlike the other two, it also unchecks CheckBox controls. RadioButtons
        /// are still left as they are.
        /// </summary>
        public static void Sub_ClearBill(System.Windows.Forms.GroupBox gbUp)
        {
            foreach (Control oControl in gbUp.Controls)
            {
                string SControlName = oControl.GetType().Name;
                switch (SControlName)
                {
                    case "ListBox":
                        ((ListBox)oControl).Items.Clear();
                        break;
                    case "CheckBox":
                        ((CheckBox)oControl).Checked = false;
                        break;
                    case "RadioButton":
                        break;
                    case "ComboBox":
                        ((ComboBox)oControl).SelectedIndex = 0;
                        break;
                    case "TextBox":
                        ((TextBox)oControl).Text = "";
                        break;
                    case "DateTimePicker":
                        ((DateTimePicker)oControl).Value = ClsPub.isDate(ClsPub.GetServerDate(0));
                        break;
                }
            }
        }
        /// <summary>
        /// Prepares an editable bill-detail grid: cell editing starts on entry, sorting is off, and
        /// users cannot add, delete or reorder rows or columns. The grid starts with 20 empty rows.
        /// </summary>
        public static void initGridFst(DataGridView grdMain, string Name)
        {
            grdMain.RowTemplate.Height = 18;
            grdMain.RowTemplate.MinimumHeight = 18;
            grdMain.ColumnHeadersHeight = 40;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersVisible = true;
            // RowCount is set to 1 before the layout is loaded and raised to 20 afterwards. The
            // stored layout is therefore applied while only one row exists.
            grdMain.RowCount = 1;
            // The fixed width of 100 and the disabled sorting are defaults; GetGridView below runs
            // after them, so anything it restores replaces them.
            for (int i = 0; i < grdMain.ColumnCount; i++)
            {
                grdMain.Columns[i].Width = 100;
                grdMain.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            grdMain.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdMain.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            grdMain.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grdMain.ReadOnly = false;
            grdMain.EditMode = DataGridViewEditMode.EditOnEnter;
            grdMain.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdMain.EnableHeadersVisualStyles = false;
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            grdMain.AllowUserToResizeColumns = true;
            grdMain.AllowUserToResizeRows = false;
            grdMain.AllowUserToOrderColumns = false;
            grdMain.BackgroundColor = Color.White;
            grdMain.GridColor = Color.LightGray;
            grdMain.DefaultCellStyle.SelectionBackColor = Color.AntiqueWhite;
            grdMain.ShowCellToolTips = false;
            grdMain.ColumnHeadersDefaultCellStyle.BackColor = Color.LightSteelBlue;
            
            // The saved layout and hidden-column settings are looked up by Name under
            // ClsPub.AppPath. This is the same key that SaveGrid and DefaultGridView write.
            ClsPub.GetGridView(grdMain, Name, ClsPub.AppPath);
            ClsPub.HideGridView(grdMain, Name, ClsPub.AppPath);
            // The grid ends with exactly 20 rows whatever it held before, since setting RowCount
            // adds or removes rows to match.
            grdMain.RowCount = 20;

        }


        /// <summary>
        /// Finishes the setup of a summing grid from comma-separated column lists. The editable and
        /// total columns are registered first; then SetGridsum and SetGridMain run, in that order.
        /// </summary>
        public static void initGridLast(string sAllowCol, string sTotalCol, ClsGridViewSum oSumGrid)
        {

            string[] AllowCol, TotalCol;

            // Split does no trimming, so "2, 3" gives " 2" with a leading space. An empty string
            // gives one empty entry, not an empty array.
            AllowCol = sAllowCol.Split(Convert.ToChar(","));
            TotalCol = sTotalCol.Split(Convert.ToChar(","));
            // The editable and total columns must be built before SetGridsum and SetGridMain,
            // which come after them.
            oSumGrid.BuildAllowEditCols(AllowCol);
            oSumGrid.BuildTotalCols(TotalCol);
            oSumGrid.SetGridsum();
            oSumGrid.SetGridMain();
        }

        /// <summary>
        /// Overload for a plain grid without totals: it only registers the editable columns from
        /// the same comma-separated form.
        /// </summary>
        public static void initGridLast(string sAllowCol, ClsGridViewFun oMainGrid)
        {

            string[] AllowCol;

            AllowCol = sAllowCol.Split(Convert.ToChar(","));
            oMainGrid.BuildAllowEditCols(AllowCol);
        }
        /// <summary>
        /// 判断行列号是否为空
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="Col"></param>
        /// <returns></returns>
        public static bool IsNullRow(int Row, int Col, DataGridView grdMain)
        {
            // A row counts as empty when the cell at Row, Col converts to 0 through ClsPub.isLong.
            // Row and Col must exist in grdMain, or the indexers throw
            // ArgumentOutOfRangeException.
            if (ClsPub.isLong(grdMain.Rows[Row].Cells[Col].Value) == 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region VB用到的东西
        /// <summary>
        /// 确认表格列是否允许修改
        /// </summary>
        /// <param name="grdStatus"></param>
        /// <returns></returns>
        public static bool AllowEdit(bool grdStatus, ClsGridViewSum oSumGrid, int Col)
        {
            // Returns false only when grdStatus is true and Col is found by FindAllowEditCol.
            // Every other case returns true.
            if (!grdStatus)
            {
                return true;
            }
            if (oSumGrid.FindAllowEditCol(Col) == false)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns false only when FindAllowEditCol finds Col in the list built by initGridLast;
        /// any column not found gives true.
        /// </summary>
        public static bool AllowEdit(ClsGridViewFun oMainGrid, int Col)
        {
            if (oMainGrid.FindAllowEditCol(Col) == false)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Rebuilds the sum grid through SetGridsum before Total recalculates the figures.
        /// </summary>
        public static void SetSumGrid(ClsGridViewSum oSumGrid)
        {
            oSumGrid.SetGridsum();
            oSumGrid.Total();
        }
        /// <summary>
        /// 主要用与汇总表格
        /// </summary>
        /// <param name="oSumGrid"></param>
        public static void AddRow(ClsGridViewSum oSumGrid)
        {
            oSumGrid.Sub_AddRow();
        }
        public static void AddRow(ClsGridViewFun oMainGrid)
        {
            oMainGrid.Sub_AddRow();
        }

        public static void DelRow(ClsGridViewSum oSumGrid)
        {
            oSumGrid.Sub_DelRow();
        }
        public static void DelRow(ClsGridViewFun oMainGrid)
        {
            oMainGrid.Sub_DelRow();
        }

        #endregion

        #region 保存DataGirdView表格信息

        /// <summary>
        /// 保存表格信息
        /// </summary>
        /// <param name="grdMain">表格名称</param>
        public static void SaveGrid(DataGridView grdMain, string Name)
        {

            // Stores the grid's current layout under Name in ClsPub.AppPath. GetGrid and the init
            // methods read it back under the same key.
            ClsPub.SaveGridView(grdMain, Name, ClsPub.AppPath);
        }

        public static void GetGrid(DataGridView grdMain, string Name)
        {
            ClsPub.GetGridView(grdMain, Name, ClsPub.AppPath);
        }

        /// <summary>
        /// Resets the grid to ClsPub's default layout and saves it straight away, so the reset also
        /// replaces the stored layout for Name.
        /// </summary>
        public static void DefaultGridView(DataGridView grdMain, string Name)
        {
            ClsPub.DefaultGridView(grdMain);
            ClsPub.SaveGridView(grdMain, Name, ClsPub.AppPath);
        }
        #endregion

        #region 获取DataGirdView某一列的列号
        /// <summary>
        /// Finds a column by its header text, with surrounding spaces and letter case ignored. For
        /// example, sCol "qty " matches a header "QTY". The first match wins and -1 means no match.
        /// sCol must not be null.
        /// </summary>
        public static int Fun_GetCol(string sCol, DataGridView grdMain)
        {
            for (int i = 0; i < grdMain.ColumnCount; i++)
            {
                // The header text goes through ClsPub.isStrNull before ToUpper, while sCol is used
                // as passed.
                if (ClsPub.isStrNull(grdMain.Columns[i].HeaderText).ToUpper().Trim() == sCol.Trim().ToUpper())
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// Walks rows whose MainIDCol value groups them, and counts groups into n, which is added
        /// to rather than reset. Each change of ID flips the row colour between Lavender and White,
        /// so neighbouring groups alternate. When s is "否", the cells between MainIDCol and
        /// SubIDCol are blanked on every row after the first of a group.
        /// </summary>
        public static void GraphLine(DataGridView grdMain, int MainIDCol, int SubIDCol, string s,ref long n)
        {
            long ID = 0;
            bool b = false;
            for (int i = 0; i < grdMain.RowCount; i++)
            {
                // ID 0 means no group is open. A row whose ID converts to 0 leaves it at 0, so the
                // next row is taken as a new start and counted, without flipping the colour.
                if (ID == 0)
                {
                    ID = ClsPub.isLong(grdMain.Rows[i].Cells[MainIDCol].Value);
                    n = n + 1;
                }
                else
                {
                    if (ID == ClsPub.isLong(grdMain.Rows[i].Cells[MainIDCol].Value))
                    {
                        // Trace for IDs 7,7,9 with s "否": row 0 opens group 7 (n+1, Lavender), row
                        // 1 is blanked from MainIDCol+1 to SubIDCol-1 and stays Lavender, and row
                        // 2 opens group 9 (n+1, White). n grows by 2 in all.
                        if (s == "否")
                        {
                            SetDataGrid(grdMain, i, MainIDCol + 1, i, SubIDCol - 1, "");
                        }
                    }
                    else
                    {
                        // A new ID opens the next group: b flips, which swaps the colour used from
                        // this row on, and the group is counted.
                        ID = ClsPub.isLong(grdMain.Rows[i].Cells[MainIDCol].Value);
                        b = !b;
                        n = n + 1;
                    }
                }
                // b starts false, so the first group is Lavender and the second White.
                if (b)
                {
                    grdMain.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
                else
                {
                    grdMain.Rows[i].DefaultCellStyle.BackColor = Color.Lavender;
                }
            }
        }

        /// <summary>
        /// Sets every cell in the inclusive rectangle from BRow to ERow and BCol to ECol to
        /// DBNull.Value. If BCol is greater than ECol, as when the two ID columns are adjacent in
        /// GraphLine, nothing changes.
        /// </summary>
        public static void SetDataGrid(DataGridView grdMain, int BRow, int BCol, int ERow, int ECol, string sText)
        {
            for (int r = BRow; r <= ERow; r++)
            {
                for (int c = BCol; c <= ECol; c++)
                {
                    grdMain.Rows[r].Cells[c].Value = DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Draws a black horizontal line under the last row of the grid, for grids with fewer than
        /// 100 rows. The drawing goes through CreateGraphics, so the control does not keep it and
        /// it is gone once the grid repaints.
        /// </summary>
        public static void GraphicsGrid(DataGridView grdMain)
        {
            Graphics g = grdMain.CreateGraphics();
            System.Drawing.Pen pen = new Pen(Color.Black);
            pen.Width = 1;
            // From 100 rows upward nothing is drawn. The pen and graphics are released on this
            // early path as on the normal one.
            if (grdMain.Rows.Count >= 100)
            {
                pen.Dispose();
                g.Dispose();
                return;
            }
            int gridWidth;
            if (grdMain.RowHeadersVisible)
                gridWidth = grdMain.RowHeadersWidth;
            else
                gridWidth = 0;
            // The line is always 3000 pixels long, whatever the row-header width.
            gridWidth = 3000;
            int gridHeight;
            if (grdMain.ColumnHeadersVisible)
                gridHeight = grdMain.ColumnHeadersHeight;
            else
                gridHeight = 0;
            // The y position adds the header height to the height of every row, hidden rows
            // included. The line is drawn only when the loop reaches the last row, at that row's
            // bottom edge.
            foreach (DataGridViewRow dgvRow in grdMain.Rows)
            {
                gridHeight += dgvRow.Height;
                if (dgvRow.Index == grdMain.RowCount - 1)
                {
                    g.DrawLine(pen, new Point(0, gridHeight), new Point(gridWidth, gridHeight));
                }
            }
            pen.Dispose();
            g.Dispose();
            return;
        }

        /// <summary>
        /// Draws a light grey line under each row in iBeginRow up to iEndRow-1 whose successor has
        /// a different MainIDCol value, marking group borders. Heights are summed from iBeginRow
        /// on, below the column header.
        /// </summary>
        public static void GraphicsRowGrid(DataGridView grdMain, int iBeginRow, int iEndRow, int MainIDCol)
        {
            Graphics g = grdMain.CreateGraphics();
            System.Drawing.Pen pen = new Pen(Color.Gainsboro);
            pen.Width = 1;
            long ID = 0;
            int gridWidth = 3000;
            int gridHeight;
            if (grdMain.ColumnHeadersVisible)
                gridHeight = grdMain.ColumnHeadersHeight;
            else
                gridHeight = 0;
            for (int i = iBeginRow; i < iEndRow; i++)
            {
                // Stops as soon as row i has no successor, since the comparison below reads row
                // i+1. The pen and graphics are released before returning.
                if ((i + 1) <= grdMain.Rows.Count - 1)
                {
                    gridHeight += grdMain.Rows[i].Height;
                }
                else
                {
                    pen.Dispose();
                    g.Dispose();
                    return;
                }
                if (ID == 0)
                {
                    ID = ClsPub.isLong(grdMain.Rows[i].Cells[MainIDCol].Value);
                }
                // Trace for IDs 3,3,5 with iBeginRow 0 and iEndRow 3: at i=1 row 2 differs, so a
                // line is drawn at header height plus the heights of rows 0 and 1; at i=2 there is
                // no row 3, so the method returns.
                if (ID == ClsPub.isLong(grdMain.Rows[i + 1].Cells[MainIDCol].Value))
                {

                }
                else
                {
                    g.DrawLine(pen, new Point(0, gridHeight), new Point(gridWidth, gridHeight));
                    ID = ClsPub.isLong(grdMain.Rows[i + 1].Cells[MainIDCol].Value);
                }

            }
            pen.Dispose();
            g.Dispose();
            return;
        }

        #region
        /// <summary>
        /// Prepares a read-only list grid: whole rows are selected, selected rows show white text
        /// on DarkCyan, users may reorder columns, and copying leaves out header text. The saved
        /// layout for Name is applied last; hidden-column settings are not loaded, unlike
        /// initGridFst and DisplayGrid.
        /// </summary>
        public static void initGridList(DataGridView grdMain, string Name)
        {
            grdMain.RowTemplate.Height = 18;
            grdMain.RowTemplate.MinimumHeight = 18;
            grdMain.ColumnHeadersHeight = 40;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersVisible = true;
            grdMain.RowsDefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.RowsDefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdMain.DefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdMain.DefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdMain.ReadOnly = true;
            grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdMain.EnableHeadersVisualStyles = false;
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            grdMain.AllowUserToResizeColumns = true;
            grdMain.AllowUserToResizeRows = false;
            grdMain.AllowUserToOrderColumns = true;
            grdMain.BackgroundColor = Color.White;
            grdMain.GridColor = Color.Gainsboro;
            grdMain.ShowCellToolTips = true;
            grdMain.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            grdMain.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
            grdMain.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            // Runs after every default above, so anything the stored layout sets replaces them.
            ClsPub.GetGridView(grdMain, Name, ClsPub.AppPath);
        }
        #endregion

        /// <summary>
        /// List grid with a 25-pixel header row. Whether header visual styles apply is up to the
        /// caller, borders are raised vertical, and the clipboard copy mode is left as the grid
        /// already has it.
        /// </summary>
        public static void initGridList(System.Windows.Forms.DataGridView grdMain, string Name, bool VisualStyles)
        {
            grdMain.RowTemplate.Height = 18;
            grdMain.RowTemplate.MinimumHeight = 18;
            grdMain.ColumnHeadersHeight = 25;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersVisible = true;
            grdMain.RowsDefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.RowsDefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdMain.DefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdMain.DefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdMain.ReadOnly = true;
            grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdMain.EnableHeadersVisualStyles = VisualStyles;
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            grdMain.AllowUserToResizeColumns = true;
            grdMain.AllowUserToResizeRows = false;
            grdMain.AllowUserToOrderColumns = true;
            grdMain.BackgroundColor = Color.White;
            grdMain.GridColor = Color.LightGray;
            grdMain.ShowCellToolTips = true;
            grdMain.CellBorderStyle = DataGridViewCellBorderStyle.RaisedVertical;
            grdMain.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
            ClsPub.GetGridView(grdMain, Name, ClsPub.AppPath);
        }

        /// <summary>
        /// Read-only report grid set up like initGridList, with Lavender alternating rows and the
        /// grid's own cell border style left as it is.
        /// </summary>
        public static void initGridRpt(DataGridView grdMain, string Name)
        {
            grdMain.RowTemplate.Height = 18;
            grdMain.RowTemplate.MinimumHeight = 18;
            grdMain.ColumnHeadersHeight = 40;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersVisible = true;
            grdMain.RowsDefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.RowsDefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdMain.DefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdMain.DefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdMain.ReadOnly = true;
            grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdMain.EnableHeadersVisualStyles = false;
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            grdMain.AllowUserToResizeColumns = true;
            grdMain.AllowUserToResizeRows = false;
            grdMain.AllowUserToOrderColumns = true;
            grdMain.BackgroundColor = Color.White;
            grdMain.GridColor = Color.LightGray;
            grdMain.ShowCellToolTips = true;
            // Alternate rows are shaded only by this overload; the three-argument overload below
            // leaves AlternatingRowsDefaultCellStyle alone.
            grdMain.AlternatingRowsDefaultCellStyle.BackColor = Color.Lavender;
            grdMain.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
            ClsPub.GetGridView(grdMain, Name, ClsPub.AppPath);
        }

        /// <summary>
        /// Same report setup without the alternating-row shading; header visual styles stay
        /// disabled.
        /// </summary>
        public static void initGridRpt(DataGridView grdMain, string Name, bool VisualStyles)
        {
            grdMain.RowTemplate.Height = 18;
            grdMain.RowTemplate.MinimumHeight = 18;
            grdMain.ColumnHeadersHeight = 40;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersVisible = true;
            grdMain.RowsDefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.RowsDefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdMain.DefaultCellStyle.SelectionBackColor = Color.DarkCyan;
            grdMain.DefaultCellStyle.SelectionForeColor = Color.White;
            grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdMain.ReadOnly = true;
            grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdMain.EnableHeadersVisualStyles = false;//设置列头是否显示样式
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            grdMain.AllowUserToResizeColumns = true;
            grdMain.AllowUserToResizeRows = false;
            grdMain.AllowUserToOrderColumns = true;
            grdMain.BackgroundColor = Color.White;
            grdMain.GridColor = Color.LightGray;
            grdMain.ShowCellToolTips = true;
            grdMain.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
            ClsPub.GetGridView(grdMain, Name, ClsPub.AppPath);
        }


        /// <summary>
        /// 取消冻结列
        /// </summary>
        /// <param name="grdMain"></param>
        public static void CancelFrozenCol(DataGridView grdMain)
        {
            // Unfreezes every column, so horizontal scrolling moves all of them again.
            for (int i = 0; i < grdMain.ColumnCount; i++)
            {
                grdMain.Columns[i].Frozen = false;
            }
        }


        /// <summary>
        /// When b is true, shows 1-based row numbers as text in the row headers. For example, row
        /// index 0 shows "1". When b is false, only the row headers are hidden and any numbers
        /// already set stay in the header cells.
        /// </summary>
        public static void SetColNo(DataGridView grdMain, bool b)
        {
            if (b)
            {
                grdMain.RowHeadersVisible = true;
                grdMain.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                grdMain.RowHeadersWidth = 50;
                grdMain.EnableHeadersVisualStyles = true;
                for (int r = 0; r < grdMain.RowCount; r++)
                {
                    // Only rows that exist now are numbered; rows added later get no number until
                    // this is called again.
                    grdMain.Rows[r].HeaderCell.Value = Convert.ToString(r + 1);
                }
            }
            else
            {
                grdMain.RowHeadersVisible = false;
            }
        }

        /// <summary>
        /// Applies a common view to a query grid. Every column is set to width 100, sorting is on
        /// unless s is "否", and columns whose header starts with "h" or "H" are hidden. One frozen
        /// column is set, then the saved layout and hidden-column settings for Name are applied.
        /// </summary>
        public static void DisplayGrid(DataGridView grdMain, string Name, string s, int FrCol)
        {
            int i = 0;
            for (; i < grdMain.ColumnCount; i++)
            {
                grdMain.Columns[i].Width = 100;
                if (s == "否")
                {
                    grdMain.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                else
                {
                    grdMain.Columns[i].SortMode = DataGridViewColumnSortMode.Automatic;
                }
                // Each header must hold at least one character, since Substring(0, 1) throws
                // ArgumentOutOfRangeException on an empty header.
                if (grdMain.Columns[i].HeaderText.Substring(0, 1).ToLower() == "h") //如果是H开头,则隐藏此列!
                {
                    grdMain.Columns[i].Visible = false;
                }
                else
                {
                    grdMain.Columns[i].Visible = true;
                }
            }
            i = 0;
            for (; i < grdMain.ColumnCount; i++)
            {
                grdMain.Columns[i].Frozen = false;
            }
            // In a DataGridView, freezing a column also freezes every column to its left. FrCol 2,
            // for example, keeps columns 0 to 2 in place while scrolling. A negative FrCol throws
            // here.
            if (FrCol < grdMain.ColumnCount)
            {
                grdMain.Columns[FrCol].Frozen = true;
            }
            // These run last, so saved widths and hidden flags can undo the settings made above,
            // including the visibility rule for headers starting with "h".
            ClsPub.GetGridView(grdMain, Name, ClsPub.AppPath);
            ClsPub.HideGridView(grdMain, Name, ClsPub.AppPath);
        }


        /// <summary>
        /// Applies each column's cell alignment from the Xt_grdField table for the current user and
        /// bill name. The table's HRow holds the column index. One query is run per column.
        /// </summary>
        public static void DisplayGridDuiQi(DataGridView grdMain, string Name)
        {
            // Any error, including a failed query, is caught and dropped. Columns aligned before
            // the error keep their new alignment and the rest stay as they were.
            try
            {
                ClsCN oCn = new ClsCN();
                DataSet oDS;
                for (int i = 0; i < grdMain.ColumnCount; i++)
                {
                    // Single quotes in the user name and bill name are doubled, so they stay
                    // inside the SQL string literals.
                    oDS = oCn.RunProcReturn("select * from Xt_grdField where HUserID='" + ClsPub.isStrNull(ClsPub.CurUserName).Replace("'", "''") + "' and HBillName='" + ClsPub.isStrNull(Name).Replace("'", "''") + "' and HRow=" + i, "Xt_grdField");
                    // Only the first matching row is read. A column with no row, or with any
                    // hfiduiqi value other than the three below, keeps its alignment.
                    if (oDS.Tables[0].Rows.Count != 0)
                    {
                        if (ClsPub.isStrNull(oDS.Tables[0].Rows[0]["hfiduiqi"]) == "左对齐")
                        {
                            grdMain.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                        }
                        else if (ClsPub.isStrNull(oDS.Tables[0].Rows[0]["hfiduiqi"]) == "右对齐")
                        {
                            grdMain.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        }
                        else if (ClsPub.isStrNull(oDS.Tables[0].Rows[0]["hfiduiqi"]) == "居中")
                        {
                            grdMain.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region 表头
        /// <summary>
        /// Sets up the query-condition form before it is shown: Tag is cleared to "", and the view
        /// and module names are stored on it.
        /// </summary>
        public static void SetCondition(frmBillQueryCondition_New frmCondition, string ViewName, string Name)
        {
            frmCondition.Tag = "";
            frmCondition.ViewName = ViewName;
            frmCondition.ModName = Name;
        }
        #endregion

        /// <summary>
        /// 获取(K3)单据的单号
        /// </summary>
        /// <param name="HTranType">单据编号</param>
        /// <returns></returns>
        public static string get_MaxBillNo_K3(string HTranType, ClsCNK3 oCnK3)
        {
            try
            {
                // Calls HX_GetICBillNo on the connection the caller passes, with 1 and the
                // doubled-quote bill type. The first cell of the first row is returned as the
                // number.
                DataSet oDs = oCnK3.RunProcReturn("exec HX_GetICBillNo 1,'" + ClsPub.isStrNull(HTranType).Replace("'", "''") + "'", "xt_xtgnb");
                // An empty result or a thrown error gives "", never the error's text as a number.
                if (oDs == null || oDs.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return oDs.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// This overload opens its own K3 connection. On error it returns "" and puts the message
        /// into sReturn. sReturn is left untouched on success.
        /// </summary>
        public static string get_MaxBillNo_K3(string HTranType, ref string sReturn)
        {
            // A new ClsCNK3 connection object is made on each call.
            ClsCNK3 oCnK3 = new ClsCNK3();
            try
            {
                DataSet oDs = oCnK3.RunProcReturn("exec HX_GetICBillNo 1,'" + ClsPub.isStrNull(HTranType).Replace("'", "''") + "'", "xt_xtgnb");
                if (oDs == null || oDs.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return oDs.Tables[0].Rows[0][0].ToString();
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return "";
            }

        }


        public static long CreateBillID_K3(string BillCode, ref string sReturn)
        {
            ClsCNK3 oCnK3 = new ClsCNK3();
            DataSet oDs;
            try
            {
                // Runs one batch: GetICMaxNumOld fills @InterID as an output parameter for the
                // literal 'ICStockBill', and the value is selected back as text with ltrim.
                oDs = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "xt_xtgnb");

                // The text is turned into a number by ClsPub.isLong. No rows, or any error, gives
                // 0, and sReturn gets the error message only on the error path.
                if (oDs.Tables[0].Rows.Count != 0)
                {
                    return ClsPub.isLong(oDs.Tables[0].Rows[0][0]);
                }
                return 0;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return 0;
            }
        }

      
        #region 列表删除

	    /// <summary>
	    /// 多选删除
	    /// </summary>
	    /// <param name="ogrdMain">表格</param>
	    public static void Sub_DelRowDH( DataGridView ogrdMain)
	    {
	        // Asks for confirmation first; Cancel returns at once without touching the grid, and
	        // Changelock ends false on this path as on the others.
	        if (MessageBox.Show("确定要删除当前记录？","提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==DialogResult.Cancel)
	        {
	            Changelock = true;
	            Changelock = false;
	            return;
	        }

	        // The count is taken once before any row is removed, so the loop runs once for each
	        // row selected at the start.
	        int iSelectedRowCounts = ogrdMain.SelectedRows.Count;
	        for (int i = 0; i < iSelectedRowCounts; i++)
	        {
	            // Indexes SelectedRows from its end backwards. Each pass runs DisplayCurRow,
	            // removes the row, adds a blank row back, renumbers column NoCol and clears
	            // EditStatus.
	            int iSelectedRow = ogrdMain.SelectedRows[iSelectedRowCounts - i - 1].Index; //获取选择的行
	            int iSelectedCol = ogrdMain.SelectedCells[i].ColumnIndex;
	            //判断数据行是否有效
	            DisplayCurRow(ogrdMain);
	            // Removing a row and then adding one keeps the row count the same, so the grid
	            // does not shrink as rows are deleted.
	            Changelock = true;
	            Changelock = false;
	            //删除数据行
	            ogrdMain.Rows.RemoveAt(iSelectedRow);
	            //重新增加一行数据
	            ogrdMain.Rows.Add();
	            Changelock = true;
	            Changelock = false;
	            //刷新序列号
	            RefreshNoCol(ogrdMain);
	            //获取修改状态
	            EditStatus = false;
	        }
	    }
        /// <summary>
        /// 统计表格中非空的行
        /// <param name="ogrdMain">数据表格</param>
        /// </summary>
        /// <returns></returns>
        public static long CountNullRows(DataGridView ogrdMain)
        {
            // Counts rows whose column-0 text, after ClsPub.isStrNull, is anything but "*". For
            // example, rows with "*", "", "A" in column 0 give 2. The count comes back as a long.
            int i;
            int icount = 0;
            for (i = 0; i < ogrdMain.RowCount; i++)
            {
                if (ClsPub.isStrNull(ogrdMain.Rows[i].Cells[0].Value) != "*")
                   icount ++;
            }
            return icount;
        }

        /// <summary>
        /// 判断当前行是否已满
        /// 已满增加一行
        /// <param name="ogrdMain">数据表格</param>
        /// </summary>
        /// <returns></returns>
        public static void DisplayCurRow(DataGridView ogrdMain)
        {
            // Adds one row when fewer than 20 rows pass CountNullRows' test. A grid that already
            // has 20 or more such rows is left as it is.
            if (CountNullRows (ogrdMain) <20)
                ogrdMain.Rows.Add ();
        }
        /// <summary>
        /// 刷新表体序列号
        /// <param name="ogrdMain">数据表格</param>
        /// </summary>
        /// <returns></returns>
        public static void RefreshNoCol(DataGridView ogrdMain)
        {
            // k runs alongside i, so row i gets the number i+1 no matter what column NoCol held
            // before.
            int i=0;
            int k=0;
            for (i = 0; i < ogrdMain.RowCount; i++)
            {
                    k=k+1; 
                    // Writes the number as a string into column NoCol for every row. NoCol must be
                    // a valid column index for this grid, or the indexer throws.
                    ogrdMain.Rows[i].Cells[NoCol].Value = k.ToString().Trim(); 

            }
            // Centers the numbers in that column after renumbering.
            ogrdMain.Columns[NoCol].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

        }

        #endregion
        #region 信息附加
        /// <summary>
        /// 信息附加
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="Type"></param>
        /// <param name="FieldHLength"></param>
        /// <param name="oCn"></param>
        public static void Fun_AddField(string FieldName, string Type, string FieldHLength, ClsCN oCn)
        {
            try
            {
                // Runs h_p_Gy_DuSubsidyItemAddField with the name, type and length as N'' Unicode
                // literals, their quotes doubled. The result text goes into ClsPub.sExeReturnInfo
                // by ref, and any exception is thrown on to the caller.
                oCn.RunProc("exec h_p_Gy_DuSubsidyItemAddField  N'" + ClsPub.isStrNull(FieldName).Replace("'", "''") + "',N'" + ClsPub.isStrNull(Type).Replace("'", "''") + "',N'" + ClsPub.isStrNull(FieldHLength).Replace("'", "''") + "'", ref Pub_Class.ClsPub.sExeReturnInfo);

            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public static void Sub_GetSelfInsertSQL(ref string sSQL, string sDataType, Object oValue)
        {
            // Appends one value to an INSERT's value list, chosen by the type word. Each case adds
            // a leading comma, so sSQL must already end with an earlier value. For example,
            // "values(5" plus type "整数" and value "12" becomes "values(5,12".
            switch (sDataType)
            {
                case "字符":
                    // Text values are quoted, with single quotes doubled so they stay inside the
                    // literal.
                    sSQL = sSQL + ",'" + ClsPub.isStrNull(oValue).Replace("'", "''") + "'";
                    break;
                case "实数":
                    // Real and amount values go in unquoted as the result of
                    // ClsPub.isDoule(oValue, 4).
                    sSQL = sSQL + "," + ClsPub.isDoule(oValue, 4);
                    break;
                case "金额":
                    sSQL = sSQL + "," + ClsPub.isDoule(oValue, 4);
                    break;
                case "逻辑":
                    // Logical values go in unquoted as whatever ClsPub.BoolToString returns.
                    sSQL = sSQL + "," + Pub_Class.ClsPub.BoolToString(oValue);
                    break;
                case "日期":
                    // ToShortDateString formats the date with the current culture's short pattern,
                    // so the text written depends on the machine's regional settings.
                    sSQL = sSQL + ",'" + ClsPub.isDate(oValue).ToShortDateString() + "'";
                    break;
                case "整数":
                    sSQL = sSQL + "," + ClsPub.isLong(oValue).ToString();
                    break;
                default:
                    // Any unknown type word is quoted as text, the same as "字符".
                    sSQL = sSQL + ",'" + ClsPub.isStrNull(oValue).Replace("'", "''") + "'";
                    break;
            }
        }
        #endregion


        /// <summary>
        /// Styles a kanban screen from the section named HName in KanbanInfo.ini under
        /// ClsPub.AppPath. The title strip, grid header and grid cells are styled, and the page
        /// size in FY and both timer intervals are set. A key changes nothing when its value is ""
        /// or the text "没有找到！". The fixed grid settings at the end are always applied.
        /// </summary>
        public static void initKanBan(string HName, DataGridView grdMain, ToolStrip Ts, ToolStripLabel lbl, SplitterPanel Sp, ref int FY, Timer timer2, System.Windows.Forms.Timer timer3)
        {
            // All nine Title keys are read first; each is then applied on its own, so one missing
            // key does not stop the others.
            string Title_Caption = Pub_Class.ClsIni.ReadIni(HName, "Title-Caption", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_ForeColor = Pub_Class.ClsIni.ReadIni(HName, "Title-ForeColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_FontFamily = Pub_Class.ClsIni.ReadIni(HName, "Title-FontFamily", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_FontSize = Pub_Class.ClsIni.ReadIni(HName, "Title-FontSize", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_FontStyle = Pub_Class.ClsIni.ReadIni(HName, "Title-FontStyle", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_BackColor = Pub_Class.ClsIni.ReadIni(HName, "Title-BackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_PageRows = Pub_Class.ClsIni.ReadIni(HName, "Title-PageRows", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_PageDownTimer = Pub_Class.ClsIni.ReadIni(HName, "Title-PageDownTimer", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_DisplayTimer = Pub_Class.ClsIni.ReadIni(HName, "Title-DisplayTimer", ClsPub.AppPath + "/KanbanInfo.ini");
            // The "" and "没有找到！" pair is treated as an absent key everywhere in this method.
            if (Title_Caption != "" && Title_Caption != "没有找到！")
            {
                lbl.Text = Title_Caption;
            }
            if (Title_PageRows != "" && Title_PageRows != "没有找到！")
            {
                // FY receives the number of rows per page; it is left unchanged when the key is
                // absent.
                FY = Pub_Class.ClsPub.isInt(Title_PageRows);

            }
            if (Title_PageDownTimer != "" && Title_PageDownTimer != "没有找到！")
            {

                // The ini value is in seconds: 15 gives an interval of 15000 ms. A value that
                // converts to 0 or less throws ArgumentOutOfRangeException, since a Windows Forms
                // Timer needs an interval of at least 1.
                timer2.Interval = Pub_Class.ClsPub.isInt(Title_PageDownTimer) * 1000;

            }
            if (Title_DisplayTimer != "" && Title_DisplayTimer != "没有找到！")
            {

                timer3.Interval = Pub_Class.ClsPub.isInt(Title_DisplayTimer) * 1000;
            }

            // Colours are parsed by ColorTranslator.FromHtml, which takes forms such as "#RRGGBB"
            // or a colour name and throws on text it cannot parse. The title colour goes to every
            // ToolStrip item and to the Labels directly on Sp.
            if (Title_ForeColor != "" && Title_ForeColor != "没有找到！")
            {
                for (int i = 0; i < Ts.Items.Count; i++)
                {
                    Ts.Items[i].ForeColor = ColorTranslator.FromHtml(Title_ForeColor);
                }
                if (Sp != null)
                {
                    foreach (Control oControl in Sp.Controls)
                    {
                        string SControlName = oControl.GetType().Name;
                        switch (SControlName)
                        {
                            case "Label":
                                ((Label)oControl).ForeColor = ColorTranslator.FromHtml(Title_ForeColor);
                                break;

                        }
                    }
                }
            }
            if (Title_BackColor != "" && Title_BackColor != "没有找到！")
            {
                Ts.BackColor = ColorTranslator.FromHtml(Title_BackColor);
                if (Sp != null)
                {
                    Sp.BackColor = ColorTranslator.FromHtml(Title_BackColor);
                }

            }
            // The font is rebuilt only when a FontStyle key is present. Family and size are read
            // alongside it, so setting only the family or size changes nothing. Any style
            // containing "Bold" makes the font bold; any other style makes it regular.
            if (Title_FontStyle != "" && Title_FontStyle != "没有找到！")
            {
                if (Title_FontStyle.Contains("Bold"))
                {
                    lbl.Font = new System.Drawing.Font(Title_FontFamily, ClsPub.isSingle(Title_FontSize), FontStyle.Bold);
                }
                else
                {
                    lbl.Font = new System.Drawing.Font(Title_FontFamily, ClsPub.isSingle(Title_FontSize));
                }
            }
            // Header keys style the grid's column headers: height, colours, font and alignment.
            string Header_ForeColor = Pub_Class.ClsIni.ReadIni(HName, "Header-ForeColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_FontFamily = Pub_Class.ClsIni.ReadIni(HName, "Header-FontFamily", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_FontSize = Pub_Class.ClsIni.ReadIni(HName, "Header-FontSize", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_FontStyle = Pub_Class.ClsIni.ReadIni(HName, "Header-FontStyle", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_BackColor = Pub_Class.ClsIni.ReadIni(HName, "Header-BackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_Alignment = Pub_Class.ClsIni.ReadIni(HName, "Header-Alignment", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_RowHeight = Pub_Class.ClsIni.ReadIni(HName, "Header-RowHeight", ClsPub.AppPath + "/KanbanInfo.ini");
            // ColumnHeadersHeight takes the ini value in pixels; header resizing is disabled at
            // the end of the method.
            if (Header_RowHeight != "" && Header_RowHeight != "没有找到！")
            {
                grdMain.ColumnHeadersHeight = Pub_Class.ClsPub.isInt(Header_RowHeight);
            }
            if (Header_ForeColor != "" && Header_ForeColor != "没有找到！")
            {
                grdMain.ColumnHeadersDefaultCellStyle.ForeColor = ColorTranslator.FromHtml(Header_ForeColor);
                grdMain.ColumnHeadersDefaultCellStyle.SelectionForeColor = ColorTranslator.FromHtml(Header_ForeColor);
            }

            if (Header_BackColor != "" && Header_BackColor != "没有找到！")
            {
                grdMain.ColumnHeadersDefaultCellStyle.BackColor = ColorTranslator.FromHtml(Header_BackColor);
                grdMain.ColumnHeadersDefaultCellStyle.SelectionBackColor = ColorTranslator.FromHtml(Header_BackColor);
            }

            if (Header_FontStyle != "" && Header_FontStyle != "没有找到！")
            {
                if (Header_FontStyle.Contains("Bold"))
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(Header_FontFamily, ClsPub.isSingle(Header_FontSize), FontStyle.Bold);
                }
                else
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(Header_FontFamily, ClsPub.isSingle(Header_FontSize));
                }
            }

            if (Header_Alignment != "" && Header_Alignment != "没有找到！")
            {

                // Only "左对齐", "右对齐" and "居中" change the alignment; any other value leaves the
                // current one.
                if (Header_Alignment == "左对齐")
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                if (Header_Alignment == "右对齐")
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                if (Header_Alignment == "居中")
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
            }

            string Cell_ForeColor = Pub_Class.ClsIni.ReadIni(HName, "Cell-ForeColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_ForeColor2 = Pub_Class.ClsIni.ReadIni(HName, "Cell-ForeColor2", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_FontFamily = Pub_Class.ClsIni.ReadIni(HName, "Cell-FontFamily", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_FontSize = Pub_Class.ClsIni.ReadIni(HName, "Cell-FontSize", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_FontStyle = Pub_Class.ClsIni.ReadIni(HName, "Cell-FontStyle", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_BackColor = Pub_Class.ClsIni.ReadIni(HName, "Cell-BackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_Alignment = Pub_Class.ClsIni.ReadIni(HName, "Cell-Alignment", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_RowHeight = Pub_Class.ClsIni.ReadIni(HName, "Cell-RowHeight", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_AlternatingBackColor = Pub_Class.ClsIni.ReadIni(HName, "Cell-AlternatingBackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_DefaultBackColor = Pub_Class.ClsIni.ReadIni(HName, "Cell-DefaultBackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            // RowTemplate.Height affects rows created after this point; rows already in the grid
            // keep their height.
            if (Cell_RowHeight != "" && Cell_RowHeight != "没有找到！")
            {
                grdMain.RowTemplate.Height = Pub_Class.ClsPub.isInt(Cell_RowHeight);
            }
            if (Cell_ForeColor != "" && Cell_ForeColor != "没有找到！")
            {
                grdMain.RowsDefaultCellStyle.ForeColor = ColorTranslator.FromHtml(Cell_ForeColor);
            }
            if (Cell_ForeColor2 != "" && Cell_ForeColor2 != "没有找到！")
            {
                grdMain.AlternatingRowsDefaultCellStyle.ForeColor = ColorTranslator.FromHtml(Cell_ForeColor2);
            }
            // Cell-BackColor sets the grid's background area behind the cells, while
            // Cell-DefaultBackColor below colours the rows themselves.
            if (Cell_BackColor != "" && Cell_BackColor != "没有找到！")
            {
                grdMain.BackgroundColor = ColorTranslator.FromHtml(Cell_BackColor);
            }

            // Cell fonts follow the same rule as the title font: the style key must be present,
            // and "Bold" in it picks bold.
            if (Cell_FontStyle != "" && Cell_FontStyle != "没有找到！")
            {
                if (Cell_FontStyle.Contains("Bold"))
                {
                    grdMain.RowsDefaultCellStyle.Font = new System.Drawing.Font(Cell_FontFamily, ClsPub.isSingle(Cell_FontSize), FontStyle.Bold);
                }
                else
                {
                    grdMain.RowsDefaultCellStyle.Font = new System.Drawing.Font(Cell_FontFamily, ClsPub.isSingle(Cell_FontSize));
                }
            }

            if (Cell_Alignment != "" && Cell_Alignment != "没有找到！")
            {

                if (Cell_Alignment == "左对齐")
                {
                    grdMain.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                if (Cell_Alignment == "右对齐")
                {
                    grdMain.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                if (Cell_Alignment == "居中")
                {
                    grdMain.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
            }
            // Alternating and default row colours are also set as their selection colours, so a
            // selected row looks the same as an unselected one.
            if (Cell_AlternatingBackColor != "" && Cell_AlternatingBackColor != "没有找到！")
            {
                grdMain.AlternatingRowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml(Cell_AlternatingBackColor);
                grdMain.AlternatingRowsDefaultCellStyle.SelectionBackColor = ColorTranslator.FromHtml(Cell_AlternatingBackColor);
            }
            if (Cell_DefaultBackColor != "" && Cell_DefaultBackColor != "没有找到！")
            {
                grdMain.RowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml(Cell_DefaultBackColor);
                grdMain.RowsDefaultCellStyle.SelectionBackColor = ColorTranslator.FromHtml(Cell_DefaultBackColor);
            }
            // These four settings apply whatever the ini holds. Turning off header visual styles
            // lets the header colours set above show.
            grdMain.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            grdMain.EnableHeadersVisualStyles = false;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        }

        /// <summary>
        /// initKanBan
        /// </summary>
        /// <param name="HName"></param>
        /// <param name="grdMain"></param>
        /// <param name="Ts"></param>
        /// <param name="lbl"></param>
        /// <param name="Sp"></param>
        /// <param name="Sp2"></param>
        /// <param name="FY"></param>
        /// <param name="timer2"></param>
        /// <param name="timer3"></param>
        public static void initKanBan(string HName, DataGridView grdMain, ToolStrip Ts, ToolStripLabel lbl, SplitterPanel Sp, SplitterPanel Sp2, ref int FY, Timer timer2, System.Windows.Forms.Timer timer3)
        {
            // Overload for screens with a header panel Sp and a footer panel Sp2. The title
            // colours reach only the ToolStrip and its items. Sp takes the YeMei colours and Sp2
            // the Footer colours. There is no Cell-ForeColor2 key here, so alternating-row text
            // keeps its colour.
            string Title_Caption = Pub_Class.ClsIni.ReadIni(HName, "Title-Caption", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_ForeColor = Pub_Class.ClsIni.ReadIni(HName, "Title-ForeColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_FontFamily = Pub_Class.ClsIni.ReadIni(HName, "Title-FontFamily", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_FontSize = Pub_Class.ClsIni.ReadIni(HName, "Title-FontSize", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_FontStyle = Pub_Class.ClsIni.ReadIni(HName, "Title-FontStyle", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_BackColor = Pub_Class.ClsIni.ReadIni(HName, "Title-BackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_PageRows = Pub_Class.ClsIni.ReadIni(HName, "Title-PageRows", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_PageDownTimer = Pub_Class.ClsIni.ReadIni(HName, "Title-PageDownTimer", ClsPub.AppPath + "/KanbanInfo.ini");
            string Title_DisplayTimer = Pub_Class.ClsIni.ReadIni(HName, "Title-DisplayTimer", ClsPub.AppPath + "/KanbanInfo.ini");
            if (Title_Caption != "" && Title_Caption != "没有找到！")
            {
                lbl.Text = Title_Caption;
            }
            if (Title_PageRows != "" && Title_PageRows != "没有找到！")
            {
                FY = Pub_Class.ClsPub.isInt(Title_PageRows);

            }
            if (Title_PageDownTimer != "" && Title_PageDownTimer != "没有找到！")
            {

                timer2.Interval = Pub_Class.ClsPub.isInt(Title_PageDownTimer) * 1000;

            }
            if (Title_DisplayTimer != "" && Title_DisplayTimer != "没有找到！")
            {

                timer3.Interval = Pub_Class.ClsPub.isInt(Title_DisplayTimer) * 1000;
            }

            // Unlike the first overload, the title colours are not copied onto Sp's Labels or
            // background here.
            if (Title_ForeColor != "" && Title_ForeColor != "没有找到！")
            {
                for (int i = 0; i < Ts.Items.Count; i++)
                {
                    Ts.Items[i].ForeColor = ColorTranslator.FromHtml(Title_ForeColor);
                }
            }
            if (Title_BackColor != "" && Title_BackColor != "没有找到！")
            {
                Ts.BackColor = ColorTranslator.FromHtml(Title_BackColor);

            }
            if (Title_FontStyle != "" && Title_FontStyle != "没有找到！")
            {
                if (Title_FontStyle.Contains("Bold"))
                {
                    lbl.Font = new System.Drawing.Font(Title_FontFamily, ClsPub.isSingle(Title_FontSize), FontStyle.Bold);
                }
                else
                {
                    lbl.Font = new System.Drawing.Font(Title_FontFamily, ClsPub.isSingle(Title_FontSize));
                }
            }
            string Header_ForeColor = Pub_Class.ClsIni.ReadIni(HName, "Header-ForeColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_FontFamily = Pub_Class.ClsIni.ReadIni(HName, "Header-FontFamily", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_FontSize = Pub_Class.ClsIni.ReadIni(HName, "Header-FontSize", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_FontStyle = Pub_Class.ClsIni.ReadIni(HName, "Header-FontStyle", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_BackColor = Pub_Class.ClsIni.ReadIni(HName, "Header-BackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_Alignment = Pub_Class.ClsIni.ReadIni(HName, "Header-Alignment", ClsPub.AppPath + "/KanbanInfo.ini");
            string Header_RowHeight = Pub_Class.ClsIni.ReadIni(HName, "Header-RowHeight", ClsPub.AppPath + "/KanbanInfo.ini");
            if (Header_RowHeight != "" && Header_RowHeight != "没有找到！")
            {
                grdMain.ColumnHeadersHeight = Pub_Class.ClsPub.isInt(Header_RowHeight);
            }
            if (Header_ForeColor != "" && Header_ForeColor != "没有找到！")
            {
                grdMain.ColumnHeadersDefaultCellStyle.ForeColor = ColorTranslator.FromHtml(Header_ForeColor);
                grdMain.ColumnHeadersDefaultCellStyle.SelectionForeColor = ColorTranslator.FromHtml(Header_ForeColor);
            }

            if (Header_BackColor != "" && Header_BackColor != "没有找到！")
            {
                grdMain.ColumnHeadersDefaultCellStyle.BackColor = ColorTranslator.FromHtml(Header_BackColor);
                grdMain.ColumnHeadersDefaultCellStyle.SelectionBackColor = ColorTranslator.FromHtml(Header_BackColor);
            }

            if (Header_FontStyle != "" && Header_FontStyle != "没有找到！")
            {
                if (Header_FontStyle.Contains("Bold"))
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(Header_FontFamily, ClsPub.isSingle(Header_FontSize), FontStyle.Bold);
                }
                else
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(Header_FontFamily, ClsPub.isSingle(Header_FontSize));
                }
            }

            if (Header_Alignment != "" && Header_Alignment != "没有找到！")
            {

                if (Header_Alignment == "左对齐")
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                if (Header_Alignment == "右对齐")
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                if (Header_Alignment == "居中")
                {
                    grdMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
            }

            string Cell_ForeColor = Pub_Class.ClsIni.ReadIni(HName, "Cell-ForeColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_FontFamily = Pub_Class.ClsIni.ReadIni(HName, "Cell-FontFamily", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_FontSize = Pub_Class.ClsIni.ReadIni(HName, "Cell-FontSize", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_FontStyle = Pub_Class.ClsIni.ReadIni(HName, "Cell-FontStyle", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_BackColor = Pub_Class.ClsIni.ReadIni(HName, "Cell-BackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_Alignment = Pub_Class.ClsIni.ReadIni(HName, "Cell-Alignment", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_RowHeight = Pub_Class.ClsIni.ReadIni(HName, "Cell-RowHeight", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_AlternatingBackColor = Pub_Class.ClsIni.ReadIni(HName, "Cell-AlternatingBackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Cell_DefaultBackColor = Pub_Class.ClsIni.ReadIni(HName, "Cell-DefaultBackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            if (Cell_RowHeight != "" && Cell_RowHeight != "没有找到！")
            {
                grdMain.RowTemplate.Height = Pub_Class.ClsPub.isInt(Cell_RowHeight);
            }
            if (Cell_ForeColor != "" && Cell_ForeColor != "没有找到！")
            {
                grdMain.RowsDefaultCellStyle.ForeColor = ColorTranslator.FromHtml(Cell_ForeColor);
            }
            if (Cell_BackColor != "" && Cell_BackColor != "没有找到！")
            {
                grdMain.BackgroundColor = ColorTranslator.FromHtml(Cell_BackColor);
            }

            if (Cell_FontStyle != "" && Cell_FontStyle != "没有找到！")
            {
                if (Cell_FontStyle.Contains("Bold"))
                {
                    grdMain.RowsDefaultCellStyle.Font = new System.Drawing.Font(Cell_FontFamily, ClsPub.isSingle(Cell_FontSize), FontStyle.Bold);
                }
                else
                {
                    grdMain.RowsDefaultCellStyle.Font = new System.Drawing.Font(Cell_FontFamily, ClsPub.isSingle(Cell_FontSize));
                }
            }

            if (Cell_Alignment != "" && Cell_Alignment != "没有找到！")
            {

                if (Cell_Alignment == "左对齐")
                {
                    grdMain.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                if (Cell_Alignment == "右对齐")
                {
                    grdMain.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                if (Cell_Alignment == "居中")
                {
                    grdMain.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
            }
            if (Cell_AlternatingBackColor != "" && Cell_AlternatingBackColor != "没有找到！")
            {
                grdMain.AlternatingRowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml(Cell_AlternatingBackColor);
                grdMain.AlternatingRowsDefaultCellStyle.SelectionBackColor = ColorTranslator.FromHtml(Cell_AlternatingBackColor);
            }
            if (Cell_DefaultBackColor != "" && Cell_DefaultBackColor != "没有找到！")
            {
                grdMain.RowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml(Cell_DefaultBackColor);
                grdMain.RowsDefaultCellStyle.SelectionBackColor = ColorTranslator.FromHtml(Cell_DefaultBackColor);
            }

            // Four extra keys style the two panels; each panel is skipped when its argument is
            // null.
            string Yemei_ForeColor = Pub_Class.ClsIni.ReadIni(HName, "YeMei-ForeColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Yemei_BackColor = Pub_Class.ClsIni.ReadIni(HName, "YeMei-BackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Footer_ForeColor = Pub_Class.ClsIni.ReadIni(HName, "Footer-ForeColor", ClsPub.AppPath + "/KanbanInfo.ini");
            string Footer_BackColor = Pub_Class.ClsIni.ReadIni(HName, "Footer-BackColor", ClsPub.AppPath + "/KanbanInfo.ini");
            // Only Labels directly on Sp are recoloured, matched by exact type name, so Label
            // subclasses and controls in nested containers keep their colour.
            if (Yemei_ForeColor != "" && Yemei_ForeColor != "没有找到！")
            {
                if (Sp != null)
                {
                    foreach (Control oControl in Sp.Controls)
                    {
                        string SControlName = oControl.GetType().Name;
                        switch (SControlName)
                        {
                            case "Label":
                                ((Label)oControl).ForeColor = ColorTranslator.FromHtml(Yemei_ForeColor);
                                break;

                        }
                    }
                }
            }
            if (Yemei_BackColor != "" && Yemei_BackColor != "没有找到！")
            {
                if (Sp != null)
                {
                    Sp.BackColor = ColorTranslator.FromHtml(Yemei_BackColor);
                }

            }
            // The footer panel follows the same Label-only rule with the Footer-ForeColor key.
            if (Footer_ForeColor != "" && Footer_ForeColor != "没有找到！")
            {
                if (Sp2 != null)
                {
                    foreach (Control oControl in Sp2.Controls)
                    {
                        string SControlName = oControl.GetType().Name;
                        switch (SControlName)
                        {
                            case "Label":
                                ((Label)oControl).ForeColor = ColorTranslator.FromHtml(Footer_ForeColor);
                                break;

                        }
                    }
                }
            }
            if (Footer_BackColor != "" && Footer_BackColor != "没有找到！")
            {
                if (Sp2 != null)
                {
                    Sp2.BackColor = ColorTranslator.FromHtml(Footer_BackColor);
                }

            }



            // Same fixed grid settings as the end of the first overload, applied after all the
            // ini-driven styling.
            grdMain.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            grdMain.EnableHeadersVisualStyles = false;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        }

        /// <summary>
        /// 扩展属性，以便选择性的向不同类型的表的字段中添加不同的值
        /// </summary>
        /// <param name="grdMain"></param>
        /// <param name="iRow"></param>
        /// <param name="iCol"></param>
        /// <param name="sType"></param>
        /// <param name="oValue"></param>
        public static void Sub_SetSelfValueToGrid(DataGridView grdMain, int iRow, int iCol, string sType, Object oValue)
        {

            // This mirrors Sub_GetSelfInsertSQL's type words; amounts are stored as isDoule, as they
            // are written there. An unknown type is stored as text.
            switch (sType)
            {
                // Writes a typed value into the cell at iRow, iCol, both of which must exist. Text
                // stays a string from ClsPub.isStrNull.
                case "字符":
                    grdMain.Rows[iRow].Cells[iCol].Value = Pub_Class.ClsPub.isStrNull(oValue);
                    break;
                case "实数":
                    grdMain.Rows[iRow].Cells[iCol].Value = Pub_Class.ClsPub.isDoule(oValue);
                    break;
                case "金额":
                    grdMain.Rows[iRow].Cells[iCol].Value = Pub_Class.ClsPub.isDoule(oValue);
                    break;
                // The cell receives the result of ClsPub.isBool, whereas Sub_GetSelfInsertSQL
                // writes the text from BoolToString.
                case "逻辑":
                    grdMain.Rows[iRow].Cells[iCol].Value = Pub_Class.ClsPub.isBool(oValue);
                    break;
                // The cell holds the date from ClsPub.isDate itself, not a formatted string.
                case "日期":
                    grdMain.Rows[iRow].Cells[iCol].Value = Pub_Class.ClsPub.isDate(oValue);
                    break;
                // Integers are stored as the long that ClsPub.isLong returns.
                case "整数":
                    grdMain.Rows[iRow].Cells[iCol].Value = Pub_Class.ClsPub.isLong(oValue);
                    break;
                default:
                    grdMain.Rows[iRow].Cells[iCol].Value = Pub_Class.ClsPub.isStrNull(oValue);
                    break;
            }

        }
    }
}

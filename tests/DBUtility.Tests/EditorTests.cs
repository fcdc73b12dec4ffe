/*
 * Drives the approval-flow editor form through the Ui helpers, which call its handlers by name,
 * read its controls, and answer its dialogs and pickers before the call that opens them. Each test
 * gets a clean database with seeded users, a fixed current user and its own temp AppPath, so saved
 * layouts and ini files do not carry over between tests. Open shows the form either blank or in
 * browse mode over a loaded bill. EditableColumns probes the grid's begin-edit handler to learn
 * which columns accept typing. The tests cover edit states, row insertion and deletion, the
 * pickers, saving and reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DBUtility.Tests
{
    /// <summary>The approval-flow editor (Xt_CheckFlow) and its step grid.</summary>
    public class EditorTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one.
        /// </summary>
        public EditorTests()
        {
            Db.Clean();
            DatabaseTests.SeedUsers();
            ClsPub.CurUserName = "admin";
            // The "N" format gives 32 hex digits without dashes, so each instance writes into its
            // own new folder under the temp path.
            ClsPub.AppPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dbutility-tests-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(ClsPub.AppPath);
        }

        /// <summary>
        /// Browse status and the bill are set before Show because WinForms raises Load on the first
        /// Show, and anything assigned later would miss it. The pause lets the form settle before
        /// the test touches its controls.
        /// </summary>
        internal static Xt_CheckFlow Open(ClsXt_CheckFlowMain oBill = null)
        {
            Xt_CheckFlow f = new Xt_CheckFlow();
            if (oBill != null) { f.BillStatus = ClsPub.Enum_BillStatus.BillBrowser; f.BillOld = oBill; }
            f.Show();
            Ui.Wait(300);
            return f;
        }

        /// <summary>
        /// Walks row 0 from column 1 onward, makes each cell current and raises the begin-edit
        /// handler with a new cancel argument. A column counts as editable when the handler leaves
        /// Cancel false, so a freshly opened form gives 2, 4, 6, 7, 8. The grid needs at least one
        /// row.
        /// </summary>
        private static List<int> EditableColumns(Xt_CheckFlow f, DataGridView g)
        {
            List<int> o = new List<int>();
            for (int c = 1; c < g.ColumnCount; c++)
            {
                g.CurrentCell = g.Rows[0].Cells[c];
                DataGridViewCellCancelEventArgs e = new DataGridViewCellCancelEventArgs(c, 0);
                Ui.Call(f, "grdMain_CellBeginEdit", g, e);
                if (!e.Cancel) o.Add(c);
            }
            return o;
        }

        [Fact]
        public void StepGrid_TakesTypingOnlyInItsColumnsWhileAddingOrEditing()
        {
            // Seeds one saved flow so the browse click further down has a bill to show.
            DatabaseTests.SaveFlow("采购审批流");
            Ui.Run(() =>
            {
                Xt_CheckFlow f = Open();
                DataGridView g = Ui.Get<DataGridView>(f, "grdMain");
                // A freshly opened form takes typing only in these five columns.
                Assert.Equal(new[] { 2, 4, 6, 7, 8 }, EditableColumns(f, g));
                Ui.Click(f, "sz_Click");
                Assert.Equal("采购审批流", Ui.Get<TextBox>(f, "txtHName").Text);
                // After sz_Click the form shows the saved flow, and every probed column refuses
                // editing.
                Assert.Empty(EditableColumns(f, g));
                // xg_Click opens the same five columns again.
                Ui.Click(f, "xg_Click");
                Assert.Equal(new[] { 2, 4, 6, 7, 8 }, EditableColumns(f, g));
                f.Close();
            });
        }

        [Fact]
        public void AddAndDeleteRow_RenumberTheSerialColumn_AndTheTotalsGridFollows()
        {
            Ui.Run(() =>
            {
                Xt_CheckFlow f = Open();
                DataGridView g = Ui.Get<DataGridView>(f, "grdMain");
                DataGridView s = Ui.Get<DataGridView>(f, "grdSum");
                // A blank form starts with 20 step rows.
                Assert.Equal(20, g.RowCount);
                g.Rows[2].Cells[Xt_CheckFlow.HCheckManCol].Value = "王五";
                g.CurrentCell = g.Rows[2].Cells[Xt_CheckFlow.HFlowNoCol];
                // The new row goes in at the current row, so the checker typed into row 2 moves to
                // row 3 and the count becomes 21.
                Ui.Click(f, "AddRow_Click");
                Assert.Equal(21, g.RowCount);
                Assert.Equal("王五", g.Rows[3].Cells[Xt_CheckFlow.HCheckManCol].Value);
                // Every serial cell is renumbered as a string, giving 1 to 21 with no gap at the
                // insert.
                Assert.Equal(Enumerable.Range(1, 21).Select(i => i.ToString()), g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[Xt_CheckFlow.HSnoCol].Value));
                g.CurrentCell = g.Rows[0].Cells[Xt_CheckFlow.HFlowNoCol];
                // Deleting the current row 0 shifts everything up, so the checker is back in row 2
                // and the last serial is "20" again.
                Ui.Click(f, "DelRow_Click");
                Assert.Equal(20, g.RowCount);
                Assert.Equal("王五", g.Rows[2].Cells[Xt_CheckFlow.HCheckManCol].Value);
                Assert.Equal("20", g.Rows[19].Cells[Xt_CheckFlow.HSnoCol].Value);

                // The totals grid mirrors the step grid: it has the same column count, copies
                // widths once pending messages are pumped, and keeps the tag column hidden.
                Assert.Equal(g.ColumnCount, s.ColumnCount);
                g.Columns[Xt_CheckFlow.HFlowNoCol].Width = 137;
                Ui.Pump();
                Assert.Equal(137, s.Columns[Xt_CheckFlow.HFlowNoCol].Width);
                Assert.False(s.Columns[Xt_CheckFlow.HTagCol].Visible);
                f.Close();
            });
        }

        [Fact]
        public void CheckItemPicker_EnterPicksTheHighlightedRowFromGridOrFindBox_EscCancels()
        {
            Ui.Run(() =>
            {
                Xt_CheckFlow f = Open();
                DataGridView g = Ui.Get<DataGridView>(f, "grdMain");
                g.CurrentCell = g.Rows[0].Cells[Xt_CheckFlow.HCheckItemNumberCol];
                // Arms a handler for the picker dialog and then sends F7 on the check-item number
                // column. Each call opens the picker and lets act decide how it closes.
                Action<Action<Pub_Control.frmHlpInfo_View>> pickWith = act =>
                {
                    Ui.OnDialog(d => act((Pub_Control.frmHlpInfo_View)d));
                    Ui.Call(f, "Sub_GridKey", (int)Keys.F7, 0, (int)Xt_CheckFlow.HCheckItemNumberCol, null);
                };
                // Enter in the picker's grid takes its highlighted first row.
                pickWith(v => Ui.Key(v.grdShow, Keys.Enter));
                Assert.Equal("部门经理审批", g.Rows[0].Cells[Xt_CheckFlow.HCheckItemNameCol].Value);
                // Enter in the find box also takes the highlighted row, here row 1.
                pickWith(v => { v.grdShow.CurrentCell = v.grdShow.Rows[1].Cells[1]; Ui.Key(v.txtFindInfo, Keys.Enter); });
                Assert.Equal("总经理审批", g.Rows[0].Cells[Xt_CheckFlow.HCheckItemNameCol].Value);
                // Escape is expected to leave the ID cell at "0" rather than holding the ID from
                // the earlier picks.
                pickWith(v => Ui.Key(v.grdShow, Keys.Escape));
                Assert.Equal("0", g.Rows[0].Cells[Xt_CheckFlow.HCheckItemIDCol].Value);
                f.Close();
            });
        }

        [Fact]
        public void ClearingTwice_KeepsTheFirstStepsCheckerATextCell()
        {
            // Saves a flow and loads it, so the form opens in browse mode over a real bill before
            // a new one is started.
            long id = DatabaseTests.SaveFlow("采购审批流");
            string s = "";
            ClsXt_CheckFlowMain oBill = new ClsXt_CheckFlowMain();
            Assert.True(oBill.ShowBill(id, ref s), s);
            Ui.Run(() =>
            {
                Xt_CheckFlow f = Open(oBill);
                DataGridView g = Ui.Get<DataGridView>(f, "grdMain");
                // xz_Click starts a new bill from browse mode. The lines after it fill one step by
                // hand.
                Ui.Click(f, "xz_Click");
                Ui.Get<TextBox>(f, "txtHName").Text = "销售审批流";
                // The bill type is set straight into the Tag, which skips the picker.
                Ui.Get<TextBox>(f, "txtHBillTypeID").Tag = "1101";
                g.Rows[0].Cells[Xt_CheckFlow.HFlowNoCol].Value = "1";
                g.Rows[0].Cells[Xt_CheckFlow.HCheckItemIDCol].Value = "1";
                g.CurrentCell = g.Rows[0].Cells[Xt_CheckFlow.HCheckManCol];
                // Typing goes through BeginEdit, the editing control and EndEdit, which is the
                // path of a keyboard entry. This works only while the checker cell is a text cell,
                // because a check box cell has no editing control and EditingControl would be
                // null.
                g.BeginEdit(true);
                g.EditingControl.Text = "王五";
                g.EndEdit();
                // The maker-self column must still hold check box cells after the new bill's
                // setup.
                Assert.IsType<DataGridViewCheckBoxCell>(g.Rows[0].Cells[Xt_CheckFlow.HMakerSelfCol]);
                // Answers the save's message box with OK in advance, so the click does not wait on
                // it.
                Ui.AnswerMessages(DialogResult.OK);
                Ui.Click(f, "bc_Click");
                f.Close();
            });
            // Read after Ui.Run returns, once the form has saved and closed.
            Assert.Equal("王五", Db.Scalar("select HCheckMan from Xt_CheckFlowSub s join Xt_CheckFlowMain m on m.HInterID=s.HInterID where m.HName='销售审批流'"));
        }

        [Fact]
        public void Saving_WithNoBillTypePicked_GivesABlankType_NotTheLastOnePicked()
        {
            Ui.Run(() =>
            {
                Xt_CheckFlow f = Open();
                // Three saves in a row: first with no type, then with a picked type, then with
                // none again.
                for (int i = 0; i < 3; i++)
                {
                    if (i == 1)
                    {
                        // The picker is expected to hide its first column.
                        Ui.Pick("采购", v => Assert.False(v.grdShow.Columns[0].Visible));
                        Ui.Click(f, "cmdHBillTypeID_Click");
                    }
                    Ui.AnswerMessages(DialogResult.OK);
                    Ui.Click(f, "bc_Click");
                }
                f.Close();
            });
            // Ordering by HInterID follows the save order, so only the middle save carries the
            // picked type and the third comes back blank.
            Assert.Equal(new object[] { "", "1101", "" }, Db.Query("select HBillTypeID from Xt_CheckFlowMain order by HInterID").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void PicksOfBillTypeAndCheckItem_AreSavedAndShownAgain()
        {
            // A second bill type gives the search something to skip, and only one row matches the
            // search text.
            Db.Exec("insert into Xt_BillType(HNumber,HName) values('1102','销售订单')");
            Ui.Run(() =>
            {
                Xt_CheckFlow f = Open();
                TextBox txtName = Ui.Get<TextBox>(f, "txtHName");
                TextBox txtType = Ui.Get<TextBox>(f, "txtHBillTypeID");
                DataGridView g = Ui.Get<DataGridView>(f, "grdMain");
                // A new flow's name box starts filled with a number, and the save below moves it
                // on by one.
                Assert.Equal("8803000001", txtName.Text);

                int iRows = 0;
                Ui.Pick("销售", v => iRows = v.grdShow.Rows.Count);
                Ui.Click(f, "cmdHBillTypeID_Click");
                Assert.Equal(1, iRows);
                Assert.Equal("销售订单", txtType.Text);
                Assert.Equal("1102", txtType.Tag);

                g.CurrentCell = g.Rows[0].Cells[Xt_CheckFlow.HCheckItemNumberCol];
                // A null pick closes the picker without a choice, so the ID stays "0".
                Ui.Pick(null);
                Ui.Call(f, "Sub_GridKey", (int)Keys.F7, 0, (int)Xt_CheckFlow.HCheckItemNumberCol, null);
                Assert.Equal("0", g.Rows[0].Cells[Xt_CheckFlow.HCheckItemIDCol].Value);
                Ui.Pick("总经理");
                Ui.Call(f, "Sub_GridKey", (int)Keys.F7, 0, (int)Xt_CheckFlow.HCheckItemNumberCol, null);
                Assert.Equal("02", g.Rows[0].Cells[Xt_CheckFlow.HCheckItemNumberCol].Value);
                Assert.Equal("总经理审批", g.Rows[0].Cells[Xt_CheckFlow.HCheckItemNameCol].Value);
                g.Rows[0].Cells[Xt_CheckFlow.HFlowNoCol].Value = "1";
                g.Rows[0].Cells[Xt_CheckFlow.HMakerSelfCol].Value = true;
                g.Rows[0].Cells[Xt_CheckFlow.HCheckManCol].Value = "李四";

                // Collects the save's single message, which names the saved flow.
                List<string> oMsg = Ui.AnswerMessages(DialogResult.OK);
                Ui.Click(f, "bc_Click");
                Assert.Contains("8803000001", oMsg.Single());
                Assert.Equal("8803000002", txtName.Text);
                f.Close();
            });

            string s = "";
            ClsXt_CheckFlowMain oBill = new ClsXt_CheckFlowMain();
            // Key 1 is the first HInterID in the cleaned table, which is the flow just saved.
            Assert.True(oBill.ShowBill(1, ref s), s);
            Assert.Equal("1102", oBill.HBillTypeID);
            // Only one step row was filled, so DetailColl holds exactly one step, with maker-self
            // set and the jump flag off.
            ClsXt_CheckFlowSub oStep = Assert.Single(oBill.DetailColl);
            Assert.True(oStep.HMakerSelf);
            Assert.False(oStep.HJumpFlag);

            Ui.Run(() =>
            {
                // Reopening in browse mode must show the same header, step and check box, with
                // Save disabled.
                Xt_CheckFlow f = Open(oBill);
                DataGridView g = Ui.Get<DataGridView>(f, "grdMain");
                Assert.Equal("8803000001", Ui.Get<TextBox>(f, "txtHName").Text);
                Assert.Equal("销售订单", Ui.Get<TextBox>(f, "txtHBillTypeID").Text);
                Assert.Equal("总经理审批", g.Rows[0].Cells[Xt_CheckFlow.HCheckItemNameCol].Value);
                Assert.Equal("李四", g.Rows[0].Cells[Xt_CheckFlow.HCheckManCol].Value);
                Assert.Equal(true, g.Rows[0].Cells[Xt_CheckFlow.HMakerSelfCol].Value);
                Assert.False(Ui.Get<ToolStripButton>(f, "bc").Enabled);
                f.Close();
            });
        }
    }
}

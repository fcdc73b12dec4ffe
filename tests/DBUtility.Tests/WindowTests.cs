/*
 * xUnit tests that drive the workflow windows inside Ui.Run: the flow list, user rights, user
 * picker, approval dialog and base-data pickers. Before each test, the constructor empties the
 * module tables, seeds users and sets the current user. Because an opening call blocks until its
 * modal window closes, each test arms a Ui.OnDialog callback before that call. The callback fills
 * fields, presses buttons through handler names and stores values in locals that are checked
 * afterwards. Assertions cover both grid contents and database rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DBUtility.Tests
{
    /// <summary>The flow list, the user rights window, the user picker and the approval dialog.</summary>
    public class WindowTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so this runs before every test.
        /// </summary>
        public WindowTests()
        {
            Db.Clean();
            DatabaseTests.SeedUsers();
            ClsPub.CurUserName = "admin";
        }

        private static Xt_CheckFlowList OpenList(string sFind)
        {
            // Armed before Show; it answers the modal query window with the name field and filter
            // text, and the 500 ms wait gives the loop time for that window and the load.
            Ui.OnDialog(c =>
            {
                Ui.Get<ComboBox>(c, "cmbField").Text = "流程名称";
                Ui.Get<TextBox>(c, "txtValue").Text = sFind;
                Ui.Click(c, "cmdOK_Click");
            });
            Xt_CheckFlowList f = new Xt_CheckFlowList();
            f.Show();
            Ui.Wait(500);
            return f;
        }

        private static string OpenedFlowName(Action open)
        {
            string sName = null;
            // Waits inside the window so its load finishes before txtHName is read; closing it
            // lets the open action return.
            Ui.OnDialog(e =>
            {
                Ui.Wait(300);
                sName = Ui.Get<TextBox>(e, "txtHName").Text;
                e.Close();
            });
            open();
            return sName;
        }

        [Fact]
        public void FlowList_QueriesOpensRefreshesAddsAndDeletes()
        {
            long id = DatabaseTests.SaveFlow("采购审批流");
            DatabaseTests.SaveFlow("销售审批流");
            Ui.Run(() =>
            {
                Xt_CheckFlowList f = OpenList("采购");
                DataGridView g = Ui.Get<DataGridView>(f, "grdMain");
                DataGridView s = Ui.Get<DataGridView>(f, "grdSum");
                int cName = Xt_BaseBillFun.Fun_GetCol("流程名称", g), cNo = Xt_BaseBillFun.Fun_GetCol("流程号", g);
                // The filter leaves only the first flow: two grid rows, the name on the first row
                // only, and a sum of 3 in the flow-number column.
                Assert.Equal(2, g.RowCount);
                Assert.Equal("采购审批流", g.Rows[0].Cells[cName].Value);
                Assert.Equal(DBNull.Value, g.Rows[1].Cells[cName].Value);
                Assert.Equal(3d, Convert.ToDouble(s.Rows[0].Cells[cNo].Value));
                Assert.False(g.Columns[Xt_BaseBillFun.Fun_GetCol("hmainid", g)].Visible);

                // With the second row current, both opening paths still reach the same flow.
                g.CurrentCell = g.Rows[1].Cells[cNo];
                Assert.Equal("采购审批流", OpenedFlowName(() => Ui.Click(f, "dj_Click")));
                Assert.Equal("采购审批流", OpenedFlowName(() => Ui.Click(f, "grdMain_DoubleClick")));
                // A new flow gets a generated name starting with this prefix.
                Assert.StartsWith("8803", OpenedFlowName(() => Ui.Click(f, "xz_Click")));

                // A third step row is inserted directly, so the refresh must show 3 rows.
                Db.Exec("insert into Xt_CheckFlowSub(HInterID,HEntryID,HFlowNo,HCheckItemID) values(" + id + ",5,3,1)");
                Ui.Click(f, "sx_Click");
                Ui.Wait(300);
                Assert.Equal(3, g.RowCount);

                g.CurrentCell = g.Rows[0].Cells[cNo];
                // Armed before the delete handler because its confirmation box is modal. After the
                // delete, the flow's step rows are gone and only the second flow remains.
                Ui.AnswerMessages(DialogResult.OK);
                Ui.Click(f, "sc_Click");
                Assert.Equal(0, g.RowCount);
                Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from Xt_CheckFlowSub where HInterID=" + id)));
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from Xt_CheckFlowMain")));

                DatabaseTests.SaveFlow("采购审批流2");
                Ui.Click(f, "sx_Click");
                Ui.Wait(300);
                g.CurrentCell = g.Rows[0].Cells[cNo];
                List<string> oMsg = null;
                // Inside the opened flow, two OK answers cover its delete. The third answer is
                // armed afterwards and catches the single box raised when the window closes.
                Ui.OnDialog(e =>
                {
                    Ui.Wait(300);
                    Ui.AnswerMessages(DialogResult.OK, DialogResult.OK);
                    Ui.Click(e, "sc_Click");
                    oMsg = Ui.AnswerMessages(DialogResult.OK);
                    e.Close();
                });
                Ui.Click(f, "dj_Click");
                Assert.Contains("是否刷新", oMsg.Single());
                f.Close();
            });
        }

        [Fact]
        public void UserRights_PickAFlowShowAUsersItemsAndMoveThem()
        {
            long id = DatabaseTests.SaveFlow("采购审批流");
            Db.Exec("insert into Xt_CheckUserRight values('003'," + id + ",1)");
            Ui.Run(() =>
            {
                Xt_CheckUserRight f = new Xt_CheckUserRight();
                f.Show();
                Ui.Wait(300);
                // Armed before the button that opens the picker; the chosen flow's id ends up as a
                // string in the text box's Tag.
                Ui.Pick("采购");
                Ui.Click(f, "cmdHCheckFlowID_Click");
                Assert.Equal(id.ToString(), Ui.Get<TextBox>(f, "txtHCheckFlowID").Tag);

                TreeView tv = Ui.Get<TreeView>(f, "tv");
                // The handler is called directly with built event args, because Click only passes
                // EventArgs.Empty.
                TreeNode oNode = tv.Nodes[0].Nodes["T003"];
                Ui.Call(f, "tv_NodeMouseClick", tv, new TreeNodeMouseClickEventArgs(oNode, MouseButtons.Left, 1, 0, 0));
                DataGridView held = Ui.Get<DataGridView>(f, "grdMain"), free = Ui.Get<DataGridView>(f, "grdSource");
                // Item 1 is held by user 003 from the inserted row and item 2 is free; column 4
                // shows the step name.
                Assert.Equal("部门经理审批", Assert.Single(held.Rows.Cast<DataGridViewRow>()).Cells[4].Value);
                Assert.Equal("总经理审批", Assert.Single(free.Rows.Cast<DataGridViewRow>()).Cells[4].Value);

                free.CurrentCell = free.Rows[0].Cells[1];
                Ui.Click(f, "cmdQForward_Click");
                Assert.Equal(2, held.RowCount);
                Assert.Equal(0, free.RowCount);
                // Moving a row forward also writes the right to the database; moving item 1 back
                // then leaves only item 2.
                Assert.Equal("1,2", string.Join(",", Db.Query("select HCheckItemID from Xt_CheckUserRight where HUserID='003' order by 1").Rows.Cast<DataRow>().Select(r => r[0])));

                held.CurrentCell = held.Rows[0].Cells[1];
                Ui.Click(f, "cmdQBack_Click");
                Assert.Equal("2", string.Join(",", Db.Query("select HCheckItemID from Xt_CheckUserRight where HUserID='003'").Rows.Cast<DataRow>().Select(r => r[0])));
                f.Close();
            });
        }

        [Fact]
        public void UserSelect_ReturnsTheChosenUsersOfAGroup()
        {
            Ui.Run(() =>
            {
                Gy_UserSelect f = new Gy_UserSelect();
                f.Show();
                Ui.Wait(300);
                TreeView tv = Ui.Get<TreeView>(f, "tv");
                Ui.Call(f, "tv_NodeMouseClick", tv, new TreeNodeMouseClickEventArgs(tv.Nodes[0].Nodes["T2"], MouseButtons.Left, 1, 0, 0));
                DataGridView src = Ui.Get<DataGridView>(f, "grdSource");
                Assert.Equal(new[] { "张三", "李四", "王五" }, src.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                // Row 1 is picked twice: the first move takes 李四, the list shrinks, and row 1
                // becomes 王五.
                src.CurrentCell = src.Rows[1].Cells[0];
                Ui.Click(f, "cmdQForward_Click");
                src.CurrentCell = src.Rows[1].Cells[0];
                Ui.Click(f, "cmdQForward_Click");
                Ui.Click(f, "cmdOK_Click");
                // Names come back comma-joined in the order they were moved.
                Assert.Equal("李四,王五", f.sReturn);
                Assert.Equal(1, f.IsOk);
                f.Close();
            });
        }

        /// <summary>A bill module's call: the dialog shows the steps, and its button runs the check or its reverse.</summary>
        private static int Approve(string sUser, bool bBack, Action<Form> check, List<string> oMsg)
        {
            // Set outside Run because it is static. oAnswered is replaced inside the callback and
            // read only after Run returns.
            ClsPub.CurUserName = sUser;
            List<string> oAnswered = new List<string>();
            int r = Ui.Run(() =>
            {
                // The callback runs the optional check, types a note, arms one OK answer and
                // presses the dialog's button.
                Ui.OnDialog(d =>
                {
                    if (check != null) check(d);
                    Ui.Get<TextBox>(d, "txtHCheckNote").Text = sUser + "意见";
                    oAnswered = Ui.AnswerMessages(DialogResult.OK);
                    Ui.Click(d, "button1_Click");
                });
                // Bill 7, number CG7, on the bill table created by the test; bBack chooses the
                // reverse call.
                return bBack ? ClsPub.Xt_BillCheckFlowStatusback1(7, "CG7", "1101", 1, "Cg_TestBill")
                    : ClsPub.Xt_BillCheckFlowStatus(7, "CG7", "1101", 1, "Cg_TestBill");
            });
            if (oMsg != null) oMsg.AddRange(oAnswered);
            return r;
        }

        [Fact]
        public void ApprovalDialog_ChecksStepByStepAndUndoes()
        {
            Db.Exec("create table if not exists Cg_TestBill (HInterID bigint primary key, HBillStatus int)");
            Db.Exec("delete from Cg_TestBill");
            Db.Exec("insert into Cg_TestBill values(7,1)");
            DatabaseTests.SaveFlow("采购审批流");
            Func<int> status = () => Convert.ToInt32(Db.Scalar("select HBillStatus from Cg_TestBill"));
            List<string> oMsg = new List<string>();

            // The trace runs as follows. 张三 returns 0 and status becomes 6. 王五 gets -1, and the
            // one box names the step 总经理审批. 李四 returns 1, status becomes 2 and the note is saved.
            // Undoing, 李四 returns 0 with status 6, and 张三 returns 1 with status back to 1.
            Assert.Equal(0, Approve("张三", false, d =>
            {
                Assert.Contains("CG7", Ui.AllControls(d).Select(c => c.Text).First(t => t.StartsWith("单据号")));
                Assert.Equal(2, Ui.Get<DataGridView>(d, "grdMain").RowCount);
            }, null));
            Assert.Equal(6, status());
            Assert.Equal(-1, Approve("王五", false, d =>
                Assert.Equal("张三", Ui.Get<DataGridView>(d, "grdMain").Rows[0].Cells["已审核人"].Value), oMsg));
            Assert.Contains("总经理审批", oMsg.Single());
            Assert.Equal(1, Approve("李四", false, null, null));
            Assert.Equal(2, status());
            Assert.Equal("李四意见", Db.Scalar("select HCheckNote from Xt_BillCheckRecord where HChecker='李四'"));

            Assert.Equal(0, Approve("李四", true, null, null));
            Assert.Equal(6, status());
            Assert.Equal(1, Approve("张三", true, null, null));
            Assert.Equal(1, status());
        }

        [Fact]
        public void BaseViewPickers_ReturnTheChosenRows()
        {
            // HParentID and HStopflag default to 0, which the later stop-flag filter relies on.
            Db.Exec("create table if not exists Gy_TestItem (HItemID bigint primary key, HNumber varchar(20), HName varchar(50), HParentID bigint default 0, HStopflag tinyint(1) default 0)");
            Db.Exec("delete from Gy_TestItem");
            Db.Exec("insert into Gy_TestItem(HItemID,HNumber,HName) values(11,'01','甲'),(12,'02','乙'),(13,'03','丙')");
            // Each Refresh call below opens a different picker and fills oModel or oModelList from
            // the chosen rows.
            ClsGy_Base_View v = new ClsGy_Base_View
            {
                MvarItemKey = "Gy_TestItem", MvarReportTitle = "测试资料",
                SQLName = "select HItemID,HNumber,HName from Gy_TestItem", SQLWhere = " where 1=1", SQLOrder = " order by HNumber",
                SQLNameForDown = "select HItemID,HNumber,HName from Gy_TestItem", SQLWhereForDown = " where 1=1", SQLOrderForDown = " order by HNumber",
                sBillView = "Gy_TestItem", sBillShowItem = "HItemID,HNumber,HName", sBillColName = "HName", sBillColNumber = "HNumber", sBillOrder = "HNumber"
            };
            Ui.Run(() =>
            {
                // The picker is armed before RefreshView opens it; typing the name and pressing OK
                // gives item 12.
                Ui.Pick("乙");
                Assert.True(v.RefreshView(" and HNumber>'01'"));
                Assert.Equal(12, v.oModel.HItemID);
                Assert.Equal("乙", v.oModel.HName);

                Ui.OnDialog(f =>
                {
                    Pub_Control.frmHlpInfo_View h = (Pub_Control.frmHlpInfo_View)f;
                    h.grdShow.Rows[0].Selected = true;
                    h.grdShow.Rows[2].Selected = true;
                    Ui.Click(h, "cmdOK_Click");
                });
                // Rows 0 and 2 are chosen, and their numbers are compared after sorting.
                Assert.True(v.RefreshViewMul());
                Assert.Equal(new[] { "01", "03" }, v.oModelList.Select(m => m.HNumber).OrderBy(x => x));

                v.oModelList.Clear();
                int iRows = 0;
                // The find text narrows the grid to a single row before the count is taken and
                // that row is chosen.
                Ui.OnDialog(f =>
                {
                    Pub_Control.frmHlpInfoForBig h = (Pub_Control.frmHlpInfoForBig)f;
                    h.txtFindInfo.Text = "丙";
                    iRows = h.grdShow.RowCount;
                    h.grdShow.Rows[0].Selected = true;
                    Ui.Click(h, "cmdOK_Click");
                });
                Assert.True(v.RefreshViewForBig(" and HStopflag=0"));
                Assert.Equal(1, iRows);
                Assert.Equal(13, v.oModel.HItemID);

                // Enter in the drop-down grid confirms the current row; with 02 excluded, the
                // first row is 01.
                Ui.OnDialog(f =>
                {
                    Pub_Control.frmDownMenu m = (Pub_Control.frmDownMenu)f;
                    m.grdMain.CurrentCell = m.grdMain.Rows[0].Cells[1];
                    Ui.Key(m.grdMain, Keys.Enter);
                });
                Assert.True(v.RefreshViewDownMenu(" and HNumber<>'02'", 50, 60));
                Assert.Equal("01", v.oModel.HNumber);

                // A null find text cancels the picker, so RefreshView returns false.
                Ui.Pick(null);
                Assert.False(v.RefreshView(""));
            });
        }
    }
}

/*
 * Calls the shared base classes the way other modules do, and checks the database rows and
 * controls they leave behind. TestBill replaces ShowBill with a stub that records the key and
 * succeeds, so the navigation tests can read which bill was reached without loading one. NewOrder
 * builds scratch order tables and hands their names to the base class. The constructor builds a
 * small item tree for the base-data, view and tree tests. Other tests cover the flow helper's
 * picker, GB2312 text exports, the grid helpers with kanban settings, and the SQL built for
 * self-defined fields.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DBUtility.Tests
{
    /// <summary>The public calls that the ERP's bill and base-data modules make into this code.</summary>
    public class ModuleCallTests
    {
        /// <summary>
        /// Shown keeps the last key passed in, and it stays 0 until a navigation call reaches a
        /// bill.
        /// </summary>
        private class TestBill : ClsXt_BaseBill
        {
            public long Shown;
            public override bool ShowBill(long lngBillKey, ref string sReturn)
            {
                Shown = lngBillKey;
                return true;
            }
        }

        /// <summary>
        /// Each test starts with a clean database, a fixed current user and its own AppPath. The
        /// item table is refilled each time with two top-level items, and item 2 is a child of item
        /// 1 through HParentID.
        /// </summary>
        public ModuleCallTests()
        {
            Db.Clean();
            ClsPub.CurUserName = "张三";
            ClsPub.AppPath = Path.Combine(Path.GetTempPath(), "dbutility-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ClsPub.AppPath);
            Db.Exec("create table if not exists Gy_TestItem (HItemID bigint primary key, HNumber varchar(20), HName varchar(50), HParentID bigint default 0, HStopflag tinyint(1) default 0)");
            Db.Exec("delete from Gy_TestItem");
            Db.Exec("insert into Gy_TestItem(HItemID,HNumber,HName,HParentID) values(1,'01','原料',0),(2,'01.01','钢材',1),(3,'02','成品',0)");
        }

        /// <summary>
        /// Creates three header bills of type 1101 and one of type 1102, which the navigation and
        /// duplicate checks must skip. Bill 1 has two entries and a row in the second sub table, so
        /// deleting it has to clear both. Bill 2 alone has an entry with a non-zero related
        /// quantity.
        /// </summary>
        private static TestBill NewOrder()
        {
            Db.Exec("create table if not exists Cg_TestOrder (HInterID bigint primary key, HBillType varchar(20), HBillNo varchar(50), HChecker varchar(50) default '', HCheckDate datetime null, HCloseMan varchar(50) default '', HCloseDate datetime null, HDeleteMan varchar(50) default '', HDeleteDate datetime null, HPrintQty int default 0)");
            Db.Exec("create table if not exists Cg_TestOrderSub (HInterID bigint, HEntryID bigint, HRelationQty decimal(18,4) default 0)");
            Db.Exec("create table if not exists Cg_TestOrderSub2 (HInterID bigint)");
            foreach (string t in new[] { "Cg_TestOrder", "Cg_TestOrderSub", "Cg_TestOrderSub2" }) Db.Exec("delete from " + t);
            Db.Exec("insert into Cg_TestOrder(HInterID,HBillType,HBillNo) values(1,'1101','CG001'),(2,'1101','CG002'),(3,'1101','CG003'),(4,'1102','XS001')");
            Db.Exec("insert into Cg_TestOrderSub values(1,0,0),(1,1,0),(2,0,5)");
            Db.Exec("insert into Cg_TestOrderSub2 values(1)");
            // The base class takes its table names from these properties, and the web names point
            // at the same tables.
            return new TestBill
            {
                BillType = "1101", MvarItemKey = "Cg_TestOrder", MvarItemKeySub = "Cg_TestOrderSub", MvarItemKeySub2 = "Cg_TestOrderSub2",
                MvarItemKeyForWeb = "Cg_TestOrder", MvarItemKeySubForWeb = "Cg_TestOrderSub"
            };
        }

        /// <summary>
        /// Reads one header field by id. For a deleted bill the scalar comes back null, and the
        /// delete check relies on that.
        /// </summary>
        private static object Field(string sField, long id)
        {
            return Db.Scalar("select " + sField + " from Cg_TestOrder where HInterID=" + id);
        }

        [Fact]
        public void BaseBill_ChecksClosesCancelsAndDeletes()
        {
            TestBill b = NewOrder();
            string s = "";
            // The one-argument check stamps the current user as checker, along with a check date.
            Assert.True(b.CheckBill(1, ref s));
            Assert.Equal("张三", Field("HChecker", 1));
            Assert.IsType<DateTime>(Field("HCheckDate", 1));
            // This overload takes the checker's name instead of the current user.
            Assert.True(b.CheckBill(2, "李四", ref s));
            // Undoing the check on bill 2, the bill with related quantity, is refused with the
            // message asserted below, and its checker stays.
            Assert.False(b.AbandonCheck(2, ref s));
            Assert.Equal("单据已被关联,不能操作！", s);
            Assert.Equal("李四", Field("HChecker", 2));
            Assert.True(b.AbandonCheck(1, ref s));
            // A successful undo clears the check date back to NULL.
            Assert.Equal(DBNull.Value, Field("HCheckDate", 1));

            Assert.True(b.CloseBill(1, ref s));
            Assert.Equal("张三", Field("HCloseMan", 1));
            // Cancelling the close blanks the closer to an empty string rather than NULL, which
            // matches the column default.
            Assert.True(b.CancelClose(1, ref s));
            Assert.Equal("", Field("HCloseMan", 1));
            // Cancellation stores the name passed in, and undoing it clears the date back to NULL.
            Assert.True(b.Cancelltion(3, "王五", ref s));
            Assert.Equal("王五", Field("HDeleteMan", 3));
            Assert.True(b.AbandonCancelltion(3, ref s));
            Assert.Equal(DBNull.Value, Field("HDeleteDate", 3));

            // Each call adds one to the print count, so two calls starting from the default 0 give
            // 2.
            b.UpDatePrintQty(3, ref s);
            b.UpDatePrintQty(3, ref s);
            Assert.Equal(2, Convert.ToInt32(Field("HPrintQty", 3)));

            // Deleting bill 1 removes its two entries, its row in the second sub table, and the
            // header.
            Assert.True(b.DeleteBill(1, ref s));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from Cg_TestOrderSub where HInterID=1")));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from Cg_TestOrderSub2")));
            Assert.Null(Field("HInterID", 1));
        }

        [Fact]
        public void BaseBill_FindsBillsByNumberAndShowsThemToTheWeb()
        {
            TestBill b = NewOrder();
            string s = "";
            // Navigation stays within type 1101: first is bill 1 and last is bill 3, even though
            // the 1102 bill has the highest id, 4.
            Assert.True(b.GetFirstBill(ref s));
            Assert.Equal(1, b.Shown);
            Assert.True(b.GetLastBill(ref s));
            Assert.Equal(3, b.Shown);
            // Next and previous start from a bill number: after CG001 comes bill 2, and before
            // CG003 comes bill 2 as well.
            Assert.True(b.GetNextBill(ref s, "CG001"));
            Assert.Equal(2, b.Shown);
            Assert.True(b.GetPrevousBill(ref s, "CG003"));
            Assert.Equal(2, b.Shown);
            // Past the last bill the call fails and sets the message checked below.
            Assert.False(b.GetNextBill(ref s, "CG003"));
            Assert.Equal("查询下张单据失败", s);

            // In add mode any bill of this type with the number counts as a duplicate. In edit
            // mode the bill's own id is left out, so CG002 is free for bill 2 but taken when bill
            // 3 tries it. Numbers of another type never match here.
            Assert.True(b.IsExistMainID(ref s, 2, ClsPub.Enum_BillStatus.BillAdd));
            Assert.False(b.IsExistMainID(ref s, 9, ClsPub.Enum_BillStatus.BillAdd));
            Assert.True(b.IsExistBillNo(ref s, "CG002", ClsPub.Enum_BillStatus.BillAdd, 0));
            Assert.False(b.IsExistBillNo(ref s, "CG002", ClsPub.Enum_BillStatus.BillEdit, 2));
            Assert.True(b.IsExistBillNo(ref s, "CG002", ClsPub.Enum_BillStatus.BillEdit, 3));
            Assert.False(b.IsExistBillNo(ref s, "XS001", ClsPub.Enum_BillStatus.BillAdd, 0));

            // ShowBillMain returns a data set holding the named column, or null with a message
            // when the id is unknown.
            Assert.Equal("CG002", b.ShowBillMain(2, "HBillNo", ref s).Tables[0].Rows[0][0]);
            Assert.Null(b.ShowBillMain(9, "HBillNo", ref s));
            Assert.Equal("单据头未找到！", s);
            // ShowBillSub returns all entries of a bill, here two for bill 1. The overload with an
            // entry id narrows to one entry and reads its related quantity as a decimal.
            Assert.Equal(2, b.ShowBillSub(1, "HEntryID", ref s).Tables[0].Rows.Count);
            Assert.Equal(5m, b.ShowBillSub(2, 0, "HRelationQty", ref s).Tables[0].Rows[0][0]);
        }

        [Fact]
        public void BaseBill_FindsK3BillsAndTheirDuplicates()
        {
            // The K3 variants read ICStockBill, filled here through ExecK3. Ids 11 to 13 have type
            // "1" and id 14 has another type.
            Db.ExecK3("delete from ICStockBill");
            Db.ExecK3("insert into ICStockBill values(11,'1000001','1'),(12,'1000002','1'),(13,'1000003','1'),(14,'2000001','2')");
            TestBill b = new TestBill { BillType = "1", MvarItemKey = "ICStockBill" };
            string s = "";
            // The same rules as plain navigation apply: first is 11, last is 13 with 14 skipped
            // for its type, next after 1000001 is 12, and previous before 1000002 is 11.
            Assert.True(b.GetFirstBillK3(ref s));
            Assert.Equal(11, b.Shown);
            Assert.True(b.GetLastBillK3(ref s));
            Assert.Equal(13, b.Shown);
            Assert.True(b.GetNextBillK3(ref s, "1000001"));
            Assert.Equal(12, b.Shown);
            Assert.True(b.GetPrevousBillK3(ref s, "1000002"));
            Assert.Equal(11, b.Shown);
            // Duplicate checks also leave out the bill's own id in edit mode and ignore the other
            // type.
            Assert.True(b.IsExistBillNoK3(ref s, "1000002", ClsPub.Enum_BillStatus.BillAdd, 0));
            Assert.False(b.IsExistBillNoK3(ref s, "1000002", ClsPub.Enum_BillStatus.BillEdit, 12));
            Assert.False(b.IsExistBillNoK3(ref s, "2000001", ClsPub.Enum_BillStatus.BillAdd, 0));
        }

        [Fact]
        public void BaseData_ChildCodesDuplicatesStopAndDelete_AndTheWebViews()
        {
            ClsGy_Base_Ctl c = new ClsGy_Base_Ctl { MvarItemKey = "Gy_TestItem" };
            // HavChildCodes is true for item 1 because item 2 names it as parent, and false for
            // item 3, which has no children.
            Assert.True(c.HavChildCodes(1));
            Assert.False(c.HavChildCodes(3));
            // HavSameNumber leaves out the given id. With 0 nothing is left out and "02" matches
            // item 3; with 3 the only match is item 3 itself.
            Assert.True(c.HavSameNumber(0, "02"));
            Assert.False(c.HavSameNumber(3, "02"));
            // Stop and unstop set HStopflag to 1 and 0, and the tinyint(1) column reads back as a
            // boolean.
            Assert.True(c.StopByID(3));
            Assert.Equal(true, Db.Scalar("select HStopflag from Gy_TestItem where HItemID=3"));
            Assert.True(c.UnStopByID(3));
            Assert.Equal(false, Db.Scalar("select HStopflag from Gy_TestItem where HItemID=3"));

            ClsGy_Base_View v = new ClsGy_Base_View { MvarItemKey = "Gy_TestItem", ViewNameForWeb = "Gy_TestItem", SQLList = "select * from Gy_TestItem" };
            Assert.Equal("钢材", v.GetDSByID(2).Tables[0].Rows[0]["HName"]);
            // GetList takes a where clause; here it keeps item "01" and its child in number order.
            Assert.Equal(new[] { "01", "01.01" }, v.GetList("where HNumber like '01%'").Tables[0].Rows.Cast<DataRow>().Select(r => r["HNumber"].ToString()));

            // Deleting by id and by number leaves only item 1. group_concat joins all remaining
            // numbers, so any leftover would show up.
            Assert.True(c.DeleteByID(2));
            Assert.True(c.DeleteByNumber("02"));
            Assert.Equal("01", Db.Scalar("select group_concat(HNumber) from Gy_TestItem"));
        }

        [Fact]
        public void CheckFlowHelper_PicksAFlowOfABillTypeAndReadsOne()
        {
            DatabaseTests.SeedUsers();
            long id = DatabaseTests.SaveFlow("采购审批流");
            // A second flow of type 1102 is inserted directly with id 90, next to the saved one.
            Db.Exec("insert into Xt_CheckFlowMain(HInterID,HName,HBillTypeID) values(90,'销售审批流','1102')");
            ClsXt_CheckFlowHlp h = new ClsXt_CheckFlowHlp();
            int iRows = 0;
            Ui.Run(() =>
            {
                // With an empty search the picker lists one row, the saved flow of type 1101, and
                // Refresh copies its id and name.
                Ui.Pick("", v => iRows = v.grdShow.RowCount);
                Assert.True(h.Refresh("1101"));
            });
            Assert.Equal(1, iRows);
            Assert.Equal(id, h.HInterID);
            Assert.Equal("采购审批流", h.HName);

            // A new helper shows that GetInfoByID fills the fields on its own. The bill type comes
            // back as the number 1101, and the standard flag is set.
            h = new ClsXt_CheckFlowHlp();
            Assert.True(h.GetInfoByID(id));
            Assert.Equal(1101, h.HBillTypeID);
            Assert.True(h.HStandard);
            // GetInfoByNumber looks the flow up by its name and fails for a name that is not
            // there.
            Assert.True(h.GetInfoByNumber("销售审批流"));
            Assert.Equal(90, h.HInterID);
            Assert.False(h.GetInfoByNumber("没有"));
        }

        [Fact]
        public void Trees_LoadBaseDataAndBatches()
        {
            Db.Exec("create table if not exists Kc_TestBatch (HInterID bigint, HBillNo varchar(20), HGoodsNum varchar(20), HBatchNo varchar(20))");
            Db.Exec("delete from Kc_TestBatch");
            // Goods G1 has two batches and goods G2 has one, and batch B1 appears under both
            // goods.
            Db.Exec("insert into Kc_TestBatch values(1,'RK01','G1','B1'),(2,'RK02','G1','B2'),(3,'RK03','G2','B1')");
            Ui.Run(() =>
            {
                TreeView tv = new TreeView();
                ImageList il = new ImageList();
                // LoadTree puts top-level items under one root as "number-name" nodes keyed "T"
                // plus the id. The child item appears only after LoadAllNodes is called on its
                // parent.
                Gy_BaseFun.LoadTree(tv, il, "物料", "Gy_TestItem");
                Assert.Equal(new[] { "01-原料", "02-成品" }, tv.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Gy_BaseFun.LoadAllNodes(tv.Nodes[0].Nodes["T1"], "Gy_TestItem");
                Assert.Equal("01.01-钢材", tv.Nodes[0].Nodes["T1"].Nodes[0].Text);

                // The batch tree groups rows by goods number, with nodes keyed "R" plus the goods
                // number. The order of goods is not fixed, so the test sorts before comparing.
                Gy_BaseFun.LoadTreeRWD(tv, il, "批次", "Kc_TestBatch", "G", "B1", "");
                Assert.Equal(new[] { "G1", "G2" }, tv.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(x => x));
                // Loading G1's node adds its batches as "batch-bill" nodes keyed "T" plus
                // HInterID, so the second one, from row 2, is "T2".
                Gy_BaseFun.LoadAllNodesRWD(tv.Nodes[0].Nodes["RG1"], "Kc_TestBatch", "", "RK");
                Assert.Equal(new[] { "B1-RK01", "B2-RK02" }, tv.Nodes[0].Nodes["RG1"].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("T2", tv.Nodes[0].Nodes["RG1"].Nodes[1].Name);
            });
        }

        [Fact]
        public void TextExports_WriteTheGridInGb2312()
        {
            // Both files go into the test's own AppPath and are handed to the save dialogs queued
            // just before each export.
            string f1 = Path.Combine(ClsPub.AppPath, "a.xls"), f2 = Path.Combine(ClsPub.AppPath, "b.xls");
            Ui.Run(() =>
            {
                DataGridView g = DeviceAndExportTests.FilledGrid();
                Ui.SaveAs(f1, 2);
                // DataGridViewToExcel2 writes a title line and leaves out the first column, while
                // DataToExcel2 writes every column. A null cell becomes an empty field after its
                // tab.
                Gy_BaseFun.DataGridViewToExcel2(g, "导出", "物料清单");
                Ui.SaveAs(f2, 2);
                Gy_BaseFun.DataToExcel2("导出", g);
            });
            Encoding gb = Encoding.GetEncoding("gb2312");
            Assert.Equal("物料清单\n名称\t数量\n甲\t2.5\n乙\t\n", File.ReadAllText(f1, gb).Replace("\r", ""));
            Assert.Equal("hID\t名称\t数量\n1\t甲\t2.5\n2\t乙\t\n", File.ReadAllText(f2, gb).Replace("\r", ""));
            // This raw-byte check proves GB2312 on disk. It skips the header's 13 bytes (3 ASCII
            // letters, 2 tabs and four Chinese characters at two bytes each), then the platform
            // newline, then the 2 bytes of "1\t". The next 2 bytes must be the first name's GB2312
            // code.
            Assert.Equal(gb.GetBytes("甲"), File.ReadAllBytes(f2).Skip(gb.GetByteCount("hID\t名称\t数量") + Environment.NewLine.Length + 2).Take(2).ToArray());
        }

        [Fact]
        public void GridHelpers_AlignDeleteRowsBandAndStyleAKanban()
        {
            // Each Xt_grdField row gives an alignment for a user, a table and a column index. Only
            // the current user's rows apply, so the other user's row for column 0 leaves that
            // column NotSet.
            Db.Exec("insert into Xt_grdField values('张三','测试表',1,'右对齐'),('张三','测试表',2,'居中'),('李四','测试表',0,'居中')");
            // Kanban settings live in KanbanInfo.ini under AppPath, in a section named after the
            // kanban.
            Pub_Class.ClsIni.WriteIni("车间看板", "Title-Caption", "一车间", ClsPub.AppPath + "/KanbanInfo.ini");
            Pub_Class.ClsIni.WriteIni("车间看板", "Title-PageRows", "12", ClsPub.AppPath + "/KanbanInfo.ini");
            Pub_Class.ClsIni.WriteIni("车间看板", "Title-PageDownTimer", "5", ClsPub.AppPath + "/KanbanInfo.ini");
            Pub_Class.ClsIni.WriteIni("车间看板", "Header-RowHeight", "33", ClsPub.AppPath + "/KanbanInfo.ini");
            Pub_Class.ClsIni.WriteIni("车间看板", "Cell-AlternatingBackColor", "#FF0000", ClsPub.AppPath + "/KanbanInfo.ini");
            Ui.Run(() =>
            {
                Form f = new Form();
                DataGridView g = new DataGridView { AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
                f.Controls.Add(g);
                f.Show();
                g.ColumnCount = 4;
                // Column 2 repeats 5,5,7,7,5 for the banding check, and column 0 is left empty for
                // serial numbers.
                for (int i = 0; i < 25; i++) g.Rows.Add("", "r" + i, new[] { 5, 5, 7, 7, 5 }[i % 5], "x");

                Xt_BaseBillFun.DisplayGridDuiQi(g, "测试表");
                Assert.Equal(DataGridViewContentAlignment.NotSet, g.Columns[0].DefaultCellStyle.Alignment);
                Assert.Equal(DataGridViewContentAlignment.MiddleRight, g.Columns[1].DefaultCellStyle.Alignment);
                Assert.Equal(DataGridViewContentAlignment.MiddleCenter, g.Columns[2].DefaultCellStyle.Alignment);

                long n = 0;
                // Rows are banded in alternating colours by runs of equal values in column 2. The
                // values run 5,5 | 7,7 | 5,5,5 | 7,7 | ... and end with a lone 5, which makes 11
                // runs and matches n. Rows 0 to 1 get Lavender, rows 2 to 3 get White, and row 4
                // starts Lavender again.
                Xt_BaseBillFun.GraphLine(g, 2, 3, "是", ref n);
                Assert.Equal(11, n);
                Assert.Equal(System.Drawing.Color.Lavender, g.Rows[0].DefaultCellStyle.BackColor);
                Assert.Equal(System.Drawing.Color.White, g.Rows[2].DefaultCellStyle.BackColor);
                Assert.Equal(System.Drawing.Color.Lavender, g.Rows[4].DefaultCellStyle.BackColor);

                // NoCol sets column 0 as the serial column that is renumbered after a delete.
                Xt_BaseBillFun.NoCol = 0;
                g.ClearSelection();
                g.Rows[1].Selected = true;
                g.Rows[3].Selected = true;
                // A Cancel answer to the confirm leaves the rows as they were.
                Ui.AnswerMessages(DialogResult.Cancel);
                Xt_BaseBillFun.Sub_DelRowDH(g);
                Assert.Equal("r1", g.Rows[1].Cells[1].Value);
                Ui.AnswerMessages(DialogResult.OK);
                // With OK the selected rows 1 and 3 go and the rest shift up. The serial column
                // runs 1 to 25 again, and the row count stays at 25.
                Xt_BaseBillFun.Sub_DelRowDH(g);
                Assert.Equal(25, g.RowCount);
                Assert.Equal(new[] { "r0", "r2", "r4" }, Enumerable.Range(0, 3).Select(i => g.Rows[i].Cells[1].Value));
                Assert.Equal(Enumerable.Range(1, 25).Select(i => i.ToString()), g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                ToolStrip ts = new ToolStrip();
                ToolStripLabel lbl = new ToolStripLabel("看板");
                ts.Items.Add(lbl);
                int iPageRows = 0;
                System.Windows.Forms.Timer t2 = new System.Windows.Forms.Timer(), t3 = new System.Windows.Forms.Timer { Interval = 777 };
                // initKanBan reads the ini values: the caption goes to the label, PageRows to
                // iPageRows, PageDownTimer in seconds to t2 in milliseconds (5 gives 5000), and
                // the header height to the grid. t3 keeps its own interval.
                Xt_BaseBillFun.initKanBan("车间看板", g, ts, lbl, null, ref iPageRows, t2, t3);
                Assert.Equal("一车间", lbl.Text);
                Assert.Equal(12, iPageRows);
                Assert.Equal(5000, t2.Interval);
                Assert.Equal(777, t3.Interval);
                Assert.Equal(33, g.ColumnHeadersHeight);
                // ToArgb compares only the colour channels, not how each Color was made.
                Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), g.AlternatingRowsDefaultCellStyle.BackColor.ToArgb());
                f.Close();
            });
        }

        [Fact]
        public void SelfEntry_InsertSqlOfEachTypeStoresAndReadsBack()
        {
            // One column per self-defined type, in the same order as types and values.
            Db.Exec("create table if not exists Gy_TestSelf (HInterID bigint, F1 varchar(20), F2 decimal(18,4), F3 decimal(18,4), F4 tinyint(1), F5 datetime, F6 bigint)");
            Db.Exec("delete from Gy_TestSelf");
            string[] types = { "字符", "实数", "金额", "逻辑", "日期", "整数" };
            object[] values = { "O'Neil", "3.14159", 12345678.91, true, new DateTime(2026, 12, 13), "42.9" };
            Ui.Run(() =>
            {
                string sSQL = "insert into Gy_TestSelf values(1";
                // Each call appends a comma and the value in its type's SQL form. The quote in the
                // string is doubled, and the real number is rounded to four places (3.14159
                // becomes 3.1416). The flag becomes 1, the date is quoted as year/month/day, and
                // the integer text is truncated (42.9 becomes 42, not 43).
                for (int i = 0; i < types.Length; i++) Xt_BaseBillFun.Sub_GetSelfInsertSQL(ref sSQL, types[i], values[i]);
                Assert.Equal("insert into Gy_TestSelf values(1,'O''Neil',3.1416,12345678.91,1,'2026/12/13',42", sSQL);
                Db.Exec(sSQL + ")");

                DataRow r = Db.Query("select * from Gy_TestSelf").Rows[0];
                DataGridView g = new DataGridView { ColumnCount = 6, AllowUserToAddRows = false };
                g.Rows.Add();
                // Reading starts at index 1 to skip HInterID. Each value lands in the grid as a
                // .NET type: double for real and money, then bool, DateTime and long.
                for (int i = 0; i < types.Length; i++) Xt_BaseBillFun.Sub_SetSelfValueToGrid(g, 0, i, types[i], r[i + 1]);
                Assert.Equal(new object[] { "O'Neil", 3.1416, 12345678.91, true, new DateTime(2026, 12, 13), 42L }, g.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            });
        }
    }
}

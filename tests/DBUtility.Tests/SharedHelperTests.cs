/*
 * Checks that grid layouts and control values saved under AppPath come back on a later load, and
 * that the period checks accept or refuse a date according to the period table rows. Every test
 * instance points AppPath at a new temp folder, so each starts with no saved files. The second
 * class drives the card reader declarations through a full session. It also runs exports that
 * write a grid to a chosen file as tab-separated text, and checks that no extra sleep processes
 * are left running afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DBUtility.Tests
{
    /// <summary>Grid layouts and control values kept in AppPath, and the period checks.</summary>
    public class SharedHelperTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so the database is cleared and AppPath is a new
        /// folder each time.
        /// </summary>
        public SharedHelperTests()
        {
            Db.Clean();
            ClsPub.AppPath = Path.Combine(Path.GetTempPath(), "dbutility-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ClsPub.AppPath);
        }

        [Fact]
        public void GridLayout_SavedWidthsAndHiddenColumnsComeBackAfterARestart()
        {
            Ui.Run(() =>
            {
                // The editor form provides a real grid. bclk_Click saves its layout, and disposing
                // and reopening the form acts as the restart.
                Xt_CheckFlow f = EditorTests.Open();
                DataGridView g = Ui.Get<DataGridView>(f, "grdMain");
                g.Columns[Xt_CheckFlow.HFlowNoCol].Width = 61;
                g.Columns[Xt_CheckFlow.HCheckItemIDCol].Visible = false;
                Ui.Click(f, "bclk_Click");
                f.Dispose();

                f = EditorTests.Open();
                g = Ui.Get<DataGridView>(f, "grdMain");
                Assert.Equal(61, g.Columns[Xt_CheckFlow.HFlowNoCol].Width);
                Assert.False(g.Columns[Xt_CheckFlow.HCheckItemIDCol].Visible);
                // GetGridViewHide returns the header texts of the columns still shown, so the
                // hidden ID column is missing from it.
                List<string> oShown = Gy_BaseFun.GetGridViewHide(g, f.Name);
                Assert.Contains("流程号", oShown);
                Assert.DoesNotContain("审批项目ID", oShown);
                // mrlk_Click drops the saved layout, so the next open is back at the default width
                // of 100.
                Ui.Click(f, "mrlk_Click");
                f.Dispose();

                f = EditorTests.Open();
                Assert.Equal(100, Ui.Get<DataGridView>(f, "grdMain").Columns[Xt_CheckFlow.HFlowNoCol].Width);
                f.Dispose();
            });
        }

        [Fact]
        public void ControlInfo_KeepsControlValuesInIniFiles()
        {
            Ui.Run(() =>
            {
                GroupBox gp = new GroupBox();
                // One control of each kind the save handles, plus a text box with a blue fore
                // colour, which the Bill variant restores.
                CheckBox chk = new CheckBox { Name = "chkA", Checked = true };
                // The text holds "=", the separator in ini lines, and must still come back whole,
                // along with the Tag.
                TextBox txt = new TextBox { Name = "txtA", Text = "甲=1", Tag = "7" };
                TextBox txtBlue = new TextBox { Name = "txtB", Text = "蓝", ForeColor = System.Drawing.Color.Blue };
                ComboBox cmb = new ComboBox { Name = "cmbA", Text = "否" };
                DateTimePicker dtp = new DateTimePicker { Name = "dtpA", Value = new DateTime(2026, 3, 4) };
                gp.Controls.AddRange(new Control[] { chk, txt, txtBlue, cmb, dtp });
                Gy_BaseFun.SaveControlInfo(gp, "测试窗口");
                Gy_BaseFun.SaveControlInfoBill(gp, "测试窗口");
                // Clears every value so the reads below can only succeed from the ini files.
                chk.Checked = false; txt.Text = ""; txt.Tag = null; txtBlue.Text = ""; cmb.Text = ""; dtp.Value = DateTime.Today;

                // Values are stored per window name, so reading another name's section changes
                // nothing.
                Gy_BaseFun.GetControlInfo(gp, "别的窗口");
                Assert.Equal("", txt.Text);
                Gy_BaseFun.GetControlInfo(gp, "测试窗口");
                Assert.True(chk.Checked);
                Assert.Equal("甲=1", txt.Text);
                Assert.Equal("7", txt.Tag);
                Assert.Equal("否", cmb.Text);
                Assert.Equal(new DateTime(2026, 3, 4), dtp.Value.Date);

                txtBlue.Text = ""; txt.Text = "";
                // The Bill variant restored the blue text box, and its ini has no key for the
                // plain one. ReadIni returns the asserted message for a missing key.
                Gy_BaseFun.GetControlInfoBill(gp, "测试窗口");
                Assert.Equal("蓝", txtBlue.Text);
                Assert.Equal("没有找到！", Pub_Class.ClsIni.ReadIni("测试窗口", "txtA", ClsPub.AppPath + "/ControlInfoBill.ini"));
            });
        }

        [Fact]
        public void PeriodChecks_AcceptTheCurrentPeriodOrLaterAndRefuseAnEarlierOne()
        {
            int y = 0, p = 0;
            string s = "";
            // With an empty period table the check fails and sets the message.
            Assert.False(Xt_BaseBillFun.Fun_AllowYearPeriod(new DateTime(2026, 12, 5), ref y, ref p, ref s));
            Assert.Equal("获取会计期间失败!", s);

            // Three accounting periods, with the middle one flagged 1 in the last column. A date
            // in the flagged period or the later one passes. A date in the earlier period is
            // refused as closed but still reports that period in y and p, and a date past every
            // row is refused as outside all periods. y * 100 + p packs year and period into one
            // number for each assertion.
            Db.Exec("insert into Gy_AccPeriod values(2026,11,'2026-11-01','2026-11-30',0),(2026,12,'2026-12-01','2026-12-31',1),(2027,1,'2027-01-01','2027-01-31',0)");
            Assert.True(Xt_BaseBillFun.Fun_AllowYearPeriod(new DateTime(2026, 12, 5), ref y, ref p, ref s));
            Assert.Equal(202612, y * 100 + p);
            Assert.True(Xt_BaseBillFun.Fun_AllowYearPeriod(new DateTime(2027, 1, 31), ref y, ref p, ref s));
            Assert.False(Xt_BaseBillFun.Fun_AllowYearPeriod(new DateTime(2026, 11, 30), ref y, ref p, ref s));
            Assert.Contains("已结账", s);
            Assert.Equal(202611, y * 100 + p);
            Assert.False(Xt_BaseBillFun.Fun_AllowYearPeriod(new DateTime(2027, 2, 1), ref y, ref p, ref s));
            Assert.Contains("不属于", s);

            // Pay periods run from the 26th of one month to the 25th of the next, so a late-month
            // date belongs to the following period. Here that is the last row, flagged 0, and it
            // passes; a date in the first row, before the flagged one, is refused.
            Db.Exec("insert into Gy_PayPeriod values(2026,10,'2026-09-26','2026-10-25',0),(2026,11,'2026-10-26','2026-11-25',1),(2026,12,'2026-11-26','2026-12-25',0)");
            Assert.True(Xt_BaseBillFun.Fun_AllowYearPeriod_Pay(new DateTime(2026, 11, 30), ref y, ref p, ref s));
            Assert.Equal(202612, y * 100 + p);
            Assert.False(Xt_BaseBillFun.Fun_AllowYearPeriod_Pay(new DateTime(2026, 10, 20), ref y, ref p, ref s));

            Db.ExecK3("delete from K3_PeriodCalendar");
            Db.ExecK3("insert into K3_PeriodCalendar values(2026,11,'2026-11-01','2026-11-30'),(2026,12,'2026-12-01','2026-12-31')");
            // The K3 calendar has no flag column, so the check compares against ClsPub's current
            // year and period. A date in the current period passes, and one from the period before
            // is refused as closed.
            ClsPub.CurYear = 2026;
            ClsPub.CurPeriod = 12;
            Assert.True(Xt_BaseBillFun.Fun_AllowYearPeriodK3(new DateTime(2026, 12, 31), ref y, ref p, ref s));
            Assert.False(Xt_BaseBillFun.Fun_AllowYearPeriodK3(new DateTime(2026, 11, 2), ref y, ref p, ref s));
            Assert.Contains("已结账", s);
        }
    }

    /// <summary>The card reader's and the spreadsheet program's stand-ins, through the first commit's calls.</summary>
    public class DeviceAndExportTests
    {
        [Fact]
        public void CardReader_WritesReadsAndCountsThroughItsDeclarations()
        {
            // rf_init returns a positive device handle that every later call uses, and 0 means
            // success for the calls below.
            short dev = mwxrf32dll.rf_init(1, 9600);
            Assert.True(dev > 0);
            byte[] atr = new byte[2];
            Assert.Equal(0, mwxrf32dll.rf_request(dev, 1, atr));
            // After a failed authentication the block cannot be read, and the key used next is
            // accepted.
            byte[] wrongKey = { 1, 2, 3, 4, 5, 6 };
            Assert.NotEqual(0, mwxrf32dll.rf_authentication_key(dev, 0, 8, wrongKey));
            Assert.NotEqual(0, mwxrf32dll.rf_read(dev, 8, new byte[16]));
            byte[] key = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            Assert.Equal(0, mwxrf32dll.rf_authentication_key(dev, 0, 8, key));

            byte[] data = Enumerable.Range(10, 16).Select(i => (byte)i).ToArray();
            // 16 bytes are written to block 9 and read back unchanged, while a read of block 12 is
            // expected to fail.
            Assert.Equal(0, mwxrf32dll.rf_write(dev, 9, data));
            byte[] back = new byte[16];
            Assert.Equal(0, mwxrf32dll.rf_read(dev, 9, back));
            Assert.Equal(data, back);
            Assert.NotEqual(0, mwxrf32dll.rf_read(dev, 12, back));

            long[] val = new long[1];
            // Block 9 was written as plain data, so reading it as a value fails. Block 10 is set
            // to 100, raised by 25 and lowered by 40, giving 85.
            Assert.NotEqual(0, mwxrf32dll.rf_readval(dev, 9, val));
            Assert.Equal(0, mwxrf32dll.rf_initval(dev, 10, 100));
            Assert.Equal(0, mwxrf32dll.rf_increment(dev, 10, 25));
            Assert.Equal(0, mwxrf32dll.rf_decrement(dev, 10, 40));
            Assert.Equal(0, mwxrf32dll.rf_readval(dev, 10, val));
            Assert.Equal(85, val[0]);

            byte[] hex = new byte[8];
            // a_hex turns 4 bytes into 8 upper-case ASCII hex digits, and hex_a turns lower-case
            // digits back into the same 4 bytes.
            Assert.Equal(0, mwxrf32dll.a_hex(new byte[] { 0x1A, 0xB2, 0x00, 0xFF }, hex, 4));
            Assert.Equal("1AB200FF", System.Text.Encoding.ASCII.GetString(hex));
            byte[] asc = new byte[4];
            Assert.Equal(0, mwxrf32dll.hex_a(System.Text.Encoding.ASCII.GetBytes("1ab200ff"), asc, 4));
            Assert.Equal(new byte[] { 0x1A, 0xB2, 0x00, 0xFF }, asc);
            Assert.Equal(0, mwxrf32dll.rf_beep(dev, 10));
            // After rf_exit the handle no longer answers requests.
            Assert.Equal(0, mwxrf32dll.rf_exit(dev));
            Assert.NotEqual(0, mwxrf32dll.rf_request(dev, 1, atr));
        }

        /// <summary>
        /// Two rows, the second with a null quantity that exports as an empty field.
        /// AllowUserToAddRows is off, so no new-row line is exported.
        /// </summary>
        internal static DataGridView FilledGrid()
        {
            DataGridView g = new DataGridView { AllowUserToAddRows = false };
            g.ColumnCount = 3;
            g.Columns[0].HeaderText = "hID";
            g.Columns[1].HeaderText = "名称";
            g.Columns[2].HeaderText = "数量";
            g.Rows.Add("1", "甲", "2.5");
            g.Rows.Add("2", "乙", null);
            return g;
        }

        /// <summary>The spreadsheet stand-in's processes now running.</summary>
        private static int[] Spreadsheets()
        {
            // Reads each candidate's command line from /proc, where arguments are NUL-separated;
            // Contains still finds the argument. This works only where /proc exists.
            return Process.GetProcessesByName("sleep").Where(p => File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("infinity")).Select(p => p.Id).ToArray();
        }

        [Fact]
        public void Exports_WriteTheShownColumnsToTheChosenFileAndEndTheSpreadsheet()
        {
            // The file sits outside AppPath, and the second target gets an .xlsx name even though
            // both receive tab-separated text.
            string sFile = Path.Combine(Path.GetTempPath(), "dbutility-" + Guid.NewGuid().ToString("N") + ".xls");
            string sShown = Path.ChangeExtension(sFile, ".xlsx");
            // Lists running processes before the exports, so the final check can compare against
            // the same set.
            int[] before = Spreadsheets();
            List<string> oMsg = null, oMsgShown = null;
            Ui.Run(() =>
            {
                DataGridView g = FilledGrid();
                oMsg = Ui.SaveAs(sFile);
                // DataToExcel writes every column. After column 0 is hidden and the layout is
                // saved, Data2Excel writes only the shown columns.
                Gy_BaseFun.DataToExcel("导出", g);
                g.Columns[0].Visible = false;
                ClsPub.SaveGridView(g, "物料", ClsPub.AppPath);
                oMsgShown = Ui.SaveAs(sShown);
                Gy_BaseFun.Data2Excel("物料", g, "物料");
            });
            Assert.Equal("hID\t名称\t数量\n1\t甲\t2.5\n2\t乙\t\n", File.ReadAllText(sFile));
            Assert.Equal("名称\t数量\n甲\t2.5\n乙\t\n", File.ReadAllText(sShown));
            // Each export reports the same message once.
            Assert.Equal(new[] { "引出完毕！", "引出完毕！" }, oMsg.Concat(oMsgShown));
            // Finding the same processes as before shows that the exports ended any they started.
            Assert.Equal(before, Spreadsheets());
        }
    }
}

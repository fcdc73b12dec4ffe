/*
 * Drives the module's database objects through the program's own classes against a live database:
 * flow bills, the check item and bill type helpers, the views, the approval calls and the field
 * and number helpers. Each test starts from a cleaned database with 张三 as the current user.
 * SaveFlow builds the standard two-step flow that most tests use. Check runs an approval the way a
 * bill module would and collects the texts of the message boxes it answers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DBUtility.Tests
{
    /// <summary>The module's tables, views and procedures, through the program's own classes.</summary>
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit makes a new instance for each Fact, so this reset runs before every test. The
        /// reset matters because Check changes the static CurUserName.
        /// </summary>
        public DatabaseTests()
        {
            Db.Clean();
            ClsPub.CurUserName = "张三";
        }

        internal static ClsXt_CheckFlowSub Step(long entry, int flowNo, long item, string man)
        {
            // Only entry 0 gets the jump flag, so the first step of a flow is the one marked.
            return new ClsXt_CheckFlowSub { HEntryID = entry, HFlowNo = flowNo, HCheckItemID = item, HCheckMan = man, HJumpFlag = entry == 0 };
        }

        /// <summary>A flow of two steps (items 1 and 2, checked by 张三 then 李四).</summary>
        internal static long SaveFlow(string sName)
        {
            ClsXt_CheckFlowMain oBill = new ClsXt_CheckFlowMain { HName = sName, HBillTypeID = "1101", HRemark = "备注", HStandard = true };
            oBill.DetailColl.Add(Step(0, 1, 1, "张三"));
            oBill.DetailColl.Add(Step(1, 2, 2, "李四"));
            string s = "";
            // AddBill fills HInterID. On failure, s carries the reason and becomes the assertion
            // message.
            Assert.True(oBill.AddBill(ref s), s);
            return oBill.HInterID;
        }

        [Fact]
        public void FlowBill_SavedReadBackReplacedFoundAndDeleted()
        {
            long id1 = SaveFlow("采购审批流");
            long id2 = SaveFlow("销售审批流");
            // On a cleaned database, two saves in a row get consecutive ids.
            Assert.Equal(id1 + 1, id2);

            string s = "";
            ClsXt_CheckFlowMain oBill = new ClsXt_CheckFlowMain();
            Assert.True(oBill.ShowBill(id1, ref s), s);
            Assert.Equal("采购审批流", oBill.HName);
            Assert.Equal("1101", oBill.HBillTypeID);
            Assert.True(oBill.HStandard);
            Assert.Equal(new[] { 1, 2 }, oBill.DetailColl.Select(x => x.HFlowNo));
            Assert.Equal(new[] { "张三", "李四" }, oBill.DetailColl.Select(x => x.HCheckMan));
            // The flags read back as [true, false], matching Step's rule for entries 0 and 1.
            Assert.Equal(new[] { true, false }, oBill.DetailColl.Select(x => x.HJumpFlag));

            oBill.HName = "采购审批流2";
            oBill.HStandard = false;
            // After ModifyBill, the steps saved for id1 are replaced by this list. The read-back
            // below therefore finds exactly one step, checked by 王五.
            oBill.DetailColl = new List<ClsXt_CheckFlowSub> { Step(0, 1, 2, "王五") };
            Assert.True(oBill.ModifyBill(id1, ref s), s);
            ClsXt_CheckFlowMain oRead = new ClsXt_CheckFlowMain();
            Assert.True(oRead.ShowBill(id1, ref s));
            Assert.Equal("采购审批流2", oRead.HName);
            Assert.False(oRead.HStandard);
            Assert.Equal("王五", Assert.Single(oRead.DetailColl).HCheckMan);

            // The first bill is the one with the smaller id and the last the one with the larger,
            // so the cursor lands on id1 and then id2.
            Assert.True(oRead.GetFirstBill(ref s));
            Assert.Equal(id1, oRead.HInterID);
            Assert.True(oRead.GetLastBill(ref s));
            Assert.Equal(id2, oRead.HInterID);

            Assert.True(oRead.DeleteBill(id2, ref s), s);
            // Deleting removes both the header row and its step rows.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from Xt_CheckFlowMain where HInterID=" + id2)));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from Xt_CheckFlowSub where HInterID=" + id2)));
            Assert.False(new ClsXt_CheckFlowMain().ShowBill(id2, ref s));
        }

        [Fact]
        public void FlowBill_FailedInsertRollsBackTheHeader()
        {
            ClsXt_CheckFlowMain oBill = new ClsXt_CheckFlowMain { HName = "流程", HBillTypeID = "1101" };
            oBill.DetailColl.Add(Step(0, 1, 1, "张三"));
            // Both steps share HEntryID 0, so the second step insert fails with a duplicate key
            // error. The count below shows that the header row inserted before it was undone as
            // well.
            oBill.DetailColl.Add(Step(0, 2, 2, "李四"));
            string s = "";
            Assert.False(oBill.AddBill(ref s));
            Assert.Contains("Duplicate", s);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from Xt_CheckFlowMain")));
        }

        [Fact]
        public void Helpers_ReadCheckItemAndBillTypeRows()
        {
            Db.Exec("insert into Xt_CheckItem(HNumber,HName,HRemark,HStopflag) values('01','部门经理审批','r',1)");
            Db.Exec("insert into Xt_BillType(HNumber,HName,HHeadTable,HEntryTable) values('1101','采购订单','Cg_Order','Cg_OrderSub')");
            long id = Convert.ToInt64(Db.Scalar("select HItemID from Xt_CheckItem"));

            // The helper classes are found by name in the assembly that holds ClsPub, and their
            // members are reached through Ui.Call and Ui.Get.
            object oItem = Activator.CreateInstance(typeof(ClsPub).Assembly.GetType("DBUtility.ClsXt_CheckItemHlp"));
            Assert.True((bool)Ui.Call(oItem, "GetInfoByID", id));
            Assert.Equal("部门经理审批", Ui.Get(oItem, "HName"));
            Assert.True((bool)Ui.Get(oItem, "HStopflag"));
            // id + 1 matches no item, so the lookup reports false.
            Assert.False((bool)Ui.Call(oItem, "GetInfoByID", id + 1));

            object oType = Activator.CreateInstance(typeof(ClsPub).Assembly.GetType("DBUtility.ClsXt_BillTypeHlp"));
            Assert.True((bool)Ui.Call(oType, "GetInfoByNumber", "1101"));
            Assert.Equal("采购订单", Ui.Get(oType, "HName"));
            Assert.Equal("Cg_OrderSub", Ui.Get(oType, "HEntryTable"));
            Assert.False((bool)Ui.Call(oType, "GetInfoByNumber", "9999"));
        }

        internal static void SeedUsers()
        {
            // Items 1 and 2 get fixed ids so that they match the items in SaveFlow's steps. 001
            // (admin) is in group 1; 张三, 李四 and 王五 are in group 2.
            Db.Exec("insert into Xt_CheckItem(HItemID,HNumber,HName) values(1,'01','部门经理审批'),(2,'02','总经理审批')");
            Db.Exec("insert into Xt_BillType(HNumber,HName) values('1101','采购订单')");
            Db.Exec("insert into System_UserGroup values(1,'管理组'),(2,'业务组')");
            Db.Exec("insert into Gy_Czygl values('001','admin',1),('002','张三',2),('003','李四',2),('004','王五',2)");
        }

        [Fact]
        public void Views_GiveTheRowsTheWindowsRead()
        {
            SeedUsers();
            long id = SaveFlow("采购审批流");
            // This right row links 王五 (004), the saved flow and the value 2.
            Db.Exec("insert into Xt_CheckUserRight values('004'," + id + ",2)");

            DataTable t = Db.Query("select * from h_v_Xt_CheckFlowList order by hsubid");
            string[] cols = t.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            Assert.Equal("hmainid", cols[0]);
            // The expected column order is hmainid first, 流程名称 before hsubid and 审批项目 after it.
            Assert.True(Array.IndexOf(cols, "流程名称") < Array.IndexOf(cols, "hsubid"));
            Assert.True(Array.IndexOf(cols, "审批项目") > Array.IndexOf(cols, "hsubid"));
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("采购订单", t.Rows[0]["单据类型"]);
            Assert.Equal("总经理审批", t.Rows[1]["审批项目"]);

            t = Db.Query("select * from h_v_Xt_CheckUserRightMain where Czybm='004'");
            // For 004, the Main view gives only the item named in the right row, 总经理审批. The Source
            // view below gives only the other item, and it gives both items for 001, who has no
            // right rows.
            Assert.Equal("总经理审批", Assert.Single(t.Rows.Cast<DataRow>())["审批项目"]);
            t = Db.Query("select * from h_v_Xt_CheckUserRightSource where Czybm='004' and HInterID=" + id);
            Assert.Equal("部门经理审批", Assert.Single(t.Rows.Cast<DataRow>())["审批项目"]);
            Assert.Equal(2, Db.Query("select * from h_v_Xt_CheckUserRightSource where Czybm='001'").Rows.Count);

            t = Db.Query("select czymc from h_v_Gy_UserList where groupid='2' order by hczybm");
            Assert.Equal(new[] { "张三", "李四", "王五" }, t.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        /// <summary>Runs the check (or its reverse) through ClsPub as a bill module does, answering its messages.</summary>
        internal static int Check(string sUser, long flow, bool bBack, List<string> oMessages)
        {
            // The user is set before the UI thread runs the call, because ClsPub reads
            // CurUserName.
            ClsPub.CurUserName = sUser;
            return Ui.Run(() =>
            {
                // Each message box shown during the call is answered with OK, and its text is
                // collected in o.
                List<string> o = Ui.AnswerMessages(DialogResult.OK);
                // Every call works on bill 7, number CG7, of type 1101, held in the table
                // Cg_TestBill.
                int r = bBack ? ClsPub.Xt_BillCheckFlowStatusback(7, "CG7", "1101", flow, "Cg_TestBill")
                    : ClsPub.Xt_BillCheckFlowStatus(7, "CG7", "1101", flow, "同意", "Cg_TestBill");
                // Pump runs any pending window messages before the collected texts are copied out.
                Ui.Pump();
                if (oMessages != null) oMessages.AddRange(o);
                return r;
            });
        }

        [Fact]
        public void ApprovalProcedures_GiveEveryStatus()
        {
            SeedUsers();
            // The bill table is created here and emptied, so row 7, starting at status 1, is the
            // only row status() reads.
            Db.Exec("create table if not exists Cg_TestBill (HInterID bigint primary key, HBillStatus int)");
            Db.Exec("delete from Cg_TestBill");
            Db.Exec("insert into Cg_TestBill values(7,1)");
            long id = SaveFlow("采购审批流");
            Db.Exec("insert into Xt_CheckUserRight values('004'," + id + ",2)");
            Func<object> status = () => Db.Scalar("select HBillStatus from Cg_TestBill");
            List<string> oMsg = new List<string>();

            // Trace of the expected results. A reverse before any check gives -3. 李四 checking step
            // 2 before step 1 gives -1. 张三 checking step 1 gives 0, with status 6. 王五 finishing
            // step 2 gives 1, with status 2. A second check then gives -3.
            Assert.Equal(-3, Check("张三", id, true, oMsg));
            Assert.Contains("还没有审核", oMsg.Last());
            Assert.Equal(-1, Check("李四", id, false, oMsg));
            Assert.Contains("部门经理审批", oMsg.Last());
            Assert.Equal(0, Check("张三", id, false, null));
            Assert.Equal(6, Convert.ToInt32(status()));
            Assert.Equal("同意", Db.Scalar("select HCheckNote from Xt_BillCheckRecord"));
            Assert.Equal(-1, Check("张三", id, false, oMsg));
            Assert.Equal(1, Check("王五", id, false, null));
            Assert.Equal(2, Convert.ToInt32(status()));
            Assert.Equal(-3, Check("王五", id, false, oMsg));

            // Reversing runs the steps backwards. 张三 cannot reverse while step 2 stands (-1). 王五
            // reverses to 0 with status 6, and 张三 then reverses to 1 with status 1.
            Assert.Equal(-1, Check("张三", id, true, oMsg));
            Assert.Contains("反审权限", oMsg.Last());
            Assert.Equal(0, Check("王五", id, true, null));
            Assert.Equal(6, Convert.ToInt32(status()));
            Assert.Equal(1, Check("张三", id, true, null));
            Assert.Equal(1, Convert.ToInt32(status()));

            // A flow id with no steps gives -2, yet the bill status still becomes 2 on a check and
            // 1 on a reverse.
            Assert.Equal(-2, Check("张三", id + 1, false, oMsg));
            Assert.Equal(2, Convert.ToInt32(status()));
            Assert.Equal(-2, Check("张三", id + 1, true, oMsg));
            Assert.Equal(1, Convert.ToInt32(status()));
        }

        [Fact]
        public void AddField_AddsTheColumnOfEachType()
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            foreach (string sType in new[] { "字符", "实数", "逻辑", "日期", "整数" })
            {
                // The column is dropped first so that Fun_AddField adds it anew on every run.
                Db.Exec("alter table Gy_DuSubsidyItem drop column if exists 测试" + sType);
                Xt_BaseBillFun.Fun_AddField("测试" + sType, sType, "12", oCn);
            }
            DataTable t = Db.Query("select column_name, data_type, character_maximum_length from information_schema.columns where table_schema='erp' and table_name='Gy_DuSubsidyItem' and column_name like '测试%' order by ordinal_position");
            // The types 字符, 实数, 逻辑, 日期 and 整数 map to varchar, decimal, tinyint, datetime and
            // bigint. The length 12 is checked only for the varchar column, row 0.
            Assert.Equal(new[] { "varchar", "decimal", "tinyint", "datetime", "bigint" }, t.Rows.Cast<DataRow>().Select(r => r[1].ToString()));
            Assert.Equal(12L, Convert.ToInt64(t.Rows[0][2]));
        }

        [Fact]
        public void K3_NextBillNumberAndIdComeFromTheData()
        {
            Db.ExecK3("delete from ICStockBill");
            string s = "";
            // An empty ICStockBill gives the first number 1000001 and the first id 1.
            Assert.Equal("1000001", Xt_BaseBillFun.get_MaxBillNo_K3("1", ref s));
            Assert.Equal(1L, Xt_BaseBillFun.CreateBillID_K3("1", ref s));
            Db.ExecK3("insert into ICStockBill values(41,'1000007','1'),(42,'2000002','2')");
            // The next number for type 1 is its largest number plus one: 1000007 gives 1000008,
            // and 2000002 of type 2 is ignored. The id is the largest id over all types plus one,
            // so 42 gives 43.
            Assert.Equal("1000008", Xt_BaseBillFun.get_MaxBillNo_K3("1", ref s));
            Assert.Equal("1000008", Xt_BaseBillFun.get_MaxBillNo_K3("1", new SQLHelper.ClsCNK3()));
            Assert.Equal(43L, Xt_BaseBillFun.CreateBillID_K3("1", ref s));
        }
    }
}

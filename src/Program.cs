/*
 * Starts the program. It loads the current user name from appSettings into ClsPub's shared
 * statics, and when a current accounting period row exists it loads the year and period there too.
 * It then runs the window named by the first argument, or the flow list when there is none. The
 * user-select window runs modally and writes its sReturn to standard output for a calling process.
 * An unknown name prints usage to standard error and exits with 1.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace DBUtility
{
    static class Program
    {
        /// <summary>
        /// 启动：读取 .config 中的当前用户与当前会计期间，打开第一个参数指定的窗口
        /// (无参数时为审批流单查询；Gy_UserSelect 为对话框，关闭后输出 sReturn)
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ClsPub.CurUserName = ConfigurationManager.AppSettings["CurUserName"] ?? "";
            int iYear = 0, iPeriod = 0;
            // With no row flagged HCurFlag=1, CurYear and CurPeriod stay 0.
            if (ClsPub.Sub_GetCurPeriod(ref iYear, ref iPeriod))
            {
                ClsPub.CurYear = iYear;
                ClsPub.CurPeriod = iPeriod;
            }
            switch (args.Length == 0 ? "Xt_CheckFlowList" : args[0])
            {
                case "Xt_CheckFlowList":
                    Application.Run(new Xt_CheckFlowList());
                    return 0;
                case "Xt_CheckFlow":
                    Application.Run(new Xt_CheckFlow());
                    return 0;
                case "Xt_CheckUserRight":
                    Application.Run(new Xt_CheckUserRight());
                    return 0;
                case "Gy_UserSelect":
                    Gy_UserSelect frm = new Gy_UserSelect();
                    frm.ShowDialog();
                    Console.WriteLine(frm.sReturn);
                    return 0;
                default:
                    Console.Error.WriteLine("用法: DBUtility.exe [Xt_CheckFlowList|Xt_CheckFlow|Xt_CheckUserRight|Gy_UserSelect]");
                    return 1;
            }
        }
    }
}

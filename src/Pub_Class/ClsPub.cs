/*
 * Gathers shared static state and helpers used across the forms. It covers the current user and
 * accounting period, and lenient conversions that turn null, DBNull or bad text into zero, empty
 * or today. It also provides counter-based bill IDs and numbers, period lookups, and saving and
 * restoring grid column widths and visibility through ClsIni. The converters build on one another:
 * isDoule underlies isSingle, isLong, isInt and isBool, so changing its parsing changes all of
 * them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Pub_Class
{
    /// <summary>
    /// 公用变量与函数：当前用户、期间、类型转换、单据号、表格布局
    /// </summary>
    public class ClsPub
    {
        #region 公用变量
        public static string sExeReturnInfo = "";
        public static string CurUserName = "";
        /// <summary>
        /// The executable's folder with any trailing slash or backslash removed, so file names can
        /// be joined onto it.
        /// </summary>
        public static string AppPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        public static Color EditColor = Color.White;
        public static Color ViewColor = Color.Gainsboro;
        public static int CurYear;
        public static int CurPeriod;
        public static int HCheckStatus;

        public enum Enum_BillStatus { BillAdd, BillEdit, BillBrowser }
        public enum Enum_OKTag { OKTag = 1 }
        public enum Enum_InputMode { IM_ADDNEW }
        #endregion

        #region 类型转换
        public static string isStrNull(object oValue)
        {
            if (oValue == null || oValue == DBNull.Value) return "";
            return oValue.ToString();
        }

        public static double isDoule(object oValue)
        {
            double d;
            if (oValue is bool) return (bool)oValue ? 1 : 0;
            // NumberStyles.Any with the invariant culture accepts forms such as " 1,234.5 "
            // (giving 1234.5) and "(5)" (giving -5), with '.' as the decimal point. Anything
            // unparsable gives 0.
            if (double.TryParse(isStrNull(oValue).Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return d;
            return 0;
        }

        public static double isDoule(object oValue, int iDigits)
        {
            return Math.Round(isDoule(oValue), iDigits);
        }

        public static float isSingle(object oValue)
        {
            return (float)isDoule(oValue);
        }

        public static long isLong(object oValue)
        {
            // Truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            return (long)Math.Truncate(isDoule(oValue));
        }

        public static int isInt(object oValue)
        {
            return (int)isLong(oValue);
        }

        public static bool isBool(object oValue)
        {
            if (oValue is bool) return (bool)oValue;
            if (oValue is CheckState) return (CheckState)oValue == CheckState.Checked;
            string s = isStrNull(oValue).Trim().ToLower();
            // Any nonzero number also counts as true, for example "2" or "-1". "yes", "false" and
            // blank text are false.
            return s == "true" || s == "是" || isDoule(s) != 0;
        }

        /// <summary>表格复选框单元格的值(true/false、1/0)</summary>
        public static bool GridToBool(object oValue)
        {
            return isBool(oValue);
        }

        /// <summary>标志列写入的文本："1"/"0"</summary>
        public static string BoolToString(object oValue)
        {
            return isBool(oValue) ? "1" : "0";
        }

        /// <summary>无法识别的日期当作今天</summary>
        public static DateTime isDate(object oValue)
        {
            DateTime d;
            if (oValue is DateTime) return (DateTime)oValue;
            // Text is parsed with the current culture's date formats.
            if (DateTime.TryParse(isStrNull(oValue), out d)) return d;
            return DateTime.Today;
        }
        #endregion

        #region 服务器日期、单据内码与单据号
        /// <summary>0：服务器日期；其它：服务器日期与时间</summary>
        public static string GetServerDate(int iType)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            // If the query fails, the one-argument RunProcReturn returns null and the local clock
            // is used instead.
            DataSet ds = oCn.RunProcReturn("select CURRENT_TIMESTAMP", "ServerDate", ref sExeReturnInfo);
            DateTime d = ds == null ? DateTime.Now : isDate(ds.Tables[0].Rows[0][0]);
            return d.ToString(iType == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>取单据类型的计数器，bTake 为真时占用(加一)</summary>
        private static long NextCounter(string sBillType, string sColumn, bool bTake, ref string sReturn)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            try
            {
                // sColumn is one of the two fixed column names passed by the callers below. With
                // bTake false the update sets the column to itself, which changes nothing but
                // still reports whether the HBillType row exists.
                string sUpdate = "update Xt_BillCounter set " + sColumn + "=" + sColumn + (bTake ? "+1" : "") + " where HBillType=@p0";
                oCn.BeginTran();
                // Zero rows affected means the bill type has no counter row yet, so one is
                // inserted with both counters at 0 and the update rerun. All three statements run
                // inside the one transaction, so the increment and the read-back commit together,
                // and the first value taken is 1.
                if (oCn.RunProc(sUpdate, new object[] { sBillType }) == 0)
                {
                    oCn.RunProc("insert into Xt_BillCounter(HBillType,HMaxInterID,HMaxBillNo) values(@p0,0,0)", new object[] { sBillType });
                    oCn.RunProc(sUpdate, new object[] { sBillType });
                }
                DataSet ds = oCn.RunProcReturn("select " + sColumn + " from Xt_BillCounter where HBillType=@p0", "Xt_BillCounter", new object[] { sBillType });
                oCn.Commit();
                // Take mode returns the incremented value, while peek mode adds 1 to the stored
                // value. Both therefore report the number the next take would give: a stored 41
                // gives 42 either way.
                return isLong(ds.Tables[0].Rows[0][0]) + (bTake ? 0 : 1);
            }
            catch (Exception e)
            {
                // On any error the transaction is undone and 0 is returned, with the message in
                // sReturn; CreateBillCode turns that 0 into an empty code.
                oCn.RollBack();
                sReturn = e.Message;
                return 0;
            }
        }

        /// <summary>新单据内码</summary>
        public static long CreateBillID(string sBillType, ref string sReturn)
        {
            return NextCounter(sBillType, "HMaxInterID", true, ref sReturn);
        }

        /// <summary>新单据号：单据类型加六位流水号；bTake 为真时占用该号</summary>
        public static string CreateBillCode(string sBillType, ref string sReturn, bool bTake)
        {
            long n = NextCounter(sBillType, "HMaxBillNo", bTake, ref sReturn);
            // Pads to at least six digits, so type "XX" with counter 42 gives "XX000042"; counters
            // above 999999 simply produce longer numbers.
            return n == 0 ? "" : sBillType + n.ToString("000000");
        }
        #endregion

        #region 会计期间
        private static bool GetPeriod(SQLHelper.ClsCN oCn, string sSql, object[] oValues, ref int sYear, ref int sPeriod)
        {
            // This overload throws on a database error rather than returning null. When no row
            // matches it returns false and leaves the ref values untouched.
            DataSet ds = oCn.RunProcReturn(sSql, "Period", oValues);
            if (ds == null || ds.Tables[0].Rows.Count == 0) return false;
            sYear = isInt(ds.Tables[0].Rows[0][0]);
            sPeriod = isInt(ds.Tables[0].Rows[0][1]);
            return true;
        }

        public static bool Sub_GetCurPeriod(ref int sYear, ref int sPeriod)
        {
            return GetPeriod(new SQLHelper.ClsCN(), "select HYear,HPeriod from Gy_AccPeriod where HCurFlag=1", new object[0], ref sYear, ref sPeriod);
        }

        public static bool Sub_GetPeriodByDate(DateTime dDate, ref int sYear, ref int sPeriod)
        {
            return GetPeriod(new SQLHelper.ClsCN(), "select HYear,HPeriod from Gy_AccPeriod where HBeginDate<=@p0 and HEndDate>=@p0", new object[] { dDate.Date }, ref sYear, ref sPeriod);
        }

        public static bool Sub_GetCurPeriod_Pay(ref int sYear, ref int sPeriod)
        {
            return GetPeriod(new SQLHelper.ClsCN(), "select HYear,HPeriod from Gy_PayPeriod where HCurFlag=1", new object[0], ref sYear, ref sPeriod);
        }

        public static bool Sub_GetPeriodByDate_Pay(DateTime dDate, ref int sYear, ref int sPeriod)
        {
            return GetPeriod(new SQLHelper.ClsCN(), "select HYear,HPeriod from Gy_PayPeriod where HBeginDate<=@p0 and HEndDate>=@p0", new object[] { dDate.Date }, ref sYear, ref sPeriod);
        }

        /// <summary>
        /// Reads the period calendar from the second database, configured as ClsCNK3, which uses
        /// its own table and column names.
        /// </summary>
        public static bool Sub_GetPeriodByDateK3(DateTime dDate, ref int sYear, ref int sPeriod)
        {
            return GetPeriod(new SQLHelper.ClsCNK3(), "select FYear,FPeriod from K3_PeriodCalendar where FStartDate<=@p0 and FEndDate>=@p0", new object[] { dDate.Date }, ref sYear, ref sPeriod);
        }
        #endregion

        #region 表格布局 (AppPath\grdWidth.wyini：GridWidth 存列宽，GridHide 存 列号|是否隐藏：0 显示，1 隐藏)
        private static string GridFile(string sPath)
        {
            return Path.Combine(sPath, "grdWidth.wyini");
        }

        /// <summary>
        /// Writes two comma-separated lists under the grid's name. For example, two columns of
        /// widths 80 and 120, with the second hidden, store "80,120" and "0|0,1|1".
        /// </summary>
        public static void SaveGridView(DataGridView oGrd, string sName, string sPath)
        {
            string sWidth = "", sHide = "";
            for (int i = 0; i < oGrd.ColumnCount; i++)
            {
                sWidth += (i > 0 ? "," : "") + oGrd.Columns[i].Width;
                sHide += (i > 0 ? "," : "") + i + "|" + (oGrd.Columns[i].Visible ? "0" : "1");
            }
            ClsIni.WriteIni("GridWidth", sName, sWidth, GridFile(sPath));
            ClsIni.WriteIni("GridHide", sName, sHide, GridFile(sPath));
        }

        public static void GetGridView(DataGridView oGrd, string sName, string sPath)
        {
            string s = ClsIni.ReadIni("GridWidth", sName, GridFile(sPath));
            if (s == "没有找到！") return;
            string[] sWidth = s.Split(',');
            // Extra stored widths or extra grid columns are ignored, and a zero or unparsable
            // width leaves that column as it is.
            for (int i = 0; i < sWidth.Length && i < oGrd.ColumnCount; i++)
            {
                if (isInt(sWidth[i]) > 0) oGrd.Columns[i].Width = isInt(sWidth[i]);
            }
        }

        public static void HideGridView(DataGridView oGrd, string sName, string sPath)
        {
            string s = ClsIni.ReadIni("GridHide", sName, GridFile(sPath));
            if (s == "没有找到！") return;
            foreach (string sCol in s.Split(','))
            {
                string[] sPart = sCol.Split('|');
                int i = isInt(sPart[0]);
                // Entries without a '|' are skipped, and any flag other than "0" hides the column.
                if (sPart.Length > 1 && i < oGrd.ColumnCount) oGrd.Columns[i].Visible = sPart[1] == "0";
            }
        }

        /// <summary>列宽恢复为默认的 100</summary>
        public static void DefaultGridView(DataGridView oGrd)
        {
            for (int i = 0; i < oGrd.ColumnCount; i++)
            {
                oGrd.Columns[i].Width = 100;
            }
        }
        #endregion
    }
}

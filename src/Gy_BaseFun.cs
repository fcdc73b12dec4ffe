/*
 * Static WinForms helpers shared by the application's forms: they fill TreeViews from database
 * tables through ClsCN.RunProcReturn, set up and read DataGridViews, reset controls or save and
 * restore their values in INI files through ClsIni, build small SQL condition strings, fill period
 * and year combo boxes, and move grid data to and from Excel. Tree loading happens in two steps: a
 * loader clears the view and adds a root whose Name is one prefix letter plus a key, and a child
 * loader later strips that first character to query the node's children. DisplayGrid and
 * DataGridViewToExcel2 treat columns whose header starts with h or H as hidden. ClsPub.AppPath is
 * the folder for every INI file used here, and ClsPub.sExeReturnInfo is passed by ref to each
 * database call. Most failures are shown in message boxes instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;
using SQLHelper;
using Pub_Class;
namespace DBUtility
{
    public class Gy_BaseFun
    {
        /// <summary>
        /// Maps a window handle to the id of the process that owns it; the Excel exports use it
        /// after Quit to find the Excel process and kill it.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]

        public static  extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);  //声明一个函数 ,这样我们就可以通过 .net 调用 API了

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. ab'c
        /// becomes ab''c; null becomes an empty string, so a like '%...%' filter built from it
        /// matches any non-null value.
        /// </summary>
        private static string EscapeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //作用：加载树
        #region  权限管理加载树
        public static void LoadTreeRWD(TreeView tv, ImageList imageList1, string Text, string BillName, string HH, string PH, string DJH)
        {
            ClsCN CN = new ClsCN();
            try
            {
                tv.Nodes.Clear();
                tv.ImageList = imageList1;
                // The root is named T0; each child is named R plus its goods number, and
                // LoadAllNodesRWD strips that first letter to get the number back.
                TreeNode root = tv.Nodes.Add("T0", Text, 0, 1);//根目录
                // Each filter is a substring match, so an empty HH, PH or DJH gives like '%%' and
                // does not narrow the result; BillName is used both as the table name and as the
                // name passed to RunProcReturn.
                DataSet DSet = CN.RunProcReturn("select distinct HGoodsNum from " + BillName + " where HGoodsNum like '%"+EscapeSql(HH)+"%' and hbatchno like '%"+EscapeSql(PH)+"%' and HBillNo like '%"+EscapeSql(DJH)+"%'", BillName, ref ClsPub.sExeReturnInfo);

                // Adds one child per distinct goods number; batches under each number are not
                // loaded until LoadAllNodesRWD is called for that node.
                for (int i = 0; i < DSet.Tables[0].Rows.Count; i++)
                {
                    TreeNode oNode = root.Nodes.Add("R" + DSet.Tables[0].Rows[i]["HGoodsNum"].ToString(), DSet.Tables[0].Rows[i]["HGoodsNum"].ToString(), 0, 1);
                }

                root.Expand();
            }
            catch (Exception e)
            {
                // A database or column error is only reported, so the tree keeps whatever nodes
                // were added before the failure.
                System.Windows.Forms.MessageBox.Show("加载树型失败！" + e.Message, "提示");
            }
        }
        /// <summary>
        /// Fills a goods-number node made by LoadTreeRWD with one child per matching row (batch and
        /// bill); a null node does nothing.
        /// </summary>
        public static void LoadAllNodesRWD(TreeNode sNode, string BillName,string PH,string DJH)
        {
            ClsCN CN = new ClsCN();
            if (sNode != null)
            {
                try
                {
                    // Drops the one-letter prefix from the node name, e.g. RA100 gives A100;
                    // called on the T0 root it gives 0.
                    string sItemID = sNode.Name.Substring(1, sNode.Name.Length - 1);
                    // Clearing first means expanding the same node again replaces its children
                    // instead of adding duplicates.
                    sNode.Nodes.Clear();
                    // The goods number must match exactly, while batch number and bill number are
                    // substring matches; the HH filter used by LoadTreeRWD does not apply at this
                    // level.
                    DataSet DSet = CN.RunProcReturn("select HGoodsNum,HBatchNo,HInterID,HBillNo from " + BillName + " where HGoodsNum='" + EscapeSql(sItemID) + "' and HBatchNo like '%" + EscapeSql(PH) + "%' and HBillNo like '%" + EscapeSql(DJH) + "%'", BillName, ref ClsPub.sExeReturnInfo);
                    for (int i = 0; i < DSet.Tables[0].Rows.Count; i++)
                    {
                        // Child names are T plus HInterID, and the text is batch-bill, e.g. batch
                        // B01 and bill SO001 show as B01-SO001.
                        TreeNode oNode = sNode.Nodes.Add("T" + DSet.Tables[0].Rows[i]["HInterID"].ToString(), DSet.Tables[0].Rows[i]["HBatchNo"].ToString()+"-"+DSet.Tables[0].Rows[i]["HBillNo"].ToString(), 0, 1);
                    }
                    
                    sNode.Expand();
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("加载子项目失败！" + e.Message, "提示");
                }
            }
        }
        #endregion

        //作用：加载树
        #region 加载树
        public static void LoadTree(TreeView tv, ImageList imageList1, string Text, string BillName)
        {
            try
            {
                tv.Nodes.Clear();
                tv.ImageList = imageList1;
                // A root named T0 makes LoadAllNodes query HParentID='0', so the first level is
                // the items whose parent id is 0.
                TreeNode root = tv.Nodes.Add("T0", Text, 0, 1);//根目录
                // Loads only the first level; a deeper level appears only when LoadAllNodes is
                // called again on a child node.
                LoadAllNodes(root, BillName);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("加载树型失败！" + e.Message, "提示");
            }
        }
        /// <summary>
        /// Same as the overload above, but the root key is given: sKey 5 names the root T5, so the
        /// first level is the items whose HParentID is 5.
        /// </summary>
        public static void LoadTree(TreeView tv, ImageList imageList1, string Text, string BillName,Int64 sKey)
        {
            try
            {
                tv.Nodes.Clear();
                tv.ImageList = imageList1;
                TreeNode root = tv.Nodes.Add("T" + sKey.ToString(), Text, 0, 1);//根目录
                LoadAllNodes(root, BillName);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("加载树型失败！" + e.Message, "提示");
            }
        }
        /// <summary>
        /// Loads one level of a parent/child item table under sNode; because each child is named T
        /// plus its HItemID, the same method can be called on a child to load the next level.
        /// </summary>
        public static void LoadAllNodes(TreeNode sNode, string BillName)
        {
            ClsCN CN = new ClsCN();
            if (sNode != null)
            {
                try
                {
                    // The text after the prefix letter must parse as Int64; a name like RA100 from
                    // the RWD tree throws a FormatException, which the catch below reports.
                    long sItemID = System.Convert.ToInt64(sNode.Name.Substring(1, sNode.Name.Length - 1));
                    sNode.Nodes.Clear();
                    // Children come back sorted by HNumber; the numeric parent id is written into
                    // the SQL as a quoted literal.
                    DataSet DSet = CN.RunProcReturn("select hitemid,hnumber,hname from " + BillName + " where HParentID='" + sItemID + "'  order by Hnumber", BillName, ref ClsPub.sExeReturnInfo);
                    for (int i = 0; i < DSet.Tables[0].Rows.Count; i++)
                    {
                        // The node text is number-name, e.g. item 01.001 named Steel shows as
                        // 01.001-Steel.
                        TreeNode oNode = sNode.Nodes.Add("T" + DSet.Tables[0].Rows[i]["HItemID"].ToString(), DSet.Tables[0].Rows[i]["HNumber"].ToString()+"-"+DSet.Tables[0].Rows[i]["HName"].ToString(), 0, 1);
                    }
                    sNode.Expand();
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("加载子项目失败！" + e.Message, "提示");
                }
            }
        }
        #endregion

        #region 根据列名称找到当前列
        /// <summary>
        /// Returns the index of the first column whose header equals sCol, ignoring case and outer
        /// spaces (e.g. " qty " finds header QTY), or -1 when no header matches.
        /// </summary>
        public static int Fun_GetCol(string sCol, DataGridView grdMain)
        {
            for (int i = 0; i < grdMain.ColumnCount; i++)
            {
                if (ClsPub.isStrNull(grdMain.Columns[i].HeaderText).ToUpper().Trim() == sCol.Trim().ToUpper())
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region GRID 控件处理
        //处理GridView属性
        public static void initGrid(DataGridView grdMain)
        {
            // Gives the grid a fixed, read-only, full-row-select style with 18-pixel rows and a
            // 35-pixel header row.
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdMain.ColumnHeadersVisible = true;//视图样式：列标题可见
            grdMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grdMain.RowTemplate.Height = 18;
            grdMain.RowTemplate.MinimumHeight = 18;
            grdMain.ColumnHeadersHeight = 35;
            grdMain.RowHeadersVisible = false;
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            // Setting ColumnCount and RowCount to zero removes every column and row, so call this
            // before adding columns or binding data, not after.
            grdMain.ColumnCount = 0;
            grdMain.RowCount = 0;
            grdMain.AllowUserToResizeColumns = true;
            grdMain.AllowUserToResizeRows = false;
            grdMain.ReadOnly = true;
            grdMain.BackgroundColor = Color.White;

            grdMain.GridColor = Color.LightGray;
            grdMain.DefaultCellStyle.SelectionBackColor = Color.Black;
            grdMain.EnableHeadersVisualStyles = false;
            grdMain.ColumnHeadersDefaultCellStyle.BackColor = Color.LightGray;
        }
        #endregion;
        //作用：清除页面文本框值
        #region  清除页面文本框值

        public static void Sub_Clear(TabPage tabPage, ref long HItemID, TextBox txtHNumber)
        {
            // Only direct children of the tab page are reset; controls inside nested containers
            // stay as they are. Matching is on the exact type name, so a subclass of these
            // controls is skipped.
            foreach (Control ctrl in tabPage.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "ListBox":
                        ((ListBox)ctrl).Items.Clear();
                        break;
                    case "CheckBox":
                        ((CheckBox)ctrl).Checked = false;
                        break;
                    // Radio buttons are left as they are.
                    case "RadioButton":
                        break;
                    case "TextBox":
                        ((TextBox)ctrl).Text = "";
                        break;
                    case "DateTimePicker":
                        ((DateTimePicker)ctrl).Value = System.DateTime.Today;
                        break;
                    case "ComboBox":
                        // A combo box goes back to its first item only if it has items; an empty
                        // one is not changed.
                        if (((ComboBox)ctrl).Items.Count > 0) ((ComboBox)ctrl).SelectedIndex = 0;
                        break;
                }
            }
            // Resets the caller's record key to 0 and puts the cursor in the number box, so the
            // form is ready for a new entry.
            HItemID = 0;
            txtHNumber.Focus();
        }

        /// <summary>
        /// Same control reset as the overload above, without touching a record key or focus.
        /// </summary>
        public static void Sub_Clear(TabPage tabPage)
        {
            foreach (Control ctrl in tabPage.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "ListBox":
                        ((ListBox)ctrl).Items.Clear();
                        break;
                    case "CheckBox":
                        ((CheckBox)ctrl).Checked = false;
                        break;
                    case "RadioButton":
                        break;
                    case "TextBox":
                        ((TextBox)ctrl).Text = "";
                        break;
                    case "DateTimePicker":
                        ((DateTimePicker)ctrl).Value = System.DateTime.Today;
                        break;
                    case "ComboBox":
                        if (((ComboBox)ctrl).Items.Count > 0) ((ComboBox)ctrl).SelectedIndex = 0;
                        break;
                }
            }
        }
        #endregion

        #region grid上DataSource
        public static void DisplayGrid(DataGridView grdMain, string Name)
        {
            // Every column gets width 100 and is shown unless its header starts with h or H.
            for (int i = 0; i < grdMain.ColumnCount; i++)
            {
                grdMain.Columns[i].Width = 100;
                if (grdMain.Columns[i].HeaderText.Substring(0, 1).ToLower() == "h")
                {
                    grdMain.Columns[i].Visible = false;
                }
                else
                {
                    grdMain.Columns[i].Visible = true;
                }
            }
            // Runs after the defaults above, so whatever stored layout GetGridView applies for
            // Name wins over them.
            ClsPub.GetGridView(grdMain, Name, ClsPub.AppPath);
        }
        #endregion

        #region 获得查寻条件
        public static void SetCondition(frmBillQueryCondition_New frmCondition, string ViewName, string Name)
        {

            // Clears the form's Tag and sets the view and module names that the condition form
            // reads.
            frmCondition.Tag = "";
            frmCondition.ViewName = ViewName;
            frmCondition.ModName = Name;
        }
        #endregion

        #region 检查当前Grid上是否有记录
        public static bool AllowRow(DataGridView grdMain)
        {
            // True only when the grid has a current row, which means there is a row the caller can
            // act on.
            if ((grdMain.CurrentRow) != null) return true;
            return false;
        }
        #endregion

        #region sCondion 为-时，连同简单名称一起查
        /// <summary>
        /// Builds a WHERE clause on the column named ModName plus 代码 from a code typed by the user.
        /// </summary>
        public static void FindRow(string sCode, string ModName, ref string sCondition)
        {
            sCode = sCode.Trim();
            char sSep = System.Convert.ToChar("-");
            String[] strArr;
            string Value = sCode;
            char[] splitter = { sSep };
            // Splits the trimmed input on each dash, e.g. 01.02-Steel gives 01.02 and Steel.
            strArr = Value.Split(splitter);

            if (strArr.Length > 1)
            {
                // When there is a dash, only the text before the first dash is used as a prefix:
                // with ModName 物料 the example gives Where 物料代码 like '01.02%'.
                sCondition = " Where " + ModName + "代码 like '" + EscapeSql(strArr[0].Trim()) + "%'";
            }
            else if (strArr.Length > 0)
            {
                // Without a dash the input is not used, and like '%%' keeps every row whose code
                // is not null.
                sCondition = " Where " + ModName + "代码 like '%%'";
            }
            else
            {
                sCondition = " ";
            }
        }
        #endregion;

        #region 保存GroupBox控件属性按控件 Name

        /// <summary>
        /// Saves only TextBoxes whose ForeColor is Blue, writing to ControlInfoBill.ini in section
        /// sName one key with the control's name holding its text and one key with the name plus
        /// -tag holding its Tag; every other control type is ignored.
        /// </summary>
        public static void SaveControlInfoBill(GroupBox gp, string sName)
        {
            foreach (Control ctrl in gp.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "ListBox":
                        break;
                    case "CheckBox":
                        break;
                    case "RadioButton":
                        break;
                    case "ComboBox":
                        break;
                    case "TextBox":
                            if (((TextBox)ctrl).ForeColor == Color.Blue)
                            {
                                ClsIni.WriteIni(sName, ((TextBox)ctrl).Name, ((TextBox)ctrl).Text, ClsPub.AppPath + "/ControlInfoBill.ini");
                                ClsIni.WriteIni(sName, ((TextBox)ctrl).Name + "-tag", ClsPub.isStrNull(((TextBox)ctrl).Tag), ClsPub.AppPath + "/ControlInfoBill.ini");
                            }
                        break;
                    case "DateTimePicker":
                        break;
                }
            }
        }

        #endregion

        #region 获取GroupBox控件属性按控件 Name

        /// <summary>
        /// Reads back the two keys SaveControlInfoBill writes, for every TextBox in the group
        /// whatever its color.
        /// </summary>
        public static void GetControlInfoBill(GroupBox gp, string sName)
        {
            string sValue = "";
            foreach (Control ctrl in gp.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "ListBox":
                        break;
                    case "CheckBox":
                        break;
                    case "RadioButton":
                        break;
                    case "ComboBox":
                        break;
                    case "TextBox":
                            sValue = ClsIni.ReadIni(sName, ((TextBox)ctrl).Name, ClsPub.AppPath + "/ControlInfoBill.ini");
                            // The sentinel string compared here is taken as a missing key, so the
                            // control keeps its value; any other string is applied, including an
                            // empty one.
                            if (sValue != "没有找到！")
                            {
                                ((TextBox)ctrl).Text = sValue;
                            }
                            sValue = ClsIni.ReadIni(sName, ((TextBox)ctrl).Name + "-tag", ClsPub.AppPath + "/ControlInfoBill.ini");
                            if (sValue != "没有找到！")
                            {
                                ((TextBox)ctrl).Tag = sValue;
                            }
                        break;
                    case "DateTimePicker":
                        break;
                }
            }
        }
        #endregion

        #region 保存GroupBox控件属性按控件 Name

        /// <summary>
        /// Saves each CheckBox, RadioButton, ComboBox, TextBox and DateTimePicker directly in the
        /// group to ControlInfo.ini in section sName, using the control name as the key; ListBoxes
        /// are skipped.
        /// </summary>
        public static void SaveControlInfo(GroupBox gp, string sName)
        {
            foreach (Control ctrl in gp.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "ListBox":

                        break;
                    case "CheckBox":
                        ClsIni.WriteIni(sName, ((CheckBox)ctrl).Name, ((CheckBox)ctrl).Checked.ToString(), ClsPub.AppPath + "/ControlInfo.ini");
                        break;
                    case "RadioButton":
                        ClsIni.WriteIni(sName, ((RadioButton)ctrl).Name, ((RadioButton)ctrl).Checked.ToString(), ClsPub.AppPath + "/ControlInfo.ini");
                        break;
                    case "ComboBox":
                        ClsIni.WriteIni(sName, ((ComboBox)ctrl).Name, ((ComboBox)ctrl).Text, ClsPub.AppPath + "/ControlInfo.ini");
                        break;
                    case "TextBox":
                        ClsIni.WriteIni(sName, ((TextBox)ctrl).Name, ((TextBox)ctrl).Text, ClsPub.AppPath + "/ControlInfo.ini");
                        // The Tag is stored under a second key, the control name plus -tag, so
                        // GetControlInfo can restore it apart from the text.
                        ClsIni.WriteIni(sName, ((TextBox)ctrl).Name + "-tag", ClsPub.isStrNull(((TextBox)ctrl).Tag), ClsPub.AppPath + "/ControlInfo.ini");

                        break;
                    case "DateTimePicker":
                        // The date is saved as a short date string in the current culture;
                        // GetControlInfo turns it back into a date through ClsPub.isDate.
                        ClsIni.WriteIni(sName, ((DateTimePicker)ctrl).Name, ((DateTimePicker)ctrl).Value.ToShortDateString(), ClsPub.AppPath + "/ControlInfo.ini");
                        break;
                }
            }
        }

        #endregion

        #region 获取GroupBox控件属性按控件 Name

        /// <summary>
        /// Applies what SaveControlInfo wrote, type by type; a key that is missing leaves its
        /// control unchanged.
        /// </summary>
        public static void GetControlInfo(GroupBox gp, string sName)
        {
            string sValue = "";
            foreach (Control ctrl in gp.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "ListBox":
                        break;
                    case "CheckBox":
                        sValue = ClsIni.ReadIni(sName, ((CheckBox)ctrl).Name, ClsPub.AppPath + "/ControlInfo.ini");
                        if (sValue != "没有找到！")
                        {
                            ((CheckBox)ctrl).Checked = ClsPub.isBool(sValue);
                        }
                        break;
                    case "RadioButton":
                        sValue = ClsIni.ReadIni(sName, ((RadioButton)ctrl).Name, ClsPub.AppPath + "/ControlInfo.ini");
                        if (sValue != "没有找到！")
                        {
                            ((RadioButton)ctrl).Checked = ClsPub.isBool(sValue);
                        }
                        break;
                    case "ComboBox":
                        sValue = ClsIni.ReadIni(sName, ((ComboBox)ctrl).Name, ClsPub.AppPath + "/ControlInfo.ini");
                        if (sValue != "没有找到！")
                        {
                            ((ComboBox)ctrl).Text = sValue;
                        }
                        break;
                    case "TextBox":
                        sValue = ClsIni.ReadIni(sName, ((TextBox)ctrl).Name, ClsPub.AppPath + "/ControlInfo.ini");
                        if (sValue != "没有找到！")
                        {
                            ((TextBox)ctrl).Text = sValue;
                        }
                        sValue = ClsIni.ReadIni(sName, ((TextBox)ctrl).Name + "-tag", ClsPub.AppPath + "/ControlInfo.ini");
                        if (sValue != "没有找到！")
                        {
                            ((TextBox)ctrl).Tag = sValue;
                        }
                        break;
                    case "DateTimePicker":
                        sValue = ClsIni.ReadIni(sName, ((DateTimePicker)ctrl).Name, ClsPub.AppPath + "/ControlInfo.ini");
                        if (sValue != "没有找到！")
                        {
                            ((DateTimePicker)ctrl).Value = ClsPub.isDate(sValue);
                        }
                        break;
                }
            }
        }
        #endregion

        #region 取得合计行列
        /// <summary>
        /// Returns a comma-separated list of the indexes of numeric columns (Double, Single, Int16,
        /// Int32, Int64, Decimal) in the first table, the columns that can be totalled.
        /// </summary>
        public static string GetTotalCols(DataSet DSet)
        {
            string sCols = "";
            for (int i = 0; i < DSet.Tables[0].Columns.Count; i++)
            {
                if (DSet.Tables[0].Columns[i].DataType == System.Type.GetType("System.Double"))
                {
                    // Each match adds a comma first, e.g. a table with a string, an Int32 and a
                    // Decimal column builds ",1,2".
                    sCols = sCols + "," + i.ToString();
                }
                else if (DSet.Tables[0].Columns[i].DataType == System.Type.GetType("System.Single"))
                {
                    sCols = sCols + "," + i.ToString();
                }
                else if (DSet.Tables[0].Columns[i].DataType == System.Type.GetType("System.Int16"))
                {
                    sCols = sCols + "," + i.ToString();
                }
                else if (DSet.Tables[0].Columns[i].DataType == System.Type.GetType("System.Int32"))
                {
                    sCols = sCols + "," + i.ToString();
                }
                else if (DSet.Tables[0].Columns[i].DataType == System.Type.GetType("System.Int64"))
                {
                    sCols = sCols + "," + i.ToString();
                }
                else if (DSet.Tables[0].Columns[i].DataType == System.Type.GetType("System.Decimal"))
                {
                    sCols = sCols + "," + i.ToString();
                }
            }
            if (sCols != "")
            {
                // Drops the leading comma, so the example becomes "1,2"; with no numeric column
                // the result stays empty.
                sCols = sCols.Substring(1, sCols.Length - 1);
            }
            return sCols;
        }
        #endregion

        #region 替换从SQLDLG获取的SQLWHERE为可执行文字

        public static void SetSQLWhere_Rtp(ref string sDlgWhere)
        {
            // A blank or whitespace-only string is left as is; any other string loses its first
            // character, e.g. Xabc becomes abc.
            if (sDlgWhere.Trim().Length>0)
            {
                sDlgWhere = sDlgWhere.Substring(1, sDlgWhere.Length - 1); 
            }
        }
        #endregion

        #region 设定查询期间  AccPeriod 为月份  ACCYEAR为年份

        public static void SetComboxPeriod(ComboBox cmbHPeriod)
        {
            cmbHPeriod.Items.Clear();
            // Fills months 1 to 12 as strings and selects the current month.
            cmbHPeriod.Items.Add("1");
            cmbHPeriod.Items.Add("2");
            cmbHPeriod.Items.Add("3");
            cmbHPeriod.Items.Add("4");
            cmbHPeriod.Items.Add("5");
            cmbHPeriod.Items.Add("6");
            cmbHPeriod.Items.Add("7");
            cmbHPeriod.Items.Add("8");
            cmbHPeriod.Items.Add("9");
            cmbHPeriod.Items.Add("10");
            cmbHPeriod.Items.Add("11");
            cmbHPeriod.Items.Add("12");
            cmbHPeriod.Text = System.DateTime.Today.Month.ToString();
        }

        public static void SetComboxYear(ComboBox cmbHYear)
        {
            cmbHYear.Items.Clear();
            // Lists the current year and the next four, then the five earlier years in rising
            // order: in year Y the list is Y to Y+4 and then Y-5 to Y-1.
            cmbHYear.Items.Add(System.DateTime.Today.Year);
            cmbHYear.Items.Add(System.DateTime.Today.AddYears(1).Year);
            cmbHYear.Items.Add(System.DateTime.Today.AddYears(2).Year);
            cmbHYear.Items.Add(System.DateTime.Today.AddYears(3).Year);
            cmbHYear.Items.Add(System.DateTime.Today.AddYears(4).Year);

            cmbHYear.Items.Add(System.DateTime.Today.AddYears(-5).Year);
            cmbHYear.Items.Add(System.DateTime.Today.AddYears(-4).Year);
            cmbHYear.Items.Add(System.DateTime.Today.AddYears(-3).Year);
            cmbHYear.Items.Add(System.DateTime.Today.AddYears(-2).Year);
            cmbHYear.Items.Add(System.DateTime.Today.AddYears(-1).Year);
            // The items are ints, but Text is set to the current year as a string, which matches
            // its shown text.
            cmbHYear.Text = System.DateTime.Today.Year.ToString();
        }
        #endregion

        #region 引入EXCEL数据到视图
        // 打开EXCEL放到GRIDVIEW
        public static bool OpenExcelData(string sPath, string sSheetName, DataGridView grdMain)
        {
            // Uses the Jet 4.0 provider with the Excel 8.0 (.xls) format; IMEX=1 makes the driver
            // read columns of mixed type as text.
            string strcon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sPath + ";Extended Properties='Excel 8.0;IMEX=1'";
            DataSet myDataSet = new DataSet();
            OleDbConnection objconn = new OleDbConnection(strcon);
            // The connection is opened before the try, so a failure to open goes to the caller
            // with no message box, and the finally does not run.
            objconn.Open();
            try
            {
                // The sheet name gets a $ suffix, e.g. Sheet1 is read as [Sheet1$].
                OleDbDataAdapter command = new OleDbDataAdapter("select * from   [" + sSheetName + "$]", objconn);
                command.Fill(myDataSet);
                // Only the first table of the filled DataSet is bound to the grid.
                grdMain.DataSource = myDataSet.Tables[0];
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("引入EXCEL数据失败！请与管理员联系！" + ex.Message);
                return false;
            }
            finally
            {
                objconn.Close();
            }
        }
        #endregion;

        #region M3.0版本的GridControl转成EXCEL文件 DataGridViewToExcel2
        //M3.0版本的GridControl转成EXCEL文件 DataGridViewToExcel2
        public static void DataGridViewToExcel2(DataGridView grdMain, string sText, string sBTText)
        {

            // Writes a tab-separated text file in GB2312 with an .xls name, which Excel opens as a
            // sheet; columns whose header starts with h or H are left out.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Execl文件(*.xls)|*.xls";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            sfd.CreatePrompt = true;
            sfd.Title = "数据视图导出EXCEL文件";
            sfd.FileName = sText;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                Stream myStream;
                myStream = sfd.OpenFile();
                StreamWriter sw = new StreamWriter(myStream, System.Text.Encoding.GetEncoding("gb2312"));
                string str = "";
                DateTime beginTime = DateTime.Now;
                try
                {
                    //写标题 
                    if (sBTText != "") sw.WriteLine(sBTText);
                    // bStart stays true until the first kept column is written, so tabs go only
                    // between kept columns: headers Name, hID, Qty give Name<tab>Qty.
                    bool bStart = true;
                    for (int i = 0; i < grdMain.ColumnCount; i++)
                    {
                        if (i > 0 && (grdMain.Columns[i].HeaderText.Substring(0, 1) != "h" && grdMain.Columns[i].HeaderText.Substring(0, 1) != "H") && bStart == false)
                        {
                            str += "\t";

                        }
                        if ((grdMain.Columns[i].HeaderText.Substring(0, 1) != "h" && grdMain.Columns[i].HeaderText.Substring(0, 1) != "H"))
                        {
                            bStart = false;
                            str += grdMain.Columns[i].HeaderText;
                        }
                    }
                    // Line breaks are removed so a multi-line header stays on one line of the
                    // file.
                    str = str.Replace("\n", "");
                    sw.WriteLine(str);

                    //写内容 
                    for (int j = 0; j < grdMain.Rows.Count; j++)
                    {
                        // Each row uses the same column filter and tab rule as the header line, so
                        // values stay under their headers.
                        string tempStr = "";
                        bStart = true;
                        for (int k = 0; k < grdMain.Columns.Count; k++)
                        {
                            if (k > 0 && (grdMain.Columns[k].HeaderText.Substring(0, 1) != "h" && grdMain.Columns[k].HeaderText.Substring(0, 1) != "H") && bStart == false)
                            {
                                tempStr += "\t";
                            }

                            if ((grdMain.Columns[k].HeaderText.Substring(0, 1) != "h" && grdMain.Columns[k].HeaderText.Substring(0, 1) != "H"))
                            {
                                bStart = false;
                                // A null cell adds nothing, and its tab is still written, so later
                                // values keep their columns.
                                if (grdMain.Rows[j].Cells[k].Value == null)
                                {
                                    tempStr += string.Empty;
                                }
                                else
                                {
                                    tempStr += grdMain.Rows[j].Cells[k].Value.ToString();
                                }

                            }
                        }
                        tempStr = tempStr.Replace("\n", "");
                        sw.WriteLine(tempStr);
                    }
                    sw.Close();
                    myStream.Close();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
                finally
                {
                    sw.Close();
                    myStream.Close();
                }
                // The elapsed time in milliseconds is shown even when the write failed, because
                // this line is outside the try.
                MessageBox.Show("将此工作表导出为excel共耗时：" + DateTime.Now.Subtract(beginTime).TotalMilliseconds.ToString() + "毫秒");
            }
        }
        #endregion;

        #region M2.0版本的GridControl转成EXCEL文件
        /// <summary>
        /// Same tab-separated GB2312 export as DataGridViewToExcel2, but it writes every column,
        /// has no title line and keeps line breaks in values.
        /// </summary>
        public static void DataToExcel2(string sText, DataGridView grdMain)
        {

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Execl文件(*.xls)|*.xls";
            sfd.FilterIndex = 0;
            sfd.RestoreDirectory = true;
            sfd.CreatePrompt = true;
            sfd.Title = "数据视图导出EXCEL文件";
            sfd.FileName = sText;
            // Returns without writing when the dialog is cancelled or the file name is empty.
            if (sfd.ShowDialog() != DialogResult.OK) return;
            if (sfd.FileName == "") return;
            Stream myStream;
            myStream = sfd.OpenFile();
            StreamWriter sw = new StreamWriter(myStream, System.Text.Encoding.GetEncoding("gb2312"));
            string str = "";
            DateTime beginTime = DateTime.Now;
            try
            {
                //写标题 
                for (int i = 0; i < grdMain.ColumnCount; i++)
                {
                    if (i > 0)
                    {
                        str += "\t";
                    }
                    str += grdMain.Columns[i].HeaderText;
                }
                sw.WriteLine(str);

                //写内容 
                for (int j = 0; j < grdMain.Rows.Count; j++)
                {
                    string tempStr = "";
                    for (int k = 0; k < grdMain.Columns.Count; k++)
                    {
                        if (k > 0)
                        {
                            tempStr += "\t";
                        }
                        if (grdMain.Rows[j].Cells[k].Value == null)
                        {
                            tempStr += string.Empty;
                        }
                        else
                        {
                            tempStr += grdMain.Rows[j].Cells[k].Value.ToString();
                        }
                    }
                    sw.WriteLine(tempStr);
                }
                sw.Close();
                myStream.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                sw.Close();
                myStream.Close();
            }
            MessageBox.Show("将此工作表导出为excel共耗时：" + DateTime.Now.Subtract(beginTime).TotalMilliseconds.ToString() + "毫秒");
        }


        #endregion;

        #region M1.0版本的GridControl转成EXCEL文件
        public static void DataToExcel(string sText, DataGridView grdMain)
        {
            string sFile = "";
            bool bflag = false;

            SaveFileDialog DgSave = new SaveFileDialog();
            DgSave.DefaultExt = "xls";
            DgSave.Filter = "Excel文件|*.xls";
            DgSave.FileName = sText;
            // The dialog result is not checked; on cancel FileName stays sText, and the
            // IsPathRooted check below stops the export unless sText is itself a full path.
            DgSave.ShowDialog();
            sFile = DgSave.FileName;
            //检测保存是否成功
            if (!Path.IsPathRooted(sFile)) return;
            // Starts a new Excel instance through COM automation; the workbook is built in it and
            // then saved as a copy.
            Excel.Application xlapp = new Excel.ApplicationClass();
            if (xlapp == null)
            {
                System.Windows.Forms.MessageBox.Show("无法创建Excel对象，可能您的机子未安装Excel", "提示");
            }
            else
            {
                Excel.Workbooks workbooks = xlapp.Workbooks;
                // The new workbook has one worksheet, and Worksheets[1] is that sheet, since Excel
                // indexes from 1.
                Excel.Workbook workbook = workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];//取得sheet1
                //写入标题
                for (int i = 0; i < grdMain.ColumnCount; i++)
                {
                    // Headers go in row 1, with grid column i in sheet column i+1.
                    worksheet.Cells[1, i + 1] = ClsPub.isStrNull(grdMain.Columns[i].HeaderText);
                }
                //写入数值
                for (int r = 0; r < grdMain.RowCount; r++)
                {
                    for (int i = 0; i < grdMain.ColumnCount; i++)
                    {
                        // A leading apostrophe makes Excel store each value as text, so 007 keeps
                        // its zeros and a long number is not turned into scientific notation.
                        worksheet.Cells[r + 2, i + 1] = "'" + ClsPub.isStrNull(grdMain.Rows[r].Cells[i].Value);
                    }
                    // DoEvents after each row lets the window repaint during a long export.
                    System.Windows.Forms.Application.DoEvents();
                }
                worksheet.Columns.EntireColumn.AutoFit();//列宽自适应
                if (sFile != "")
                {
                    try
                    {
                        workbook.Saved = true;
                        // Marking the workbook as saved and then using SaveCopyAs writes the file
                        // without Excel asking to save on Quit.
                        workbook.SaveCopyAs(sFile);
                        bflag = true;
                    }
                    catch (Exception e)
                    {
                        bflag = false;
                        System.Windows.Forms.MessageBox.Show("导出文件时出错,文件可能正被打开！\n" + e.Message, "提示");
                    }
                }
                else
                {
                    bflag = false;
                }
                // After Quit the process id is found from Excel's window handle and the process is
                // killed, so no Excel process is left running in the background.
                xlapp.Quit();
                IntPtr id = new IntPtr(xlapp.Hwnd);
                int k = 0;
                GetWindowThreadProcessId(id, out k);  //关闭该Excel进程
                System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(k);
                p.Kill(); //关闭Excel进程
                xlapp = null;
                System.Windows.Forms.MessageBox.Show("引出完毕！");
            }
        }
        #endregion

        #region 批注需要隐藏的列
        /// <summary>
        /// Reads key KeyItem in section GridHide of grdWidth.wyini, a comma-separated list of
        /// index|flag entries, and returns the header texts of the columns whose flag is 0, in list
        /// order.
        /// </summary>
        public static List<string> GetGridViewHide(DataGridView oGrd, string KeyItem)
        {
            List<String> HideName = new List<String>();
            char sSep = System.Convert.ToChar(",");
            char sSepHide = System.Convert.ToChar("|");
            string sName = ClsIni.ReadIni("GridHide", KeyItem, ClsPub.AppPath + "\\grdWidth.wyini");
            if (sName != "没有找到！")
            {
                String[] strArr;
                string Value = sName;
                String[] strArr1;
                char[] splitter = { sSep };
                strArr = Value.Split(splitter);

                foreach (String s in strArr)
                {
                    Value = s;
                    char[] splitter1 = { sSepHide };
                    // Entries without a | are skipped; e.g. 0|1,2|0,3|0 gives the headers of
                    // columns 2 and 3.
                    strArr1 = Value.Split(splitter1);
                    if (strArr1.Length > 1)
                    {
                        if (ClsPub.isStrNull(strArr1[1]) == "0")
                        {
                            HideName.Add(oGrd.Columns[ClsPub.isInt(strArr1[0])].HeaderText);
                        }
                    }
                }
            }
            return HideName;
        }

        #endregion

        #region M3.0版本的GridControl转成EXCEL文件，可隐藏不需要的列DataToExcelHide

        public static void Data2Excel(string sText, DataGridView grdMain, string KeyItem)
        {
            string sFile = "";
            bool bflag = false;
            // The export columns are exactly the headers returned by GetGridViewHide; when there
            // are none, the full DataToExcel export runs instead.
            List<String> HideName = GetGridViewHide(grdMain, KeyItem);
            if (HideName.Count == 0)
            {
                DataToExcel(sText, grdMain);
                return;
            }
            SaveFileDialog DgSave = new SaveFileDialog();
            Excel.Application xlapp = new Excel.ApplicationClass();
            if (xlapp == null)
            {
                System.Windows.Forms.MessageBox.Show("无法创建Excel文件，可能您的电脑未安装Excel", "提示");
            }
            else
            {
                string sExcelVer = xlapp.Version;
                // Excel versions below 12 offer .xls, and later ones offer .xlsx.
                if (System.Convert.ToDouble(xlapp.Version) < 12)
                {
                    DgSave.DefaultExt = "xls";
                    DgSave.Filter = "Excel文件|*.xls";
                }
                else
                {
                    DgSave.DefaultExt = "xlsx";
                    DgSave.Filter = "Excel文件|*.xlsx";
                }
                DgSave.FileName = sText;
                DgSave.ShowDialog();
                sFile = DgSave.FileName;
                //检测保存是否成功
                if (!Path.IsPathRooted(sFile)) return;
                Excel.Workbooks workbooks = xlapp.Workbooks;
                Excel.Workbook workbook = workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Worksheets[1];//取得sheet1
                //写入标题
                for (int i = 0; i < HideName.Count; i++)
                {
                    // Headers are written in the order GetGridViewHide returned, not in grid
                    // order.
                    worksheet.Cells[1, i + 1] = HideName[i];
                }
                //写入数值
                for (int r = 0; r < grdMain.RowCount; r++)
                {
                    for (int i = 0; i < HideName.Count; i++)
                    {
                        // Each cell is looked up by header through Fun_GetCol; unlike DataToExcel
                        // there is no apostrophe, so Excel may turn number-like text into numbers.
                        worksheet.Cells[r + 2, i + 1] = ClsPub.isStrNull(grdMain.Rows[r].Cells[Fun_GetCol(HideName[i], grdMain)].Value);
                    }
                    System.Windows.Forms.Application.DoEvents();
                }
                worksheet.Columns.EntireColumn.AutoFit();//列宽自适应
                if (sFile != "")
                {
                    try
                    {
                        workbook.Saved = true;
                        workbook.SaveCopyAs(sFile);
                        bflag = true;
                    }
                    catch (Exception e)
                    {
                        bflag = false;
                        System.Windows.Forms.MessageBox.Show("导出文件时出错,文件可能正被打开！\n" + e.Message, "提示");
                    }
                }
                else
                {
                    bflag = false;
                }
                // Same shutdown as DataToExcel: quit, find the process from the window handle, and
                // kill it.
                xlapp.Quit();
                IntPtr id = new IntPtr(xlapp.Hwnd);
                int k = 0;
                GetWindowThreadProcessId(id, out k);  //关闭该Excel进程
                System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(k);
                p.Kill(); //关闭Excel进程
                xlapp = null;
                System.Windows.Forms.MessageBox.Show("引出完毕！");
            }
        }
        #endregion
    }
}

/*
 * Shows a user picker: a tree of user groups, a list of users in the chosen group, and a second
 * list built by moving names across with the arrow buttons. On load the form builds the tree, sets
 * up both grids and fills the source list. Clicking a group or Refresh rebuilds both grids and
 * refills the source list from the database. OK joins the chosen names with commas into sReturn
 * and sets IsOk to 1, and Cancel clears sReturn and sets IsOk to 2; both only hide the form.
 * Column layouts are saved and restored under keys built from the form name.
 */
using System;
using System.Windows.Forms;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DBUtility
{
    public partial class Gy_UserSelect : System.Windows.Forms.Form
    {

        /// <summary>
        /// Passed to RunProcReturn as the table name; the query text names the same view directly.
        /// </summary>
        private const string ViewName = "h_v_Gy_UserList";
        private const string ModName = "选择用户";

        private ToolStripButton yl;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStrip ToolBar;
        private ToolStripButton xs;
        private int HItemIDCol = 0;
        private int HNumberCol = 0;

        private ClsCN oCn = new ClsCN();
        private ImageList imageList1;
        private TabControl stTab;
        private TabPage tabPage1;
        private System.Windows.Forms.Timer timer1;
        private SplitContainer splitContainer1;
        private Panel panel2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator9;
        private TreeView tv;
        /// <summary>
        /// Starts as a node with an empty Name, which DisplaySource treats as the whole-list case;
        /// group nodes are named "T" plus the group ID.
        /// </summary>
        private TreeNode CurNode = new TreeNode();
        private Panel panel1;
        private Label label4;
        private ToolStripButton tc;
        private Panel panel4;
        private Panel panel3;
        private Panel panel5;
        public frmBillQueryCondition_New frmCondition;
        public Pub_Class.ClsPub.Enum_InputMode InputMode;
        public long HItemID;
        /// <summary>
        /// When true, OK refuses to return more than one chosen user.
        /// </summary>
        public bool bSingle = false;
        public string sReturn = "";
        /// <summary>
        /// Result flag for the caller: reset to 0 on each activation, 1 after OK, 2 after Cancel.
        /// </summary>
        public int IsOk = 0;
        private ToolStripButton mrlk;
        private ToolStripButton bclk;
        private ToolStripSeparator toolStripSeparator5;
        private DataGridView grdMain;
        private DataGridView grdSource;
        private Button cmdQBackAll;
        private Button cmdQBack;
        private Button cmdQForwardAll;
        private Button cmdQForward;
        private Button cmdCancel;
        private Button cmdOK;
        /// <summary>
        /// Row where the next find in grdSource starts; cmdHUser_Click moves it past each match and
        /// wraps it back to 0.
        /// </summary>
        public int i = 0;
        private Label label10;
        private Button cmdHUser;
        private TextBox txtHUser;
        /// <summary>
        /// Set once a find has matched, so running off the end of the list wraps to the top instead
        /// of reporting no match.
        /// </summary>
        public bool notNull = false;


        public Gy_UserSelect()
        {
            InitializeComponent();
        }
        private void AddNew()
        {
            //新增模式
            InputMode = ClsPub.Enum_InputMode.IM_ADDNEW;
            Init();
        }

        /// <summary>
        /// Resets both grids to empty. Because grdMain's rows are cleared too, users already moved
        /// across are lost whenever a group is clicked or Refresh is pressed.
        /// </summary>
        private void initGrid()
        {
            Xt_BaseBillFun.initGridList(grdMain, this.Name);
            Xt_BaseBillFun.initGridList(grdSource, this.Name+"grdSource");
            grdMain.ColumnCount = 5;
            grdMain.RowCount = 0;
            grdMain.RowHeadersVisible = false;
            grdMain.ColumnHeadersVisible = true;
            grdMain.Columns[0].HeaderText = "序号";
            grdMain.Columns[1].HeaderText = "h用户ID";
            grdMain.Columns[2].HeaderText = "用户";
            grdMain.Columns[3].HeaderText = "h用户组ID";
            grdMain.Columns[4].HeaderText = "用户组";
            grdMain.CellBorderStyle = DataGridViewCellBorderStyle.Sunken;

            // Only column 2, the user name, stays visible; the transfer buttons and cmdOK read and
            // write that column alone.
            grdMain.Columns[0].Visible = false ;
            grdMain.Columns[1].Visible = false ;
            grdMain.Columns[3].Visible = false ;
            grdMain.Columns[4].Visible = false ;

            grdSource.ColumnCount = 1;
            grdSource.RowCount = 0;
            grdSource.RowHeadersVisible = false;
            grdSource.ColumnHeadersVisible = true;
            grdSource.CellBorderStyle = DataGridViewCellBorderStyle.Sunken;
        }

        private void Display()
        {
            DisplaySource(); 
        }

        private void DisplaySource()
        {
            ClsCN otmpCn = new ClsCN();
            DataSet ods;
            string strPara ="";
            string strPara1 = "";
            string sSQL = @"select czymc from h_v_Gy_UserList " ;

            if (CurNode.Name.Trim().Length == 0)
            {
                // Before any node is clicked, the list shows every user, as the root does.
                strPara = "0";
            }
            else
            {
                // Drops the leading "T" of the node name, so "T12" filters on groupid '12', and
                // the root "T0" yields "0", which lists every user.
                strPara = CurNode.Name.Substring(1, CurNode.Name.Length - 1);
            }
            if (strPara == "0")
            {
                strPara1 ="  order by hczybm";
            }
            else
            {
                // Single quotes are doubled so the group ID stays inside the SQL literal.
                strPara1 ="where groupid='"+strPara.Replace("'", "''")+"'  order by hczybm";
            }
            sSQL += strPara1;

            ods = otmpCn.RunProcReturn(sSQL, ViewName);


            // A null DataSet leaves the grid as initGrid left it.
            if (ods == null) return;
            grdSource.ColumnCount = ods.Tables[0].Columns.Count;
            grdSource.Columns[0].HeaderText = "序号";

            for (int i = 0; i <= ods.Tables[0].Columns.Count - 1; i++)
            {
                grdSource.Columns[i].HeaderText = ods.Tables[0].Columns[i].Caption;
                // Columns whose caption starts with h or H are hidden, like the h-prefixed headers
                // hidden in grdMain.
                if (ods.Tables[0].Columns[i].Caption.ToLower().Substring(0, 1) == "h")
                {
                    grdSource.Columns[i].Visible = false;
                }
                else
                {
                    grdSource.Columns[i].Visible = true;
                }
            }
            if (ods.Tables[0].Rows.Count == 0) return;
            string smc = "";//名称
            grdSource.RowCount = ods.Tables[0].Rows.Count;
            for (int i = 0; i <= ods.Tables[0].Rows.Count - 1; i++)
            {
                // The row number written here is overwritten by the loop below with the first
                // query column, which the transfer buttons read as the user name.
                grdSource.Rows[i].Cells[0].Value = i + 1;
                for (int j = 0; j <= ods.Tables[0].Columns.Count - 1; j++)
                {
                    smc = ods.Tables[0].Rows[i][j].ToString();
                    grdSource.Rows[i].Cells[j].Value = smc;
                }
            }
            // Applies any column layout saved by bclk_Click under the same key.
            ClsPub.GetGridView(grdSource, this.Name + "grdSource", ClsPub.AppPath);
        }

        private void tc_Click(object sender, EventArgs e)
        {
            this.Close ();
        }

        private void xs_Click(object sender, EventArgs e)
        {
            initGrid();
            Display();
        }

        private void tv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Every click, even on the node already selected, rebuilds both grids.
            CurNode = e.Node;
            if (CurNode != null)
            {
                initGrid();
                Display(); 
            }
        }

        private void FindRow(string sCode)
        {
        }

        private bool AllowRow()
        {
            if (grdMain.CurrentRow == null) return false;
            return true;

        }


        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Disabled first so the tick runs once, giving one more refresh of the source list
            // after the form has loaded.
            timer1.Enabled = false;
            Display();
        }

        public void Delete()
        {

            if (!AllowRow()) return;

        }

        private void bclk_Click(object sender, EventArgs e)
        {
            // These keys match the ones read in initGrid and DisplaySource, so saved widths come
            // back the next time the form opens.
            ClsPub.SaveGridView(grdMain, this.Name, ClsPub.AppPath);
            ClsPub.SaveGridView(grdSource, this.Name + "grdSource", ClsPub.AppPath);
        }

        private void mrlk_Click(object sender, EventArgs e)
        {
            ClsPub.DefaultGridView(grdMain);
            ClsPub.DefaultGridView(grdSource);
        }

        private void Gy_UserSelect_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void Gy_UserSelect_Load(object sender, EventArgs e)
        {
            LoadTree();
            initGrid();
            Display();
        }

        private void LoadTree()
        {
            try
            {
                tv.Nodes.Clear();
                tv.ImageList = imageList1;
                // The root is named "T0" so that DisplaySource and LoadAllNodes, which strip the
                // first character, read it as 0.
                TreeNode tvNode = tv.Nodes.Add("T0", "用户组", 0, 1);
                LoadAllNodes(tvNode);

            }
            catch (Exception ex)
            {
                MessageBox.Show("加载树型失败！" + ex.Message, "提示");
            }
        }

        private bool Init()
        {
            return true;
        }

        private void Sub_Clear()
        {
        }


        private void LoadAllNodes(TreeNode sNode)
        {
            if (sNode == null)
            { return; }
            try
            {
                // Throws for a name that is not "T" followed by a number; the catch reports it.
                Int64 iOrgan = Convert.ToInt64(sNode.Name.Substring(1, sNode.Name.Length - 1));
                sNode.Nodes.Clear();
                // Every group is fetched and added directly under sNode, so the tree is only two
                // levels deep.
                DataSet ods = oCn.RunProcReturn("select  * from System_UserGroup  ", "System_UserGroup");
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    // Child names use the same "T" prefix, so a click can recover the group ID.
                    TreeNode mnu = sNode.Nodes.Add("T" + ods.Tables[0].Rows[i]["GroupID"].ToString(), ods.Tables[0].Rows[i]["GroupName"].ToString(), 0, 1);
                }
                sNode.Expand();

            }
            catch (Exception ex)
            {
                MessageBox.Show("加载子项目失败！" + ex.Message, "提示");
            }

        }

        private void cmdQForward_Click(object sender, EventArgs e)
        {
            if (grdSource.CurrentRow != null)
            {
                grdMain.Rows.Add();
                // Copies the name from source column 0 into main column 2, then removes the source
                // row, so a name sits in only one list at a time.
                grdMain.Rows[grdMain.RowCount - 1].Cells[2].Value = grdSource.Rows[grdSource.CurrentRow.Index].Cells[0].Value;
                grdSource.Rows.RemoveAt(grdSource.CurrentRow.Index);
            }
        }

        private void cmdQBack_Click(object sender, EventArgs e)
        {
            if (grdMain.CurrentRow != null)
            {
                grdSource.Rows.Add();
                grdSource.Rows[grdSource.RowCount - 1].Cells[0].Value = grdMain.Rows[grdMain.CurrentRow.Index].Cells[2].Value;
                grdMain.Rows.RemoveAt(grdMain.CurrentRow.Index);
            }
        }

        private void cmdQForwardAll_Click(object sender, EventArgs e)
        {
            int s = grdSource.Rows.Count;
            // Walks from the last row down so RemoveAt does not shift rows not yet visited. As a
            // result the names arrive reversed: source A, B, C gives main C, B, A.
            for (int i = s - 1; i >= 0; i--)
            {
                grdMain.Rows.Add();
                grdMain.Rows[grdMain.RowCount - 1].Cells[2].Value = grdSource.Rows[i].Cells[0].Value;
                grdSource.Rows.RemoveAt(i);
            }
        }

        private void cmdQBackAll_Click(object sender, EventArgs e)
        {
            int s = grdMain.Rows.Count;
            // Same backward walk as cmdQForwardAll_Click, which also reverses the order.
            for (int i = s - 1; i >= 0; i--)
            {
                grdSource.Rows.Add();
                grdSource.Rows[grdSource.RowCount - 1].Cells[0].Value = grdMain.Rows[i].Cells[2].Value;
                grdMain.Rows.RemoveAt(i);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            sReturn = "";
            IsOk = 2;
            // Hidden, not closed, so the caller can still read sReturn and IsOk on this instance.
            this.Visible = false;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            sReturn = "";
            if (bSingle)
            {
                // With bSingle set, two or more rows are rejected and the form stays open; zero
                // rows are accepted.
                if (grdMain.RowCount > 1)
                {
                    MessageBox.Show("只允许选择一个用户！", "提示");
                    return;
                }
            }

            for (int i = 0; i <= grdMain.RowCount - 1; i++)
            {
                sReturn = sReturn + "," + grdMain.Rows[i].Cells[2].Value.ToString();
            }
            if (sReturn.Trim() != "")
            {
                // Removes the leading comma: rows "a" and "b" build ",a,b" and return "a,b". With
                // no rows, sReturn stays empty and IsOk is still set to 1.
                sReturn = sReturn.Substring(1, sReturn.Length - 1);
            }
            IsOk = 1;
            this.Visible = false;
        }

        private void Gy_UserSelect_Activated(object sender, EventArgs e)
        {
            // Clears the result each time the form is shown again, so an earlier OK or Cancel is
            // not read as a new one.
            IsOk = 0;
        }

        private void cmdHUser_Click(object sender, EventArgs e)
        {

            string sFindStr = txtHUser.Text.Trim();
            string tmpStr = "";
            foreach (DataGridViewRow dgr in grdSource.SelectedRows)
            {
                dgr.Selected = false;
            }
            // The search resumes at row i and matches any row whose column 0 contains the text; an
            // empty search text matches each row in turn.
            for (int j = i; j <= grdSource.RowCount - 1; j++)
            {
                tmpStr = Pub_Class.ClsPub.isStrNull(grdSource.Rows[j].Cells[0].Value);
                if (tmpStr.IndexOf(sFindStr) != -1)
                {
                    grdSource.Rows[j].Selected = true;

                    grdSource.FirstDisplayedScrollingRowIndex = j;
                    // The next click starts after this match. For example, with matches at rows 2
                    // and 5, the first click selects row 2 and the second selects row 5.
                    i = j + 1;
                    notNull = true;
                    return;
                }
            }
            // With no match after i, a search that has matched before restarts once from row 0 by
            // recursion, so a third click in the example returns to row 2. If nothing has matched,
            // it reports not found.
            if (notNull)
            {
                i = 0;
                notNull = false;
                cmdHUser_Click(sender, e);
            }
            else
            {
                MessageBox.Show("未找到！！");
            }

        }
    }
}

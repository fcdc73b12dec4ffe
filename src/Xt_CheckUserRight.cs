/*
 * Edits which approval items each operator may approve within one chosen approval flow. The tree
 * lists every operator under a root node. The text box picks the flow and keeps its interior id in
 * its Tag. Clicking a node calls Display, which rebuilds both grids from two views filtered by
 * that operator code and flow id. grdSource holds rows from the source view and grdMain rows from
 * the main view, and the arrow buttons move the current row across and then call Save. Save
 * rewrites the operator's rows in Xt_CheckUserRight from whatever grdMain holds, inside one
 * transaction.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DBUtility
{
    /// <summary>
    /// 用户权限设置
    /// </summary>
    public class Xt_CheckUserRight : Form
    {
        #region "定义变量"
        /// <summary>
        /// Passed as the table name for the DataSet that both display queries fill; the queries
        /// themselves read the h_v_Xt_CheckUserRightMain and h_v_Xt_CheckUserRightSource views.
        /// </summary>
        private const string ViewName = "h_v_Xt_CheckUserRightList";
        /// <summary>
        /// Used as the form caption, which LoadTree also shows as the root node text.
        /// </summary>
        private const string ModName = "审批用户权限设置";
        public Pub_Class.ClsPub.Enum_InputMode InputMode;
        public long HItemID;
        private System.Windows.Forms.ToolStripButton yl;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStrip ToolBar;
        private System.Windows.Forms.ToolStripButton xs;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabControl stTab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton mrlk;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton bclk;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.TreeView tv;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton tc;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button cmdQBackAll;
        private System.Windows.Forms.Button cmdQBack;
        private System.Windows.Forms.Button cmdQForwardAll;
        private System.Windows.Forms.Button cmdQForward;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cmdHCheckFlowID;
        private System.Windows.Forms.TextBox txtHCheckFlowID;
        private System.Windows.Forms.DataGridView grdMain;
        private System.Windows.Forms.DataGridView grdSource;
        int HItemIDCol = 0;//表体内码所在的列
        int HNumberCol = 0;//输入时编号所在的列
        /// <summary>
        /// Shared connection used by LoadAllNodes and by Save's transaction; the display methods
        /// create their own ClsCN instead.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Last clicked tree node. Operator nodes are named "T" plus the operator code, and every
        /// query strips the first character to get that code. A new TreeNode has an empty name, so
        /// until a node is clicked the display methods return early and Save refuses to run.
        /// </summary>
        TreeNode CurNode = new TreeNode();
        ClsPub oPub = new ClsPub();
        /// <summary>
        /// Summary helpers for grdMain and grdSource; the Load handler binds them to their grids
        /// before initGrid hands them to initGridLast.
        /// </summary>
        Pub_Class.ClsGridViewSum oSumGrid = new Pub_Class.ClsGridViewSum();
        Pub_Class.ClsGridViewSum oSumGrid2 = new Pub_Class.ClsGridViewSum();
        private System.ComponentModel.IContainer components = null;

        #endregion

        public Xt_CheckUserRight()
        {
            InitializeComponent();
        }

        #region "Sub"
        /// <summary>
        /// Sets add-new mode, then Init resets the flow id held in the text box Tag to "0".
        /// </summary>
        void AddNew()
        {
            InputMode = Pub_Class.ClsPub.Enum_InputMode.IM_ADDNEW;
            Init();
        }

        /// <summary>
        /// Resets both grids to five read-only columns with zero rows. Columns 0 (HInterID) and 3
        /// (hcheckitemid) are hidden but carry the ids that Save and the move buttons read by
        /// position, so the column order must stay fixed.
        /// </summary>
        void initGrid()
        {
            grdMain.ColumnCount = 5;
            Xt_BaseBillFun.initGridFst(grdMain, this.Name);

            grdMain.ReadOnly = true;
            grdMain.RowCount = 0;



            grdMain.Columns[0].HeaderText = "HInterID";
            grdMain.Columns[1].HeaderText = "用户编号";
            grdMain.Columns[2].HeaderText = "用户名称";
            grdMain.Columns[3].HeaderText = "hcheckitemid";
            grdMain.Columns[4].HeaderText = "审批项目";
            grdMain.Columns[0].Visible = false;
            grdMain.Columns[3].Visible = false;

            string strFormula = "";
            string ViewHeadTitle = "";
            Xt_BaseBillFun.initGridLast(strFormula, ViewHeadTitle, oSumGrid);

            grdSource.ColumnCount = 5;
            Xt_BaseBillFun.initGridFst(grdSource, this.Name);

            grdSource.ReadOnly = true;
            grdSource.RowCount = 0;



            grdSource.Columns[0].HeaderText = "HInterID";
            grdSource.Columns[1].HeaderText = "用户编号";
            grdSource.Columns[2].HeaderText = "用户名称";
            grdSource.Columns[3].HeaderText = "hcheckitemid";
            grdSource.Columns[4].HeaderText = "审批项目";
            grdSource.Columns[0].Visible = false;
            grdSource.Columns[3].Visible = false;

            string strFormula2 = "";
            string ViewHeadTitle2 = "";
            Xt_BaseBillFun.initGridLast(strFormula2, ViewHeadTitle2, oSumGrid2);

        }
        /// <summary>
        /// 列表视图
        /// </summary>
        void Display()
        {
            // initGrid runs first so each refresh starts from zero rows; without it, extra rows
            // from the previous operator would stay below the new ones.
            initGrid();

            DisplayMain();
            DisplaySource();
        }

        void DisplayMain()
        {
            SQLHelper.ClsCN oCN1 = new SQLHelper.ClsCN();
            string STRSQL = "select * from h_v_Xt_CheckUserRightMain ";
           
            // No operator selected: the grid is left empty.
            if (CurNode.Name == null || CurNode.Name == "")
            {
                return;
            }
            // Worked example: node "T001" gives czybm '001' (Substring drops the leading T and any
            // quote is doubled), and a flow Tag of "12" gives HInterID='12'.
            STRSQL = STRSQL + " Where czybm='" + CurNode.Name.Trim().Substring(1, CurNode.Name.Trim().Length - 1).Replace("'", "''") + "'" + " and HInterID='" + Pub_Class.ClsPub.isLong(txtHCheckFlowID.Tag) + "'";

            DataSet ds;
            ds = oCN1.RunProcReturn(STRSQL, ViewName, ref Pub_Class.ClsPub.sExeReturnInfo);
            if (ds == null)
            {
                MessageBox.Show("显示失败！原因：" + Pub_Class.ClsPub.sExeReturnInfo);
                return;
            }
            int i;

            for (i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
            {
                // After initGrid the grid has 0 rows, so for i=0 the test 0 >= -1 adds a row, and
                // each later i adds one too, giving exactly one grid row per result row.
                if (i >= grdMain.RowCount - 1) grdMain.Rows.Add();
                grdMain.Rows[i].Cells[0].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["HInterID"]);
                grdMain.Rows[i].Cells[1].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["Czybm"]);
                grdMain.Rows[i].Cells[2].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["用户名称"]);
                grdMain.Rows[i].Cells[3].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["hcheckitemid"]);
                grdMain.Rows[i].Cells[4].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["审批项目"]);
            }
            Gy_BaseFun.DisplayGrid(grdMain, this.Name);
            // Fun_GetCol looks in grdMain, so these indexes come from grdMain in both display
            // methods.
            HItemIDCol = Fun_GetCol("HInterID");
            HNumberCol = Fun_GetCol("审批用户权限设置代码");
            return;

        }

        void DisplaySource()
        {
            SQLHelper.ClsCN oCN1 = new SQLHelper.ClsCN();
            if (CurNode.Name == null || CurNode.Name == "")
            {
                return;
            }
            string STRSQL = "select * from h_v_Xt_CheckUserRightSource ";           
            // Same operator code and flow filter as DisplayMain, applied to the source view.
            STRSQL = STRSQL + " Where czybm='" + CurNode.Name.Trim().Substring(1, CurNode.Name.Trim().Length - 1).Replace("'", "''") + "'" + " and HInterID='" + Pub_Class.ClsPub.isLong(txtHCheckFlowID.Tag) + "'";
            DataSet ds;
            ds = oCN1.RunProcReturn(STRSQL, ViewName, ref Pub_Class.ClsPub.sExeReturnInfo);
            if (ds == null)
            {
                MessageBox.Show("显示失败！原因：" + Pub_Class.ClsPub.sExeReturnInfo);
                return;
            }
            int i;

            for (i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
            {
                if (i >= grdSource.RowCount - 1) grdSource.Rows.Add();
                grdSource.Rows[i].Cells[0].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["HInterID"]);
                grdSource.Rows[i].Cells[1].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["Czybm"]);
                grdSource.Rows[i].Cells[2].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["用户名称"]);
                grdSource.Rows[i].Cells[3].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["hcheckitemid"]);
                grdSource.Rows[i].Cells[4].Value = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[i]["审批项目"]);
            }
            Gy_BaseFun.DisplayGrid(grdSource, this.Name);
            HItemIDCol = Fun_GetCol("HInterID");
            HNumberCol = Fun_GetCol("审批用户权限设置代码");
            return;

        }

        int Fun_GetCol(string sCol)
        {
            return Gy_BaseFun.Fun_GetCol(sCol, grdMain);
        }


        /// <summary>
        /// 退出
        /// </summary>
        private void tc_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void xs_Click(object sender, EventArgs e)
        {
            Display();
        }


        private void tv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The clicked node becomes the current operator; clicking the root node "T0" also
            // triggers Display, with operator code "0".
            CurNode = e.Node;
            if (CurNode != null)
            {
                Display();
            }

        }

        void FindRow(string sCode)
        {
           

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first so the tick runs only once: timer1 starts enabled, which gives one
            // Display after the form has loaded.
            timer1.Enabled = false;
            Display();
        }





        public void Delete()
        {
            if (Gy_BaseFun.AllowRow(grdMain) == false) return;

        }


        private void bclk_Click(object sender, EventArgs e)
        {
            // Stores the current column layout of both grids under this form's name.
            Pub_Class.ClsPub.SaveGridView(grdMain, this.Name, Pub_Class.ClsPub.AppPath);
            Pub_Class.ClsPub.SaveGridView(grdSource, this.Name, Pub_Class.ClsPub.AppPath);
        }

        private void mrlk_Click(object sender, EventArgs e)
        {
            // Each grid is reset to its default layout and saved at once, so the stored layout is
            // replaced by the default.
            Pub_Class.ClsPub.DefaultGridView(grdMain);
            Pub_Class.ClsPub.SaveGridView(grdMain, this.Name, Pub_Class.ClsPub.AppPath);
            Pub_Class.ClsPub.DefaultGridView(grdSource);
            Pub_Class.ClsPub.SaveGridView(grdSource, this.Name, Pub_Class.ClsPub.AppPath);
        }

        private void Xt_CheckUserRight_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Column layouts are stored again on close, so any width changes made in the session
            // are kept.
            Pub_Class.ClsPub.SaveGridView(grdMain, this.Name, Pub_Class.ClsPub.AppPath);
            Pub_Class.ClsPub.SaveGridView(grdSource, this.Name, Pub_Class.ClsPub.AppPath);
        }

        private void Xt_CheckUserRight_Load(object sender, EventArgs e)
        {
            // The summary helpers are bound to their grids here, before initGrid passes them on.
            // LoadTree fills the operator list, and the grids stay empty until timer1 or a node
            // click calls Display.
            oSumGrid.NoCol = 0;
            oSumGrid.ogrdMain = grdMain;

            oSumGrid2.NoCol = 0;
            oSumGrid2.ogrdMain = grdSource;
            LoadTree();
            initGrid();

        }

        void LoadTree()
        {
            try
            {
                tv.Nodes.Clear();
                tv.ImageList = imageList1;//指定使用的图片列表
                // The root is named "T0" so LoadAllNodes can parse the text after its first
                // character as the number 0; its text is the form caption.
                TreeNode Projnode = tv.Nodes.Add("T0", this.Text, 0, 1);
                LoadAllNodes(Projnode);
               
            }
            catch (Exception ex)//捕获异常
            {
                MessageBox.Show("加载树型失败！" + ex.Message, "提示");
            }
        }

        bool Init()
        {

            // "0" means no flow chosen; the queries and Save read this Tag as the flow id.
            txtHCheckFlowID.Tag = "0";
           return true;
        }

       

        bool Save()
        {
            // Without a selected operator there is no user code to save under.
            if (CurNode.Name == null || CurNode.Name == "")
            {
                MessageBox.Show("保存失败，选择的结点有异常！");
                return false;
            }

            try
            {
                // The delete and the inserts share one transaction, so the operator's rights for
                // this flow are replaced as a whole.
                oCn.BeginTran();
                // Removes every stored item for this operator and flow; the loop then inserts one
                // row per grdMain row, so grdMain at this moment is taken as the complete list.
                oCn.RunProc("Delete From Xt_CheckUserRight where HUserID='" + CurNode.Name.Trim().Substring(1, CurNode.Name.Trim().Length - 1).Replace("'", "''") + "'" + "and HCheckFlowInterID=" + Pub_Class.ClsPub.isLong(txtHCheckFlowID.Tag));
                int i;
                for (i = 0; i <= grdMain.RowCount - 1; i++)
                {
                    // Only the hidden hcheckitemid column (3) is stored; for example operator
                    // "001", flow 12 and a row with item 5 insert ('001',12,5).
                    oCn.RunProc("insert into Xt_CheckUserRight(HUserID,HCheckFlowInterID,HCheckItemID) values('" + CurNode.Name.Trim().Substring(1, CurNode.Name.Trim().Length - 1).Replace("'", "''") + "'," + Pub_Class.ClsPub.isLong(txtHCheckFlowID.Tag) + "," + Pub_Class.ClsPub.isLong(grdMain.Rows[i].Cells[3].Value) + ") ");
                } 
                oCn.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back undoes the delete, so the stored rights stay as they were if any
                // insert fails, and the grids are shown again from them.
                oCn.RollBack();
                MessageBox.Show("保存失败！" + ex.Message);
                Display();
                return false;
            }

            return true;

        }

        void Sub_Clear()
        {
       }


        void LoadAllNodes(TreeNode sNode)
        {
            if (sNode != null)
            {
                try
                {
                    // Parses the text after the first character of the node name; for the root
                    // "T0" this is 0. A non-numeric name throws here and lands in the catch, so no
                    // children are added.
                    long sParent = Convert.ToInt64(sNode.Name.Substring(1, sNode.Name.Length - 1));
                    sNode.Nodes.Clear();//清除所有节点
                    DataSet sDs;
                    // Every operator in Gy_Czygl becomes a child named "T" plus Czybm, so the
                    // display and save code can strip the T back off.
                    sDs = oCn.RunProcReturn("select  * from Gy_Czygl  ", "Xt_CheckUserRight");
                    
                            for (int i = 0; i < sDs.Tables[0].Rows.Count; i++)
                            {
                                TreeNode sNode1 = sNode.Nodes.Add("T" + sDs.Tables[0].Rows[i]["Czybm"].ToString(), sDs.Tables[0].Rows[i]["Czymc"].ToString(), 0, 1);

                            }
                    sNode.Expand();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("加载子项目失败！" + ex.Message, "提示");
                }
            }
        } 

        #endregion

        private void cmdQForward_Click(object sender, EventArgs e)
        {

                // Copies the five cells of the current source row into a new last row of grdMain,
                // removes that row from grdSource, then saves at once. Adding to grdMain leaves
                // grdSource's current cell unchanged, so each read and the RemoveAt use the same
                // row.
                if (grdSource.CurrentRow != null)
	            {
		            grdMain.Rows.Add();
                    grdMain.Rows[grdMain.Rows.Count-1].Cells[4].Value=grdSource.Rows[grdSource.CurrentCell.RowIndex].Cells[4].Value;
                    grdMain.Rows[grdMain.Rows.Count-1].Cells[3].Value=grdSource.Rows[grdSource.CurrentCell.RowIndex].Cells[3].Value;
                    grdMain.Rows[grdMain.Rows.Count-1].Cells[2].Value=grdSource.Rows[grdSource.CurrentCell.RowIndex].Cells[2].Value;
                    grdMain.Rows[grdMain.Rows.Count-1].Cells[1].Value=grdSource.Rows[grdSource.CurrentCell.RowIndex].Cells[1].Value;
                    grdMain.Rows[grdMain.Rows.Count-1].Cells[0].Value=grdSource.Rows[grdSource.CurrentCell.RowIndex].Cells[0].Value;
                   grdSource.Rows.RemoveAt(grdSource.CurrentCell.RowIndex);
                   // Save stores grdMain as it now stands, so the moved item becomes a stored
                   // right; if Save fails, it reloads both grids from the database.
                   Save();
	            }
        }

        private void cmdQBack_Click(object sender, EventArgs e)
        {
                // Reverse move: saving afterwards writes grdMain without the removed row, which
                // drops that item from the stored rights.
                if (grdMain.CurrentRow != null)
                {
		            grdSource.Rows.Add();
	                 grdSource.Rows[grdSource.Rows.Count-1].Cells[4].Value=grdMain.Rows[grdMain.CurrentCell.RowIndex].Cells[4].Value;
                    grdSource.Rows[grdSource.Rows.Count-1].Cells[3].Value=grdMain.Rows[grdMain.CurrentCell.RowIndex].Cells[3].Value;
                    grdSource.Rows[grdSource.Rows.Count-1].Cells[2].Value=grdMain.Rows[grdMain.CurrentCell.RowIndex].Cells[2].Value;
                    grdSource.Rows[grdSource.Rows.Count-1].Cells[1].Value=grdMain.Rows[grdMain.CurrentCell.RowIndex].Cells[1].Value;
                    grdSource.Rows[grdSource.Rows.Count-1].Cells[0].Value =grdMain.Rows[grdMain.CurrentCell.RowIndex].Cells[0].Value;
                  grdMain.Rows.RemoveAt(grdMain.CurrentCell.RowIndex);
                 Save();
                }

        }

        private void cmdHCheckFlowID_Click(object sender, EventArgs e)
        {
            ClsXt_CheckFlowHlp Clshelp = new ClsXt_CheckFlowHlp();
            // On a confirmed choice the flow name shows in the box and its interior id goes into
            // Tag, where the queries and Save read it. Otherwise the text is cleared, and
            // TextChanged resets Tag to "0". Nothing here reloads the grids; they follow the new
            // flow on the next refresh or node click.
            if (Clshelp.Refresh())
            {
                txtHCheckFlowID.Text = Clshelp.HName;
                txtHCheckFlowID.Tag = Clshelp.HInterID.ToString();
            }
            else
            {
                txtHCheckFlowID.Text = "";
            }

        }

        private void txtHCheckFlowID_TextChanged(object sender, EventArgs e)
        {
            // Keeps Tag in step with an emptied box, so a flow id is not kept after its name is
            // erased.
            if (txtHCheckFlowID.Text.Trim() == "")
            {
                txtHCheckFlowID.Tag = "0";

            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container holding imageList1 and timer1 together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the toolbar on top and a split container below it. The left side
        /// holds the flow picker above the tree; the right side holds the tab with grdSource, the
        /// move buttons and grdMain. LoadTree clears the designer's placeholder node "项目" on load.
        /// timer1 starts enabled, so its first tick triggers Display. The two "All" move buttons
        /// are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Xt_CheckUserRight));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("项目");
            this.ToolBar = new System.Windows.Forms.ToolStrip();
            this.yl = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.xs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mrlk = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.bclk = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.stTab = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmdQBackAll = new System.Windows.Forms.Button();
            this.cmdQBack = new System.Windows.Forms.Button();
            this.cmdQForwardAll = new System.Windows.Forms.Button();
            this.cmdQForward = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tv = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdHCheckFlowID = new System.Windows.Forms.Button();
            this.txtHCheckFlowID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.grdMain = new System.Windows.Forms.DataGridView();
            this.grdSource = new System.Windows.Forms.DataGridView();
            this.ToolBar.SuspendLayout();
            this.stTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolBar
            // 
            this.ToolBar.AutoSize = false;
            this.ToolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ToolBar.BackgroundImage")));
            this.ToolBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ToolBar.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.yl,
            this.toolStripSeparator4,
            this.xs,
            this.toolStripSeparator1,
            this.toolStripSeparator8,
            this.mrlk,
            this.toolStripSeparator7,
            this.bclk,
            this.toolStripSeparator9,
            this.tc,
            this.toolStripSeparator5});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.Padding = new System.Windows.Forms.Padding(0);
            this.ToolBar.Size = new System.Drawing.Size(1005, 50);
            this.ToolBar.Stretch = true;
            this.ToolBar.TabIndex = 13;
            this.ToolBar.Text = "toolStrip1";
            // 
            // yl
            // 
            this.yl.AutoSize = false;
            this.yl.Image = ((System.Drawing.Image)(resources.GetObject("yl.Image")));
            this.yl.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.yl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.yl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.yl.Name = "yl";
            this.yl.Size = new System.Drawing.Size(35, 47);
            this.yl.Text = "预览";
            this.yl.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.yl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 50);
            // 
            // xs
            // 
            this.xs.AutoSize = false;
            this.xs.Image = ((System.Drawing.Image)(resources.GetObject("xs.Image")));
            this.xs.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.xs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.xs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.xs.Name = "xs";
            this.xs.Size = new System.Drawing.Size(35, 47);
            this.xs.Text = "刷新";
            this.xs.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.xs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.xs.Click += new System.EventHandler(this.xs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 50);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 50);
            // 
            // mrlk
            // 
            this.mrlk.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mrlk.Image = ((System.Drawing.Image)(resources.GetObject("mrlk.Image")));
            this.mrlk.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mrlk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mrlk.ImageTransparentColor = System.Drawing.Color.White;
            this.mrlk.Name = "mrlk";
            this.mrlk.Size = new System.Drawing.Size(60, 47);
            this.mrlk.Text = "默认列宽";
            this.mrlk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mrlk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mrlk.Click += new System.EventHandler(this.mrlk_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 50);
            // 
            // bclk
            // 
            this.bclk.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bclk.Image = ((System.Drawing.Image)(resources.GetObject("bclk.Image")));
            this.bclk.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bclk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.bclk.ImageTransparentColor = System.Drawing.Color.White;
            this.bclk.Name = "bclk";
            this.bclk.Size = new System.Drawing.Size(60, 47);
            this.bclk.Text = "保存列宽";
            this.bclk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bclk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bclk.Click += new System.EventHandler(this.bclk_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 50);
            // 
            // tc
            // 
            this.tc.AutoSize = false;
            this.tc.Image = ((System.Drawing.Image)(resources.GetObject("tc.Image")));
            this.tc.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tc.ImageTransparentColor = System.Drawing.Color.White;
            this.tc.Name = "tc";
            this.tc.Size = new System.Drawing.Size(35, 47);
            this.tc.Text = "退出";
            this.tc.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tc.Click += new System.EventHandler(this.tc_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 50);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "文件夹.bmp");
            this.imageList1.Images.SetKeyName(1, "文件夹2.bmp");
            // 
            // stTab
            // 
            this.stTab.Controls.Add(this.tabPage1);
            this.stTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stTab.Location = new System.Drawing.Point(0, 0);
            this.stTab.Name = "stTab";
            this.stTab.SelectedIndex = 0;
            this.stTab.Size = new System.Drawing.Size(787, 495);
            this.stTab.TabIndex = 15;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage1.Controls.Add(this.panel4);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(779, 469);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "列表视图";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.grdMain);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(483, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(291, 461);
            this.panel4.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmdQBackAll);
            this.panel3.Controls.Add(this.cmdQBack);
            this.panel3.Controls.Add(this.cmdQForwardAll);
            this.panel3.Controls.Add(this.cmdQForward);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(405, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(78, 461);
            this.panel3.TabIndex = 2;
            // 
            // cmdQBackAll
            // 
            this.cmdQBackAll.Image = ((System.Drawing.Image)(resources.GetObject("cmdQBackAll.Image")));
            this.cmdQBackAll.Location = new System.Drawing.Point(14, 294);
            this.cmdQBackAll.Name = "cmdQBackAll";
            this.cmdQBackAll.Size = new System.Drawing.Size(48, 32);
            this.cmdQBackAll.TabIndex = 3;
            this.cmdQBackAll.UseVisualStyleBackColor = true;
            this.cmdQBackAll.Visible = false;
            // 
            // cmdQBack
            // 
            this.cmdQBack.Image = ((System.Drawing.Image)(resources.GetObject("cmdQBack.Image")));
            this.cmdQBack.Location = new System.Drawing.Point(14, 256);
            this.cmdQBack.Name = "cmdQBack";
            this.cmdQBack.Size = new System.Drawing.Size(48, 32);
            this.cmdQBack.TabIndex = 2;
            this.cmdQBack.UseVisualStyleBackColor = true;
            this.cmdQBack.Click += new System.EventHandler(this.cmdQBack_Click);
            // 
            // cmdQForwardAll
            // 
            this.cmdQForwardAll.Image = ((System.Drawing.Image)(resources.GetObject("cmdQForwardAll.Image")));
            this.cmdQForwardAll.Location = new System.Drawing.Point(14, 131);
            this.cmdQForwardAll.Name = "cmdQForwardAll";
            this.cmdQForwardAll.Size = new System.Drawing.Size(48, 32);
            this.cmdQForwardAll.TabIndex = 1;
            this.cmdQForwardAll.UseVisualStyleBackColor = true;
            this.cmdQForwardAll.Visible = false;
            // 
            // cmdQForward
            // 
            this.cmdQForward.Image = ((System.Drawing.Image)(resources.GetObject("cmdQForward.Image")));
            this.cmdQForward.Location = new System.Drawing.Point(14, 93);
            this.cmdQForward.Name = "cmdQForward";
            this.cmdQForward.Size = new System.Drawing.Size(48, 32);
            this.cmdQForward.TabIndex = 0;
            this.cmdQForward.UseVisualStyleBackColor = true;
            this.cmdQForward.Click += new System.EventHandler(this.cmdQForward_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grdSource);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(402, 461);
            this.panel2.TabIndex = 1;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 50);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tv);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.stTab);
            this.splitContainer1.Size = new System.Drawing.Size(1005, 495);
            this.splitContainer1.SplitterDistance = 214;
            this.splitContainer1.TabIndex = 16;
            // 
            // tv
            // 
            this.tv.BackColor = System.Drawing.Color.White;
            this.tv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv.ForeColor = System.Drawing.Color.Black;
            this.tv.ImageIndex = 1;
            this.tv.ImageList = this.imageList1;
            this.tv.Indent = 18;
            this.tv.ItemHeight = 18;
            this.tv.LineColor = System.Drawing.Color.Navy;
            this.tv.Location = new System.Drawing.Point(0, 33);
            this.tv.Name = "tv";
            treeNode1.ForeColor = System.Drawing.Color.Black;
            treeNode1.Name = "tjbb";
            treeNode1.NodeFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            treeNode1.StateImageKey = "文件夹1.ico";
            treeNode1.Text = "项目";
            this.tv.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tv.SelectedImageIndex = 1;
            this.tv.Size = new System.Drawing.Size(214, 462);
            this.tv.TabIndex = 17;
            this.tv.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tv_NodeMouseClick);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.cmdHCheckFlowID);
            this.panel1.Controls.Add(this.txtHCheckFlowID);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(214, 33);
            this.panel1.TabIndex = 16;
            // 
            // cmdHCheckFlowID
            // 
            this.cmdHCheckFlowID.Image = ((System.Drawing.Image)(resources.GetObject("cmdHCheckFlowID.Image")));
            this.cmdHCheckFlowID.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.cmdHCheckFlowID.Location = new System.Drawing.Point(179, 4);
            this.cmdHCheckFlowID.Name = "cmdHCheckFlowID";
            this.cmdHCheckFlowID.Size = new System.Drawing.Size(22, 22);
            this.cmdHCheckFlowID.TabIndex = 80;
            this.cmdHCheckFlowID.UseVisualStyleBackColor = true;
            this.cmdHCheckFlowID.Click += new System.EventHandler(this.cmdHCheckFlowID_Click);
            // 
            // txtHCheckFlowID
            // 
            this.txtHCheckFlowID.Location = new System.Drawing.Point(50, 4);
            this.txtHCheckFlowID.Name = "txtHCheckFlowID";
            this.txtHCheckFlowID.Size = new System.Drawing.Size(127, 21);
            this.txtHCheckFlowID.TabIndex = 79;
            this.txtHCheckFlowID.TextChanged += new System.EventHandler(this.txtHCheckFlowID_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "审批流";
            // 
            // grdMain
            // 
            this.grdMain.AllowUserToAddRows = false;
            this.grdMain.AllowUserToDeleteRows = false;
            this.grdMain.BackgroundColor = System.Drawing.Color.White;
            this.grdMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMain.Location = new System.Drawing.Point(0, 0);
            this.grdMain.Name = "grdMain";
            this.grdMain.ReadOnly = true;
            this.grdMain.RowHeadersVisible = false;
            this.grdMain.RowTemplate.Height = 23;
            this.grdMain.Size = new System.Drawing.Size(291, 461);
            this.grdMain.TabIndex = 1;
            // 
            // grdSource
            // 
            this.grdSource.AllowUserToAddRows = false;
            this.grdSource.AllowUserToDeleteRows = false;
            this.grdSource.BackgroundColor = System.Drawing.Color.White;
            this.grdSource.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSource.Location = new System.Drawing.Point(0, 0);
            this.grdSource.Name = "grdSource";
            this.grdSource.ReadOnly = true;
            this.grdSource.RowHeadersVisible = false;
            this.grdSource.RowTemplate.Height = 23;
            this.grdSource.Size = new System.Drawing.Size(402, 461);
            this.grdSource.TabIndex = 2;
            // 
            // Xt_CheckUserRight
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1005, 545);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.ToolBar);
            this.Name = "Xt_CheckUserRight";
            this.Text = ModName;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Xt_CheckUserRight_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Xt_CheckUserRight_FormClosing);
            this.ToolBar.ResumeLayout(false);
            this.ToolBar.PerformLayout();
            this.stTab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

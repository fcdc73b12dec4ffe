/*
 * Shows a borderless, headerless pick list at the screen point x,y set by the caller, who fills
 * grdMain before showing it. Clicking a row or pressing Enter sets OKTag and closes the form. Esc
 * or switching to another window closes it with OKTag still 0, since Load resets the flag each
 * time the form is shown.
 */
using System;
using System.Windows.Forms;

namespace Pub_Control
{
    /// <summary>
    /// 下拉选择：无边框列表显示在屏幕坐标 x,y；回车、单击或双击选中当前行(OKTag)，Esc 或离开时关闭
    /// </summary>
    public class frmDownMenu : Form
    {
        public int x;
        public int y;
        public string sWhere = "";
        public string sTitle = "";
        public Pub_Class.ClsPub.Enum_OKTag OKTag = 0;
        public DataGridView grdMain;

        public frmDownMenu()
        {
            InitializeComponent();
            // As in frmHlpInfo_View: Mono's grid regenerates its columns when its handle is created.
            grdMain.Handle.ToString();
        }

        private void InitializeComponent()
        {
            this.grdMain = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).BeginInit();
            this.SuspendLayout();
            // 
            // grdMain
            // 
            this.grdMain.AllowUserToAddRows = false;
            this.grdMain.AllowUserToDeleteRows = false;
            this.grdMain.BackgroundColor = System.Drawing.Color.White;
            this.grdMain.ColumnHeadersVisible = false;
            this.grdMain.Dock = DockStyle.Fill;
            this.grdMain.MultiSelect = false;
            this.grdMain.Name = "grdMain";
            this.grdMain.ReadOnly = true;
            this.grdMain.RowHeadersVisible = false;
            this.grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdMain.CellClick += new DataGridViewCellEventHandler(this.grdMain_CellClick);
            // 
            // frmDownMenu
            // 
            this.ClientSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this.grdMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmDownMenu";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new EventHandler(this.frmDownMenu_Load);
            this.Deactivate += new EventHandler(this.frmDownMenu_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).EndInit();
            this.ResumeLayout(false);
        }

        private void frmDownMenu_Load(object sender, EventArgs e)
        {
            this.Text = sTitle;
            // StartPosition is Manual, so this Location is kept rather than recomputed by the
            // form.
            this.Location = new System.Drawing.Point(x, y);
            OKTag = 0;
        }

        private void Sub_OK()
        {
            // With no current row nothing is picked and the list stays open.
            if (grdMain.CurrentRow == null) return;
            OKTag = Pub_Class.ClsPub.Enum_OKTag.OKTag;
            this.Close();
        }

        private void grdMain_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) Sub_OK();
        }

        /// <summary>Enter and Esc are taken before the grid sees them: Mono's grid moves to the next row on Enter even when KeyDown handles it.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter) { Sub_OK(); return true; }
            if (keyData == Keys.Escape) { this.Close(); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void frmDownMenu_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

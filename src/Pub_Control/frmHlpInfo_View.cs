/*
 * Lets the user pick one row from a DataView the caller binds to grdShow, and the search box
 * filters that view's rows as the text changes. OK, Enter or a double-click on a row closes the
 * form with OKTag set, while Cancel or Esc closes it with OKTag 0. FindInfo is virtual so a
 * subclass can replace filtering with its own lookup. Load runs it once, so text preset in the box
 * applies before the list is shown.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Pub_Control
{
    /// <summary>
    /// 资料选择：表格显示调用者绑定的 DataView，查找框按输入过滤行；
    /// 确定、回车或双击选中当前行(OKTag)，取消或 Esc 不选
    /// </summary>
    public class frmHlpInfo_View : Form
    {
        public string sTitle = "";
        public string sBill = "";
        public Pub_Class.ClsPub.Enum_OKTag OKTag = 0;
        public TextBox txtFindInfo;
        public DataGridView grdShow;
        protected Label lblFind;
        protected Button cmdOK;
        protected Button cmdCancel;
        protected Panel pTop;

        public frmHlpInfo_View()
        {
            InitializeComponent();
            // The grid's handle exists before callers bind it and hide columns: Mono's grid
            // regenerates its columns when its handle is created, which would show them again.
            grdShow.Handle.ToString();
        }

        private void InitializeComponent()
        {
            this.pTop = new Panel();
            this.lblFind = new Label();
            this.txtFindInfo = new TextBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.grdShow = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdShow)).BeginInit();
            this.pTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.lblFind);
            this.pTop.Controls.Add(this.txtFindInfo);
            this.pTop.Controls.Add(this.cmdOK);
            this.pTop.Controls.Add(this.cmdCancel);
            this.pTop.Dock = DockStyle.Top;
            this.pTop.Size = new System.Drawing.Size(560, 36);
            // 
            // lblFind
            // 
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new System.Drawing.Point(8, 11);
            this.lblFind.Text = "查找";
            // 
            // txtFindInfo
            // 
            this.txtFindInfo.Location = new System.Drawing.Point(48, 7);
            this.txtFindInfo.Name = "txtFindInfo";
            this.txtFindInfo.Size = new System.Drawing.Size(260, 21);
            this.txtFindInfo.TextChanged += new EventHandler(this.txtFindInfo_TextChanged);
            this.txtFindInfo.KeyDown += new KeyEventHandler(this.Key_Down);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(320, 6);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.Text = "确定";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(401, 6);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.Text = "取消";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // grdShow
            // 
            this.grdShow.AllowUserToAddRows = false;
            this.grdShow.AllowUserToDeleteRows = false;
            this.grdShow.BackgroundColor = System.Drawing.Color.White;
            this.grdShow.Dock = DockStyle.Fill;
            this.grdShow.MultiSelect = true;
            this.grdShow.Name = "grdShow";
            this.grdShow.ReadOnly = true;
            this.grdShow.RowHeadersVisible = false;
            this.grdShow.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdShow.CellDoubleClick += new DataGridViewCellEventHandler(this.grdShow_CellDoubleClick);
            // 
            // frmHlpInfo_View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 400);
            this.Controls.Add(this.grdShow);
            this.Controls.Add(this.pTop);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmHlpInfo_View";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmHlpInfo_View_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdShow)).EndInit();
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            this.ResumeLayout(false);
        }

        protected virtual void frmHlpInfo_View_Load(object sender, EventArgs e)
        {
            this.Text = sTitle;
            OKTag = 0;
            FindInfo();
        }

        /// <summary>按查找框过滤：任一列的文本含有输入的内容</summary>
        protected virtual void FindInfo()
        {
            DataView oView = grdShow.DataSource as DataView;
            if (oView == null) return;
            // Doubles single quotes and wraps '[', '*' and '%' in brackets so typed text matches
            // literally inside the RowFilter LIKE pattern; for example, 50% becomes 50[%].
            string sFind = txtFindInfo.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            string sFilter = "";
            if (sFind != "")
            {
                foreach (DataColumn oCol in oView.Table.Columns)
                {
                    // Every column is converted to text and the tests are ORed, so typing "12"
                    // keeps a row where any column, numeric or text, contains 12. An empty box
                    // leaves the filter empty, which shows all rows.
                    sFilter += (sFilter == "" ? "" : " or ") + "Convert([" + oCol.ColumnName.Replace("]", "\\]") + "], 'System.String') like '%" + sFind + "%'";
                }
            }
            oView.RowFilter = sFilter;
        }

        private void txtFindInfo_TextChanged(object sender, EventArgs e)
        {
            FindInfo();
        }

        private void Sub_OK()
        {
            if (grdShow.CurrentRow == null) return;
            OKTag = Pub_Class.ClsPub.Enum_OKTag.OKTag;
            this.Close();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Sub_OK();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            OKTag = 0;
            this.Close();
        }

        private void grdShow_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) Sub_OK();
        }

        /// <summary>Enter and Esc are taken before the grid sees them: Mono's grid moves to the next row on Enter even when KeyDown handles it.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter) { Sub_OK(); return true; }
            if (keyData == Keys.Escape) { cmdCancel_Click(this, EventArgs.Empty); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Key_Down(object sender, KeyEventArgs e)
        {
            // Up and Down in the search box move focus into the grid so the user can step through
            // the matches.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) { e.Handled = true; grdShow.Focus(); }
        }
    }
}

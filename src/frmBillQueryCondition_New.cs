/*
 * Offers a filter on one column of the view ViewName and turns it into the query text SqlStr. The
 * caller sets ViewName before showing the form. The caller then reads Tag and SqlStr after the
 * form closes.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DBUtility
{
    /// <summary>
    /// 单据列表的查询条件：在视图 ViewName 的一列上按内容过滤；确定后 Tag 为 "OK"，
    /// SqlStr 为对视图的查询(以条件结尾，调用者可再接 and … 与 order by)
    /// </summary>
    public class frmBillQueryCondition_New : Form
    {
        public string ViewName = "";
        public string ModName = "";
        public string SqlStr = "";
        public TextBox txtFrozenCol;
        public ComboBox cmbHComplete;
        private ComboBox cmbField;
        private TextBox txtValue;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Button cmdOK;
        private Button cmdCancel;

        public frmBillQueryCondition_New()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cmbField = new ComboBox();
            this.label2 = new Label();
            this.txtValue = new TextBox();
            this.label3 = new Label();
            this.txtFrozenCol = new TextBox();
            this.label4 = new Label();
            this.cmbHComplete = new ComboBox();
            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Text = "项目";
            // 
            // cmbField
            // 
            this.cmbField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbField.Location = new System.Drawing.Point(90, 20);
            this.cmbField.Name = "cmbField";
            this.cmbField.Size = new System.Drawing.Size(200, 20);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 53);
            this.label2.Text = "包含";
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(90, 50);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(200, 21);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 83);
            this.label3.Text = "冻结列";
            // 
            // txtFrozenCol
            // 
            this.txtFrozenCol.Location = new System.Drawing.Point(90, 80);
            this.txtFrozenCol.Name = "txtFrozenCol";
            this.txtFrozenCol.Size = new System.Drawing.Size(60, 21);
            this.txtFrozenCol.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 113);
            this.label4.Text = "完整显示";
            // 
            // cmbHComplete
            // 
            this.cmbHComplete.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbHComplete.Items.AddRange(new object[] { "是", "否" });
            this.cmbHComplete.Location = new System.Drawing.Point(90, 110);
            this.cmbHComplete.Name = "cmbHComplete";
            this.cmbHComplete.Size = new System.Drawing.Size(60, 20);
            this.cmbHComplete.SelectedIndex = 1;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(134, 150);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.Text = "确定";
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(215, 150);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.Text = "取消";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // frmBillQueryCondition_New
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 190);
            this.Controls.AddRange(new Control[] { this.label1, this.cmbField, this.label2, this.txtValue, this.label3, this.txtFrozenCol, this.label4, this.cmbHComplete, this.cmdOK, this.cmdCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBillQueryCondition_New";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "过滤条件";
            this.Load += new EventHandler(this.frmBillQueryCondition_New_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmBillQueryCondition_New_Load(object sender, EventArgs e)
        {
            // 可选的项目为视图中不以 h 开头(不隐藏)的列
            cmbField.Items.Clear();
            // "where 1=0" returns the view's columns without any rows. If the query fails, ds is
            // null and the field list stays empty.
            DataSet ds = new SQLHelper.ClsCN().RunProcReturn("select * from " + ViewName + " where 1=0", ViewName, ref Pub_Class.ClsPub.sExeReturnInfo);
            if (ds != null)
            {
                foreach (DataColumn oCol in ds.Tables[0].Columns)
                {
                    // The test ignores case, so a column such as "HInterID" or "hmainid" is left
                    // out.
                    if (!oCol.ColumnName.StartsWith("h", StringComparison.OrdinalIgnoreCase)) cmbField.Items.Add(oCol.ColumnName);
                }
            }
            if (cmbField.Items.Count > 0) cmbField.SelectedIndex = 0;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            SqlStr = "select * from " + ViewName + " where 1=1";
            // With an empty field or value, SqlStr stays "select * from V where 1=1" and matches
            // every row. For example, field 单据号 with value CG'1 adds " and 单据号 like '%CG''1%'".
            if (txtValue.Text.Trim() != "" && cmbField.Text != "")
            {
                SqlStr += " and " + cmbField.Text + " like '%" + txtValue.Text.Trim().Replace("'", "''") + "%'";
            }
            this.Tag = "OK";
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Esc also runs this handler, through CancelButton. Closing with the title bar leaves
            // Tag unchanged.
            this.Tag = "";
            this.Close();
        }
    }
}

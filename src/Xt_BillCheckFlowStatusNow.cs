/*
 * Shows the steps of one approval flow beside what has been recorded against one bill, and lets
 * the user check or reverse that bill with a note. The caller sets the public fields and then
 * shows the form. Load reads those fields to run its query, so setting them afterwards has no
 * effect on the grid. button1 passes the same fields to ClsPub and always closes the form.
 * ClsPub.HCheckStatus changes only when sStatus is 1 or 2.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DBUtility
{
    /// <summary>
    /// 单据审批：显示单据号与审批流的各步骤及审核情况，填写审核意见；
    /// button1 审核(sStatus 1)或反审(sStatus 2)，结果存入 ClsPub.HCheckStatus；sStatus 0 只显示
    /// </summary>
    public class Xt_BillCheckFlowStatusNow : Form
    {
        public string HBillTypeID = "";
        public long HBillInterID;
        public long HCheckFlowID;
        public string sBillNo = "";
        public string HBillName = "";
        public int sStatus;
        public Label lblMsg;
        public Button button1;
        private Button button2;
        private Label lblBillNo;
        private Label label1;
        private TextBox txtHCheckNote;
        private DataGridView grdMain;
        private Panel pTop;
        private Panel pBottom;

        public Xt_BillCheckFlowStatusNow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pTop = new Panel();
            this.lblBillNo = new Label();
            this.lblMsg = new Label();
            this.grdMain = new DataGridView();
            this.pBottom = new Panel();
            this.label1 = new Label();
            this.txtHCheckNote = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).BeginInit();
            this.pTop.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.lblBillNo);
            this.pTop.Controls.Add(this.lblMsg);
            this.pTop.Dock = DockStyle.Top;
            this.pTop.Size = new System.Drawing.Size(600, 48);
            // 
            // lblBillNo
            // 
            this.lblBillNo.AutoSize = true;
            this.lblBillNo.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold);
            this.lblBillNo.Location = new System.Drawing.Point(12, 8);
            this.lblBillNo.Name = "lblBillNo";
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Location = new System.Drawing.Point(12, 28);
            this.lblMsg.Name = "lblMsg";
            // 
            // grdMain
            // 
            this.grdMain.Dock = DockStyle.Fill;
            this.grdMain.Name = "grdMain";
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.label1);
            this.pBottom.Controls.Add(this.txtHCheckNote);
            this.pBottom.Controls.Add(this.button1);
            this.pBottom.Controls.Add(this.button2);
            this.pBottom.Dock = DockStyle.Bottom;
            this.pBottom.Size = new System.Drawing.Size(600, 44);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "审核意见";
            // 
            // txtHCheckNote
            // 
            this.txtHCheckNote.Location = new System.Drawing.Point(72, 11);
            this.txtHCheckNote.Name = "txtHCheckNote";
            this.txtHCheckNote.Size = new System.Drawing.Size(330, 21);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(420, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.Text = "审核";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(505, 10);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.Text = "关闭";
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // Xt_BillCheckFlowStatusNow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(600, 320);
            this.Controls.Add(this.grdMain);
            this.Controls.Add(this.pTop);
            this.Controls.Add(this.pBottom);
            this.Name = "Xt_BillCheckFlowStatusNow";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "单据审批";
            this.Load += new EventHandler(this.Xt_BillCheckFlowStatusNow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).EndInit();
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            this.pBottom.ResumeLayout(false);
            this.pBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        private void Xt_BillCheckFlowStatusNow_Load(object sender, EventArgs e)
        {
            lblBillNo.Text = "单据号：" + sBillNo;
            Xt_BaseBillFun.initGridList(grdMain, this.Name);
            DataSet ds;
            try
            {
                // The left joins keep every step of flow HCheckFlowID, even where this bill has no
                // record yet, so 已审核人, 审核日期 and 审核意见 stay null for pending steps. The values in
                // the array fill @p0, @p1 and @p2 in that order.
                ds = new SQLHelper.ClsCN().RunProcReturn("select s.HFlowNo 流程号,i.HName 审批项目,s.HCheckMan 审核人,r.HChecker 已审核人,r.HCheckDate 审核日期,r.HCheckNote 审核意见 "
                    + "from Xt_CheckFlowSub s left join Xt_CheckItem i on s.HCheckItemID=i.HItemID "
                    + "left join Xt_BillCheckRecord r on r.HCheckFlowID=s.HInterID and r.HEntryID=s.HEntryID and r.HBillType=@p0 and r.HBillInterID=@p1 "
                    + "where s.HInterID=@p2 order by s.HFlowNo,s.HEntryID", "Xt_CheckFlowSub", new object[] { HBillTypeID, HBillInterID, HCheckFlowID });
            }
            catch (Exception ex)
            {
                // The grid is left without a data source, and the error shows in the red lblMsg
                // under the bill number.
                lblMsg.Text = "显示审批流失败！" + ex.Message;
                return;
            }
            grdMain.DataSource = ds.Tables[0].DefaultView;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (sStatus == 1)
            {
                // Only the check call takes the note, trimmed of spaces. The reverse call below
                // gets no note.
                ClsPub.HCheckStatus = ClsPub.Xt_BillCheckFlowStatus(HBillInterID, sBillNo, HBillTypeID, HCheckFlowID, txtHCheckNote.Text.Trim(), HBillName);
            }
            else if (sStatus == 2)
            {
                ClsPub.HCheckStatus = ClsPub.Xt_BillCheckFlowStatusback(HBillInterID, sBillNo, HBillTypeID, HCheckFlowID, HBillName);
            }
            // This runs for every sStatus. With 0 or any other value, the button only closes the
            // form and HCheckStatus keeps its earlier value.
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}

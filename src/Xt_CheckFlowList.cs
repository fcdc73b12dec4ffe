/*
 * Shows rows from an approval-flow view in grdMain, with a totals row in grdSum, and opens, adds
 * or deletes single records. After load, timer2 (enabled in the designer) fires once and opens the
 * query dialog; if the dialog returns "OK", timer1 is enabled, and its tick rebuilds the grid
 * layout and calls Display. Display builds the SQL either from the dialog's SqlStr or from
 * sDlgWhere, binds the result, then draws row lines and recomputes totals. Reload requests from
 * the refresh button and the post-edit prompt also go through timer1. frmCondition is shared
 * state: Display and GraphLine read its frozen-column box and completion combo.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DBUtility
{
    public partial class Xt_CheckFlowList : Form
    {
        /// <summary>
        /// Passed to the query dialog and used as the table name for the returned DataSet; the
        /// sDlgWhere branch of Display writes the same view name directly into its SQL.
        /// </summary>
        private const string ViewName = "h_v_Xt_CheckFlowList";
        private const string ModCaption = "审批流单查询"; //'模块名称
        /// <summary>
        /// When non-empty, Display ignores the dialog's SqlStr and appends this text right after
        /// "Where 1=1" and sWhere1, so it must begin with a connective such as " and ".
        /// </summary>
        public string sDlgWhere = "";

        /// <summary>
        /// Replaced each time the query dialog opens, so Display always reads the most recent
        /// conditions.
        /// </summary>
        public frmBillQueryCondition_New frmCondition;
        ClsXt_CheckFlowMain oBill = new ClsXt_CheckFlowMain();

        public Xt_CheckFlow oFrm;
        /// <summary>
        /// Linked to grdMain and grdSum in the Load handler; Total relies on that link.
        /// </summary>
        Pub_Class.ClsGridListSum oSumGrid = new Pub_Class.ClsGridListSum();

        public Xt_CheckFlowList()
        {
            InitializeComponent();
        }

        private void initGrid()
        {
            Xt_BaseBillFun.initGridList(this.grdMain, this.Name);
        }

        private void Display()
        {
            SQLHelper.ClsCN oSpHelper = new SQLHelper.ClsCN();
            string sSqlStr = "";
            string sWhere1 = "";
            DataSet oDataSet;

            // sWhere1 is appended in both branches below.
            Xt_BaseBillFun.Sub_SQLWhere(ref sWhere1);
            if (sDlgWhere == "")
            {
                // An empty SqlStr leaves the grid as it is and stops before any query runs.
                if (frmCondition.SqlStr.Trim().Length == 0) return;
                sSqlStr = frmCondition.SqlStr + sWhere1 + " order by  流程名称 ";
            }
            else
            {                
                sSqlStr = "Select * from h_v_Xt_CheckFlowList Where 1=1 " + sWhere1 + sDlgWhere + " order by 流程名称 ";
            }

            // A null result means the query failed; the message then includes the error text
            // returned in sExeReturnInfo.
            oDataSet = oSpHelper.RunProcReturn(sSqlStr, ViewName, ref Pub_Class.ClsPub.sExeReturnInfo);

            if (oDataSet == null)
            {                
                MessageBox.Show("没有返回任何结果,请在过滤框中点击【恢复】按钮,尝试再次查询！" + Pub_Class.ClsPub.sExeReturnInfo);
                return;
            }
            // Frozen columns are released before the new source is bound; DisplayGrid then freezes
            // the count entered in txtFrozenCol.
            Xt_BaseBillFun.CancelFrozenCol(grdMain);
            grdMain.DataSource = oDataSet.Tables[0].DefaultView;

            String s = "";
            // The totals columns come back as one comma-separated string, for example "a,b", which
            // is split into {"a","b"} for BuildTotalCols.
            s = Gy_BaseFun.GetTotalCols(oDataSet);
            String[] strs;

            strs = s.Split(Convert.ToChar(","));

            oSumGrid.BuildTotalCols(strs);

            int iLen = Pub_Class.ClsPub.isInt(frmCondition.txtFrozenCol.Text);
            string sCmb = frmCondition.cmbHComplete.Text;
            Xt_BaseBillFun.DisplayGrid(grdMain, this.Name, sCmb, iLen);

            GraphLine();
            Total();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Turned off first so each enable produces exactly one reload.
            timer1.Enabled = false;
            this.initGrid();
            this.Display();
        }

        private void tc_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void sx_Click(object sender, EventArgs e)
        {
            timer1.Enabled = true;
        }

        private void dj_Click(object sender, EventArgs e)
        {
            this.Sub_ShowBill();
        }        

        private void Sub_ShowBill()
        {
            long iInterid = 0;
            if (grdMain.CurrentRow == null)
                return;
            // The record id is read from the hmainid column of the current row; a value of 0 stops
            // the method without opening anything.
            iInterid = Pub_Class.ClsPub.isLong(grdMain.Rows[grdMain.CurrentRow.Index].Cells[Fun_GetCol("hmainid")].Value);
            if (iInterid == 0)
                return;

            ClsXt_CheckFlowMain voBill = new ClsXt_CheckFlowMain();
            // The record is loaded again by id and shown read-only in browse mode; a refresh is
            // offered only if the editor reports BillChange.
            if (voBill.ShowBill(iInterid, ref Pub_Class.ClsPub.sExeReturnInfo) == true)
            {
                oFrm = new Xt_CheckFlow();
                oFrm.BillStatus = Pub_Class.ClsPub.Enum_BillStatus.BillBrowser;
                oFrm.BillOld = voBill;
                oFrm.ShowDialog();
                if (oFrm.BillChange == true)
                {
                    if (MessageBox.Show("单据列表已经发生变化,是否刷新", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        timer1.Enabled = true;
                    }
                }
                oFrm.Dispose();
            }
            else
            {                
                MessageBox.Show("单据未找到", "提示");
            }

            voBill = null;
        }

        private int Fun_GetCol(string sCol)
        {
            return Xt_BaseBillFun.Fun_GetCol(sCol, grdMain);
        }
       

        private void Xt_CheckFlowList_Load(object sender, EventArgs e)
        {
            this.frmCondition = new frmBillQueryCondition_New();
            this.Text = ModCaption;
            this.lblCaption.Text = ModCaption;
            oSumGrid.ogrdMain = grdMain;
            oSumGrid.oGridsum = grdSum;

            this.initGrid();
        }

        private void grdMain_DblClick(object sender, EventArgs e)
        {
            this.Sub_ShowBill();
        }

        private void cx_Click(object sender, EventArgs e)
        {
            // Tag is cleared so only a dialog that sets "OK" triggers Display; cancelling keeps
            // the current rows.
            frmCondition = new frmBillQueryCondition_New();
            frmCondition.Tag = "";
            frmCondition.ViewName = ViewName;
            frmCondition.ModName = this.Name;
            frmCondition.ShowDialog();
            if (frmCondition.Tag.ToString() == "OK")
            {
                this.Display();
            }
        }

        private void xz_Click(object sender, EventArgs e)
        {
            // A blank editor is opened for a new record; the list is not reloaded when it closes.
            oFrm = new Xt_CheckFlow();
            oFrm.ShowDialog();
            oFrm.Dispose();
        }

        private void sc_Click(object sender, EventArgs e)
        {
            this.Sub_DeleteBill();
        }

        private void Sub_DeleteBill()
        {
            long iInterid = 0;
            if (grdMain.CurrentRow == null)
                return;
            iInterid = Pub_Class.ClsPub.isLong(grdMain.Rows[grdMain.CurrentRow.Index].Cells[Fun_GetCol("hmainid")].Value);
            if (iInterid == 0)
                return;

            ClsXt_CheckFlowMain voBill = new ClsXt_CheckFlowMain();
            if (voBill.ShowBill(iInterid, ref Pub_Class.ClsPub.sExeReturnInfo) == true)
            {
                if (MessageBox.Show("确定要删除当前单据？", "提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Deletes by the HInterID that ShowBill loaded. On failure the error is shown
                    // and the grid is left unchanged. On success Display runs directly, not
                    // through timer1.
                    if (!voBill.DeleteBill(voBill.HInterID, ref Pub_Class.ClsPub.sExeReturnInfo))
                    {
                        MessageBox.Show(Pub_Class.ClsPub.sExeReturnInfo, "提示");
                        return;
                    }
                    this.Display();
                }
            }
            else
            {
                MessageBox.Show("单据未找到", "提示");
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // Turned off at once, so the startup query dialog appears only on the first tick.
            timer2.Enabled = false;
            this.frmCondition = new frmBillQueryCondition_New();
            frmCondition.Tag = "";
            frmCondition.ViewName = ViewName;
            frmCondition.ModName = this.Name;
            frmCondition.ShowDialog();
            if (frmCondition.Tag.ToString() == "OK")
            {
                this.timer1.Enabled = true;
            }
        }

        private void yl_Click(object sender, EventArgs e)
        {
        }

        private void bclk_Click(object sender, EventArgs e)
        {
            Xt_BaseBillFun.SaveGrid(this.grdMain, this.Name);
        }

        private void mrlk_Click(object sender, EventArgs e)
        {
            Xt_BaseBillFun.DefaultGridView(this.grdMain, this.Name);
        }

        private void GraphLine()
        {
            // The column indexes of hmainid and hsubid tell GraphLine how to compare rows,
            // together with the completion filter text.
            int iInterId = Fun_GetCol("hmainid");
            int iEntryId = Fun_GetCol("hsubid");
            string sCmb = frmCondition.cmbHComplete.Text;
            long iOutInterId = 0;
            Xt_BaseBillFun.GraphLine(this.grdMain, iInterId, iEntryId, sCmb, ref iOutInterId);
        }

        /// <summary>
        /// 合计
        /// </summary>
        private void Total()
        {
            // With no rows or no columns there is nothing to total; otherwise the sum grid is laid
            // out again before the totals are computed.
            if (grdMain.Rows.Count == 0 || grdMain.ColumnCount == 0)
            {
                return;
            }
            else
            {
                oSumGrid.SetGridsum();
                oSumGrid.Total();
            }
        }

        private void grdMain_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Totals are recomputed after every mouse release on a cell.
            Total();

        }

        private void grdMain_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Rerunning Total after a width change lets SetGridsum lay out grdSum again against
            // the new column widths.
            Total();
        }

        private void grdMain_DoubleClick(object sender, EventArgs e)
        {
            Sub_ShowBill();
        }

        private void GraphicsGrid()
        {
            Xt_BaseBillFun.GraphicsGrid(this.grdMain);
        }

        private void grdMain_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every repaint of grdMain, so the drawing in GraphicsGrid is redone on each
            // paint.
            GraphicsGrid();
        }
    }
}

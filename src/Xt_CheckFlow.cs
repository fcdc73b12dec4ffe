/*
 * Runs an approval-flow bill editor: a header with name, bill type, department and remark, a grid
 * of approval steps, and a footer of audit labels, all driven by the BillStatus field. Toolbar
 * handlers call the Sub_ routines, which change BillStatus and then call Sub_OperStatus to set
 * buttons and inputs for browse, add or edit mode; grdStatus follows that mode and gates the grid
 * handlers. Data moves between the controls and two ClsXt_CheckFlowMain objects: Sub_ShowBill
 * fills the form from BillOld, and Sub_SaveBill builds a fresh BillNew from the form and adds or
 * modifies it. oSumGrid ties grdMain to the grdSum footer grid and must be wired in Load before
 * the one-shot timer tick shows a bill or starts a new one. Column widths are saved and restored
 * per form name through Xt_BaseBillFun.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;

using Pub_Class;
using Pub_Control;

namespace DBUtility
{
    public partial class Xt_CheckFlow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only builds the controls; loading a bill waits for Load and the first timer tick.
        /// </summary>
        public Xt_CheckFlow()
        {
            InitializeComponent();
        }

        

        /// <summary>
        /// Recomputes the footer totals through oSumGrid, which must already point at grdMain and
        /// grdSum from Load.
        /// </summary>
        private void Total()
        {
            oSumGrid.Total();
        }

        /// <summary>
        /// Blanks the header and audit footer and rebuilds the grid; Sub_AddBill and Sub_ShowBill
        /// both call it before writing their own values, so anything set before this call is lost.
        /// </summary>
        public void Sub_ClearBill()
        {
            // Only direct children of gbUp are reset, and their Tag values stay, except the bill
            // type's, which follows its blanked text. A ComboBox added here must have at least one
            // item, or setting SelectedIndex to 0 throws.
            foreach (System.Windows.Forms.Control oT in gbUp.Controls)
            {
                switch (oT.GetType().Name)
                {
                    case "ListBox":
                        ((System.Windows.Forms.ListBox)oT).Items.Clear();
                        break;
                    case "CheckBox":
                        ((System.Windows.Forms.CheckBox)oT).Checked = false;
                        break;
                    case "RadioButton":
                        break;
                    case "ComboBox":
                        ((System.Windows.Forms.ComboBox)oT).SelectedIndex = 0;
                        break;
                    case "TextBox":
                        ((System.Windows.Forms.TextBox)oT).Text = "";
                        break;
                    case "DateTimePicker":
                        ((System.Windows.Forms.DateTimePicker)oT).Value = System.DateTime.Today;
                        break;
                }
            }

            txtHBillTypeID.Tag = "";
            // The maker label shows the current user even when a stored bill is about to be
            // loaded; the other audit labels are blanked.
            txtHMaker.Text = ClsPub.CurUserName;
            txtHMakeDate.Text = "";

            txtHChecker.Text = "";
            txtHCheckDate.Text = "";

            txtHCloseMan.Text = "";
            txtHCloseDate.Text = "";

            txtHDeleteMan.Text = "";
            txtHDeleteDate.Text = "";

            txtHUpDater.Text = "";
            txtHUpDateDate.Text = "";
            // Ends with initGrid, so columns, headers and checkbox cells are set up again on every
            // clear.
            initGrid();
        }

        /// <summary>
        /// Switches to edit mode for the loaded bill; Sub_OperStatus re-enables the header group
        /// first, and only then is the name box disabled, so the name stays fixed during an edit
        /// while other header fields can change.
        /// </summary>
        private void Sub_EditBill()
        {
            BillStatus = ClsPub.Enum_BillStatus.BillEdit;
            Sub_OperStatus();
            txtHUpDater.Text = ClsPub.CurUserName;
            txtHName.Enabled = false;
        }

        /// <summary>
        /// Asks for confirmation, then deletes by BillOld.HInterID; the failure reason comes back
        /// by reference in ClsPub.sExeReturnInfo.
        /// </summary>
        private void Sub_DeleteBill()
        {
            if (MessageBox.Show("确定要删除当前单据？", "提示", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
            {
                if (BillOld.DeleteBill(BillOld.HInterID, ref ClsPub.sExeReturnInfo) == false)
                {
                    MessageBox.Show("删除失败,原因:" + ClsPub.sExeReturnInfo, "提示");
                }
                else
                {
                    // BillChange is public and is set on each successful delete or save.
                    BillChange = true;
                    MessageBox.Show("删除成功", "提示");
                    // A fresh object replaces the deleted one; the form is cleared only when its
                    // HInterID reads 0, and the mode returns to browse either way.
                    BillOld = new ClsXt_CheckFlowMain();
                    if (BillOld.HInterID == 0)
                    {
                        Sub_ClearBill();
                    }
                    BillStatus = ClsPub.Enum_BillStatus.BillBrowser;
                    Sub_OperStatus();

                }
            }

        }
        #region 控件方法

        /// <summary>
        /// Stores the current grdMain column widths under this form's Name, the same call
        /// FormClosing makes.
        /// </summary>
        private void bclk_Click(object sender, EventArgs e)
        {
            Xt_BaseBillFun.SaveGrid(grdMain, this.Name);
        }

        /// <summary>
        /// Puts grdMain back to its default column widths for this form's Name.
        /// </summary>
        private void mrlk_Click(object sender, EventArgs e)
        {
            Xt_BaseBillFun.DefaultGridView(grdMain, this.Name);
        }

        private void grdMain_LeaveCell(object sender, EventArgs e)
        {
            oSumGrid.LeaveCell();
        }

        /// <summary>
        /// Acts only in add or edit mode; it realigns and re-totals the footer before checking the
        /// row recorded in oSumGrid.OldCell.
        /// </summary>
        private void grdMain_RowColChange(object sender, EventArgs e)
        {
            if (grdStatus == false) { return; }
            oSumGrid.SetGridsum();
            oSumGrid.Total();
            if (!CheckGridRow(oSumGrid.OldCell.Row))
            {

            }
        }

        /// <summary>
        /// Does nothing in browse mode; after the user confirms, unsaved changes are dropped by
        /// reloading through Sub_First, which shows the first stored bill or starts a new one when
        /// there is none.
        /// </summary>
        private void Sub_AbandonBill()
        {
            if (BillStatus == ClsPub.Enum_BillStatus.BillAdd || BillStatus == ClsPub.Enum_BillStatus.BillEdit)
            {
                if (MessageBox.Show("单据尚未保存,是否放弃？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    Sub_First();
                }
            }
        }

        private void Xt_CheckFlow_Paint(object sender, PaintEventArgs e)
        {
            // Lines are drawn with panel2's own Graphics, so the label positions are already
            // panel2 coordinates; txtHMaker at (71,13) sized 98 by 15 gets a line from (71,28) to
            // (169,28).
            Graphics g = panel2.CreateGraphics();
            Pen p1 = new Pen(Color.Gray);
            p1.Width = 1.0F;
            // Each line runs along the bottom edge of its label.
            g.DrawLine(p1, new Point(txtHMaker.Left, txtHMaker.Top + txtHMaker.Height), new Point(txtHMaker.Left + txtHMaker.Width, txtHMaker.Top + txtHMaker.Height));
            g.DrawLine(p1, new Point(txtHMakeDate.Left, txtHMakeDate.Top + txtHMakeDate.Height), new Point(txtHMakeDate.Left + txtHMakeDate.Width, txtHMakeDate.Top + txtHMakeDate.Height));

            g.DrawLine(p1, new Point(txtHChecker.Left, txtHChecker.Top + txtHChecker.Height), new Point(txtHChecker.Left + txtHChecker.Width, txtHChecker.Top + txtHChecker.Height));
            g.DrawLine(p1, new Point(txtHCheckDate.Left, txtHCheckDate.Top + txtHCheckDate.Height), new Point(txtHCheckDate.Left + txtHCheckDate.Width, txtHCheckDate.Top + txtHCheckDate.Height));

            g.DrawLine(p1, new Point(txtHCloseMan.Left, txtHCloseMan.Top + txtHCloseMan.Height), new Point(txtHCloseMan.Left + txtHCloseMan.Width, txtHCloseMan.Top + txtHCloseMan.Height));
            g.DrawLine(p1, new Point(txtHCloseDate.Left, txtHCloseDate.Top + txtHCloseDate.Height), new Point(txtHCloseDate.Left + txtHCloseDate.Width, txtHCloseDate.Top + txtHCloseDate.Height));

            g.DrawLine(p1, new Point(txtHDeleteMan.Left, txtHDeleteMan.Top + txtHDeleteMan.Height), new Point(txtHDeleteMan.Left + txtHDeleteMan.Width, txtHDeleteMan.Top + txtHDeleteMan.Height));
            g.DrawLine(p1, new Point(txtHDeleteDate.Left, txtHDeleteDate.Top + txtHDeleteDate.Height), new Point(txtHDeleteDate.Left + txtHDeleteDate.Width, txtHDeleteDate.Top + txtHDeleteDate.Height));

            g.DrawLine(p1, new Point(txtHUpDater.Left, txtHUpDater.Top + txtHUpDater.Height), new Point(txtHUpDater.Left + txtHUpDater.Width, txtHUpDater.Top + txtHUpDater.Height));
            g.DrawLine(p1, new Point(txtHUpDateDate.Left, txtHUpDateDate.Top + txtHUpDateDate.Height), new Point(txtHUpDateDate.Left + txtHUpDateDate.Width, txtHUpDateDate.Top + txtHUpDateDate.Height));
            // The pen and graphics are created on every paint, so both are released here.
            p1.Dispose();
            g.Dispose();
        }


        #endregion

        #region 单据界面处理

        private void Sub_ControlLocation()
        {


        }
        private void Xt_CheckFlow_Load(object sender, EventArgs e)
        {
            // This wiring must be in place before the timer tick uses oSumGrid.
            oSumGrid.NoCol = HSnoCol;
            oSumGrid.ogrdMain = grdMain;
            oSumGrid.oGridsum = grdSum;
            // ModCaption replaces the designer's window title and caption label text.
            this.Text = ModCaption;
            lblCaption.Text = ModCaption;
        }

        /// <summary>
        /// Loads the first stored bill into a fresh BillOld and shows it in browse mode; with no
        /// stored bill it starts a new one, leaving the form in add mode.
        /// </summary>
        private void Sub_First()
        {
            BillStatus = ClsPub.Enum_BillStatus.BillBrowser;
            BillOld = new ClsXt_CheckFlowMain();
            if (BillOld.GetFirstBill(ref ClsPub.sExeReturnInfo)) { Sub_ShowBill(); }
            else { Sub_AddBill(); }
        }

        /// <summary>
        /// Like Sub_First but for the last bill and with no fallback: when GetLastBill fails,
        /// BillOld is a fresh object and the controls keep what they showed.
        /// </summary>
        private void Sub_Last()
        {
            BillStatus = ClsPub.Enum_BillStatus.BillBrowser;
            BillOld = new ClsXt_CheckFlowMain();
            if (BillOld.GetLastBill(ref ClsPub.sExeReturnInfo)) { Sub_ShowBill(); }
        }


        private void xz_Click(object sender, EventArgs e)
        {
            Sub_AddBill();
        }



        private void xg_Click(object sender, EventArgs e)
        {
            Sub_EditBill();
        }

        private void sc_Click(object sender, EventArgs e)
        {
            Sub_DeleteBill();
        }



        private void bc_Click(object sender, EventArgs e)
        {
            Sub_SaveBill();
        }

        private void fq_Click(object sender, EventArgs e)
        {
            Sub_AbandonBill();
        }


        private void sz_Click(object sender, EventArgs e)
        {
            Sub_First();
        }

        private void mz_Click(object sender, EventArgs e)
        {
            Sub_Last();
        }

        private void tc_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Xt_CheckFlow_Resize(object sender, EventArgs e)
        {
            Sub_ControlLocation();
        }

        /// <summary>
        /// Switches header editability and the grid background together; disabling gbUp also greys
        /// out every header input inside it, while the grid handlers check grdStatus instead.
        /// </summary>
        private void Sub_LrtextStatus(bool TextEnabled)
        {
            if (TextEnabled == true)
            {
                gbUp.Enabled = true;
                grdMain.BackColor = ClsPub.EditColor;
            }
            else
            {
                gbUp.Enabled = false;
                grdMain.BackColor = ClsPub.ViewColor;
            }
        }

        /// <summary>
        /// Turns the shown bill into a new one: header fields and grid rows stay, a new bill code
        /// replaces the name, and audit labels restart with the current user and server date.
        /// Because BillStatus becomes add, Sub_SaveBill copies no HInterID, so saving stores a
        /// separate bill.
        /// </summary>
        private void Sub_CopyBill()
        {
            BillStatus = ClsPub.Enum_BillStatus.BillAdd;
            Sub_OperStatus();
            txtHName.Text = ClsPub.CreateBillCode(BillNew.MvarItemKey, ref ClsPub.sExeReturnInfo,true);
            txtHName.Enabled = true;
            txtHName.Focus();
            txtHMaker.Text = ClsPub.CurUserName;
            txtHMakeDate.Text = ClsPub.GetServerDate(-1);

            txtHChecker.Text = "";
            txtHCheckDate.Text = "";

            txtHCloseMan.Text = "";
            txtHCloseDate.Text = "";

            txtHDeleteMan.Text = "";
            txtHDeleteDate.Text = "";

            txtHUpDater.Text = "";
            txtHUpDateDate.Text = "";
        }

        private void fz_Click(object sender, EventArgs e)
        {
            Sub_CopyBill();
        }

        /// <summary>
        /// Disables itself first so this runs once after the form appears; the designer enables it
        /// with the default 100 ms interval. BillStatus, which is public and not set by Load,
        /// decides between showing BillOld and starting a new bill.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            Sub_ControlLocation();
            if (BillStatus == ClsPub.Enum_BillStatus.BillBrowser) { Sub_ShowBill(); }
            else { Sub_AddBill(); }
            oSumGrid.SetGridsum();
        }

        /// <summary>
        /// Every close saves the column widths, whether or not the bill was saved; BillStatus is
        /// set to add just before that call.
        /// </summary>
        private void Xt_CheckFlow_FormClosing(object sender, FormClosingEventArgs e)
        {
            BillStatus = ClsPub.Enum_BillStatus.BillAdd;
            Xt_BaseBillFun.SaveGrid(grdMain, this.Name);
        }
        #endregion
        #region 表单操作
        /// <summary>
        /// Replaces both bill objects, enters add mode and clears the form; the new code is written
        /// only after Sub_ClearBill, which would otherwise blank txtHName again.
        /// </summary>
        private void Sub_AddBill()
        {
            BillNew = new ClsXt_CheckFlowMain();
            BillOld = new ClsXt_CheckFlowMain();
            BillStatus = ClsPub.Enum_BillStatus.BillAdd;
            Sub_OperStatus();
            Sub_ClearBill();
            txtHName.Text = ClsPub.CreateBillCode(BillNew.MvarItemKey, ref ClsPub.sExeReturnInfo,true);
            txtHName.Enabled = true;
            txtHName.Focus();

        }
        /// <summary>
        /// Maps BillStatus to toolbar, header and grid state; callers change BillStatus first and
        /// then call this. In browse mode the picture follows the audit labels: a blank checker
        /// shows none, a checker without a closer shows Checked.jpg, a closer shows Closed.jpg, and
        /// a deleter overrides these with Deleted.jpg and turns off the editing buttons.
        /// </summary>
        public void Sub_OperStatus()
        {
            // The image shown before is released, so its file is no longer locked.
            if (pic1.Image != null) pic1.Image.Dispose();
            switch (BillStatus)
            {
                case ClsPub.Enum_BillStatus.BillBrowser:
                    yl.Enabled = true;
                    xz.Enabled = true;
                    xg.Enabled = true;
                    sc.Enabled = true;
                    AddRow.Enabled = false;
                    DelRow.Enabled = false;
                    bc.Enabled = false;
                    fq.Enabled = false;
                    tc.Enabled = true;
                    fz.Enabled = true;
                    if (this.txtHChecker.Text.Trim() == "")
                    {
                        xg.Enabled = true;
                        sc.Enabled = true;
                        pic1.Visible = false;
                        pic1.Image = null;
                    }
                    else if (this.txtHCloseMan.Text.Trim() == "" && this.txtHChecker.Text.Trim() != "")
                    {
                        xg.Enabled = false;
                        sc.Enabled = false;
                        pic1.Visible = true;
                        // Image.FromFile throws FileNotFoundException when the picture is missing
                        // under AppPath/Pic. It keeps the file locked until the image is disposed.
                        pic1.Image = System.Drawing.Image.FromFile(ClsPub.AppPath + @"/Pic/Checked.jpg");

                    }
                    else
                    {
                        xg.Enabled = false;
                        sc.Enabled = false;
                        pic1.Visible = true;
                        pic1.Image = System.Drawing.Image.FromFile(ClsPub.AppPath + @"/Pic/Closed.jpg");

                    }
                    if (this.txtHDeleteMan.Text.Trim() == "")
                    {
                    }
                    else
                    {
                        xg.Enabled = false;
                        sc.Enabled = false;
                        AddRow.Enabled = false;
                        DelRow.Enabled = false;
                        bc.Enabled = false;
                        fq.Enabled = false;
                        pic1.Visible = true;
                        // The picture loaded just above is released before Deleted.jpg replaces
                        // it.
                        if (pic1.Image != null) pic1.Image.Dispose();
                        pic1.Image = System.Drawing.Image.FromFile(ClsPub.AppPath + @"/Pic/Deleted.jpg");

                    }
                    Sub_LrtextStatus(false);
                    // With grdStatus false, the grid handlers that test it return at once while
                    // browsing.
                    grdStatus = false;
                    break;
                // Add and edit set the same controls; they differ only in how Sub_SaveBill stores
                // the bill and what follows a save.
                case ClsPub.Enum_BillStatus.BillAdd:
                    yl.Enabled = false;
                    xz.Enabled = false;
                    xg.Enabled = false;
                    sc.Enabled = false;
                    AddRow.Enabled = true;
                    DelRow.Enabled = true;
                    bc.Enabled = true;
                    fq.Enabled = true;
                    tc.Enabled = true;
                    Sub_LrtextStatus(true);
                    grdStatus = true;
                    fz.Enabled = false;
                    pic1.Visible = false;
                    pic1.Image = null;
                    break;
                case ClsPub.Enum_BillStatus.BillEdit:
                    yl.Enabled = false;
                    xz.Enabled = false;
                    xg.Enabled = false;
                    sc.Enabled = false;
                    AddRow.Enabled = true;
                    DelRow.Enabled = true;
                    bc.Enabled = true;
                    fq.Enabled = true;
                    tc.Enabled = true;
                    Sub_LrtextStatus(true);
                    grdStatus = true;
                    fz.Enabled = false;
                    pic1.Visible = false;
                    pic1.Image = null;
                    break;

            }
        }
        /// <summary>
        /// Reloads BillOld by its HInterID and writes it into the form; on failure only the message
        /// is shown and the controls keep their previous content.
        /// </summary>
        public void Sub_ShowBill()
        {
            ClsXt_BillTypeHlp oBillType = new ClsXt_BillTypeHlp();
            if (BillOld.ShowBill(BillOld.HInterID, ref ClsPub.sExeReturnInfo) == false) { MessageBox.Show(ClsPub.sExeReturnInfo, "提示"); }
            else
            {
                // Clearing resets the audit labels, and this method fills none of them back in, so
                // Sub_OperStatus at the end sees a blank checker, closer and deleter and leaves
                // modify and delete enabled with no picture.
                Sub_ClearBill();

                txtHRemark.Text = BillOld.HRemark;
                txtHName.Text = BillOld.HName;
                if (BillOld.HStandard) chkHStandard.Checked = true; else chkHStandard.Checked = false;
                // The bill type is looked up by number, and Tag holds that number, which is what
                // HBillTypeID gets on save. If the lookup fails, both stay blank from clearing.
                if(oBillType.GetInfoByNumber(BillOld.HBillTypeID))
                { txtHBillTypeID.Tag= oBillType.HNumber.Trim();
                   txtHBillTypeID.Text = oBillType.HName;
                }
                else 
                {
                    txtHBillTypeID.Text ="";
                }

                // One helper serves every row; each lookup overwrites its fields.
                ClsXt_CheckItemHlp oCheckItemHlp = new ClsXt_CheckItemHlp();
                int i = 0;
                foreach (ClsXt_CheckFlowSub oSub in BillOld.DetailColl)
                {
                    // A row is added whenever the index reaches the last row: with 3 rows, items 0
                    // and 1 fit, item 2 adds a fourth row, item 3 a fifth, so one spare row stays
                    // below the last filled one.
                    if (i >= grdMain.RowCount - 1) { grdMain.Rows.Add(); }
                    grdMain.Rows[i].Cells[HTagCol].Value = "*";
                    grdMain.Rows[i].Cells[HSnoCol].Value = oSub.HSno.ToString();
                    grdMain.Rows[i].Cells[HFlowNoCol].Value = oSub.HFlowNo.ToString();
                    grdMain.Rows[i].Cells[HCheckItemIDCol].Value = oSub.HCheckItemID.ToString();
                    // Number and name come from a lookup by the stored ID; when it fails both
                    // cells are blank while the ID cell still holds the stored value.
                    if (oCheckItemHlp.GetInfoByID(oSub.HCheckItemID))
                    {
                        grdMain.Rows[i].Cells[HCheckItemNameCol].Value = oCheckItemHlp.HName;
                        grdMain.Rows[i].Cells[HCheckItemNumberCol].Value = oCheckItemHlp.HNumber;
                    }
                    else
                    {
                        grdMain.Rows[i].Cells[HCheckItemNameCol].Value = "";
                        grdMain.Rows[i].Cells[HCheckItemNumberCol].Value = "";
                    }

                    grdMain.Rows[i].Cells[HJumpFlagCol].Value = oSub.HJumpFlag;
                    grdMain.Rows[i].Cells[HMakerSelfCol].Value = oSub.HMakerSelf;
                    grdMain.Rows[i].Cells[HCheckManCol].Value = oSub.HCheckMan;
                    i = i + 1;

                }
                // The footer is realigned and totalled only after every row is written, and
                // Sub_OperStatus runs last so buttons follow the just-cleared audit labels.
                Xt_BaseBillFun.SetSumGrid(oSumGrid);
                Total();
                Sub_OperStatus();


            }
        }

        private bool Sub_AllowSave()
        {
            return true;
        }

        /// <summary>
        /// Builds a new BillNew from the form, then adds it in add mode or modifies the record with
        /// BillOld's HInterID in edit mode; returns whether the store succeeded.
        /// </summary>
        private bool Sub_SaveBill()
        {
            ClsXt_CheckFlowSub oSub = new ClsXt_CheckFlowSub();
            BillNew = new ClsXt_CheckFlowMain();
            if (!Sub_AllowSave()) return false;
            if (BillStatus == ClsPub.Enum_BillStatus.BillEdit) { BillNew.HInterID = BillOld.HInterID; }
            // Tag is set only by the bill type picker or by Sub_ShowBill. It starts as "" in the
            // designer and clearing the bill blanks it, so a bill saved with no type picked gets a
            // blank type.
            BillNew.HBillTypeID = txtHBillTypeID.Tag.ToString();
            BillNew.HRemark = txtHRemark.Text.Trim();
            BillNew.HName = txtHName.Text.Trim();
            BillNew.HStandard = ClsPub.isBool(chkHStandard.Checked);
            // The department comes from the Tag, not the visible text; the designer sets it to "0"
            // and Sub_ClearBill leaves Tags as they are.
            BillNew.HDeptID = ClsPub.isLong(txtHDeptID.Tag.ToString());
            BillNew.DetailColl = new List<ClsXt_CheckFlowSub>();
            // Every grid row is scanned, and a row is stored only when its flow number cell is
            // non-empty; HEntryID takes the grid index, so with rows 0 and 2 filled and row 1
            // blank the entries get 0 and 2.
            for (int i = 0; i <= grdMain.RowCount - 1; i++)
            {
                if (ClsPub.isStrNull(grdMain.Rows[i].Cells[HFlowNoCol].Value) != "")
                {
                    ClsXt_CheckFlowSub oSubIn = new ClsXt_CheckFlowSub();
                    oSubIn.HEntryID = i;
                    oSubIn.HSno = ClsPub.isInt(grdMain.Rows[i].Cells[HSnoCol].Value);
                    oSubIn.HFlowNo = ClsPub.isInt(grdMain.Rows[i].Cells[HFlowNoCol].Value);
                    oSubIn.HCheckItemID = ClsPub.isLong(grdMain.Rows[i].Cells[HCheckItemIDCol].Value);
                    oSubIn.HJumpFlag = ClsPub .GridToBool( grdMain.Rows[i].Cells[HJumpFlagCol].Value);
                    oSubIn.HMakerSelf = ClsPub.GridToBool( grdMain.Rows[i].Cells[HMakerSelfCol].Value);
                    oSubIn.HCheckMan = ClsPub.isStrNull(grdMain.Rows[i].Cells[HCheckManCol].Value);
                    BillNew.DetailColl.Add(oSubIn);
                }
            }

            bool bol;
            if (BillStatus == ClsPub.Enum_BillStatus.BillAdd)
            { bol = BillNew.AddBill(ref ClsPub.sExeReturnInfo); }
            else
            { bol = BillNew.ModifyBill(BillNew.HInterID, ref ClsPub.sExeReturnInfo); }

            if (bol)
            {
                BillChange = true;

                MessageBox.Show("单据存盘完毕!单据号:" + txtHName.Text.Trim(), "提示");
                // After adding, the form moves straight to a new blank bill with a fresh code;
                // after editing it stays on the same bill in browse mode.
                if (BillStatus == ClsPub.Enum_BillStatus.BillAdd) { Sub_AddBill(); }
                else if (BillStatus == ClsPub.Enum_BillStatus.BillEdit) { BillStatus = ClsPub.Enum_BillStatus.BillBrowser; }
                Sub_OperStatus();
                return true;
            }
            else
            {
                 MessageBox.Show("保存失败!原因:" + ClsPub.sExeReturnInfo, "提示");
                return false;
            }

        }
        #endregion
        #region 明细表
        #region 初始化明细
        /// <summary>
        /// Sets nine columns, HTagCol 0 through HCheckManCol 8, lets initGridFst apply this form's
        /// layout, then names the headers and hides the tag column that Sub_ShowBill marks with
        /// "*".
        /// </summary>
        private void initGrid()
        {

            grdMain.ColumnCount = HCheckManCol + 1;
            Xt_BaseBillFun.initGridFst(grdMain, this.Name);

            
            grdMain.Columns[HSnoCol].HeaderText = "序号";
            grdMain.Columns[HFlowNoCol].HeaderText = "流程号";
            grdMain.Columns[HCheckItemIDCol].HeaderText = "审批项目ID";
            grdMain.Columns[HCheckItemNumberCol].HeaderText = "审批项目代码";
            grdMain.Columns[HCheckItemNameCol].HeaderText = "审批项目名称";
            grdMain.Columns[HJumpFlagCol].HeaderText = "是否允许跳过";
            grdMain.Columns[HMakerSelfCol].HeaderText = "制单人自己";
            grdMain.Columns[HCheckManCol].HeaderText = "审核人";
            
            
            grdMain.Columns[HTagCol].Visible = false;
            //'*******初始化表尾和不整数列******************
            string sSumType, sSumType1;
            // The column constants are joined with commas, giving "4,2,7,8,6"; the second list
            // passed to initGridLast is empty.
            sSumType = HCheckItemNumberCol + "," + HFlowNoCol + "," + HMakerSelfCol + "," + HCheckManCol + "," + HJumpFlagCol;
            sSumType1 = "";
            Xt_BaseBillFun.initGridLast(sSumType, sSumType1, oSumGrid);

            // Each existing row gets its own pair of two-state checkbox cells, both starting at 0,
            // for the jump flag and maker-self columns.
            DataGridViewCheckBoxCell dgvCheckBoxCell;
            DataGridViewCheckBoxCell dgvCheckBoxCell1;
            for (int i = 0; i < grdMain.Rows.Count; i++)
            {
                dgvCheckBoxCell = new DataGridViewCheckBoxCell();
                dgvCheckBoxCell1 = new DataGridViewCheckBoxCell();

                dgvCheckBoxCell.ThreeState = false;
                dgvCheckBoxCell.Value = 0;
                dgvCheckBoxCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                dgvCheckBoxCell1.ThreeState = false;
                dgvCheckBoxCell1.Value = 0;
                dgvCheckBoxCell1.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Only rows that exist at this moment get checkbox cells; rows added later take the
                // column's own text cell template.
                grdMain.Rows[i].Cells[HJumpFlagCol] = dgvCheckBoxCell;
                grdMain.Rows[i].Cells[HMakerSelfCol] = dgvCheckBoxCell1;
                // Mono's cell indexer inserts instead of replacing: drop the old cells it pushed on.
                while (grdMain.Rows[i].Cells.Count > grdMain.ColumnCount) grdMain.Rows[i].Cells.RemoveAt(HCheckManCol);

            }
        }
        /// <summary>
        /// CellEndEdit, the only caller here, passes sTag 0, so the method returns at once.
        /// </summary>
        private void RowCount(int sRow, int sTag)
        {

            if (sTag == 0) { return; }

            double dpiece = 0;
         
        }

        /// <summary>
        /// Row insertion and removal are left to oSumGrid, which works on grdMain as wired in Load.
        /// </summary>
        private void AddRow_Click(object sender, EventArgs e)
        {
            oSumGrid.Sub_AddRow();
        }

        private void DelRow_Click(object sender, EventArgs e)
        {
            oSumGrid.Sub_DelRow();
        }

        #region 表体方法

        public bool CheckGridCell(Cell oCell)
        {
            int iRow = oCell.Row;
            int iCol = oCell.Col;

            return true;
        }

        /// <summary>
        /// A row counts as empty when its sequence number reads as 0 through isLong, whatever the
        /// other cells hold.
        /// </summary>
        private bool IsNullRow(int Row)
        {
            if (ClsPub.isLong(grdMain.Rows[Row].Cells[HSnoCol].Value) == 0) { return true; }
            return false;
        }

        private bool CheckGridRow(int Row)
        {
            Cell oCell = new Cell();

            int Col = 0;

            return true;
        }

        /// <summary>
        /// Handles keys from the grid's text editor in add or edit mode; it marks oSumGrid as
        /// editing before looking at the key, and F6 falls through with no action.
        /// </summary>
        private void Sub_GridKey(int sKeyCode, int sRow, int sCol, System.Windows.Forms.DataGridViewTextBoxEditingControl oEdit)
        {
            ClsXt_CheckItemHlp oCheckItemHlp = new ClsXt_CheckItemHlp();
            if (grdStatus == false) { return; }
            oSumGrid.EditStatus = true;

            switch (sKeyCode)
            {
                // F7 opens the check item picker only from the item number column; cancelling the
                // picker resets the ID to "0" and blanks the number and name.
                case (int)Keys.F7:
                    if (sCol != HCheckItemNumberCol) { return; }
                    oCheckItemHlp.WherePart = "";
                    if (oCheckItemHlp.RefreshView(""))
                    {
                        grdMain.Rows[sRow].Cells[HCheckItemIDCol].Value = oCheckItemHlp.HItemID.ToString();
                        grdMain.Rows[sRow].Cells[HCheckItemNumberCol].Value = oCheckItemHlp.HNumber;
                        grdMain.Rows[sRow].Cells[HCheckItemNameCol].Value = oCheckItemHlp.HName;
                    }
                    else
                    {
                        grdMain.Rows[sRow].Cells[HCheckItemIDCol].Value = "0";
                        grdMain.Rows[sRow].Cells[HCheckItemNumberCol].Value = "";
                        grdMain.Rows[sRow].Cells[HCheckItemNameCol].Value = "";
                    }
                    break;

                case (int)Keys.F6:
                    break;

            }

        }

        #endregion
        #endregion
        #endregion
        #region 单据上查询

        private void cmdSourceBillNo_Click(object sender, EventArgs e)
        {

        }
        private void FillSelectData(List<BillSelect_A3> oList)
        {

        }
        private void Sub_WriteInForm(DataTable oTable, int i)
        {

        }
        #endregion
        #region 控件事件
        #region 表头控件

        private void gbUp_Enter(object sender, EventArgs e)
        {

        }



        #endregion
        #region HelpF7
        /// <summary>
        /// Opens the bill type picker; on a pick the name is shown and the number goes into Tag for
        /// Sub_SaveBill. On cancel only the text is blanked, so Tag keeps any earlier number and a
        /// save still sends it.
        /// </summary>
        private void cmdHBillTypeID_Click(object sender, EventArgs e)
        {
            ClsXt_BillTypeHlp oHlp = new ClsXt_BillTypeHlp();
            if (oHlp.RefreshView(""))
            {
                txtHBillTypeID.Text = oHlp.HName;
                txtHBillTypeID.Tag = oHlp.HNumber;
            }
            else
            {
                txtHBillTypeID.Text = "";

            }
        }

      

        private void cmdHDeptID_Click(object sender, EventArgs e)
        {
        }
             
        #endregion
        #region 表体grd事件


        /// <summary>
        /// The edit is cancelled whenever AllowEdit returns true for the current column, given
        /// grdStatus and oSumGrid; grdMain is also ReadOnly in the designer.
        /// </summary>
        private void grdMain_CellBeginEdit(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            int iCol = grdMain.CurrentCell.ColumnIndex;
            if (Xt_BaseBillFun.AllowEdit(grdStatus, oSumGrid, iCol)) { e.Cancel = true; return; }
        }
        /// <summary>
        /// After each edit the footer is realigned and the KeyDown hook from EditingControlShowing
        /// is removed; DataGridView reuses its editing control, so without this every edit would
        /// add one more handler and Sub_GridKey would run once per subscription.
        /// </summary>
        private void grdMain_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            Xt_BaseBillFun.SetSumGrid(oSumGrid);


            RowCount(e.RowIndex, 0);


            if (EditingControl != null)
            {
                EditingControl.KeyDown -= new KeyEventHandler(EditingControl_KeyDown);
                EditingControl = null;
            }

        }


        /// <summary>
        /// Only in add or edit mode: realigns the footer, then checks the row recorded in
        /// oSumGrid.OldCell.
        /// </summary>
        private void grdMain_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (grdStatus == false) { return; }
            Xt_BaseBillFun.SetSumGrid(oSumGrid);
            if (!CheckGridRow(oSumGrid.OldCell.Row))
            {

            }
        }

        /// <summary>
        /// Width, row header width and scroll changes all realign the footer through SetSumGrid;
        /// scrolling also redisplays the current row.
        /// </summary>
        private void grdMain_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            Xt_BaseBillFun.SetSumGrid(oSumGrid);
        }




        /// <summary>
        /// Only text box editors are hooked, and only while a cell is current; the reference is
        /// kept in EditingControl so CellEndEdit can unhook it.
        /// </summary>
        private void grdMain_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (grdMain.CurrentCell != null)
                if (e.Control is DataGridViewTextBoxEditingControl)
                {
                    EditingControl = (DataGridViewTextBoxEditingControl)e.Control;
                    EditingControl.KeyDown += new KeyEventHandler(EditingControl_KeyDown);
                }
        }

        /// <summary>
        /// Passes the raw key value with the current row and column; an editor is showing here, so
        /// the current row and cell are set.
        /// </summary>
        private void EditingControl_KeyDown(object sender, KeyEventArgs e)
        {
            Sub_GridKey(e.KeyValue, grdMain.CurrentRow.Index, grdMain.CurrentCell.ColumnIndex, EditingControl);
        }


        private void grdMain_RowHeadersWidthChanged(object sender, EventArgs e)
        {
            Xt_BaseBillFun.SetSumGrid(oSumGrid);
        }

        private void grdMain_Scroll(object sender, ScrollEventArgs e)
        {
            Xt_BaseBillFun.SetSumGrid(oSumGrid);
            oSumGrid.DisplayCurRow();

        }
        #endregion

        #endregion

       
    }
}

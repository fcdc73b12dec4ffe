/*
 * Runs SQL built from configurable fragments against a base-data table or view and shows the rows
 * in a modal lookup dialog. After the dialog closes, it copies the picked row's ID, number and
 * name into oModel, or into oModelList for multiple picks. Callers first set MvarItemKey,
 * MvarReportTitle and whichever fragment fields the chosen method reads. Each query is a plain
 * concatenation of those strings plus any filter the caller passes in. Every dialog grid is read
 * by position: column 0 is the hidden ID, 1 is the number and 2 is the name. An empty result or a
 * cancel returns false and leaves oModel as it was.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DBUtility
{
    public class ClsGy_Base_View : IDisposable
    {
        #region"对象变量"

        /// <summary>
        /// Used by GetDSByID and GetList; the Refresh methods each create a local helper instead.
        /// </summary>
        private Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();
        /// <summary>
        /// Result of the last single pick; each confirmed pick replaces it with a fresh instance.
        /// </summary>
        public ClsGy_Base_Model oModel = new ClsGy_Base_Model();
        /// <summary>
        /// RefreshViewMul clears this list and refills it, while RefreshViewForBig only appends to
        /// it.
        /// </summary>
        public List<ClsGy_Base_Model> oModelList = new List<ClsGy_Base_Model>();
        //标题名
        public string MvarReportTitle;
        //表名
        public string MvarItemKey;
        //条件
        public string WherePart;
        //SQL 生成
        public string SQLName; //SQLList
        public string SQLOrder; //SQLList
        public string SQLWhere; //SQLList

        /// <summary>
        /// Fragments for RefreshViewForNew, joined in the order name, where, caller filter, order.
        /// </summary>
        public string SQLNameForNew;
        public string SQLOrderForNew;
        public string SQLWhereForNew;
        /// <summary>
        /// Select-and-from text for RefreshViewByRelation, which appends its own where and order
        /// clauses, so this text must not contain them.
        /// </summary>
        public string SQLNameByRelation;

        /// <summary>
        /// View read by GetDSByID.
        /// </summary>
        public string ViewNameForWeb;

        /// <summary>
        /// Fragments for RefreshViewDownMenu, joined like the others around the caller's filter.
        /// </summary>
        public string SQLNameForDown;
        public string SQLOrderForDown;
        public string SQLWhereForDown;

        //资料弹出列表
        public string sBillView;
        /// <summary>
        /// The sBill fields are handed to the dialog opened by RefreshViewForBig; this class runs
        /// no query with them.
        /// </summary>
        public string sBillShowItem;
        public string sBillColName;
        public string sBillColNumber;
        public string sBillOrder;
        /// <summary>
        /// Select text for GetList, which appends the caller's clause and an order by HNumber, so
        /// it must not carry its own order by.
        /// </summary>
        public string SQLList;//列表SQL
        #endregion

        #region"构造函数"
        /// <summary>
        /// Only suppresses finalization; no field is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion

        #region"对内函数"
        public virtual bool RefreshView(string sLike)
        {
            try
            {
                Pub_Control.frmHlpInfo_View frm = new Pub_Control.frmHlpInfo_View();
                string SQLAll;
                // A plain join, so each fragment must carry its own spaces and keywords. For
                // example, SQLName "select HItemID,HNumber,HName from T", SQLWhere " where
                // HStopflag=0", sLike " and HNumber like 'A%'" and SQLOrder " order by HNumber"
                // form one statement. The select list must start with ID, number and name to match
                // the cell positions read below.
                SQLAll = SQLName + SQLWhere + sLike + SQLOrder;
                frm.sTitle = this.MvarReportTitle;
                frm.sBill = this.MvarItemKey;
                // WherePart only pre-fills the dialog's search box; it is not part of SQLAll.
                frm.txtFindInfo.Text = this.WherePart;
                System.Data.DataSet ds;
                Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();
                ds = oCN.RunProcReturn(SQLAll, MvarItemKey);
                // No rows means nothing to pick, so the form is released without being shown.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    frm.Dispose();
                    return false;
                }
                // The grid binds to the table's DefaultView. Disposing the DataSet afterwards does
                // not clear that table, so the rows stay in the grid.
                frm.grdShow.DataSource = ds.Tables[0].DefaultView;
                ds.Dispose();
                ds = null;
                frm.grdShow.SuspendLayout();
                // Hides the ID column; its value is still read from cell 0 after the dialog
                // closes.
                frm.grdShow.Columns[0].Visible = false;
                frm.grdShow.ResumeLayout();
                // Blocks until the user closes the dialog; OKTag then tells a confirmation from a
                // cancel.
                frm.ShowDialog();
                const int cltItemID = 0;
                const int cltNumber = 1;
                const int cltName = 2;

                if (frm.OKTag == Pub_Class.ClsPub.Enum_OKTag.OKTag)
                {
                    // Confirming without a current row is treated like a cancel.
                    if (frm.grdShow.CurrentRow == null) { frm.Dispose(); return false; }
                    // A fresh model means fields from an earlier pick, such as HStopflag, do not
                    // carry over. Only the ID, number and name are set.
                    this.oModel = new ClsGy_Base_Model();

                    this.oModel.HItemID = Pub_Class.ClsPub.isLong(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltItemID].Value);
                    this.oModel.HNumber = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltNumber].Value);
                    this.oModel.HName = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltName].Value);
                }
                else
                {
                    frm.Dispose();
                    return false;
                }
                frm.Dispose();
                frm = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public virtual bool RefreshViewByRelation(long HMaterID)
        {
            try
            {
                Pub_Control.frmHlpInfo_View frm = new Pub_Control.frmHlpInfo_View();
                string SQLAll;
                // Supplies its own filter and order. For HMaterID 12 the tail is " where
                // HMaterID=12 order by HItemID". The select text must still list ID, number and
                // name first.
                SQLAll = SQLNameByRelation + " where HMaterID=" + HMaterID.ToString() + " order by HItemID";
                frm.sTitle = this.MvarReportTitle;
                frm.sBill = this.MvarItemKey;
                frm.txtFindInfo.Text = this.WherePart;
                System.Data.DataSet ds;
                Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();
                ds = oCN.RunProcReturn(SQLAll, MvarItemKey);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    frm.Dispose();
                    return false;
                }
                frm.grdShow.DataSource = ds.Tables[0].DefaultView;
                ds.Dispose();
                ds = null;
                frm.grdShow.SuspendLayout();
                frm.grdShow.Columns[0].Visible = false;
                frm.grdShow.ResumeLayout();
                frm.ShowDialog();
                const int cltItemID = 0;
                const int cltNumber = 1;
                const int cltName = 2;

                // Checked before OKTag as well, so a dialog closed without a current row returns
                // false whichever button was used.
                if (frm.grdShow.CurrentRow == null)
                {
                    frm.Dispose();
                    return false;
                }
                if (frm.OKTag == Pub_Class.ClsPub.Enum_OKTag.OKTag)
                {
                    if (frm.grdShow.CurrentRow == null) { frm.Dispose(); return false; }
                    this.oModel = new ClsGy_Base_Model();

                    this.oModel.HItemID = Pub_Class.ClsPub.isLong(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltItemID].Value);
                    this.oModel.HNumber = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltNumber].Value);
                    this.oModel.HName = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltName].Value);
                }
                else
                {
                    frm.Dispose();
                    return false;
                }
                frm.Dispose();
                frm = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public virtual bool RefreshView()
        {
            try
            {
                Pub_Control.frmHlpInfo_View frm = new Pub_Control.frmHlpInfo_View();
                string SQLAll;
                // Same flow as RefreshView(sLike), with nothing placed between SQLWhere and
                // SQLOrder.
                SQLAll = SQLName + SQLWhere + SQLOrder;
                frm.sTitle = this.MvarReportTitle;
                frm.sBill = this.MvarItemKey;
                frm.txtFindInfo.Text = this.WherePart;
                System.Data.DataSet ds;
                Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();
                ds = oCN.RunProcReturn(SQLAll, MvarItemKey);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    frm.Dispose();
                    return false;
                }
                frm.grdShow.DataSource = ds.Tables[0].DefaultView;
                ds.Dispose();
                ds = null;
                frm.grdShow.SuspendLayout();
                frm.grdShow.Columns[0].Visible = false;
                frm.grdShow.ResumeLayout();
                frm.ShowDialog();
                const int cltItemID = 0;
                const int cltNumber = 1;
                const int cltName = 2;

                if (frm.OKTag == Pub_Class.ClsPub.Enum_OKTag.OKTag)
                {
                    if (frm.grdShow.CurrentRow == null) { frm.Dispose(); return false; }
                    this.oModel = new ClsGy_Base_Model();

                    this.oModel.HItemID = Pub_Class.ClsPub.isLong(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltItemID].Value);
                    this.oModel.HNumber = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltNumber].Value);
                    this.oModel.HName = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltName].Value);
                }
                else
                {
                    frm.Dispose();
                    return false;
                }
                frm.Dispose();
                frm = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public virtual bool RefreshViewForNew(string sWhere)
        {
            try
            {
                Pub_Control.frmHlpInfo_View frm = new Pub_Control.frmHlpInfo_View();
                string SQLAll;
                // The caller's sWhere sits between SQLWhereForNew and SQLOrderForNew, so it must
                // read correctly after whatever SQLWhereForNew ends with.
                SQLAll = SQLNameForNew + SQLWhereForNew + sWhere + SQLOrderForNew;
                frm.sTitle = this.MvarReportTitle;
                frm.sBill = this.MvarItemKey;
                frm.txtFindInfo.Text = this.WherePart;
                System.Data.DataSet ds;
                Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();
                ds = oCN.RunProcReturn(SQLAll, MvarItemKey);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    frm.Dispose();
                    return false;
                }
                frm.grdShow.DataSource = ds.Tables[0].DefaultView;
                ds.Dispose();
                ds = null;
                frm.grdShow.SuspendLayout();
                frm.grdShow.Columns[0].Visible = false;
                frm.grdShow.ResumeLayout();
                frm.ShowDialog();
                const int cltItemID = 0;
                const int cltNumber = 1;
                const int cltName = 2;

                if (frm.OKTag == Pub_Class.ClsPub.Enum_OKTag.OKTag)
                {
                    if (frm.grdShow.CurrentRow == null) { frm.Dispose(); return false; }
                    this.oModel = new ClsGy_Base_Model();

                    this.oModel.HItemID = Pub_Class.ClsPub.isLong(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltItemID].Value);
                    this.oModel.HNumber = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltNumber].Value);
                    this.oModel.HName = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.CurrentRow.Index].Cells[cltName].Value);
                }
                else
                {
                    frm.Dispose();
                    return false;
                }
                frm.Dispose();
                frm = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public virtual bool RefreshViewMul()
        {
            try
            {
                Pub_Control.frmHlpInfo_View frm = new Pub_Control.frmHlpInfo_View();
                string SQLAll;
                SQLAll = SQLName + SQLWhere + SQLOrder;
                frm.sTitle = this.MvarReportTitle;
                frm.sBill = this.MvarItemKey;
                frm.txtFindInfo.Text = this.WherePart;
                System.Data.DataSet ds;
                Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();
                ds = oCN.RunProcReturn(SQLAll, MvarItemKey);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    frm.Dispose();
                    return false;
                }
                frm.grdShow.DataSource = ds.Tables[0].DefaultView;
                ds.Dispose();
                ds = null;
                frm.grdShow.SuspendLayout();
                frm.grdShow.Columns[0].Visible = false;
                frm.grdShow.ResumeLayout();
                frm.ShowDialog();
                const int cltItemID = 0;
                const int cltNumber = 1;
                const int cltName = 2;
                int i;
                // Cleared before the OK check, so a cancel leaves the list empty rather than
                // holding an older selection.
                this.oModelList.Clear();
                if (frm.OKTag == Pub_Class.ClsPub.Enum_OKTag.OKTag)
                {
                    if (frm.grdShow.SelectedRows == null)
                    { frm.Dispose(); return false; }
                    // SelectedRows holds whole-row selections only. Each selected row becomes its
                    // own model, and oModel ends up referring to the last one added. Confirming
                    // with zero selected rows still returns true with an empty list.
                    for (i = 0; i < frm.grdShow.SelectedRows.Count; i++)
                    {
                        this.oModel = new ClsGy_Base_Model();

                        this.oModel.HItemID = Pub_Class.ClsPub.isLong(frm.grdShow.Rows[frm.grdShow.SelectedRows[i].Index].Cells[cltItemID].Value);
                        this.oModel.HNumber = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.SelectedRows[i].Index].Cells[cltNumber].Value);
                        this.oModel.HName = Pub_Class.ClsPub.isStrNull(frm.grdShow.Rows[frm.grdShow.SelectedRows[i].Index].Cells[cltName].Value);
                        oModelList.Add(oModel);
                    }
                }
                else
                {
                    frm.Dispose();
                    return false;
                }
                frm.Dispose();
                frm = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 大量数据的查看处理
        /// </summary>
        /// <param name="sLike"></param>
        /// <returns></returns>
        public virtual bool RefreshViewForBig(string sLike)
        {
            try
            {
                // No query is built here: the dialog gets the view, column and order names plus
                // sLike, and its grid is read only after it closes.
                Pub_Control.frmHlpInfoForBig frm = new Pub_Control.frmHlpInfoForBig();
                frm.sTitle = this.MvarReportTitle;
                frm.sBill = this.sBillView;
                // The search box starts empty here, while the other lookups show WherePart.
                frm.txtFindInfo.Text = "";
                frm.sOtherItem = this.sBillShowItem;
                frm.sNameColName = this.sBillColName;
                frm.sNumberColName = this.sBillColNumber;
                frm.sOrderItem = this.sBillOrder;
                frm.sLike = sLike;

                Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();

                frm.grdShow.SuspendLayout();
                frm.grdShow.ResumeLayout();
                frm.ShowDialog();
                const int cltItemID = 0;
                const int cltNumber = 1;
                const int cltName = 2;

                if (frm.OKTag == Pub_Class.ClsPub.Enum_OKTag.OKTag)
                {
                    // Only the ID is taken, from the first selected row. The model is appended to
                    // oModelList without clearing it, so the list grows with each confirmed call.
                    if (frm.grdShow.CurrentRow == null) { frm.Dispose(); return false; }
                    this.oModel = new ClsGy_Base_Model();
                    this.oModel.HItemID = Pub_Class.ClsPub.isLong(frm.grdShow.Rows[frm.grdShow.SelectedRows[0].Index].Cells[cltItemID].Value);
                    oModelList.Add(oModel);
                }
                else
                {
                    frm.Dispose();
                    return false;
                }
                frm.Dispose();
                frm = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public virtual bool RefreshViewDownMenu(string s, int x, int y)
        {
            try
            {
                Pub_Control.frmDownMenu frm = new Pub_Control.frmDownMenu();
                string SQLAll;
                // The parameter s serves twice: as the filter between SQLWhereForDown and
                // SQLOrderForDown, and as the drop-down form's sWhere. The form also receives x
                // and y unchanged. The rest mirrors RefreshView but reads grdMain.
                SQLAll = SQLNameForDown + SQLWhereForDown + s + SQLOrderForDown;
                frm.x = x;
                frm.y = y;
                frm.sWhere = s;
                frm.sTitle = this.MvarReportTitle;
                System.Data.DataSet ds;
                Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();
                ds = oCN.RunProcReturn(SQLAll, MvarItemKey);
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    frm.Dispose();
                    return false;
                }
                frm.grdMain.DataSource = ds.Tables[0].DefaultView;
                ds.Dispose();
                ds = null;
                frm.grdMain.SuspendLayout();
                frm.grdMain.Columns[0].Visible = false;
                frm.grdMain.ResumeLayout();
                frm.ShowDialog();
                const int cltItemID = 0;
                const int cltNumber = 1;
                const int cltName = 2;

                if (frm.OKTag == Pub_Class.ClsPub.Enum_OKTag.OKTag)
                {
                    if (frm.grdMain.CurrentRow == null) { frm.Dispose(); return false; }
                    this.oModel = new ClsGy_Base_Model();

                    this.oModel.HItemID = Pub_Class.ClsPub.isLong(frm.grdMain.Rows[frm.grdMain.CurrentRow.Index].Cells[cltItemID].Value);
                    this.oModel.HNumber = Pub_Class.ClsPub.isStrNull(frm.grdMain.Rows[frm.grdMain.CurrentRow.Index].Cells[cltNumber].Value);
                    this.oModel.HName = Pub_Class.ClsPub.isStrNull(frm.grdMain.Rows[frm.grdMain.CurrentRow.Index].Cells[cltName].Value);
                }
                else
                {
                    frm.Dispose();
                    return false;
                }
                frm.Dispose();
                frm = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public virtual DataSet GetDSByID(long sItemID)
        {
            try
            {
                System.Data.DataSet dsEdit;
                // Reads every column of ViewNameForWeb for one ID. An empty result still returns
                // the DataSet, so callers must check its row count.
                dsEdit = oCN.RunProcReturn("Select * from " + this.ViewNameForWeb + " Where HItemID='" + sItemID + "'", this.ViewNameForWeb, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (dsEdit.Tables[0].Rows.Count == 0)
                { return dsEdit; }
                return dsEdit;
            }
            catch (Exception)
            {
                // Any exception, including a failed query, is turned into a null result.
                return null;
            }
        }
        /// <summary>
        /// Virtual defaults that load nothing and report success; oModel changes only if an
        /// override fills it.
        /// </summary>
        public virtual bool GetInfoByID(long sItemID)
        {
            return true;
        }
        public virtual bool GetInfoByNumber(string sNumber)
        {
            return true;
        }
        public virtual bool GetInfoByName(string sName)
        {
            return true;
        }
        public virtual bool GetInfo(DataSet DS)
        {
            return true;
        }

        /// <summary>
        /// 返回列表数据
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public virtual DataSet GetList(string sWhere)
        {
            try
            {
                // Joins SQLList, a space, sWhere and " Order by HNumber". With sWhere "where
                // HStopflag=0" the statement ends " where HStopflag=0 Order by HNumber", and an
                // empty sWhere lists every row.
                return oCN.RunProcReturn(SQLList + " " + sWhere + " Order by HNumber ", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
            }

            catch (Exception e)
            {
                // Appends to the shared status text rather than replacing it, then returns null.
                Pub_Class.ClsPub.sExeReturnInfo += "返回列表失败！" + e.Message;
                return null;
            }
        }
        #endregion
    }
}

/*
 * Looks up Xt_BillType rows and copies the chosen or matching row into this object's public
 * fields. RefreshView loads every bill type into a frmHlpInfo_View grid and shows it modally. On
 * confirmation it copies the selected row's ID, number and name into HItemID, HNumber and HName.
 * GetInfoByID and GetInfoByNumber read one row straight into all six data fields. Callers should
 * read the fields only after a true result; a false from an empty result or a cancelled pick
 * leaves them unchanged.
 */
using System;
using Pub_Class;
using Pub_Control;
using System.Data;
using System.Windows.Forms;

namespace DBUtility
{
    /// <summary>
    /// 货币类别(Xt_BillType)帮助类
    /// </summary>
    class ClsXt_BillTypeHlp:IDisposable
    {

        private string mvarReportTitle;

        /// <summary>
        /// title
        /// </summary>
        public string MvarReportTitle
        {
            get { return mvarReportTitle; }
            set { mvarReportTitle = value; }
        }

        /// <summary>
        /// Copied into the dialog's find box before it opens; the RefreshView query itself takes no
        /// filter from it.
        /// </summary>
        public string WherePart = "";
        public string ClsName = "";
        /// <summary>
        /// Used both as the dialog's sBill and as the name of the returned DataSet table in
        /// RefreshView, so changing it affects both.
        /// </summary>
        public string MvarItemKey;
        /// <summary>
        /// Used by GetInfoByID and GetInfoByNumber; RefreshView declares its own local ClsSqlHelper
        /// instead.
        /// </summary>
        SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();

        /// <summary>
        /// 货币类别(Xt_BillType)数据表帮助类-构造函数
        /// </summary>
        public ClsXt_BillTypeHlp()
        {
            mvarReportTitle = "单据类型资料设置";
            ClsName = "单据类型资料";
            MvarItemKey = "22222";
        }

        #region HItemID 内码
        /// <summary>
        /// 货币类别(Xt_BillType)数据表字段-内码(HItemID)
        /// </summary>
        public long HItemID = 0;
        #endregion
        
        #region HNumber 编码
        /// <summary>
        /// 货币类别(Xt_BillType)数据表字段-编码(HNumber)
        /// </summary>
        public string HNumber = "";
        #endregion
        
        #region HName 名称
        /// <summary>
        /// 货币类别(Xt_BillType)数据表字段-名称(HName)
        /// </summary>
        public string HName = "";
        #endregion
        
        #region HTemplate 模板
        /// <summary>
        /// 货币类别(Xt_BillType)数据表字段-模板(HTemplate)
        /// </summary>
        public string HTemplate = "";
        #endregion
        
        #region HHeadTable 表头表名
        /// <summary>
        /// 货币类别(Xt_BillType)数据表字段-表头表名(HHeadTable)
        /// </summary>
        public string HHeadTable = "";
        #endregion
        
        #region HEntryTable 表体表名
        /// <summary>
        /// 货币类别(Xt_BillType)数据表字段-表体表名(HEntryTable)
        /// </summary>
        public string HEntryTable = "";
        #endregion


        /// <summary>
        /// 货币类别(Xt_BillType)数据表帮助类-刷新帮助界面数据(ref sC_ItemID,ref sC_ItemNumber ref sC_ItemName)
        /// </summary>
        public virtual bool RefreshView(string sLike)
        {

            try
            {
                frmHlpInfo_View frmHlpInfo_View1 = new frmHlpInfo_View();
                // Column order matters: the grid hides column 0, and the selection code reads the
                // ID, number and name from cells 0, 1 and 2.
                string SqlStr = " select HitemID,HNumber,HName from Xt_BillType order by hnumber";

                frmHlpInfo_View1.sTitle = MvarReportTitle;
                frmHlpInfo_View1.sBill = MvarItemKey;
                frmHlpInfo_View1.txtFindInfo.Text = WherePart;

                DataSet dsGrp;

                ClsSqlHelper oCN = new ClsSqlHelper();

                dsGrp = oCN.RunProcReturn(SqlStr, MvarItemKey);
                // With no rows the dialog is never shown and false is returned, so the caller
                // cannot tell an empty table from a cancelled pick.
                if (dsGrp == null || dsGrp.Tables[0].Rows.Count == 0)
                {
                    frmHlpInfo_View1.Dispose();
                    return false;
                }
                else
                {
                    frmHlpInfo_View1.grdShow.DataSource = dsGrp.Tables[0].DefaultView;
                }

                dsGrp.Dispose();
                dsGrp = null;

                // Column 0 holds the ID, which is hidden from the user but still read back after
                // selection.
                frmHlpInfo_View1.grdShow.SuspendLayout();

                //不显示第一列
                frmHlpInfo_View1.grdShow.Columns[0].Visible = false;
                frmHlpInfo_View1.grdShow.ResumeLayout();
                // Blocks until the dialog closes; OKTag on the form then tells whether a row was
                // confirmed.
                frmHlpInfo_View1.ShowDialog();



                //0代表第一列，1代表第二列，以此类推
                int HItemIDI=0;
                int HNumberI=1;

                if (frmHlpInfo_View1.OKTag == ClsPub.Enum_OKTag.OKTag)
                {
                    // The values are read from the current row, so CurrentRow must be set whenever
                    // OKTag is Enum_OKTag.OKTag.
                    this.HItemID = ClsPub.isLong(frmHlpInfo_View1.grdShow.Rows[frmHlpInfo_View1.grdShow.CurrentRow.Index].Cells[HItemIDI].Value);
                    this.HNumber = ClsPub.isStrNull(frmHlpInfo_View1.grdShow.Rows[frmHlpInfo_View1.grdShow.CurrentRow.Index].Cells[HNumberI].Value);
                    // The name is read through the literal index 2, so it must track the query's
                    // third column just as the two index variables do.
                    this.HName = ClsPub.isStrNull(frmHlpInfo_View1.grdShow.Rows[frmHlpInfo_View1.grdShow.CurrentRow.Index].Cells[2].Value);
                }
                else
                {
                    // Cancel, or any other OKTag value, leaves the three fields unchanged.
                    frmHlpInfo_View1.Dispose();
                    return false;
                }

                frmHlpInfo_View1.Dispose();
                frmHlpInfo_View1 = null;

                return true;
            }


            catch (Exception err)
            {
                // Unlike the GetInfo methods, RefreshView passes exceptions on to its caller
                // instead of turning them into false.
                throw err;
            }

        }

        /// <summary>
        /// 货币类别(Xt_BillType)数据表帮助类-得到一条记录,通过内码(HItemID)
        /// </summary>
        public bool GetInfoByID (long sItemID)
        {
            try
            {
	            DataSet oDataSet;
                // The ID is written as a quoted literal, and only the first returned row is read.
                oDataSet = oCN.RunProcReturn("Select * from Xt_BillType Where HItemID='" + sItemID +"'", "Xt_BillType");
				// No match returns false before any field is touched, so earlier values remain.
				if (oDataSet.Tables[0].Rows.Count == 0) return false;
				
				// All six fields are overwritten and the strings are trimmed; a DBNull string
				// column becomes an empty string, while a DBNull HItemID makes Convert.ToInt64
				// throw, so the method returns false.
				HItemID=Convert.ToInt64(oDataSet.Tables[0].Rows[0]["HItemID"]);
				HNumber = oDataSet.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				HName = oDataSet.Tables[0].Rows[0]["HName"].ToString().Trim();
				HTemplate = oDataSet.Tables[0].Rows[0]["HTemplate"].ToString().Trim();
				HHeadTable = oDataSet.Tables[0].Rows[0]["HHeadTable"].ToString().Trim();
				HEntryTable = oDataSet.Tables[0].Rows[0]["HEntryTable"].ToString().Trim();
				oDataSet = null;

				return true;
            }
            catch (Exception E)
            {
                return false;
            }
        }

        /// <summary>
        /// 货币类别(Xt_BillType)数据表帮助类-得到一条记录,通过编码(HNumber)
        /// </summary>
        public bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDataSet;
                // If HNumber matches several rows, only the first one returned is used.
                oDataSet = oCN.RunProcReturn("Select * from Xt_BillType Where HNumber='" + SqlText(sNumber) + "'", "Xt_BillType");
                if (oDataSet.Tables[0].Rows.Count == 0) return false;

                HItemID = Convert.ToInt64(oDataSet.Tables[0].Rows[0]["HItemID"]);
                HNumber = oDataSet.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                HName = oDataSet.Tables[0].Rows[0]["HName"].ToString().Trim();
                HTemplate = oDataSet.Tables[0].Rows[0]["HTemplate"].ToString().Trim();
                HHeadTable = oDataSet.Tables[0].Rows[0]["HHeadTable"].ToString().Trim();
                HEntryTable = oDataSet.Tables[0].Rows[0]["HEntryTable"].ToString().Trim();
                oDataSet = null;

                return true;
            }
            catch (Exception E)
            {
                return false;
            }
        }

        /// <summary>
        /// Doubles each single quote, so a'b becomes a''b and the value stays inside its SQL
        /// literal; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization; nothing else is released, and oCN is not closed here.
            GC.SuppressFinalize(this);
        }


    }
}

/*
 * Looks up approval flows in Xt_CheckFlowMain and copies one into this object's public fields.
 * Both Refresh overloads join flows to Xt_BillType, show the result in a modal frmHlpInfo_View
 * grid and, on confirmation, copy the selected flow's HInterID and HName. The overload with a
 * string lists only flows for one bill type; the one without lists every flow. GetInfoByID and
 * GetInfoByNumber read a row straight from the flow table into all five fields, returning false on
 * no match or any error. The Refresh methods rethrow errors.
 */
using System;
using Pub_Class;
using Pub_Control;
using System.Data;
using System.Windows.Forms;

namespace DBUtility
{
    /// <summary>
    /// 审批过程类(Xt_CheckFlow)帮助类
    /// </summary>
    public class ClsXt_CheckFlowHlp : IDisposable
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
        /// Copied into the dialog's find box before it opens; neither query takes a filter from it.
        /// </summary>
        public string WherePart = "";
        public string ClsName = "";
        /// <summary>
        /// Used by the GetInfo methods; each Refresh declares its own local ClsSqlHelper.
        /// </summary>
        SQLHelper.ClsCN oCN = new SQLHelper.ClsCN();

        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表帮助类-构造函数
        /// </summary>
        public ClsXt_CheckFlowHlp()
        {
            mvarReportTitle = "审批流设置";
            ClsName = "审批流";
        }

        #region HInterID 内码
        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表字段-内码(HInterID)
        /// </summary>
        public long HInterID = 0;
        #endregion

        #region HName 名称
        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表字段-名称(HName)
        /// </summary>
        public string HName = "";
        #endregion

        #region HBillTypeID 单据
        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表字段-单据(HBillTypeID)
        /// </summary>
        public int HBillTypeID = 0;
        #endregion

        #region HStandard 系统标准
        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表字段-系统标准(HStandard)
        /// </summary>
        public bool HStandard = false;
        #endregion

        #region HRemark 备注
        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表字段-备注(HRemark)
        /// </summary>
        public string HRemark = "";
        #endregion

        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表帮助类-刷新帮助界面数据(ref sC_ItemID,ref sC_ItemNumber ref sC_ItemName)
        /// </summary>
        public bool Refresh(string sBillType)
        {

            try
            {
                frmHlpInfo_View frmHlpInfo_View1 = new frmHlpInfo_View();
                // The join matches HBillTypeID to the bill type's HNumber, so sBillType is a bill
                // type number and flows with no matching bill type are left out. The grid's
                // HBillTypeID column shows the bill type's name, not its code.
                string SqlStr = "Select HInterID,a.HName,HRemark,b.HName HBillTypeID,HStandard "
                    + "from Xt_CheckFlowMain a inner join Xt_BillType b on a.HBillTypeID=b.HNumber "
                    + "Where a.HBillTypeID='" + SqlText(sBillType) + "' Order by HInterID ";

                frmHlpInfo_View1.sTitle = MvarReportTitle;
                // A fixed key used both as the dialog's sBill and as the name of the DataSet
                // table, whereas the bill type helper takes these from a field.
                frmHlpInfo_View1.sBill = "Xt_CheckFlowMain";
                frmHlpInfo_View1.txtFindInfo.Text = WherePart;

                DataSet dsGrp;

                ClsSqlHelper oCN = new ClsSqlHelper();

                dsGrp = oCN.RunProcReturn(SqlStr, "Xt_CheckFlowMain");
                // With no flows for the bill type, the dialog is not shown and false is returned.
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

                // Column 0 is HInterID, which is hidden but still read back after selection.
                frmHlpInfo_View1.grdShow.SuspendLayout();

                //不显示第一列
                frmHlpInfo_View1.grdShow.Columns[0].Visible = false;

                frmHlpInfo_View1.grdShow.ResumeLayout();
                frmHlpInfo_View1.ShowDialog();

                int HInterIDI = 0;
                // Only the ID and the flow name in column 1 (a.HName) are copied; HRemark,
                // HBillTypeID and HStandard keep their earlier values.
                int HNameI = 1;

                if (frmHlpInfo_View1.OKTag == ClsPub.Enum_OKTag.OKTag)
                {
                    this.HInterID = ClsPub.isLong(frmHlpInfo_View1.grdShow.Rows[frmHlpInfo_View1.grdShow.CurrentRow.Index].Cells[HInterIDI].Value);
                    this.HName = ClsPub.isStrNull(frmHlpInfo_View1.grdShow.Rows[frmHlpInfo_View1.grdShow.CurrentRow.Index].Cells[HNameI].Value);
                }
                else
                {
                    // Cancelling leaves HInterID and HName unchanged.
                    frmHlpInfo_View1.Dispose();
                    return false;
                }

                frmHlpInfo_View1.Dispose();
                frmHlpInfo_View1 = null;

                return true;
            }


            catch (Exception err)
            {
                // Errors reach the caller rather than becoming false.
                throw err;
            }

        }

        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表帮助类-刷新帮助界面数据(ref sC_ItemID,ref sC_ItemNumber ref sC_ItemName)
        /// </summary>
        public bool Refresh()
        {

            try
            {
                frmHlpInfo_View frmHlpInfo_View1 = new frmHlpInfo_View();
                // Same flow as Refresh(string) but without a Where clause, so it lists every flow
                // that has a matching bill type.
                string SqlStr = "Select HInterID,a.HName,HRemark,b.HName HBillTypeID,HStandard "
                    + "from Xt_CheckFlowMain a inner join Xt_BillType b on a.HBillTypeID=b.HNumber "
                    + "Order by HInterID ";

                frmHlpInfo_View1.sTitle = MvarReportTitle;
                frmHlpInfo_View1.sBill = "Xt_CheckFlowMain";
                frmHlpInfo_View1.txtFindInfo.Text = WherePart;

                DataSet dsGrp;

                ClsSqlHelper oCN = new ClsSqlHelper();

                dsGrp = oCN.RunProcReturn(SqlStr, "Xt_CheckFlowMain");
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

                frmHlpInfo_View1.grdShow.SuspendLayout();

                //不显示第一列
                frmHlpInfo_View1.grdShow.Columns[0].Visible = false;

                frmHlpInfo_View1.grdShow.ResumeLayout();
                frmHlpInfo_View1.ShowDialog();

                int HInterIDI = 0;
                int HNameI = 1;

                if (frmHlpInfo_View1.OKTag == ClsPub.Enum_OKTag.OKTag)
                {
                    this.HInterID = ClsPub.isLong(frmHlpInfo_View1.grdShow.Rows[frmHlpInfo_View1.grdShow.CurrentRow.Index].Cells[HInterIDI].Value);
                    this.HName = ClsPub.isStrNull(frmHlpInfo_View1.grdShow.Rows[frmHlpInfo_View1.grdShow.CurrentRow.Index].Cells[HNameI].Value);
                }
                else
                {
                    frmHlpInfo_View1.Dispose();
                    return false;
                }

                frmHlpInfo_View1.Dispose();
                frmHlpInfo_View1 = null;

                return true;
            }


            catch (Exception err)
            {
                throw err;
            }

        }

        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表帮助类-得到一条记录,通过内码(HInterID)
        /// </summary>
        public bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDataSet;
                // Reads the flow table with no join, so HBillTypeID here is the stored value
                // rather than the name shown by Refresh.
                oDataSet = oCN.RunProcReturn("Select * from Xt_CheckFlowMain Where HInterID='" + sItemID + "'", "Xt_CheckFlowMain");
                if (oDataSet.Tables[0].Rows.Count == 0) return false;

                HInterID = Convert.ToInt64(oDataSet.Tables[0].Rows[0]["HInterID"]);
                HName = oDataSet.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Convert.ToInt16 limits the value to -32768 to 32767; a larger or non-numeric
                // value throws after HInterID and HName are already overwritten, and the method
                // returns false.
                HBillTypeID = Convert.ToInt16(oDataSet.Tables[0].Rows[0]["HBillTypeID"]);
                // This is an unboxing cast, so a DBNull HStandard throws InvalidCastException
                // after the earlier fields have been set.
                HStandard = (bool)(oDataSet.Tables[0].Rows[0]["HStandard"]);
                HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                oDataSet = null;

                return true;
            }
            catch (Exception E)
            {
                // Errors are swallowed, so a false result may follow a partial copy.
                return false;
            }
        }

        /// <summary>
        /// 审批过程类(Xt_CheckFlow)数据表帮助类-得到一条记录,通过编码(HName)
        /// </summary>
        public bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDataSet;
                // Matches on HName rather than a code; if several flows share a name, only the
                // first row returned is read.
                oDataSet = oCN.RunProcReturn("Select * from Xt_CheckFlowMain Where HName='" + SqlText(sNumber) + "'", "Xt_CheckFlowMain");
                if (oDataSet.Tables[0].Rows.Count == 0) return false;

                HInterID = Convert.ToInt64(oDataSet.Tables[0].Rows[0]["HInterID"]);
                HName = oDataSet.Tables[0].Rows[0]["HName"].ToString().Trim();
                HBillTypeID = Convert.ToInt16(oDataSet.Tables[0].Rows[0]["HBillTypeID"]);
                HStandard = (bool)(oDataSet.Tables[0].Rows[0]["HStandard"]);
                HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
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
            // Only suppresses finalization; oCN is not closed here.
            GC.SuppressFinalize(this);
        }


    }
}

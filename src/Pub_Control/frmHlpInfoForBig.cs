/*
 * Turns the pick form into a server-side search: it runs a query on sBill rather than filtering a
 * preloaded view. Each change to the search box matches the text anywhere in the number or name
 * column. sLike is appended as extra condition text and sOrderItem sets the sort.
 */
using System;
using System.Data;

namespace Pub_Control
{
    /// <summary>
    /// 大量资料的选择：不预先取全部数据，按查找框的输入在 sBill 中查询
    /// (sOtherItem 为显示的列，第一列为内码；按代码列或名称列匹配)
    /// </summary>
    public class frmHlpInfoForBig : frmHlpInfo_View
    {
        public string sOtherItem = "";
        public string sNameColName = "";
        public string sNumberColName = "";
        public string sOrderItem = "";
        public string sLike = "";

        protected override void FindInfo()
        {
            // Without a table or column list no query runs and the grid keeps whatever it shows.
            if (sBill == "" || sOtherItem == "") return;
            string sSQL = "select " + sOtherItem + " from " + sBill + " where (" + sNumberColName + " like @p0 or " + sNameColName + " like @p0) " + sLike
                + (sOrderItem == "" ? "" : " order by " + sOrderItem);
            Pub_Class.ClsSqlHelper oCN = new Pub_Class.ClsSqlHelper();
            DataSet ds;
            try
            {
                ds = oCN.RunProcReturn(sSQL, sBill, new object[] { "%" + txtFindInfo.Text.Trim() + "%" });
            }
            catch (Exception e)
            {
                Pub_Class.ClsPub.sExeReturnInfo = e.Message;
                return;
            }
            grdShow.DataSource = ds.Tables[0].DefaultView;
            // The first column listed in sOtherItem is bound but hidden.
            grdShow.Columns[0].Visible = false;
        }
    }
}

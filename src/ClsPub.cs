/*
 * Adds bill approval-flow helpers on top of Pub_Class.ClsPub, using its static HCheckStatus,
 * CurUserName and isInt. The five-argument entry points reset HCheckStatus and open the modal flow
 * dialog in approve or reverse mode. Once the dialog closes, they return whatever HCheckStatus
 * then holds. The other two methods call a stored procedure directly and read sStatus from its
 * first row. They show any message, update HBillStatus on the named bill table and map the outcome
 * to an int.
 */
using System.Data;
using System.Windows.Forms;

namespace DBUtility
{
    public class ClsPub : Pub_Class.ClsPub
    {

        #region Condition Checking Flow Information
        public static int Xt_BillCheckFlowStatus(long lngBillKey, string sBillNo, string mvarItemKey, long HCheckFlowID, string HBillName)
        {

            // Reset first, so a dialog that closes without setting a result makes the call return
            // -1.
            HCheckStatus = -1;
            Xt_BillCheckFlowStatusNow(mvarItemKey, lngBillKey, sBillNo, HCheckFlowID, "", 1, HBillName);
            return HCheckStatus;

        }
        public static int Xt_BillCheckFlowStatus(long lngBillKey, string sBillNo, string mvarItemKey, long HCheckFlowID, string HCheckNote, string HBillName)
        {

            System.Data.DataSet ds;
            SQLHelper.ClsCN SQLHelper = new SQLHelper.ClsCN();
            string sWhere = "";
            // Each argument is added with a leading comma, and text values are quoted with single
            // quotes doubled. For flow 3, key K, bill 100, an empty note and user U, the list
            // becomes ",3,'K',100,'','U'" before trimming.
            sWhere += "," + HCheckFlowID.ToString();
            sWhere += ",'" + (mvarItemKey ?? "").Replace("'", "''") + "'";
            sWhere += "," + lngBillKey.ToString();
            sWhere += ",'" + (HCheckNote ?? "").Replace("'", "''") + "'";
            sWhere += ",'" + (CurUserName ?? "").Replace("'", "''") + "'";

            if (sWhere.Trim().Length > 0)
            {
                // Drops that leading comma; the string always has one, since every piece starts
                // with a comma.
                sWhere = sWhere.Substring(1, sWhere.Length - 1);
            }
            ds = SQLHelper.RunProcReturn("exec h_p_Xt_BillCheckFlowStatus " + sWhere, "h_p_Xt_BillCheckFlowStatus");
            // A missing or empty result is reported and returned as -1, the same as an error
            // status.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("判断审核状态失败！");
                return -1;
            }
            // Status codes from the procedure: -1 shows its sMsg, -2 (no flow) and 1 set
            // HBillStatus to 2, and -3 leaves the bill unchanged. Any other code sets HBillStatus
            // to 6 and returns 0.
            if (isInt(ds.Tables[0].Rows[0]["sStatus"]) == -1)
            {
                MessageBox.Show(ds.Tables[0].Rows[0]["sMsg"].ToString());
                return -1;
            }
            else if (isInt(ds.Tables[0].Rows[0]["sStatus"]) == -2)
            {
                MessageBox.Show("全部审核完毕！没有审核流！");
                SQLHelper.RunProc("update " + HBillName + " set HBillStatus=2 Where HinterID=" + lngBillKey.ToString());
                return -2;
            }
            else if (isInt(ds.Tables[0].Rows[0]["sStatus"]) == -3)
            {
                MessageBox.Show("全部审核完毕！不需要再审核！");
                return -3;
            }
            else if (isInt(ds.Tables[0].Rows[0]["sStatus"]) == 1)
            {
                SQLHelper.RunProc("update " + HBillName + " set HBillStatus=2 Where HinterID=" + lngBillKey.ToString());
                return 1;
            }
            else
            {
                SQLHelper.RunProc("update " + HBillName + " set HBillStatus=6 Where HinterID=" + lngBillKey.ToString());
                return 0;
            }



        }
        public static int Xt_BillCheckFlowStatusback1(long lngBillKey, string sBillNo, string mvarItemKey, long HCheckFlowID, string HBillName)
        {

            // Mode 2 opens the dialog for reverse approval instead of approval.
            HCheckStatus = -1;
            Xt_BillCheckFlowStatusNow(mvarItemKey, lngBillKey, sBillNo, HCheckFlowID, "", 2, HBillName);
            return HCheckStatus;

        }
        /// <summary>
        /// Reverse-approval counterpart that builds the same arguments minus the note. Codes -2 and
        /// 1 set HBillStatus to 1, other codes set it to 6, and -3 (not yet approved) leaves the
        /// bill unchanged.
        /// </summary>
        public static int Xt_BillCheckFlowStatusback(long lngBillKey, string sBillNo, string mvarItemKey, long HCheckFlowID, string HBillName)
        {
            System.Data.DataSet ds;
            SQLHelper.ClsCN SQLHelper = new SQLHelper.ClsCN();
            string sWhere = "";
            sWhere += "," + HCheckFlowID.ToString();
            sWhere += ",'" + (mvarItemKey ?? "").Replace("'", "''") + "'";
            sWhere += "," + lngBillKey.ToString();
            sWhere += ",'" + (CurUserName ?? "").Replace("'", "''") + "'";

            if (sWhere.Trim().Length > 0)
            {
                sWhere = sWhere.Substring(1, sWhere.Length - 1);
            }
            ds = SQLHelper.RunProcReturn("exec h_p_Xt_BillCheckFlowStatusback " + sWhere, "h_p_Xt_BillCheckFlowStatus");
            if (ds == null || ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("判断审核状态失败！");
                return -1;
            }
            if (isInt(ds.Tables[0].Rows[0]["sStatus"]) == -1)
            {
                MessageBox.Show(ds.Tables[0].Rows[0]["sMsg"].ToString());
                return -1;
            }
            else if (isInt(ds.Tables[0].Rows[0]["sStatus"]) == -2)
            {
                MessageBox.Show("全部反审完毕！");
                SQLHelper.RunProc("update " + HBillName + " set HBillStatus=1 Where HinterID=" + lngBillKey.ToString());
                return -2;
            }
            else if (isInt(ds.Tables[0].Rows[0]["sStatus"]) == -3)
            {
                MessageBox.Show("还没有审核，不需要反审核！");
                return -3;
            }
            else if (isInt(ds.Tables[0].Rows[0]["sStatus"]) == 1)
            {
                SQLHelper.RunProc("update " + HBillName + " set HBillStatus=1 Where HinterID=" + lngBillKey.ToString());
                return 1;
            }
            else
            {
                SQLHelper.RunProc("update " + HBillName + " set HBillStatus=6 Where HinterID=" + lngBillKey.ToString());
                return 0;
            }
        }

        public static void Xt_BillCheckFlowStatusNow(
            string HBillTypeID,
            long HBillInterID,
            string sBillNo,
            long HCheckFlowID,
            string sMsg,
            int sStatus,
            string HBillName
            )
        {
            Xt_BillCheckFlowStatusNow frm = new Xt_BillCheckFlowStatusNow();
            frm.HBillTypeID = HBillTypeID;
            frm.HBillInterID = HBillInterID;
            frm.HCheckFlowID = HCheckFlowID;
            frm.sBillNo = sBillNo;
            frm.lblMsg.Text = sMsg;
            frm.HBillName = HBillName;
            frm.sStatus = sStatus;
            // Mode 1 labels the button 审核 and mode 2 labels it 反审. Mode 0 labels it 确定 and hides
            // it, and any other value keeps the designer text.
            if (sStatus == 1)
            {
                frm.button1.Text = "审核";
            }
            else if (sStatus == 2)
            {
                frm.button1.Text = "反审";
            }
            else if (sStatus == 0)
            {
                frm.button1.Text = "确定";
                frm.button1.Visible = false;
            }
            // Modal, so the wrappers read HCheckStatus only after the form has closed.
            frm.ShowDialog();
        }
        #endregion
    }
}

/*
 * Looks up approval check items for selection. It fills the public fields from one Xt_CheckItem
 * row found by ID or by number, or shows a pick-list dialog of all items and copies the chosen
 * row's ID, number and name. Lookups return false when no row matches or on any error. The dialog
 * returns false when there is no data or the user cancels.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;
namespace DBUtility
{
	/// <summary>
	/// Summary description for ClsXt_CheckItemHlp.
	/// </summary>
	class ClsXt_CheckItemHlp
	{
		
		private  ClsCN oCN=new ClsCN();
		private string mvarReportTitle;		
		/// <summary>
		/// Copied into the dialog's search box before it opens.
		/// </summary>
		public string WherePart;
		public string ClsName;

		public long HItemID;
		public string HNumber;
		public string HName;
		public bool HStopflag;
		public string HRemark;
		public string MvarItemKey;
		public string MvarReportTitle
		{
			get
			{
				return mvarReportTitle;
			}
			set
			{
				mvarReportTitle = value;
			}
		}

		public ClsXt_CheckItemHlp()
		{
			this.mvarReportTitle ="审批项目设置"; 
			ClsName = "审批项目";
			MvarItemKey = "11111";
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Fills all five item fields from the matching row; any exception, including a failed
		/// conversion of HItemID or HStopflag, returns false.
		/// </summary>
		public bool GetInfoByID(long sItemID)
		{
			try
			{
				DataSet oSet ;
				oSet= oCN.RunProcReturn("Select * from Xt_CheckItem Where HItemID='" + sItemID +"'","Xt_CheckItem"); 
				if (oSet.Tables[0].Rows.Count==0)
					return false;
				HItemID = System.Convert.ToInt64(oSet.Tables[0].Rows[0]["HItemID"]);
				HNumber = oSet.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				HName = oSet.Tables[0].Rows[0]["HName"].ToString().Trim();
				HRemark = oSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				// A direct cast, so a NULL HStopflag throws and the method returns false.
				HStopflag = (bool)oSet.Tables[0].Rows[0]["HStopflag"];

				oSet = null;

				return true;

			}
			catch (Exception ex)
			{
				return false;
			}

		}
		public bool GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet oSet ;
				// Escapes single quotes inline the same way SqlText does in the other classes.
				oSet= oCN.RunProcReturn("Select * from Xt_CheckItem Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''"))+ "'","Xt_CheckItem"); 
				if (oSet.Tables[0].Rows.Count==0)
					return false;
				HItemID = System.Convert.ToInt64(oSet.Tables[0].Rows[0]["HItemID"]);
				HNumber = oSet.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				HName = oSet.Tables[0].Rows[0]["HName"].ToString().Trim();
				HRemark = oSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				HStopflag = (bool)oSet.Tables[0].Rows[0]["HStopflag"];
				
				oSet = null;

				return true;

			}
			catch (Exception ex)
			{
				return false;
			}
		}
		/// <summary>
		/// Uses its own ClsSqlHelper, not oCN. It returns true only when rows exist and the user
		/// confirms a row; in every other case the dialog is disposed and false is returned.
		/// </summary>
		public virtual bool RefreshView(string sLike)
		{
			try
			{
                string sSql;
			
				Pub_Control.frmHlpInfo_View oReport = new Pub_Control.frmHlpInfo_View();

				// The column order here (ID, number, name) must match the cell indexes read after
				// the dialog closes.
				sSql = " select HitemID,HNumber,HName from Xt_CheckItem order by hnumber";

				oReport.sTitle = MvarReportTitle;
				oReport.sBill = MvarItemKey ;
				oReport.txtFindInfo.Text = WherePart;

				DataSet oSet;
				ClsSqlHelper oCnReport = new ClsSqlHelper();
				oSet= oCnReport.RunProcReturn(sSql,MvarItemKey);
				if ((oSet == null)||(oSet.Tables[0].Rows.Count==0))
				{
					oReport.Dispose();
					return false;
				}
				oReport.grdShow.DataSource = oSet.Tables[0].DefaultView;
				oSet.Dispose();
				oSet = null;


				oReport.grdShow.SuspendLayout();
				// Hides the ID column while the cell is still read as index 0 below.
				oReport.grdShow.Columns[0].Visible = false;
		
				oReport.grdShow.ResumeLayout();
				oReport.ShowDialog();

				int colItemID=0;
				int colItemNumber= 1;
				int colItemName=2;

				// Reads the grid's current row; HRemark and HStopflag are not set by this path.
				if (oReport.OKTag == ClsPub.Enum_OKTag.OKTag)
				{
					HItemID= ClsPub.isLong(oReport.grdShow.Rows[oReport.grdShow.CurrentRow.Index].Cells[colItemID].Value);
					HNumber= ClsPub.isStrNull(oReport.grdShow.Rows[oReport.grdShow.CurrentRow.Index].Cells[colItemNumber].Value);
					HName= ClsPub.isStrNull(oReport.grdShow.Rows[oReport.grdShow.CurrentRow.Index].Cells[colItemName].Value);
				}
				else
				{
					oReport.Dispose();
					return false;
				}

				oReport.Dispose();
				oReport = null;
				return true;
			}
			catch (Exception ex)
			{
				// Unlike the lookups, this method passes errors on to the caller instead of
				// returning false.
				throw(ex);
			}
		}
	}
}

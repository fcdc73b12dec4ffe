/*
 * Stores and loads approval-flow bills: one Xt_CheckFlowMain header row plus its Xt_CheckFlowSub
 * step rows, both keyed by HInterID. The public header fields and DetailColl are the working copy:
 * ShowBill fills them from the database, and AddBill and ModifyBill write them back. Writes and
 * deletes run in a transaction on the shared oCn connection, committing once every statement
 * succeeds and rolling back on any exception. Browsing and duplicate checks only see header rows
 * whose HBillType equals MvarItemKey. Most public methods report through a bool result plus a
 * message in sReturn instead of throwing.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using System.Windows.Forms;
using System.Collections.Generic;
namespace DBUtility
{
	public class ClsXt_CheckFlowMain
	{		 		
		/// <summary>
		/// Bill key shared by the header and all its steps; ShowBill and AddBill set it.
		/// </summary>
		public long HInterID ;
		public string  HName;
		public string HBillTypeID ;
		public long HDeptID ;
		public bool HStandard ;
		public string HRemark;
		/// <summary>
		/// Steps of the current bill; ModifyBill and AddBill write exactly these rows, so the list
		/// must hold the full set, not only changed steps.
		/// </summary>
		public List<ClsXt_CheckFlowSub> DetailColl= new List<ClsXt_CheckFlowSub>();
		/// <summary>
		/// One connection object for the whole instance; DeleteBillSub and DeleteBillMain start no
		/// transaction of their own, so inside DeleteBill or ModifyBill they join the caller's.
		/// </summary>
		private ClsCN oCn = new ClsCN();
		/// <summary>
		/// Written to HBillType on insert and used as the filter for first, last and
		/// duplicate-number queries.
		/// </summary>
		private string mvarItemKey;
		private string mvarReportTitle;

        public ClsXt_CheckFlowMain()
		{
            this.mvarItemKey = "8803";
            this.mvarReportTitle = "审批流单";
        }
        public string MvarItemKey
        {
            get { return this.mvarItemKey; }
            set { this.mvarItemKey = value; }
        }
        public string MvarReportTitle
        {
            get { return this.mvarReportTitle; }
            set { this.mvarReportTitle = value; }
        }


		~ClsXt_CheckFlowMain()
		{
			DetailColl = null;
		}
		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null stays null and concatenates as an empty string.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? null : sValue.Replace("'", "''");
		}
		public void DeleteBillSub(long lngBillKey)
		{
			oCn.RunProc("Delete From Xt_CheckFlowSub where HInterID=" +  lngBillKey.ToString());
		}
		public void DeleteBillMain(long lngBillKey)
		{
			//删除单据
			oCn.RunProc("Delete From Xt_CheckFlowMain where HInterID=" +  lngBillKey.ToString());
		}
	
		/// <summary>
		/// Steps are deleted before the header, all in one transaction, so a failure in either
		/// delete rolls both back and returns false with the exception text.
		/// </summary>
		public bool DeleteBill(long lngBillKey,ref string sReturn)
		{
			try
			{
				oCn.BeginTran();
				//检验关联
				DeleteRelation(ref sReturn,lngBillKey);
				DeleteBillSub(lngBillKey);
				DeleteBillMain(lngBillKey);
				sReturn ="删除单据成功！";
				oCn.Commit();
				return true;
			}

			catch(Exception ex)
			{
				sReturn = ex.Message;
				oCn.RollBack();
				return false;
			}
		}
		/// <summary>
		/// True means at least one step has a nonzero HRelationQty, with NULL counted as 0. An
		/// error also returns false, with the exception text in sReturn.
		/// </summary>
		public bool isUse(long lngBillKey,ref string sReturn)
        {
            try
            {
                DataSet oSet;
                oSet = oCn.RunProcReturn("Select HinterID from Xt_CheckFlowSub Where HInterID=" + lngBillKey.ToString() +
                    " and isnull(HRelationQty,0)<>0 ", "Xt_CheckFlowMain");
                if (oSet.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单据已被关联,不能操作！";
                    return true;
                }
                sReturn = "";
                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

		/// <summary>
		/// Takes the lowest HInterID of this bill type and loads it through ShowBill. A missing
		/// row, a zero key or a failed load all return false with the same failure message, which
		/// replaces any message ShowBill set.
		/// </summary>
		public bool GetFirstBill(ref string sReturn)
		{
			try
			{
				long lngBillKey =0;
				DataSet oSet;
				oSet = oCn.RunProcReturn("Select Top 1 HinterID from Xt_CheckFlowMain Where   HBillType='" + SqlText(MvarItemKey)   + @"' Order By HInterID " , "Xt_CheckFlowMain");
				if(oSet.Tables[0].Rows.Count != 0)
				{
					lngBillKey = ClsPub.isLong(oSet.Tables[0].Rows[0]["HInterID"].ToString());
					if (lngBillKey != 0 )
					{
					
						if (ShowBill(lngBillKey,ref sReturn) == true)
						{
							sReturn ="查询首张单据成功";
							return true;
						}
					}
				}
				sReturn ="查询首张单据失败";
				return false;


			}
			catch(Exception ex)
			{
				sReturn = ex.Message;
				return false;

			}
		}

		/// <summary>
		/// Same as GetFirstBill, but ordered descending, so it loads the highest HInterID.
		/// </summary>
		public bool GetLastBill(ref string sReturn)
		{
			try
			{
				long lngBillKey =0;
				DataSet oSet;
				oSet = oCn.RunProcReturn("Select Top 1 HinterID from Xt_CheckFlowMain Where   HBillType='" + SqlText(MvarItemKey) + @"' Order By HInterID Desc" , "Xt_CheckFlowMain");
				if(oSet.Tables[0].Rows.Count != 0)
				{
					lngBillKey = ClsPub.isLong(oSet.Tables[0].Rows[0]["HInterID"].ToString());
					if (lngBillKey != 0 )
					{
					
						if (ShowBill(lngBillKey,ref sReturn) == true)
						{
							sReturn ="查询末张单据成功";
							return true;
						}
					}
				}
				sReturn ="查询末张单据失败";
				return false;


			}
			catch(Exception ex)
			{
				sReturn = ex.Message;
				return false;

			}
		}
		/// <summary>
		/// True means the number is already taken within this bill type. When adding, every row is
		/// checked; otherwise the bill's own key is excluded so it can keep its number. An error
		/// returns false, the same as no duplicate, with the exception text in sReturn.
		/// </summary>
		public bool IsExistBillNo(ref string sReturn , string sBillNo , ClsPub.Enum_BillStatus oBillStatus , long lngBillKey)
		{
			try
			{
				string sSql="";
				if (oBillStatus == ClsPub.Enum_BillStatus.BillAdd)	
					sSql = "Select HInterID from Xt_CheckFlowMain where hbilltype='" +SqlText(MvarItemKey) + "'and HBillNO ='" + SqlText(sBillNo) + "'" ;
				else
					sSql = "Select HInterID from Xt_CheckFlowMain where hbilltype='" +SqlText(MvarItemKey) + "'and HBillNO ='" + SqlText(sBillNo) + "' and HInterID<>" + lngBillKey.ToString();

				
				DataSet oSet;
				oSet = oCn.RunProcReturn(sSql,  "Xt_CheckFlowMain");

				if(oSet.Tables[0].Rows.Count != 0)
				{
					sReturn = "单号重复";
					return true;
				}
				sReturn ="单号未重复";
				return false;
			}
			catch(Exception ex)
			{
				sReturn = ex.Message;
				return false;
			}
		}
		/// <summary>
		/// The header is updated in place, but steps are replaced: all existing step rows are
		/// deleted and DetailColl is inserted again under lngBillKey. An empty DetailColl leaves
		/// the bill with no steps.
		/// </summary>
		public bool ModifyBill(long  lngBillKey,ref string sReturn)
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("UpDate Xt_CheckFlowMain set  HRemark='" + SqlText(this.HRemark) + "',HName='" + SqlText(HName) + "',HDeptID=" +HDeptID.ToString() + ",HBillTypeID='" +SqlText(HBillTypeID) +"',HStandard='" + ClsPub.BoolToString(HStandard) +"' where HInterID=" + lngBillKey.ToString());
		
				//检验关联单据
				DeleteRelation(ref sReturn,lngBillKey);
				DeleteBillSub(lngBillKey);
				//审批流程
				foreach(ClsXt_CheckFlowSub dBillDetail in DetailColl)
				{
					// Null text fields pass through SqlText and are stored as empty strings;
					// HJumpFlag and HMakerSelf are written as 1 or 0.
					oCn.RunProc("Insert into Xt_CheckFlowSub  (HInterID,HEntryID,HCheckMan,HFlowNo,HJumpFlag,HMakerSelf,HCheckItemID )values(" 
						+ lngBillKey.ToString() + "," +  dBillDetail.HEntryID.ToString() + ",'" + SqlText(dBillDetail.HCheckMan) + "',"+ dBillDetail.HFlowNo + "," +  Convert.ToString(dBillDetail.HJumpFlag?1:0) + "," + Convert.ToString(dBillDetail.HMakerSelf?1:0) + "," + dBillDetail.HCheckItemID + ") ");
				}

				sReturn ="修改单据成功！";
				oCn.Commit();
				return true;
			}

			catch(Exception ex)
			{
				sReturn = ex.Message;
				oCn.RollBack();
				return false;
			}
		}
		/// <summary>
		/// The key comes from ClsPub.CreateBillID before the transaction starts, and HInterID keeps
		/// that value even if the inserts later roll back.
		/// </summary>
		public bool AddBill(ref string sReturn)
		{
			try
			{
				HInterID = ClsPub.CreateBillID(MvarItemKey, ref ClsPub.sExeReturnInfo);
				oCn.BeginTran();
				
				// HBillTypeID and HName are called with ToString() here, so a null in either
				// throws, rolls back and returns false.
				oCn.RunProc("Insert Into Xt_CheckFlowMain   (HBillType,HBillTypeID,HInterID,HDeptID,HRemark,HStandard,HName)  values('" + SqlText(MvarItemKey) + "','" +  SqlText(HBillTypeID.ToString()) +  
					"'," + HInterID.ToString() +  "," + HDeptID.ToString() +  ",'" + SqlText(HRemark) + "'," + Convert.ToString(HStandard?1:0)  + ",'" + SqlText(HName.ToString()) + "') " );	
				
				foreach(ClsXt_CheckFlowSub dBillDetail in DetailColl)
				{
					oCn.RunProc("Insert into Xt_CheckFlowSub  (HInterID,HEntryID,HCheckMan,HFlowNo,HJumpFlag,HMakerSelf,HCheckItemID )values(" 
						+ HInterID.ToString() + "," +  dBillDetail.HEntryID.ToString() + ",'" + SqlText(dBillDetail.HCheckMan) + "',"+ dBillDetail.HFlowNo + "," +  Convert.ToString(dBillDetail.HJumpFlag?1:0) + "," + Convert.ToString(dBillDetail.HMakerSelf?1:0) + "," + dBillDetail.HCheckItemID + ") ");
				}

				sReturn ="新增单据成功！";
				oCn.Commit();
				return true;
			}
			catch(Exception ex)
			{
				sReturn = ex.Message;
				oCn.RollBack();
				return false;
			}
		}
		/// <summary>
		/// Loads one header and its steps into the public fields and DetailColl. If no header
		/// matches, it returns false and leaves the fields and DetailColl unchanged.
		/// </summary>
		public bool ShowBill(long lngBillKey,ref string sReturn)
		{
			try
			{
				DataSet oSet;
				oSet= oCn.RunProcReturn("Select * from Xt_CheckFlowMain Where HInterID=" + lngBillKey.ToString() , "Xt_CheckFlowMain");

				if (oSet.Tables[0].Rows.Count == 0)
				{
					sReturn = "单据未找到！";
					return false;
	
				}

				HInterID = ClsPub.isLong(oSet.Tables[0].Rows[0]["HInterID"].ToString());
				this.HName =oSet.Tables[0].Rows[0]["HName"].ToString().Trim();
				this.HBillTypeID = oSet.Tables[0].Rows[0]["HBillTypeID"].ToString().Trim();
				this.HStandard = ClsPub.isBool (oSet.Tables[0].Rows[0]["HStandard"]);
			
				this.HRemark =oSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				this.HDeptID = ClsPub.isLong (oSet.Tables[0].Rows[0]["HDeptID"].ToString());

				oSet= oCn.RunProcReturn("Select * from Xt_CheckFlowSub Where HInterID=" + lngBillKey.ToString() , "Xt_CheckFlowMain");

				// DetailColl is cleared only after the header is found and is then rebuilt from
				// the step rows. An exception part-way leaves it partly filled.
				DetailColl.Clear();	
				for (int j=0;j< oSet.Tables[0].Rows.Count; j++)
				{
					ClsXt_CheckFlowSub dEntry = new ClsXt_CheckFlowSub();
					dEntry.HInterID = ClsPub.isLong(oSet.Tables[0].Rows[j]["HInterID"].ToString());
					dEntry.HEntryID = ClsPub.isLong(oSet.Tables[0].Rows[j]["HEntryID"].ToString());
					dEntry.HFlowNo = ClsPub.isInt(oSet.Tables[0].Rows[j]["HFlowNo"].ToString());
					dEntry.HCheckItemID = ClsPub.isLong(oSet.Tables[0].Rows[j]["HCheckItemID"].ToString());
					dEntry.HJumpFlag = ClsPub.isBool(oSet.Tables[0].Rows[j]["HJumpFlag"].ToString());
					dEntry.HMakerSelf =ClsPub.isBool (oSet.Tables[0].Rows[j]["HMakerSelf"].ToString());
					dEntry.HCheckMan = oSet.Tables[0].Rows[j]["HCheckMan"].ToString();		
					DetailColl.Add(dEntry);
				}
				
				sReturn = "显示单据成功！";
				return true;
			}
			catch(Exception ex)
			{
				sReturn = ex.Message ;
				return false;
			}
		}

		public bool IsExistMainID(ref string sReturn,long lngBillKey)
		{
			sReturn = "";
			return false;
		}
		public void DeleteRelation(ref string sReturn,long lngBillKey)
		{
			sReturn = "";
		}
	}
	
	/// <summary>
	/// One approval step of a bill, read and written by ClsXt_CheckFlowMain through its DetailColl
	/// list.
	/// </summary>
	public class ClsXt_CheckFlowSub
	{
		public long HInterID;
		public long HEntryID;
		public int HSno;
		public int HFlowNo;
		public long HCheckItemID;
		public bool HJumpFlag;
		public bool HMakerSelf;
		public string HCheckMan;
		public ClsXt_CheckFlowSub()
		{
		}
	}	
}

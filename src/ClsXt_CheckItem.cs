/*
 * Adds, updates and deletes approval check items in Xt_CheckItem using the public fields HNumber,
 * HName, HStopflag and HRemark, and checks that numbers are unique. Adding and modifying run in a
 * transaction on oCN and roll back on error; deleting runs without one. Each method returns false
 * on error instead of throwing.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
namespace DBUtility
{
	/// <summary>
	/// Summary description for ClsXt_CheckItem.
	/// </summary>
	class ClsXt_CheckItem
	{
		private ClsCN oCN=new ClsCN();
		private string _mvarItemKey;
		private string _mvarReportTitle;
		
		public string MvarItemKey
		{
			get
			{ 
				return _mvarItemKey;
			}
			set
			{ 
				_mvarItemKey = value;
			}
		}
		public string MvarReportTitle
		{
			get
			{
				return _mvarReportTitle ;
			}
			set
			{
				_mvarReportTitle=value ;
			}
		}
		public long HItemID;
		public string HNumber;
		public string HName;
		public bool HStopflag;
		public string HRemark;

		public ClsXt_CheckItem()
		{
			MvarItemKey ="Xt_CheckItem";
			MvarReportTitle = "货币设置";
		}

		/// <summary>
		/// Doubles single quotes for quoted SQL literals; a null value concatenates as an empty
		/// string.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? null : sValue.Replace("'", "''");
		}

		/// <summary>
		/// HItemID is neither written nor read back, so after a successful insert the field does
		/// not hold the new row's ID.
		/// </summary>
		public bool AddNew()
		{
			try
			{
				
				oCN.BeginTran();	
				oCN.RunProc(@"Insert into Xt_CheckItem  (HNumber,HName,HStopflag,HRemark)  Values('" + 
					SqlText(HNumber)  + "','" + 
					SqlText(HName) + "'," + 
					Convert.ToString(HStopflag?1:0) + ",'" + 
					SqlText(HRemark) + 
					"')");
				
				oCN.Commit();
				return (true) ;
			}
			catch (Exception ex)
			{
				oCN.RollBack();
				return (false) ;
			}

		}

		/// <summary>
		/// Updates the row whose HItemID equals the argument, not the HItemID field.
		/// </summary>
		public bool ModifyByID(long sItemID)
		{
			try
			{
				
				oCN.BeginTran();	
				oCN.RunProc("Update Xt_CheckItem set  HNumber='" + 
					SqlText(HNumber)  + "',HName='" +
					SqlText(HName) + "',HStopflag=" + 
					Convert.ToString(HStopflag?1:0) +  ",HRemark= '" + 
					SqlText(HRemark) + 
					"' Where HItemID=" + sItemID );
				
				oCN.Commit();
				return (true) ;
			}
			catch (Exception ex)
			{
				
				oCN.RollBack();
				return (false) ;
			}


		}

		
		/// <summary>
		/// Runs outside a transaction, so a failure just returns false and has nothing to roll
		/// back.
		/// </summary>
		public bool DeleteByID(long sItemID)
		{
			try
			{
				oCN.RunProc ("Delete from Xt_CheckItem where HItemID='" + sItemID + "'");
				return (true) ;
			}
			catch (Exception ex)
			{
				return (false) ;
			}

		}
		/// <summary>
		/// Excludes the item itself so it can keep its own number when edited. Pass 0 when adding
		/// to check against every row, provided no row has ID 0. A query error reads as a
		/// duplicate, so nothing is saved unchecked.
		/// </summary>
		public bool HavSameNumber(long sItemID,string sNumber)
		{
			try
			{
				DataSet oSet ;
				oSet= oCN.RunProcReturn("Select HItemID from Xt_CheckItem Where HItemID<>'" + sItemID + "' and HNumber='" + SqlText(sNumber) + "'","Xt_CheckItem");
				if (oSet.Tables[0].Rows.Count == 0)
					return false;
				else
					return true;
				
			}
			catch (Exception ex)
			{
			
				return(true) ;
			
			}

		}
	}
}

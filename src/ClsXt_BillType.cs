/*
 * Writes rows of the Xt_BillType table from the public field values. AddNew inserts a row,
 * ModifyByID updates the row with a given HItemID, and DeleteByID removes one. Each SQL statement
 * is built by concatenation, and each string value passes through SqlText first. Insert and update
 * run in a transaction on the shared oCN object and roll back on any exception. All three methods
 * report the outcome as a bool and never throw. HavSameNumber checks whether another row already
 * uses a number.
 */
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using System;

namespace DBUtility
{
	/// <summary>
	/// 货币类别(Xt_BillType)数据表类
	/// </summary>
	internal class ClsXt_BillType
	{
		/// <summary>
		/// One ClsCN instance is shared by every method, so BeginTran, RunProc and Commit or
		/// RollBack within a method all go through the same object.
		/// </summary>
		private ClsCN oCN = new ClsCN();

		/// <summary>
		///初始化
		/// </summary>
		public ClsXt_BillType()
		{
			MvarItemKey = "Xt_BillType";
			MvarReportTitle = "货币设置";
		}

		/// <summary>
		/// 货币类别(Xt_BillType)数据表类-增加一条记录
		/// </summary>
		public bool AddNew()
		{
			try
			{
				oCN.BeginTran();
				// Values are quoted literals in the same order as the column list, so the two
				// lists must change together; HItemID is not in the column list.
				oCN.RunProc("Insert into Xt_BillType "
				+ " (HNumber,HName,HTemplate,HHeadTable,HEntryTable) " +
					" Values('" + SqlText(HNumber) + "','" + SqlText(HName) + "','" + SqlText(HTemplate.ToString()) + "','"
					+ SqlText(HHeadTable) + "','" + SqlText(HEntryTable) + "')");
				oCN.Commit();
				return true;
			}
			catch (Exception E)
			{
				// Any failure in BeginTran, RunProc or Commit ends here; the exception is dropped
				// and the caller sees only false.
				oCN.RollBack();
				return false;
			}
		}

		/// <summary>
		/// 货币类别(Xt_BillType)数据表类-更改一条记录
		/// </summary>
		public bool ModifyByID(long sItemID)
		{
			try
			{
				oCN.BeginTran();
				// Only the row whose HItemID equals sItemID is changed; the HItemID field is not
				// used, so the target ID must be passed in.
				oCN.RunProc("Update Xt_BillType set  HNumber='" + SqlText(HNumber) + "'" 
				+ "," + "HName='" + SqlText(HName) + "'" 
				+ "," + "HTemplate='" + SqlText(HTemplate) + "'" 
				+ "," + "HHeadTable='" + SqlText(HHeadTable) + "'" 
				+ "," + "HEntryTable= '" + SqlText(HEntryTable) + "'" +" Where HItemID="+sItemID );
				oCN.Commit();
				return true;
			}
			catch(Exception E)
			{
				oCN.RollBack();
				return false;
			}
		}
		
		/// <summary>
		/// 货币类别(Xt_BillType)数据表类-删除一条记录
		/// </summary>
		public bool DeleteByID(long sItemID)
		{
			try
			{
				// Runs outside a transaction, and the ID is compared as a quoted literal; true
				// means only that no exception was raised, not that a row existed.
				oCN.RunProc("Delete from Xt_BillType where HItemID='" + sItemID+"'");
				return true;
			}
			catch (Exception E)
			{
				return false;
			}
		}

		#region 属性成员
		string _mvarItemKey;//模块
		public string MvarItemKey
		{
			get{return _mvarItemKey;}
			set	{_mvarItemKey=value;}
		}
		
		string _mvarReportTitle;//title
		public string MvarReportTitle
		{
			get{return _mvarReportTitle;}
			set	{_mvarReportTitle=value;}
		}
		
		/// <summary>
		/// 货币类别(Xt_BillType)数据表字段-内码(HItemID)
		/// </summary>
		public long HItemID = 0;
		
		/// <summary>
		/// 货币类别(Xt_BillType)数据表字段-编码(HNumber)
		/// </summary>
		public string HNumber = "";
		
		/// <summary>
		/// 货币类别(Xt_BillType)数据表字段-名称(HName)
		/// </summary>
		public string HName = "";
		
		/// <summary>
		/// 货币类别(Xt_BillType)数据表字段-模板(HTemplate)
		/// </summary>
		public string HTemplate = "";
		
		/// <summary>
		/// 货币类别(Xt_BillType)数据表字段-表头表名(HHeadTable)
		/// </summary>
		public string HHeadTable = "";
		
		/// <summary>
		/// 货币类别(Xt_BillType)数据表字段-表体表名(HEntryTable)
		/// </summary>
		public string HEntryTable = "";

        #endregion

        #region 共公函数

        /// <summary>
        /// 该型号规格的货币资料是否已经存在
        /// </summary>
        public bool HavSameNumber(long sItemID, string sNumber)
        {
            try
            {
                DataSet oDataSet;
                // Looks for a row with the same number but a different HItemID, so a record being
                // edited does not clash with itself; for example, sItemID 5 and number A01 match
                // only if a row other than 5 also holds A01.
                oDataSet = oCN.RunProcReturn("Select HItemID from Xt_BillType Where HItemID<>'" + sItemID
                    + "' and HNumber='" + SqlText(sNumber) + "'", "Xt_BillType");
                if (oDataSet.Tables[0].Rows.Count == 0) return false;
                return true;
            }
            catch (Exception E)
            {
                // A query error is returned as a duplicate, so nothing is saved unchecked.
                return true;
            }
        }

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value stays inside its SQL literal; for example,
            // a'b becomes a''b, and null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #endregion
    }
}

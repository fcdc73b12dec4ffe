/*
 * Provides stop, restore, delete and duplicate checks for a base-data table whose name is held in
 * MvarItemKey. MvarItemKey must be set before any call, because every statement is built by
 * concatenating it into the SQL text. All calls go through the one shared ClsSqlHelper. Each
 * passes Pub_Class.ClsPub.sExeReturnInfo by reference so the helper can leave status text there.
 * AddNew, ModifyByID and HavParentCode are virtual and return true by default. The other methods
 * either return a result or rethrow the exception from the database call.
 */
using System;

using System.Data;

namespace DBUtility
{
    public class ClsGy_Base_Ctl
    {
        #region"对象变量"
        //对象变量
        public Pub_Class.ClsSqlHelper oCn = new Pub_Class.ClsSqlHelper();
        //表名
        public string MvarItemKey;
        //标题名
        public string MvarReportTitle;
        #endregion

        #region"构造函数"
        public virtual bool AddNew()
        {
            return true;
        }
        #endregion

        #region"内部函数"
        public virtual bool ModifyByID(long sItemID)
        {
            return true;
        }
        /// <summary>
        /// Reports whether any row names sItemID as its HParentID. For sItemID 7 the query ends
        /// Where HParentID='7', and one or more returned rows gives true.
        /// </summary>
        public bool HavChildCodes(long sItemID)
        {
            try
            {
                System.Data.DataSet ds;
                ds = oCn.RunProcReturn("Select HItemID from " + MvarItemKey + " Where HParentID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                else return true;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public virtual bool HavParentCode(string sCode, long sItemID)
        {
            return true;
        }
       /// <summary>
       /// Checks for the same number on a different record. The HItemID&lt;&gt;sItemID term leaves
       /// the record itself out, so saving it with its own number is not a clash. A null number is
       /// searched as an empty string, and single quotes are doubled, so O'K is matched as
       /// HNumber='O''K'.
       /// </summary>
       public  bool HavSameNumber(long sItemID , string sNumber )
        {
            try
            {
                System.Data.DataSet ds;
                ds = oCn.RunProcReturn("Select HItemID from " + MvarItemKey +" Where HItemID<>" +sItemID + " and HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                else return true;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 停用
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public bool StopByID(long sItemID)
        {
            try
            {
                // Stopping only sets HStopflag to 1 and keeps the row, unlike DeleteByID. The true
                // result means the statement ran without throwing, not that a row matched.
                oCn.RunProc("Update " + MvarItemKey + "   set HStopflag=1  where HItemID='" + sItemID + "'", ref Pub_Class.ClsPub.sExeReturnInfo);
                return true;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// 启用
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public bool UnStopByID(long sItemID)
        {
            try
            {
                // Reverses StopByID by setting HStopflag back to 0 for the same ID.
                oCn.RunProc("Update " + MvarItemKey + "   set HStopflag=0  where HItemID='" + sItemID + "'", ref Pub_Class.ClsPub.sExeReturnInfo);
                return true;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public bool DeleteByID(long sItemID)
        {
            try
            {
                oCn.RunProc("Delete from " + MvarItemKey + " where HItemID='" + sItemID + "'", ref Pub_Class.ClsPub.sExeReturnInfo);
                return true;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public bool DeleteByNumber(string sNumber)
        {
            try
            {
                // Removes every row carrying this number, with the same null and quote handling as
                // HavSameNumber.
                oCn.RunProc("Delete from " + MvarItemKey + " where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", ref Pub_Class.ClsPub.sExeReturnInfo);
                return true;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}

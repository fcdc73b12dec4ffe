/*
 * Provides the shared bill operations that concrete bill classes inherit. Most methods build a SQL
 * statement from the table names held in the public fields and run it through oCn for the local
 * database or oCnK3 for the K3 database. A subclass sets BillType and the table-name fields first,
 * since every query depends on them, and overrides ShowBill, AddBill, ModifyBill and the relation
 * hooks. Status methods stamp or clear user and date columns on the main table. DeleteBill removes
 * the detail and main rows inside one transaction, and the navigation methods find a neighbouring
 * key and hand it to ShowBill. State-changing methods report through sReturn and rethrow errors,
 * while the Web display methods catch them and return null.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;

namespace DBUtility
{
    /// <summary>
    /// 大类：单据对象
    /// </summary>
    public class ClsXt_BaseBill
    {
        #region  成员变量

        /// <summary>
        /// Matched against HBillType in the local table and FTranType in the K3 table by the
        /// navigation methods and the bill-number checks.
        /// </summary>
        public string BillType;                 //单据类型
        public string HBillSubType;             //单据子类型

        /// <summary>
        /// Main table; every status update, header delete, print-count update and navigation query
        /// targets it, so it must be set before any of them is called.
        /// </summary>
        public string MvarItemKey;              //大表名字
        /// <summary>
        /// First detail table, read by isUse and cleared by DeleteBillSub, which runs without
        /// checking for an empty name.
        /// </summary>
        public string MvarItemKeySub;           //小表名字
        /// <summary>
        /// Optional detail tables: DeleteBillSub2 to DeleteBillSub4 skip their delete when the
        /// matching name is empty, which is the constructor's default.
        /// </summary>
        public string MvarItemKeySub2;           //小表名字
        public string MvarItemKeySub3;           //小表名字
        public string MvarItemKeySub4;           //小表名字
        /// <summary>
        /// Read only by the ShowBillSub overloads, while deletes use MvarItemKeySub, so display and
        /// deletion can point at different sources.
        /// </summary>
        public string MvarItemKeySubForWeb;//小表名称，显示CLIENTSOURCE
        /// <summary>
        /// Read only by ShowBillSub2.
        /// </summary>
        public string MvarItemKeySubForWeb2;//小表名称，显示CLIENTSOURCE

        /// <summary>
        /// The constructor leaves it empty rather than copying MvarItemKey, so a subclass must
        /// assign it before either ShowBillMain overload is used.
        /// </summary>
        public string MvarItemKeyForWeb;        //大表名称，显示CLIENTSOURCE,如果没有，等于MvarItemKey
        public string MvarReportTitle;          //报表标题

        /// <summary>
        /// Local connection for all H-column queries; DeleteBill begins, commits and rolls back its
        /// transaction on this same object, and the delete helpers it calls also run through it.
        /// </summary>
        public ClsCN oCn = new ClsCN();         //数据库对象
        public ClsCNK3 oK3Cn = new ClsCNK3();   //K3数据库对象

        /// <summary>
        /// The K3 methods (IsExistBillNoK3 and the navigation methods ending in K3) query through
        /// this connection, using F-prefixed columns.
        /// </summary>
        public ClsCNK3 oCnK3 = new ClsCNK3();   //K3数据库对象

        #endregion

        #region  构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsXt_BaseBill()
        {
            // Every table-name field starts empty, which is the value the DeleteBillSub2 to
            // DeleteBillSub4 checks test for.
            BillType = "";

            MvarItemKey = "";
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarReportTitle = "";

            MvarItemKeySubForWeb = "";
            MvarItemKeySubForWeb2 = "";
            MvarItemKeyForWeb = "";
        }

        ~ClsXt_BaseBill()
        {
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, and
            // turns null into empty; for example a'b becomes a''b, giving 'a''b' in the statement.
            return (sValue ?? "").Replace("'", "''");
        }

        #region  放弃作废
        /// <summary>
        /// 放弃作废
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCancelltion(long lngBillKey, ref string sReturn)
        {
            // On success sReturn is emptied and true returned; on failure the message goes into
            // sReturn and the exception is rethrown, so false only comes from guard checks such as
            // the one in AbandonCheck.
            try
            {
                // Clears the cancel mark by blanking HDeleteMan and nulling HDeleteDate;
                // Cancelltion never removed the row, so this makes it an ordinary bill again.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HDeleteMan='',HDeleteDate=null Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  放弃关闭

        /// <summary>
        /// 放弃关闭
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CancelClose(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Reverses CloseBill by clearing the close user and date on the main row; no
                // relation check is made, unlike AbandonCheck.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HCloseMan='',HCloseDate=null Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }

        #endregion

        #region  放弃审核
        /// <summary>
        /// 放弃审核
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            // A bill whose detail rows are already referenced cannot be unchecked: isUse fills
            // sReturn with its message and this method returns false without touching the row.
            if (this.isUse(lngBillKey, ref sReturn))
            {
                return false;
            }

            try
            {
                // Blanks the checker and nulls the check date, undoing CheckBill.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='',HCheckDate=null Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  审核单据

        /// <summary>
        /// 审核单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //审核人
                string sUserName = ClsPub.CurUserName;

                string sDate;
                // The check date comes from the server through ClsPub rather than from the local
                // clock.
                sDate = ClsPub.GetServerDate(-1);
                // The user name goes through SqlText because it is placed inside quotes; the key
                // is a long, so it needs no quoting.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + SqlText(sUserName) + "',HCheckDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }


        /// <summary>
        /// 审核单据 Web
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, string sUser, ref string sReturn)
        {
            // Same update as the other CheckBill overload, but the checker is the caller-supplied
            // sUser instead of ClsPub.CurUserName, so the caller decides whose name is recorded.
            try
            {
                //审核人
                string sUserName = sUser;

                string sDate;
                sDate = ClsPub.GetServerDate(-1);
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + SqlText(sUserName) + "',HCheckDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  关闭单据

        /// <summary>
        /// 关闭单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CloseBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUserName = ClsPub.CurUserName;

                string sDate;
                sDate = ClsPub.GetServerDate(-1);
                // Marks the bill closed by stamping the current user and server date into
                // HCloseMan and HCloseDate; CancelClose clears them again.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HCloseMan='" + SqlText(sUserName) + "',HCloseDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }

        /// <summary>
        /// 关闭单据 Web
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CloseBill(long lngBillKey, string sUser, ref string sReturn)
        {
            try
            {
                // Web overload: closes in the name of sUser instead of the current user.
                string sUserName = sUser;

                string sDate;
                sDate = ClsPub.GetServerDate(-1);
                oCn.RunProc(" Update " + this.MvarItemKey + " set HCloseMan='" + SqlText(sUserName) + "',HCloseDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  作废单据

        /// <summary>
        /// 作废单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool Cancelltion(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUserName = ClsPub.CurUserName;

                string sDate;
                sDate = ClsPub.GetServerDate(-1);
                // Cancelling is only a mark: HDeleteMan and HDeleteDate are set and the row stays,
                // unlike DeleteBill, which removes it.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HDeleteMan='" + SqlText(sUserName) + "',HDeleteDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }

        /// <summary>
        /// 作废单据 Web
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool Cancelltion(long lngBillKey, string sUser, ref string sReturn)
        {
            try
            {
                // Web overload: cancels in the name of sUser instead of the current user.
                string sUserName = sUser;

                string sDate;
                sDate = ClsPub.GetServerDate(-1);
                oCn.RunProc(" Update " + this.MvarItemKey + " set HDeleteMan='" + SqlText(sUserName) + "',HDeleteDate='" + sDate + "' Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }

        #endregion

        #region  删除单据

        #region  删除单据体

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        public void DeleteBillSub(long lngBillKey)
        {
            // Removes every detail row of the bill from the first detail table; it runs even when
            // MvarItemKeySub is empty, so that field must name a table before DeleteBill is
            // called.
            oCn.RunProc("Delete From " + this.MvarItemKeySub + "  where HInterID=" + lngBillKey.ToString());
        }
        #endregion

        #region  删除单据体
        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        public void DeleteBillSub2(long lngBillKey)
        {
            // An empty name means the bill has no second detail table, and the delete is skipped.
            if (this.MvarItemKeySub2 != "")
            {
                oCn.RunProc("Delete From " + this.MvarItemKeySub2 + "  where HInterID=" + lngBillKey.ToString());

            }
        }
        #endregion

        #region  删除单据体3
        /// <summary>
        /// 删除单据体3
        /// </summary>
        /// <param name="lngBillKey"></param>
        public void DeleteBillSub3(long lngBillKey)
        {
            // Skipped when no third detail table is configured.
            if (this.MvarItemKeySub3 != "")
            {

                oCn.RunProc("Delete From " + this.MvarItemKeySub3 + "  where HInterID=" + lngBillKey.ToString());

            }
        }
        #endregion

        #region  删除单据体4
        /// <summary>
        /// 删除单据体4
        /// </summary>
        /// <param name="lngBillKey"></param>
        public void DeleteBillSub4(long lngBillKey)
        {
            // Skipped when no fourth detail table is configured.
            if (this.MvarItemKeySub4 != "")
            {
                oCn.RunProc("Delete From " + this.MvarItemKeySub4 + "  where HInterID=" + lngBillKey.ToString());

            }
        }
        #endregion

        #region  删除单据头

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        public void DeleteBillMain(long lngBillKey)
        {
            // Removes the header row; DeleteBill calls it last, after all detail tables are
            // cleared.
            oCn.RunProc("Delete From " + this.MvarItemKey + "  where HInterID=" + lngBillKey.ToString());
        }

        #endregion

        #region  删除单据
        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            // DeleteRelation runs first, while the detail rows still exist, then the four detail
            // tables, then the header, all on oCn between BeginTran and Commit; any exception,
            // including one from DeleteRelation, rolls the whole set back and is rethrown.
            try
            {
                //启动事务
                this.oCn.BeginTran();

                //删除关联
                this.DeleteRelation(ref sReturn, lngBillKey);

                //删除单据
                DeleteBillSub(lngBillKey);
                //删除单据
                DeleteBillSub2(lngBillKey);
                //删除单据
                DeleteBillSub3(lngBillKey);
                //删除单据
                DeleteBillSub4(lngBillKey);
                //删除单据
                DeleteBillMain(lngBillKey);

                // The success message is set before Commit, so if Commit throws, the catch
                // replaces it with the error text.
                sReturn = "删除单据成功！";

                //提交事务
                this.oCn.Commit();

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                this.oCn.RollBack();

                throw ex;
            }
        }


        #endregion


        #endregion

        #region  判断单据能否有操作权限

        /// <summary>
        /// Returns true when the bill is locked: any row of MvarItemKeySub with this HInterID and a
        /// nonzero HRelationQty (null counted as 0) means the bill is referenced. For example, rows
        /// with quantities 0 and 5 give one match, so the result is true; all zeros give false and
        /// an empty sReturn.
        /// </summary>
        public bool isUse(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oData;

                oData = this.oCn.RunProcReturn("Select HinterID from " + this.MvarItemKeySub + "  Where HInterID=" + lngBillKey.ToString() + " and isnull(HRelationQty,0)<>0 ", this.MvarItemKey);

                if (oData.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单据已被关联,不能操作！";
                    //单据已被关联,不能操作
                    return true;
                }

                sReturn = "";

                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }


        #endregion

        #region  参照查找

        #region  根据单据号，查询下一张单据
        /// <summary>
        /// 根据单据号，查询下一张单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="HBillNo">单据号</param>
        /// <returns></returns>
        public bool GetNextBill(ref string sReturn, string HBillNo)
        {
            try
            {
                long lngBillKey = 0;

                DataSet oData;

                // Picks the next bill by bill number, not by ID: the smallest HBillNo above the
                // given one within BillType, compared as text, so an unpadded A10 comes before A9.
                oData = oCn.RunProcReturn("Select Top 1 HinterID from " + MvarItemKey + "  Where HBillNo>'" + SqlText(HBillNo) + "' and HBillType='" + this.BillType + "' Order By HBillNo ", this.MvarItemKey);
                if (oData.Tables[0].Rows.Count != 0)
                {
                    // A key that converts to 0 is treated as not found, and the success message is
                    // only set when ShowBill loads the bill; otherwise the failure message is
                    // returned with false.
                    lngBillKey = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"].ToString());

                    if (lngBillKey != 0)
                    {
                        if (this.ShowBill(lngBillKey, ref sReturn))
                        {
                            sReturn = "查询下张单据成功";
                            return true;
                        }
                    }

                }

                sReturn = "查询下张单据失败";

                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  根据单据号，查询上一张单据
        /// <summary>
        /// 根据单据号，查询上一张单据
        /// </summary>
        /// <param name="sReturn">单据号</param>
        /// <returns></returns>
        public bool GetPrevousBill(ref string sReturn, string HBillNo)
        {
            try
            {
                long lngBillKey = 0;

                DataSet oData;

                // Mirror of GetNextBill: the largest HBillNo below the given one, found by sorting
                // descending and taking the top row.
                oData = oCn.RunProcReturn("Select Top 1 HinterID from " + MvarItemKey + "  Where HBillNo<'" + SqlText(HBillNo) + "' and HBillType='" + this.BillType + "' Order By HBillNo Desc", this.MvarItemKey);
                if (oData.Tables[0].Rows.Count != 0)
                {
                    lngBillKey = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"].ToString());

                    if (lngBillKey != 0)
                    {
                        if (this.ShowBill(lngBillKey, ref sReturn))
                        {
                            sReturn = "查询上张单据成功";
                            return true;
                        }
                    }

                }

                sReturn = "查询上张单据失败";

                return false;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  查询首张单据
        /// <summary>
        /// 查询首张单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool GetFirstBill(ref string sReturn)
        {
            try
            {
                long lngBillKey = 0;

                DataSet oData;

                // First and last are chosen by HInterID, not by bill number: this takes the lowest
                // HInterID of this BillType, which need not have the lowest bill number.
                oData = oCn.RunProcReturn("Select Top 1 HinterID from " + MvarItemKey + "  Where   HBillType='" + this.BillType + "' Order By HInterID ", this.MvarItemKey);
                if (oData.Tables[0].Rows.Count != 0)
                {
                    lngBillKey = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"].ToString());

                    if (lngBillKey != 0)
                    {
                        if (this.ShowBill(lngBillKey, ref sReturn))
                        {
                            sReturn = "查询首张单据成功";
                            return true;
                        }
                    }

                }

                sReturn = "查询首张单据失败";

                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  查询末张单据
        /// <summary>
        /// 查询末张单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool GetLastBill(ref string sReturn)
        {
            try
            {
                long lngBillKey = 0;

                DataSet oData;

                // Highest HInterID of this BillType, found by a descending sort.
                oData = oCn.RunProcReturn("Select Top 1 HinterID from " + MvarItemKey + "  Where   HBillType='" + this.BillType + "' Order By HInterID Desc", this.MvarItemKey);
                if (oData.Tables[0].Rows.Count != 0)
                {
                    lngBillKey = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"].ToString());

                    if (lngBillKey != 0)
                    {
                        if (this.ShowBill(lngBillKey, ref sReturn))
                        {
                            sReturn = "查询末张单据成功";
                            return true;
                        }
                    }

                }

                sReturn = "查询末张单据失败";

                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion


        #region  根据MvarItemKey和公共变量ID，检查单号是否重复(在大表中)
        /// <summary>
        /// 根据MvarItemKey和公共变量ID，检查ID是否重复
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        /// <param name="oBillStatus"></param>
        /// <returns></returns>
        public virtual bool IsExistMainID(ref string sReturn, long lngBillKey, ClsPub.Enum_BillStatus oBillStatus)
        {
            try
            {
                string sSQL;

                // Only a new bill is checked; for any other status the method returns false
                // without querying.
                if (oBillStatus == ClsPub.Enum_BillStatus.BillAdd)
                {
                    sSQL = "Select HInterID from " + this.MvarItemKey + "  where HInterID =" + lngBillKey;

                    DataSet oData;

                    oData = this.oCn.RunProcReturn(sSQL, " + this.MvarItemKey + ");

                    if (oData.Tables[0].Rows.Count != 0)
                    {
                        sReturn = "ID重复";
                        return true;
                    }

                }

                sReturn = "ID未重复";

                return false;
            }

            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  根据ClassName和传来的单号，检查单号是否重复(在K3中)
        /// <summary>
        /// Same duplicate-number rule as IsExistBillNo, but run against the K3 database through
        /// oCnK3, using FTranType, FBillNo and FInterID.
        /// </summary>
        public bool IsExistBillNoK3(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSQL;

                if (oBillStatus == ClsPub.Enum_BillStatus.BillAdd)
                {
                    sSQL = "Select FInterID from " + this.MvarItemKey + "  where ftrantype='" + this.BillType + "'and FBillNO ='" + SqlText(sBillNo) + "'";

                    DataSet oData;

                    oData = this.oCnK3.RunProcReturn(sSQL, " + this.MvarItemKey + ");

                    if (oData.Tables[0].Rows.Count != 0)
                    {
                        sReturn = "单号重复";
                        return true;
                    }

                }
                else
                {
                    sSQL = "Select FInterID from " + this.MvarItemKey + "  where ftrantype='" + this.BillType + "'and FBillNO ='" + SqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();

                    DataSet oData;

                    oData = this.oCnK3.RunProcReturn(sSQL, " + this.MvarItemKey + ");

                    if (oData.Tables[0].Rows.Count != 0)
                    {
                        sReturn = "单号重复";
                        return true;
                    }
                }
                sReturn = "单号未重复";

                return false;
            }

            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  根据ClassName和传来的单号，检查单号是否重复(在本地大表中)
        /// <summary>
        /// 根据ClassName和传来的单号，检查单号是否重复
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="sBillNo"></param>
        /// <param name="oBillStatus"></param>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSQL;

                // When adding, any existing row with this type and number is a clash; when
                // editing, the bill's own row is excluded by HInterID, so saving it unchanged is
                // not reported. For example, editing bill 7 numbered X while bill 9 is also
                // numbered X finds bill 9 and returns true.
                if (oBillStatus == ClsPub.Enum_BillStatus.BillAdd)
                {
                    sSQL = "Select HInterID from " + this.MvarItemKey + "  where hbilltype='" + this.BillType + "'and HBillNO ='" + SqlText(sBillNo) + "'";

                    DataSet oData;

                    oData = this.oCn.RunProcReturn(sSQL, " + this.MvarItemKey + ");

                    if (oData.Tables[0].Rows.Count != 0)
                    {
                        sReturn = "单号重复";
                        return true;
                    }

                }

                else
                {
                    sSQL = "Select HInterID from " + this.MvarItemKey + "  where hbilltype='" + this.BillType + "'and HBillNO ='" + SqlText(sBillNo) + "' and HInterID<>" + lngBillKey.ToString();

                    DataSet oData;

                    oData = this.oCn.RunProcReturn(sSQL, " + this.MvarItemKey + ");

                    if (oData.Tables[0].Rows.Count != 0)
                    {
                        sReturn = "单号重复";

                        return true;
                    }
                }

                sReturn = "单号未重复";

                return false;
            }

            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  修改单据(大小类都会用到这个)
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public virtual bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // The base version does nothing and returns true; a subclass supplies the real
            // behaviour by overriding it.
            return true;
        }
        #endregion

        #region  增加单据
        /// <summary>
        /// 增加单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public virtual bool AddBill(ref string sReturn)
        {
            // The base version does nothing and returns true; a subclass supplies the real
            // behaviour by overriding it.
            return true;
        }
        #endregion

        #region  显示单据

        public virtual bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Returns true without loading anything, and every navigation method treats that as
            // success, so a subclass must override it to load the bill that was found.
            return true;
        }

        #endregion

        #region  删除关联

        /// <summary>
        /// 删除关联
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public virtual void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // Base hook that DeleteBill calls inside its transaction before any rows are deleted;
            // here it only clears sReturn.
            sReturn = "";

        }
        #endregion

        #region  增加关联
        public virtual void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            // Base hook that only clears sReturn; subclasses can override it.
            sReturn = "";

        }
        #endregion
        #region  根据单据号K3，查询下一张单据
        /// <summary>
        /// 根据单据号，查询下一张单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="HBillNo">单据号</param>
        /// <returns></returns>
        public bool GetNextBillK3(ref string sReturn, string HBillNo)
        {
            try
            {
                long lngBillKey = 0;

                DataSet oData;

                // K3 counterpart of GetNextBill: the next FBillNo within FTranType, read from the
                // K3 database, with the same text ordering and ShowBill step.
                oData = oCnK3.RunProcReturn("Select Top 1 FinterID from " + MvarItemKey + "  Where FBillNo>'" + SqlText(HBillNo) + "' and FTranType='" + this.BillType + "' Order By FBillNo ", this.MvarItemKey);
                if (oData.Tables[0].Rows.Count != 0)
                {
                    lngBillKey = ClsPub.isLong(oData.Tables[0].Rows[0]["FInterID"].ToString());

                    if (lngBillKey != 0)
                    {
                        if (this.ShowBill(lngBillKey, ref sReturn))
                        {
                            sReturn = "查询下张单据成功";
                            return true;
                        }
                    }

                }

                sReturn = "查询下张单据失败";

                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  查询首张单据
        /// <summary>
        /// 查询首张单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool GetFirstBillK3(ref string sReturn)
        {
            try
            {
                long lngBillKey = 0;

                DataSet oData;

                // Lowest FInterID of this FTranType in the K3 database.
                oData = oCnK3.RunProcReturn("Select Top 1 FinterID from " + MvarItemKey + "  Where   FTranType='" + this.BillType + "' Order By FInterID ", this.MvarItemKey);
                if (oData.Tables[0].Rows.Count != 0)
                {
                    lngBillKey = ClsPub.isLong(oData.Tables[0].Rows[0]["FInterID"].ToString());

                    if (lngBillKey != 0)
                    {
                        if (this.ShowBill(lngBillKey, ref sReturn))
                        {
                            sReturn = "查询首张单据成功";
                            return true;
                        }
                    }
                }
                sReturn = "查询首张单据失败";

                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  查询末张单据
        /// <summary>
        /// 查询末张单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool GetLastBillK3(ref string sReturn)
        {
            try
            {
                long lngBillKey = 0;

                DataSet oData;

                // Highest FInterID of this FTranType in the K3 database.
                oData = oCnK3.RunProcReturn("Select Top 1 FinterID from " + MvarItemKey + "  Where   FTranType='" + this.BillType + "' Order By FInterID Desc", this.MvarItemKey);

                if (oData.Tables[0].Rows.Count != 0)
                {
                    lngBillKey = ClsPub.isLong(oData.Tables[0].Rows[0]["FInterID"].ToString());

                    if (lngBillKey != 0)
                    {
                        if (this.ShowBill(lngBillKey, ref sReturn))
                        {
                            sReturn = "查询末张单据成功";
                            return true;
                        }
                    }
                }
                sReturn = "查询末张单据失败";

                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  根据单据号，查询上一张单据(根据k3)
        /// <summary>
        /// 根据单据号，查询上一张单据
        /// </summary>
        /// <param name="sReturn">单据号</param>
        /// <returns></returns>
        public bool GetPrevousBillK3(ref string sReturn, string HBillNo)
        {
            try
            {
                long lngBillKey = 0;

                DataSet oData;

                // Largest FBillNo below the given one in the K3 database, found by a descending
                // sort.
                oData = oCnK3.RunProcReturn("Select Top 1 FinterID from " + MvarItemKey + "  Where FBillNo<'" + SqlText(HBillNo) + "' and FTranType='" + this.BillType + "' Order By FBillNo Desc", this.MvarItemKey);
                if (oData.Tables[0].Rows.Count != 0)
                {
                    lngBillKey = ClsPub.isLong(oData.Tables[0].Rows[0]["FInterID"].ToString());

                    if (lngBillKey != 0)
                    {
                        if (this.ShowBill(lngBillKey, ref sReturn))
                        {
                            sReturn = "查询上张单据成功";
                            return true;
                        }
                    }

                }

                sReturn = "查询上张单据失败";

                return false;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
        #endregion

        #region  显示单据Web(单据头，用到大表)
        /// <summary>
        /// sShowItem is placed verbatim as the select list, so it must be a valid column list of
        /// MvarItemKeyForWeb, such as * or comma-separated names. Unlike the status methods this
        /// one does not rethrow: no row or any error yields null with the reason in sReturn.
        /// </summary>
        public DataSet ShowBillMain(long lngBillKey, string sShowItem, ref string sReturn)
        {
            string z_sSQL = "";

            try
            {
                DataSet oData;

                z_sSQL = "Select " + sShowItem + " from " + MvarItemKeyForWeb + " Where HInterID=" + lngBillKey.ToString();

                oData = this.oCn.RunProcReturn("Select " + sShowItem + " from " + MvarItemKeyForWeb + " Where HInterID=" + lngBillKey.ToString(), this.MvarItemKeyForWeb);


                // The null check comes first, so Tables[0] is only read once a data set has been
                // returned.
                if (oData == null || oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据头未找到！";

                    return null;
                }

                sReturn = "显示单据头成功！";

                return oData;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                return null;
            }
        }
        #endregion

        #region  显示单据Web(单据头，用到大表，带分录ID)
        /// <summary>
        /// Same as the other ShowBillMain, but it also filters on HEntryID, so MvarItemKeyForWeb
        /// must have that column.
        /// </summary>
        public DataSet ShowBillMain(long lngBillKey, long HEntryID, string sShowItem, ref string sReturn)
        {
            string z_sSQL = "";

            try
            {
                DataSet oData;

                z_sSQL = "Select " + sShowItem + " from " + MvarItemKeyForWeb + " Where HInterID=" + lngBillKey.ToString() + " and HEntryID=" + HEntryID;

                oData = this.oCn.RunProcReturn("Select " + sShowItem + " from " + MvarItemKeyForWeb + " Where HInterID=" + lngBillKey.ToString() + " and HEntryID=" + HEntryID, this.MvarItemKeyForWeb);


                if (oData == null || oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据头未找到！";

                    return null;
                }

                sReturn = "显示单据头成功！";

                return oData;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                return null;
            }
        }
        #endregion

        #region  显示单据体(小表，不带分录ID)
        /// <summary>
        /// Returns every detail row of the bill ordered by HEntryID; on error the SQL text is
        /// appended to the message in sReturn, so the failing statement can be seen.
        /// </summary>
        public DataSet ShowBillSub(long lngBillKey, string sShowItem, ref string sReturn)
        {
            string z_sSQL = "";

            try
            {

                DataSet oData;

                z_sSQL = "Select " + sShowItem + "  from " + MvarItemKeySubForWeb + " Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ";

                oData = this.oCn.RunProcReturn("Select " + sShowItem + "  from " + MvarItemKeySubForWeb + " Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", this.MvarItemKeySubForWeb);


                if (oData == null || oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据体未找到！";

                    return null;
                }

                sReturn = "显示单据体成功！";

                return oData;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message + z_sSQL;

                return null;
            }
        }
        #endregion

        #region  显示单据体(小表，带分录ID)
        /// <summary>
        /// Narrows the detail query to a single HEntryID of the bill.
        /// </summary>
        public DataSet ShowBillSub(long lngBillKey, long HEntryID, string sShowItem, ref string sReturn)
        {
            string z_sSQL = "";

            try
            {

                DataSet oData;

                z_sSQL = "Select " + sShowItem + "  from " + MvarItemKeySubForWeb + " Where HInterID=" + lngBillKey.ToString() + " and HEntryID=" + HEntryID + " order by HEntryID ";

                oData = this.oCn.RunProcReturn("Select " + sShowItem + "  from " + MvarItemKeySubForWeb + " Where HInterID=" + lngBillKey.ToString() + " and HEntryID=" + HEntryID + " order by HEntryID ", this.MvarItemKeySubForWeb);


                if (oData == null || oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据体未找到！";

                    return null;
                }

                sReturn = "显示单据体成功！";

                return oData;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message + z_sSQL;

                return null;
            }
        }
        #endregion

        #region  显示单据体2  带分录ID(小表，带分录ID)
        /// <summary>
        /// Same single-entry lookup as the ShowBillSub overload with HEntryID, but against
        /// MvarItemKeySubForWeb2.
        /// </summary>
        public DataSet ShowBillSub2(long lngBillKey, long HEntryID, string sShowItem, ref string sReturn)
        {
            string z_sSQL = "";

            try
            {

                DataSet oData;

                z_sSQL = "Select " + sShowItem + "  from " + MvarItemKeySubForWeb2 + " Where HInterID=" + lngBillKey.ToString() + " and HEntryID=" + HEntryID + " order by HEntryID ";

                oData = this.oCn.RunProcReturn("Select " + sShowItem + "  from " + MvarItemKeySubForWeb2 + " Where HInterID=" + lngBillKey.ToString() + " and HEntryID=" + HEntryID + " order by HEntryID ", this.MvarItemKeySubForWeb2);


                if (oData == null || oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据体未找到！";

                    return null;
                }

                sReturn = "显示单据体成功！";

                return oData;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message + z_sSQL;

                return null;
            }
        }
        #endregion

        #region  更新打印次数
        public void UpDatePrintQty(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Increments the counter in the database rather than writing a value read earlier,
                // so two prints of the same bill both count.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HPrintQty=HPrintQty + 1  Where HInterID=" + lngBillKey.ToString());

                sReturn = "";

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }
        #endregion
}

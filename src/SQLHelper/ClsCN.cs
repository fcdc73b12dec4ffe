/*
 * Wraps one ADO.NET connection whose provider and connection string come from the named
 * connectionStrings entry, and runs queries and commands with positional parameters @p0, @p1 and
 * so on. The connection is opened as needed and closed after each call unless a transaction is
 * active. Between BeginTran and Commit or RollBack, every command reuses the open connection and
 * joins the transaction. Overloads with a ref sReturn catch errors and report the message, while
 * the rest throw.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace SQLHelper
{
    /// <summary>
    /// 数据库连接：提供程序与连接串取自程序 .config 中同名的 connectionStrings 项。
    /// 每个实例一个连接；事务中的命令都在这个连接上执行。
    /// </summary>
    public class ClsCN
    {
        private readonly DbProviderFactory oFactory;
        private readonly DbConnection oConn;
        private DbTransaction oTran;

        public ClsCN() : this("ClsCN")
        {
        }

        protected ClsCN(string sName)
        {
            ConnectionStringSettings oSet = ConfigurationManager.ConnectionStrings[sName];
            // A missing entry fails at construction, before any query is attempted.
            if (oSet == null) throw new ConfigurationErrorsException("连接串 " + sName + " 未配置");
            oFactory = DbProviderFactories.GetFactory(oSet.ProviderName);
            oConn = oFactory.CreateConnection();
            oConn.ConnectionString = oSet.ConnectionString;
        }

        private DbCommand NewCommand(string sSQL, object[] oValues)
        {
            DbCommand oCmd = oFactory.CreateCommand();
            oCmd.Connection = oConn;
            // Attaching the current transaction, which is null outside one, is what makes commands
            // issued between BeginTran and Commit part of it.
            oCmd.Transaction = oTran;
            oCmd.CommandText = sSQL;
            for (int i = 0; oValues != null && i < oValues.Length; i++)
            {
                DbParameter oPara = oFactory.CreateParameter();
                // Names follow array position, so the first value binds to @p0, which the SQL text
                // may use more than once, as the date-based period lookups do.
                oPara.ParameterName = "@p" + i;
                oPara.Value = oValues[i] ?? DBNull.Value;
                oCmd.Parameters.Add(oPara);
            }
            return oCmd;
        }

        private void Close()
        {
            // Inside a transaction the connection must stay open, so closing waits until Commit or
            // RollBack clears oTran.
            if (oTran == null && oConn.State != ConnectionState.Closed) oConn.Close();
        }

        /// <summary>执行查询，返回数据集；失败返回 null</summary>
        public DataSet RunProcReturn(string sSQL, string sTable)
        {
            string sReturn = "";
            return RunProcReturn(sSQL, sTable, ref sReturn);
        }

        /// <summary>执行查询，返回数据集；失败返回 null，原因在 sReturn</summary>
        public DataSet RunProcReturn(string sSQL, string sTable, ref string sReturn)
        {
            try
            {
                return RunProcReturn(sSQL, sTable, null);
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return null;
            }
        }

        /// <summary>带参数(@p0、@p1…)的查询；失败时抛出异常</summary>
        public DataSet RunProcReturn(string sSQL, string sTable, object[] oValues)
        {
            try
            {
                DbDataAdapter oAdapter = oFactory.CreateDataAdapter();
                oAdapter.SelectCommand = NewCommand(sSQL, oValues);
                DataSet ds = new DataSet();
                oAdapter.Fill(ds, sTable);
                // A query that returns no result set still yields one empty table named sTable, so
                // callers can index Tables[0].
                if (ds.Tables.Count == 0) ds.Tables.Add(sTable);
                return ds;
            }
            finally
            {
                Close();
            }
        }

        /// <summary>执行命令；失败时抛出异常</summary>
        public void RunProc(string sSQL)
        {
            RunProc(sSQL, null);
        }

        /// <summary>执行命令；失败返回 false，原因在 sReturn</summary>
        public bool RunProc(string sSQL, ref string sReturn)
        {
            try
            {
                RunProc(sSQL, null);
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>带参数(@p0、@p1…)的命令，返回影响的行数；失败时抛出异常</summary>
        public int RunProc(string sSQL, object[] oValues)
        {
            try
            {
                if (oConn.State == ConnectionState.Closed) oConn.Open();
                return NewCommand(sSQL, oValues).ExecuteNonQuery();
            }
            finally
            {
                Close();
            }
        }

        public void BeginTran()
        {
            if (oConn.State == ConnectionState.Closed) oConn.Open();
            oTran = oConn.BeginTransaction();
        }

        public void Commit()
        {
            // Requires an earlier BeginTran; without one oTran is null here.
            oTran.Commit();
            oTran = null;
            Close();
        }

        public void RollBack()
        {
            if (oTran != null)
            {
                try { oTran.Rollback(); }
                finally { oTran = null; Close(); }
            }
        }
    }

    /// <summary>K3 数据库连接(.config 中的 ClsCNK3 项)</summary>
    public class ClsCNK3 : ClsCN
    {
        /// <summary>
        /// Uses the ClsCNK3 connectionStrings entry instead of ClsCN.
        /// </summary>
        public ClsCNK3() : base("ClsCNK3")
        {
        }
    }
}

namespace Pub_Class
{
    /// <summary>同 SQLHelper.ClsCN</summary>
    public class ClsSqlHelper : SQLHelper.ClsCN
    {
    }
}

// Part of the SQL Server stand-in: a command that rewrites the T-SQL forms MariaDB reads
// otherwise, then runs the text through MySqlConnector.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Stubs.SqlServer
{
    public sealed class StandInCommand : DbCommand
    {
        private readonly MySqlCommand oInner = new MySqlCommand();
        private string sText = "";

        public override string CommandText { get { return sText; } set { sText = value ?? ""; } }
        public override int CommandTimeout { get { return oInner.CommandTimeout; } set { oInner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return oInner.CommandType; } set { oInner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return oInner.UpdatedRowSource; } set { oInner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return oInner.Connection; } set { oInner.Connection = (MySqlConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return oInner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return oInner.Transaction; } set { oInner.Transaction = (MySqlTransaction)value; } }

        public override void Cancel() { oInner.Cancel(); }
        /// <summary>
        /// Prepare does nothing here, whereas SqlClient's Prepare creates a prepared form of the
        /// command on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return oInner.CreateParameter(); }

        public override int ExecuteNonQuery() { Sync(); return oInner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { Sync(); return oInner.ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { Sync(); return oInner.ExecuteReader(behavior); }

        private void Sync()
        {
            // The server gets the rewritten text, for example "select top 5 * from T" becomes
            // "select * from T limit 5", while CommandText still reads back as written.
            oInner.CommandText = oInner.CommandType == CommandType.Text ? Rewrite(sText) : sText;
        }

        private static readonly Regex TopN = new Regex(@"^(\s*select\s+)top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Exec = new Regex(@"^\s*exec(?:ute)?\s+([\w.]+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex OutBatch = new Regex(
            @"^\s*declare\s+(@\w+)\s+\w+\s+set\s+\1\s*=\s*(\S+)\s+exec\s+([\w.]+)\s+(.*?),\s*\1\s+output\s+select\s+(.*?)\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>Rewrites select top N, isnull(, exec name args and the one output batch.</summary>
        public static string Rewrite(string sSql)
        {
            Match m = OutBatch.Match(sSql);
            if (m.Success)
            {
                string sVar = m.Groups[1].Value;
                return "set " + sVar + "=" + m.Groups[2].Value + "; call " + m.Groups[3].Value + "(" + m.Groups[4].Value.Trim() + "," + sVar + "); select " + m.Groups[5].Value;
            }
            sSql = IsNull.Replace(sSql, "ifnull(");
            m = Exec.Match(sSql);
            if (m.Success)
            {
                return "call " + m.Groups[1].Value + "(" + m.Groups[2].Value + ")";
            }
            m = TopN.Match(sSql);
            if (m.Success)
            {
                sSql = m.Groups[1].Value + sSql.Substring(m.Length).TrimEnd().TrimEnd(';') + " limit " + m.Groups[2].Value;
            }
            return sSql;
        }
    }
}

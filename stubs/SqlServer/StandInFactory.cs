// Stand-in for SQL Server: an ADO.NET provider over MariaDB (MySqlConnector). The program's
// T-SQL is sent as it is written, but for the few forms that MariaDB reads otherwise, which
// StandInCommand rewrites. Registered in the program's .config under DbProviderFactories.
using System.Data.Common;
using MySqlConnector;

namespace Stubs.SqlServer
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() { return new MySqlConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        public override DbParameter CreateParameter() { return new MySqlParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new StandInDataAdapter(); }
    }

    public sealed class StandInDataAdapter : DbDataAdapter
    {
    }
}

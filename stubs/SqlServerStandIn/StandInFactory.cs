// Stand-in for SQL Server, used by the example and the tests: the provider factory, registered in
// app.config under <system.data><DbProviderFactories> with invariant="SqlServerStandIn" and
// type="SqlServerStandIn.StandInFactory, SqlServerStandIn". The connection string is an Npgsql one.
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new NpgsqlParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new StandInDataAdapter();
        }
    }
}

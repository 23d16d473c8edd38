// Stand-in for SQL Server, used by the example and the tests: a connection to PostgreSQL through Npgsql.
using System.Data;
using System.Globalization;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();
        internal StandInTransaction Current;

        public StandInConnection()
        {
        }

        public StandInConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database
        {
            get { return Inner.Database; }
        }

        public override string DataSource
        {
            get { return Inner.DataSource; }
        }

        /// <summary>
        /// ServerVersion, Database and DataSource report the PostgreSQL server's own values, so a
        /// version check written for SQL Server's numbering reads a PostgreSQL version instead.
        /// </summary>
        public override string ServerVersion
        {
            get { return Inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return Inner.State; }
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get { return StandInFactory.Instance; }
        }

        // SQL Server reads '5/1/2024' in the client's date order; PostgreSQL's DateStyle is set to match it
        public override void Open()
        {
            Inner.Open();
            string pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            int d = pattern.IndexOf('d'), m = pattern.IndexOf('M'), y = pattern.IndexOf('y');
            string order = y >= 0 && y < m ? "YMD" : d >= 0 && d < m ? "DMY" : "MDY";
            using (NpgsqlCommand cmd = new NpgsqlCommand("set datestyle to 'ISO, " + order + "'", Inner))
                cmd.ExecuteNonQuery();
        }

        public override void Close()
        {
            Current = null;
            Inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (isolationLevel == IsolationLevel.Unspecified)
                isolationLevel = IsolationLevel.ReadCommitted;
            Current = new StandInTransaction(this, Inner.BeginTransaction(isolationLevel));
            return Current;
        }

        protected override DbCommand CreateDbCommand()
        {
            StandInCommand cmd = new StandInCommand();
            cmd.Connection = this;
            return cmd;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Current = null;
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

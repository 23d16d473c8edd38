// Stand-in for SQL Server, used by the example and the tests: a PostgreSQL transaction.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>
    /// Wraps an NpgsqlTransaction; Commit, Rollback and Dispose mark it completed, so Connection
    /// gives null, and unset the connection's current transaction.
    /// </summary>
    public class StandInTransaction : DbTransaction
    {
        readonly StandInConnection connection;
        internal readonly NpgsqlTransaction Inner;
        bool completed;

        internal StandInTransaction(StandInConnection connection, NpgsqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection
        {
            get { return completed ? null : connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            Inner.Commit();
            Done();
        }

        public override void Rollback()
        {
            Inner.Rollback();
            Done();
        }

        void Done()
        {
            completed = true;
            if (connection.Current == this)
                connection.Current = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
                Done();
            }
            base.Dispose(disposing);
        }
    }
}

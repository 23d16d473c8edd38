// Stand-in for SQL Server, used by the example and the tests: a command whose T-SQL text is rewritten
// for PostgreSQL (see SqlRewriter) and run through Npgsql. Inside a transaction each statement runs
// under a savepoint, so a failed statement leaves the transaction usable, as on SQL Server.
// Results are read in full; a function that returns refcursors gives one result per cursor, and a
// void function gives none.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public class StandInCommand : DbCommand
    {
        readonly NpgsqlCommand inner = new NpgsqlCommand();
        StandInConnection connection;
        StandInTransaction transaction;

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (StandInConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (StandInTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return inner.Parameters; }
        }

        /// <summary>
        /// Parameters made here are NpgsqlParameter, not the SqlParameter that SqlClient creates.
        /// </summary>
        protected override DbParameter CreateDbParameter()
        {
            return new NpgsqlParameter();
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        /// <summary>
        /// Prepare does nothing in this stub, while SqlCommand.Prepare prepares the statement on
        /// the server.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            return Run(c => c.ExecuteNonQuery(), false);
        }

        public override object ExecuteScalar()
        {
            return Run(c => c.ExecuteScalar(), false);
        }

        /// <summary>
        /// Every result is read into DataTables before a reader is returned, and any other behavior
        /// flags are ignored. CommandBehavior.CloseConnection closes the connection at once, where
        /// SqlClient closes it only when the reader is closed.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            List<DataTable> tables = Run(c => ReadAll(c, SchemaInfo.Get(c.Connection, false)), true);
            if ((behavior & CommandBehavior.CloseConnection) != 0)
                connection.Close();
            if (tables.Count == 0)
                tables.Add(new DataTable());
            return new DataTableReader(tables.ToArray());
        }

        T Run<T>(Func<NpgsqlCommand, T> body, bool reading)
        {
            StandInConnection cn = connection;
            SqlRewriter rewriter = new SqlRewriter(reload => SchemaInfo.Get(cn.Inner, reload));
            inner.CommandText = rewriter.Rewrite(CommandText);
            inner.Connection = cn.Inner;
            // SQL Server converts a varchar parameter to the column's type; PostgreSQL does that for untyped values
            foreach (NpgsqlParameter p in inner.Parameters)
                if (p.Value is string && (p.DbType == DbType.AnsiString || p.DbType == DbType.String || p.DbType == DbType.AnsiStringFixedLength || p.DbType == DbType.StringFixedLength))
                    p.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
            StandInTransaction tx = transaction != null && transaction.Connection != null ? transaction : cn.Current;
            NpgsqlTransaction outer = tx == null ? null : tx.Inner;
            NpgsqlTransaction own = null;
            if (outer == null && reading && rewriter.ExecName != null)
                own = cn.Inner.BeginTransaction();
            inner.Transaction = outer ?? own;
            if (outer != null)
                outer.Save("standin");
            T result;
            try
            {
                result = body(inner);
            }
            catch (Exception e)
            {
                try
                {
                    if (own != null)
                        own.Rollback();
                    else if (outer != null)
                        outer.Rollback("standin");
                }
                catch
                {
                }
                // SQL Server gives the caller the raised text alone; PostgresException.Message puts the SQLSTATE before it
                PostgresException pg = e as PostgresException;
                if (pg == null)
                    throw;
                // Server errors reach the caller as NpgsqlException carrying the message text
                // alone. SqlClient throws SqlException instead, so a catch for SqlException, or
                // code reading its Number, does not see them here.
                throw new NpgsqlException(pg.MessageText, pg);
            }
            if (own != null)
                own.Commit();
            else if (outer != null)
                outer.Release("standin");
            string first = inner.CommandText.TrimStart();
            if (first.StartsWith("create", StringComparison.OrdinalIgnoreCase) || first.StartsWith("alter", StringComparison.OrdinalIgnoreCase) || first.StartsWith("drop", StringComparison.OrdinalIgnoreCase))
                SchemaInfo.Forget(cn.ConnectionString);
            return result;
        }

        static List<DataTable> ReadAll(NpgsqlCommand c, SchemaInfo schema)
        {
            List<DataTable> tables;
            bool cursors;
            using (NpgsqlDataReader r = c.ExecuteReader())
                tables = Read(r, schema, out cursors);
            if (!cursors)
                return tables;
            List<string> names = new List<string>();
            foreach (DataRow row in tables[0].Rows)
                foreach (object v in row.ItemArray)
                    if (v != DBNull.Value)
                        names.Add(v.ToString());
            List<DataTable> result = new List<DataTable>();
            foreach (string name in names)
                using (NpgsqlCommand fetch = new NpgsqlCommand("fetch all from \"" + name.Replace("\"", "\"\"") + "\"", c.Connection, c.Transaction))
                using (NpgsqlDataReader r = fetch.ExecuteReader())
                    result.AddRange(Read(r, schema, out cursors));
            return result;
        }

        static List<DataTable> Read(NpgsqlDataReader r, SchemaInfo schema, out bool cursors)
        {
            List<DataTable> tables = new List<DataTable>();
            cursors = false;
            do
            {
                if (r.FieldCount == 0 || (r.FieldCount == 1 && r.GetDataTypeName(0) == "void"))
                    continue;
                DataTable dt = new DataTable();
                bool allCursors = true;
                bool[] bits = new bool[r.FieldCount];
                for (int i = 0; i < r.FieldCount; i++)
                {
                    bits[i] = r.GetDataTypeName(i) == "smallint" && schema.BitColumns.Contains(r.GetName(i).ToLowerInvariant());
                    string name = r.GetName(i);
                    string unique = name;
                    for (int k = 1; dt.Columns.Contains(unique); k++)
                        unique = name + k;
                    dt.Columns.Add(unique, bits[i] ? typeof(bool) : FieldType(r, i));
                    if (r.GetDataTypeName(i) != "refcursor")
                        allCursors = false;
                }
                object[] values = new object[r.FieldCount];
                while (r.Read())
                {
                    r.GetValues(values);
                    for (int i = 0; i < values.Length; i++)
                        if (bits[i] && values[i] is short)
                            values[i] = (short)values[i] != 0;
                    dt.Rows.Add(values);
                }
                tables.Add(dt);
                cursors = tables.Count == 1 && allCursors;
            }
            while (r.NextResult());
            if (tables.Count != 1)
                cursors = false;
            return tables;
        }

        static Type FieldType(NpgsqlDataReader r, int i)
        {
            try
            {
                Type type = r.GetFieldType(i);
                return type == null || type == typeof(DBNull) ? typeof(object) : type;
            }
            catch (Exception)
            {
                return typeof(object);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}

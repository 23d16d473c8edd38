/*
 * Runs SQL text with optional parameters over one lazily built connection. Open reads the config
 * entry and provider factory, NewCommand attaches the current transaction and copies SqlParameter
 * values into provider parameters, and Execute and Fill run the command. Done then closes the
 * connection unless a transaction is open. Calls made between BeginTran and Commit or RollBack
 * share that open connection, and CnDispose drops it so a later call builds a new one.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Pub_Class
{
    /// <summary>
    /// Runs SQL text on one database. The provider and the connection string come from the
    /// application's config file (connectionStrings entry named by the subclass, "ClsCN" here).
    /// The connection opens on first use; outside a transaction it is closed after each call.
    /// </summary>
    public class ClsSqlHelper
    {
        private string sCnName;
        /// <summary>
        /// Set together with oConn in Open and reused for commands, parameters and data adapters.
        /// </summary>
        private DbProviderFactory oFactory;
        private DbConnection oConn;
        /// <summary>
        /// Non-null only between BeginTran and Commit, RollBack or CnClose; Done checks it to
        /// decide whether to close the connection.
        /// </summary>
        private DbTransaction oTran;

        public ClsSqlHelper()
            : this("ClsCN")
        {
        }

        protected ClsSqlHelper(string sName)
        {
            sCnName = sName;
        }

        private void Open()
        {
            // The connection object is built once per instance; later calls only reopen it when it
            // has been closed.
            if (oConn == null)
            {
                ConnectionStringSettings oSet = ConfigurationManager.ConnectionStrings[sCnName];
                if (oSet == null)
                {
                    throw new ConfigurationErrorsException("connectionStrings has no entry named " + sCnName);
                }
                string sProvider = oSet.ProviderName;
                if (string.IsNullOrEmpty(sProvider))
                {
                    // An entry without a providerName falls back to the SQL Server client.
                    sProvider = "System.Data.SqlClient";
                }
                oFactory = DbProviderFactories.GetFactory(sProvider);
                oConn = oFactory.CreateConnection();
                oConn.ConnectionString = oSet.ConnectionString;
            }
            if (oConn.State != ConnectionState.Open)
            {
                oConn.Open();
            }
        }

        private DbCommand NewCommand(string sSql, SqlParameter[] prams)
        {
            Open();
            DbCommand cmd = oConn.CreateCommand();
            cmd.CommandText = sSql;
            // Null outside a transaction. Inside one, each command has to carry it, or the
            // provider refuses to run the command on that connection.
            cmd.Transaction = oTran;
            if (prams != null)
            {
                foreach (SqlParameter p in prams)
                {
                    DbParameter oPar = oFactory.CreateParameter();
                    oPar.ParameterName = p.ParameterName;
                    // Only name, DbType, Size and value are copied, so every parameter is sent as
                    // input whatever its Direction was.
                    oPar.DbType = p.DbType;
                    oPar.Size = p.Size;
                    oPar.Value = p.Value == null ? DBNull.Value : p.Value;
                    cmd.Parameters.Add(oPar);
                }
            }
            return cmd;
        }

        // Outside a transaction the connection goes back to the pool after each call.
        private void Done()
        {
            if (oTran == null && oConn != null)
            {
                oConn.Close();
            }
        }

        internal int Execute(string sSql, SqlParameter[] prams)
        {
            try
            {
                using (DbCommand cmd = NewCommand(sSql, prams))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                // Runs even when the command throws, so a failed call outside a transaction still
                // closes the connection.
                Done();
            }
        }

        private DataSet Fill(string sSql, SqlParameter[] prams, string sTableName)
        {
            try
            {
                using (DbCommand cmd = NewCommand(sSql, prams))
                {
                    DbDataAdapter da = oFactory.CreateDataAdapter();
                    da.SelectCommand = cmd;
                    DataSet ds = new DataSet();
                    // Rows go into a table named sTableName inside a new DataSet; callers in this
                    // code read it as Tables[0].
                    da.Fill(ds, sTableName);
                    return ds;
                }
            }
            finally
            {
                Done();
            }
        }

        public bool RunProc(string sSql)
        {
            Execute(sSql, null);
            return true;
        }

        /// <summary>
        /// Stores the error text in sReturn and still rethrows. The RunProcReturn overload with
        /// sReturn instead returns null.
        /// </summary>
        public bool RunProc(string sSql, ref string sReturn)
        {
            try
            {
                Execute(sSql, null);
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw;
            }
        }

        public DataSet RunProcReturn(string sSql, string sTableName)
        {
            return Fill(sSql, null, sTableName);
        }

        public DataSet RunProcReturn(string sSql, string sTableName, ref string sReturn)
        {
            try
            {
                return Fill(sSql, null, sTableName);
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Returns null on failure instead of throwing, so callers must check the result
                // before using it.
                return null;
            }
        }

        public DataSet RunProcReturn(string sSql, SqlParameter[] prams, string sTableName)
        {
            return Fill(sSql, prams, sTableName);
        }

        public SqlParameter MakeInParam(string ParamName, SqlDbType DbType, int Size, object Value)
        {
            SqlParameter p = new SqlParameter(ParamName, DbType, Size);
            p.Direction = ParameterDirection.Input;
            p.Value = Value == null ? DBNull.Value : Value;
            return p;
        }

        public void BeginTran()
        {
            Open();
            // Opens the connection first; from here until Commit or RollBack, Done leaves it open.
            oTran = oConn.BeginTransaction();
        }

        public void Commit()
        {
            if (oTran == null)
            {
                return;
            }
            try
            {
                oTran.Commit();
            }
            finally
            {
                // Cleared in finally even if Commit throws, so Done can close the connection and
                // the instance can start a new transaction.
                oTran.Dispose();
                oTran = null;
                Done();
            }
        }

        // Catch blocks call this even when BeginTran never ran, so it does nothing then.
        public void RollBack()
        {
            if (oTran == null)
            {
                return;
            }
            try
            {
                // A transaction whose Connection is null has already been ended by the server, and
                // calling Rollback on it would throw.
                if (oTran.Connection != null)
                {
                    oTran.Rollback();
                }
            }
            finally
            {
                oTran.Dispose();
                oTran = null;
                Done();
            }
        }

        public void CnClose()
        {
            // An open transaction is disposed without a commit, so its work is not kept.
            if (oTran != null)
            {
                oTran.Dispose();
                oTran = null;
            }
            if (oConn != null)
            {
                oConn.Close();
            }
        }

        // A later call on this instance makes a new connection.
        public void CnDispose()
        {
            CnClose();
            if (oConn != null)
            {
                oConn.Dispose();
                oConn = null;
            }
        }
    }
}

// Stand-in for SQL Server, used by the example and the tests: the column and function argument types
// the rewriter needs to give '' and 'True'/'False' the value SQL Server would store.
// Read once per connection string from the PostgreSQL catalog; read again when a name is not found.
using System;
using System.Collections.Generic;
using Npgsql;

namespace SqlServerStandIn
{
    public class SchemaInfo
    {
        // 'N' number, 'D' date, 'T' anything else
        public Dictionary<string, List<KeyValuePair<string, char>>> Tables = new Dictionary<string, List<KeyValuePair<string, char>>>();
        public Dictionary<string, List<char[]>> Functions = new Dictionary<string, List<char[]>>();
        // names of the columns declared as sqlbit (SQL Server's bit): read back as booleans, as SqlClient gives them
        public HashSet<string> BitColumns = new HashSet<string>();
        public DateTime LoadedAt;

        static readonly Dictionary<string, SchemaInfo> cache = new Dictionary<string, SchemaInfo>();

        public static SchemaInfo Get(NpgsqlConnection cn, bool reload)
        {
            lock (cache)
            {
                SchemaInfo info;
                // A reload request still returns the cached copy when that copy is at most one
                // second old, so a table, column or function created within that second stays
                // unknown to the rewriter until a later call, unlike SQL Server, which resolves
                // each name against its current catalog.
                if (cache.TryGetValue(cn.ConnectionString, out info) && !(reload && (DateTime.Now - info.LoadedAt).TotalSeconds > 1))
                    return info;
                info = Load(cn);
                cache[cn.ConnectionString] = info;
                return info;
            }
        }

        public static void Forget(string connectionString)
        {
            lock (cache)
                cache.Remove(connectionString);
        }

        static SchemaInfo Load(NpgsqlConnection cn)
        {
            SchemaInfo info = new SchemaInfo();
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "select table_name::text, column_name::text, data_type::text, coalesce(domain_name::text, '') from information_schema.columns " +
                "where table_schema = any(current_schemas(false)) order by table_name, ordinal_position", cn))
            using (NpgsqlDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    string table = r.GetString(0).ToLowerInvariant();
                    List<KeyValuePair<string, char>> cols;
                    if (!info.Tables.TryGetValue(table, out cols))
                        info.Tables[table] = cols = new List<KeyValuePair<string, char>>();
                    cols.Add(new KeyValuePair<string, char>(r.GetString(1).ToLowerInvariant(), Category(r.GetString(2))));
                    if (r.GetString(3) == "sqlbit")
                        info.BitColumns.Add(r.GetString(1).ToLowerInvariant());
                }
            }
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "select p.proname::text, coalesce((select string_agg(format_type(t, null), ',' order by o) " +
                "from unnest(p.proargtypes::oid[]) with ordinality u(t, o)), '') from pg_proc p " +
                "where p.pronamespace in (select oid from pg_namespace where nspname = any(current_schemas(false)))", cn))
            using (NpgsqlDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    string name = r.GetString(0).ToLowerInvariant();
                    string args = r.GetString(1);
                    string[] types = args.Length == 0 ? new string[0] : args.Split(',');
                    char[] cats = new char[types.Length];
                    for (int i = 0; i < types.Length; i++)
                        cats[i] = Category(types[i]);
                    List<char[]> list;
                    if (!info.Functions.TryGetValue(name, out list))
                        info.Functions[name] = list = new List<char[]>();
                    list.Add(cats);
                }
            }
            info.LoadedAt = DateTime.Now;
            return info;
        }

        static char Category(string type)
        {
            switch (type.Trim())
            {
                case "smallint":
                case "integer":
                case "bigint":
                case "numeric":
                case "real":
                case "double precision":
                case "money":
                    return 'N';
                case "date":
                case "timestamp without time zone":
                case "timestamp with time zone":
                    return 'D';
                default:
                    return 'T';
            }
        }

        public char ColumnType(string table, string column)
        {
            List<KeyValuePair<string, char>> cols;
            if (table == null || !Tables.TryGetValue(table, out cols))
                return '\0';
            foreach (KeyValuePair<string, char> c in cols)
                if (c.Key == column)
                    return c.Value;
            return '\0';
        }

        public char[] FunctionArgs(string name, int count)
        {
            List<char[]> list;
            if (!Functions.TryGetValue(name, out list))
                return null;
            foreach (char[] args in list)
                if (args.Length == count)
                    return args;
            foreach (char[] args in list)
                if (args.Length > count)
                    return args;
            return null;
        }
    }
}

// Stand-in for SQL Server, used by the example and the tests: rewrites the T-SQL the project sends
// into SQL that PostgreSQL 15 runs (exec, top n, table hints, isnull, convert, @@identity, [names],
// select alias=expr, delete without from, update/delete ... from ... join, NULL ordering, and the
// '' / 'True' / 'False' values SQL Server takes for number, date and bit columns).
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    public class SqlRewriter
    {
        static readonly string[] Hints = { "nolock", "readuncommitted", "rowlock", "updlock", "holdlock", "readpast", "tablock", "tablockx", "paglock", "xlock", "nowait", "serializable", "readcommitted", "repeatableread", "index", "forceseek", "noexpand" };
        static readonly string[] NotAlias = { "where", "join", "inner", "left", "right", "full", "cross", "outer", "on", "group", "order", "having", "set", "values", "select", "union", "except", "intersect", "limit", "offset", "with", "from", "as", "using", "default", "output" };
        static readonly string[] SelectListEnd = { "from", "where", "group", "order", "having", "union", "except", "intersect", "into", "limit", "offset" };
        static readonly string[] OrderByEnd = { "limit", "offset", "fetch", "for", "union", "except", "intersect", "rows", "range", "groups" };
        static readonly string[] Compare = { "=", "<>", "!=", "<", ">", "<=", ">=" };

        readonly Func<bool, SchemaInfo> schema;

        // set when the whole text is one exec: the function's name
        public string ExecName;

        public SqlRewriter(Func<bool, SchemaInfo> schema)
        {
            this.schema = schema;
        }

        public string Rewrite(string sql)
        {
            ExecName = null;
            List<List<SqlToken>> statements = Split(SqlTokenizer.Tokenize(sql));
            List<string> parts = new List<string>();
            foreach (List<SqlToken> t in statements)
            {
                RemoveHints(t);
                RewriteFunctions(t);
                bool exec = RewriteExec(t);
                if (exec && statements.Count == 1)
                    ExecName = t[3].Text;
                RewriteDelete(t);
                RewriteUpdate(t);
                RewriteSelects(t);
                RewriteOrderBy(t);
                RewriteLiterals(t);
                parts.Add(Join(t, 0, t.Count));
            }
            return string.Join(";\n", parts);
        }

        // ---- statements ----

        static List<List<SqlToken>> Split(List<SqlToken> all)
        {
            List<List<SqlToken>> result = new List<List<SqlToken>>();
            List<SqlToken> cur = new List<SqlToken>();
            int depth = 0;
            foreach (SqlToken tok in all)
            {
                if (depth == 0 && tok.Is(";"))
                {
                    if (cur.Count > 0)
                        result.Add(cur);
                    cur = new List<SqlToken>();
                    continue;
                }
                if (depth == 0 && cur.Count > 0 && StartsNew(cur, tok))
                {
                    result.Add(cur);
                    cur = new List<SqlToken>();
                }
                if (tok.Is("("))
                    depth++;
                else if (tok.Is(")"))
                    depth--;
                cur.Add(tok);
            }
            if (cur.Count > 0)
                result.Add(cur);
            return result;
        }

        static bool StartsNew(List<SqlToken> cur, SqlToken tok)
        {
            if (tok.Kind != SqlTokenKind.Word)
                return false;
            SqlToken first = cur[0];
            if (!(first.Is("select") || first.Is("insert") || first.Is("update") || first.Is("delete") || first.Is("exec") || first.Is("execute")))
                return false;
            if (tok.Is("insert") || tok.Is("update") || tok.Is("delete") || tok.Is("exec") || tok.Is("execute"))
                return true;
            if (!tok.Is("select"))
                return false;
            SqlToken prev = cur[cur.Count - 1];
            if (prev.Is("union") || prev.Is("all") || prev.Is("except") || prev.Is("intersect"))
                return false;
            if (first.Is("insert"))
            {
                int depth = 0;
                foreach (SqlToken x in cur)
                {
                    if (x.Is("("))
                        depth++;
                    else if (x.Is(")"))
                        depth--;
                    else if (depth == 0 && (x.Is("values") || x.Is("select")))
                        return true;
                }
                return false;
            }
            return true;
        }

        // ---- helpers ----

        static SqlToken W(string text)
        {
            return new SqlToken(SqlTokenKind.Word, text);
        }

        static SqlToken P(string text)
        {
            return new SqlToken(SqlTokenKind.Punct, text);
        }

        static SqlToken S(string value)
        {
            return new SqlToken(SqlTokenKind.String, "'" + value.Replace("'", "''") + "'");
        }

        static bool IsAny(SqlToken t, string[] words)
        {
            foreach (string w in words)
                if (t.Is(w))
                    return true;
            return false;
        }

        static int Close(List<SqlToken> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Is("("))
                    depth++;
                else if (t[i].Is(")"))
                {
                    depth--;
                    if (depth == 0)
                        return i;
                }
            }
            return t.Count;
        }

        // index of the first token in [from, to) at the starting depth for which stop is true,
        // or of the ")" that closes the enclosing group, or to
        static int Find(List<SqlToken> t, int from, int to, Func<SqlToken, bool> stop)
        {
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].Is("("))
                    depth++;
                else if (t[i].Is(")"))
                {
                    if (depth == 0)
                        return i;
                    depth--;
                }
                else if (depth == 0 && stop(t[i]))
                    return i;
            }
            return to;
        }

        static List<List<SqlToken>> SplitCommas(List<SqlToken> t, int from, int to)
        {
            List<List<SqlToken>> list = new List<List<SqlToken>>();
            while (true)
            {
                int e = Find(t, from, to, x => x.Is(","));
                list.Add(t.GetRange(from, e - from));
                if (e >= to || !t[e].Is(","))
                    break;
                from = e + 1;
            }
            return list;
        }

        // skips a name a.b.c; returns the index after it and the last part
        static int SkipName(List<SqlToken> t, int i, out string last)
        {
            last = null;
            while (i < t.Count && (t[i].Kind == SqlTokenKind.Word || t[i].Kind == SqlTokenKind.QuotedName))
            {
                last = t[i].Text;
                i++;
                if (i + 1 < t.Count && t[i].Is("."))
                    i++;
                else
                    break;
            }
            return i;
        }

        static string Join(List<SqlToken> t, int from, int to)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = from; i < to; i++)
            {
                if (i > from && !t[i].Is(".") && !t[i - 1].Is("."))
                    sb.Append(' ');
                sb.Append(t[i].Text);
            }
            return sb.ToString();
        }

        // ---- table hints, functions ----

        static void RemoveHints(List<SqlToken> t)
        {
            for (int i = 0; i + 2 < t.Count; i++)
            {
                if (t[i].Is("with") && t[i + 1].Is("(") && IsAny(t[i + 2], Hints))
                {
                    t.RemoveRange(i, Close(t, i + 1) - i + 1);
                    i--;
                }
                else if (i > 0 && t[i - 1].Kind == SqlTokenKind.Word && t[i].Is("(") && IsAny(t[i + 1], Hints) && t[i + 2].Is(")"))
                {
                    t.RemoveRange(i, 3);
                    i--;
                }
            }
        }

        static void RewriteFunctions(List<SqlToken> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                bool call = i + 1 < t.Count && t[i + 1].Is("(");
                if (call && t[i].Is("isnull"))
                    t[i] = W("coalesce");
                else if (t[i].Is("@@identity"))
                {
                    // @@identity becomes lastval(), which gives the last value that any sequence
                    // handed out in this session, not only an identity column's, and raises an
                    // error when no sequence has been used yet in the session, where SQL Server's
                    // @@identity gives NULL.
                    t[i] = W("lastval");
                    t.InsertRange(i + 1, new[] { P("("), P(")") });
                }
                else if (call && (t[i].Is("scope_identity") || t[i].Is("ident_current")))
                {
                    // The argument list is dropped, so ident_current's table name is ignored: the
                    // result is the session's last sequence value, not that table's last identity
                    // from any session as in SQL Server, and scope_identity likewise loses its
                    // limit to the current scope.
                    t.RemoveRange(i + 1, Close(t, i + 1) - i);
                    t[i] = W("lastval");
                    t.InsertRange(i + 1, new[] { P("("), P(")") });
                }
                else if (call && t[i].Is("convert"))
                    RewriteConvert(t, i);
            }
        }

        static void RewriteConvert(List<SqlToken> t, int i)
        {
            int close = Close(t, i + 1);
            List<List<SqlToken>> args = SplitCommas(t, i + 2, close);
            if (args.Count < 2)
                return;
            string type = Join(args[0], 0, args[0].Count).Replace(" ", "").ToLowerInvariant();
            string baseType = type.Contains("(") ? type.Substring(0, type.IndexOf('(')) : type;
            bool text = baseType == "varchar" || baseType == "nvarchar" || baseType == "char" || baseType == "nchar";
            string pgType;
            if (args.Count > 2 && text)
            {
                string style = Join(args[2], 0, args[2].Count);
                int len = 30;
                if (type.Contains("("))
                    int.TryParse(type.Substring(type.IndexOf('(') + 1).TrimEnd(')'), out len);
                // SQL Server returns text laid out by the style here, but this rewrite casts to
                // time(0), to date (a target length of 10 or less) or to timestamp(0), so the
                // result is a date or time value, the style's layout is not applied, and style 114
                // loses its milliseconds.
                if (style == "108" || style == "114" || style == "24")
                    pgType = "time(0)";
                else if (len <= 10)
                    pgType = "date";
                else
                    pgType = "timestamp(0)";
            }
            else
            {
                switch (baseType)
                {
                    case "nvarchar": pgType = type.Contains("max") ? "text" : type.Substring(1); break;
                    case "nchar": pgType = type.Substring(1); break;
                    case "datetime":
                    case "smalldatetime":
                    case "datetime2": pgType = "timestamp"; break;
                    case "bit":
                    // convert(bit, x) yields x itself as a smallint here, so 5 stays 5 where SQL
                    // Server gives 1 for any nonzero value, and tinyint likewise accepts negative
                    // and above-255 values that SQL Server rejects with an overflow error.
                    case "tinyint": pgType = "smallint"; break;
                    case "float": pgType = "float8"; break;
                    // money becomes unconstrained numeric, which keeps every decimal digit,
                    // whereas SQL Server's money rounds to four decimal places.
                    case "money": pgType = "numeric"; break;
                    default: pgType = type.Contains("max") ? "text" : type; break;
                }
            }
            List<SqlToken> repl = new List<SqlToken>();
            repl.Add(W("cast"));
            repl.Add(P("("));
            repl.AddRange(args[1]);
            repl.Add(W("as"));
            repl.Add(W(pgType));
            repl.Add(P(")"));
            t.RemoveRange(i, close - i + 1);
            t.InsertRange(i, repl);
        }

        // ---- exec p a,b  ->  select * from p('a','b') ----

        bool RewriteExec(List<SqlToken> t)
        {
            if (t.Count < 2 || !(t[0].Is("exec") || t[0].Is("execute")) || t[1].Kind != SqlTokenKind.Word)
                return false;
            string name;
            int i = SkipName(t, 1, out name);
            int end = t.Count;
            if (i < end && t[i].Is("(") && Close(t, i) == end - 1)
            {
                i++;
                end--;
            }
            List<List<SqlToken>> args = i < end ? SplitCommas(t, i, end) : new List<List<SqlToken>>();
            bool candidate = false;
            foreach (List<SqlToken> a in args)
            {
                // The output or out marker is dropped, so the variable is only passed in and
                // nothing is written back to it as SQL Server would do, and the call yields only
                // the function's rows, with no return code and no further result sets.
                if (a.Count > 1 && (a[a.Count - 1].Is("output") || a[a.Count - 1].Is("out")))
                    a.RemoveAt(a.Count - 1);
                if (a.Count == 2 && a[0].Is("-") && a[1].Kind == SqlTokenKind.Number)
                {
                    string number = a[1].Text;
                    a.Clear();
                    a.Add(S("-" + number));
                }
                if (a.Count == 1 && (a[0].Kind == SqlTokenKind.Number || (a[0].Kind == SqlTokenKind.Word && !a[0].Is("null") && !a[0].Text.StartsWith("@"))))
                    a[0] = S(a[0].Text);
                if (a.Count == 1 && a[0].Kind == SqlTokenKind.String && Candidate(a[0]))
                    candidate = true;
            }
            if (candidate)
            {
                string key = name.ToLowerInvariant();
                char[] types = schema(false).FunctionArgs(key, args.Count) ?? schema(true).FunctionArgs(key, args.Count);
                if (types != null)
                    for (int k = 0; k < args.Count && k < types.Length; k++)
                        if (args[k].Count == 1 && args[k][0].Kind == SqlTokenKind.String)
                            args[k][0] = Fix(types[k], args[k][0]) ?? args[k][0];
            }
            t.Clear();
            t.Add(W("select"));
            t.Add(P("*"));
            t.Add(W("from"));
            t.Add(W(name));
            t.Add(P("("));
            for (int k = 0; k < args.Count; k++)
            {
                if (k > 0)
                    t.Add(P(","));
                t.AddRange(args[k]);
            }
            t.Add(P(")"));
            return true;
        }

        // ---- delete / update with from ... join ----

        class FromItem
        {
            public List<SqlToken> Join = new List<SqlToken>();
            public List<SqlToken> Body = new List<SqlToken>();
            public List<SqlToken> On;
            public string Table;
            public string Alias;
        }

        static List<FromItem> ParseFrom(List<SqlToken> t, int from, int to)
        {
            List<FromItem> items = new List<FromItem>();
            FromItem cur = new FromItem();
            items.Add(cur);
            int i = from;
            while (i < to)
            {
                SqlToken x = t[i];
                int j = i;
                while (j < to && (t[j].Is("inner") || t[j].Is("left") || t[j].Is("right") || t[j].Is("full") || t[j].Is("outer") || t[j].Is("cross")))
                    j++;
                if (x.Is(",") || (j < to && t[j].Is("join")))
                {
                    cur = new FromItem();
                    items.Add(cur);
                    int e = x.Is(",") ? i + 1 : j + 1;
                    cur.Join.AddRange(t.GetRange(i, e - i));
                    i = e;
                    continue;
                }
                if (x.Is("on") && cur.On == null)
                {
                    cur.On = new List<SqlToken>();
                    i++;
                    continue;
                }
                int next = x.Is("(") ? Close(t, i) + 1 : i + 1;
                (cur.On ?? cur.Body).AddRange(t.GetRange(i, Math.Min(next, to) - i));
                i = next;
            }
            foreach (FromItem item in items)
            {
                List<SqlToken> b = item.Body;
                int k = 0;
                if (b.Count > 0 && b[0].Is("("))
                    k = Close(b, 0) + 1;
                else
                {
                    k = SkipName(b, 0, out item.Table);
                    if (item.Table != null)
                        item.Table = item.Table.ToLowerInvariant();
                }
                if (k < b.Count && b[k].Is("as"))
                    k++;
                if (k < b.Count && b[k].Kind == SqlTokenKind.Word)
                    item.Alias = b[k].Text.ToLowerInvariant();
            }
            return items;
        }

        // takes the target out of the from list; returns the rest with the inner joins' conditions moved to conds
        static List<SqlToken> DropTarget(List<FromItem> items, int k, List<List<SqlToken>> conds)
        {
            if (items[k].On != null)
                conds.Add(items[k].On);
            items.RemoveAt(k);
            List<SqlToken> rest = new List<SqlToken>();
            for (int i = 0; i < items.Count; i++)
            {
                FromItem item = items[i];
                bool inner = item.Join.Count == 0 || item.Join[0].Is(",") || item.Join[0].Is("inner") || item.Join[0].Is("join") || item.Join[0].Is("cross");
                if ((inner || i == 0) && item.On != null)
                {
                    conds.Add(item.On);
                    item.On = null;
                }
                if (i > 0)
                {
                    if (inner)
                        rest.Add(P(","));
                    else
                        rest.AddRange(item.Join);
                }
                rest.AddRange(item.Body);
                if (item.On != null)
                {
                    rest.Add(W("on"));
                    rest.AddRange(item.On);
                }
            }
            return rest;
        }

        static int FindTarget(List<FromItem> items, string target)
        {
            target = target.ToLowerInvariant();
            for (int i = 0; i < items.Count; i++)
                if (items[i].Alias == target)
                    return i;
            for (int i = 0; i < items.Count; i++)
                if (items[i].Table == target && items[i].Alias == null)
                    return i;
            return -1;
        }

        static List<SqlToken> Where(List<List<SqlToken>> conds, List<SqlToken> t, int where)
        {
            List<SqlToken> w = new List<SqlToken>();
            if (where < t.Count)
                conds.Add(t.GetRange(where + 1, t.Count - where - 1));
            foreach (List<SqlToken> c in conds)
            {
                w.Add(w.Count == 0 ? W("where") : W("and"));
                w.Add(P("("));
                w.AddRange(c);
                w.Add(P(")"));
            }
            return w;
        }

        static void RewriteDelete(List<SqlToken> t)
        {
            if (t.Count < 2 || !t[0].Is("delete"))
                return;
            bool hasFrom = t[1].Is("from");
            string target;
            int j = SkipName(t, hasFrom ? 2 : 1, out target);
            if (target == null)
                return;
            if (j < t.Count && t[j].Is("from"))
            {
                int where = Find(t, j + 1, t.Count, x => x.Is("where"));
                List<FromItem> items = ParseFrom(t, j + 1, where);
                int k = FindTarget(items, target);
                if (k < 0)
                    return;
                List<SqlToken> body = items[k].Body;
                List<List<SqlToken>> conds = new List<List<SqlToken>>();
                List<SqlToken> rest = DropTarget(items, k, conds);
                List<SqlToken> n = new List<SqlToken>();
                n.Add(W("delete"));
                n.Add(W("from"));
                n.AddRange(body);
                if (rest.Count > 0)
                {
                    n.Add(W("using"));
                    n.AddRange(rest);
                }
                n.AddRange(Where(conds, t, where));
                t.Clear();
                t.AddRange(n);
            }
            else if (!hasFrom)
                t.Insert(1, W("from"));
        }

        static void RewriteUpdate(List<SqlToken> t)
        {
            if (t.Count < 2 || !t[0].Is("update"))
                return;
            string target;
            int set = SkipName(t, 1, out target);
            if (target == null || set >= t.Count || !t[set].Is("set"))
                return;
            int from = Find(t, set + 1, t.Count, x => x.Is("from") || x.Is("where"));
            int where = Find(t, from, t.Count, x => x.Is("where"));
            // set a.col=... -> set col=...
            List<SqlToken> assign = new List<SqlToken>();
            foreach (List<SqlToken> a in SplitCommas(t, set + 1, from))
            {
                if (assign.Count > 0)
                    assign.Add(P(","));
                if (a.Count > 3 && a[0].Kind == SqlTokenKind.Word && a[1].Is(".") && a[2].Kind == SqlTokenKind.Word && a[3].Is("="))
                    a.RemoveRange(0, 2);
                assign.AddRange(a);
            }
            List<SqlToken> n = new List<SqlToken>();
            n.Add(W("update"));
            if (from < t.Count && t[from].Is("from"))
            {
                List<FromItem> items = ParseFrom(t, from + 1, where);
                int k = FindTarget(items, target);
                if (k >= 0)
                {
                    n.AddRange(items[k].Body);
                    n.Add(W("set"));
                    n.AddRange(assign);
                    List<List<SqlToken>> conds = new List<List<SqlToken>>();
                    List<SqlToken> rest = DropTarget(items, k, conds);
                    if (rest.Count > 0)
                    {
                        n.Add(W("from"));
                        n.AddRange(rest);
                    }
                    n.AddRange(Where(conds, t, where));
                    t.Clear();
                    t.AddRange(n);
                    return;
                }
            }
            n.AddRange(t.GetRange(1, set));
            n.AddRange(assign);
            n.AddRange(t.GetRange(from, t.Count - from));
            t.Clear();
            t.AddRange(n);
        }

        // ---- select alias=expr, select top n ----

        static void RewriteSelects(List<SqlToken> t)
        {
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (!t[i].Is("select"))
                    continue;
                int k = i + 1;
                if (k < t.Count && (t[k].Is("distinct") || t[k].Is("all")))
                    k++;
                SqlToken limit = null;
                if (k + 1 < t.Count && t[k].Is("top"))
                {
                    if (t[k + 1].Kind == SqlTokenKind.Number)
                    {
                        limit = t[k + 1];
                        t.RemoveRange(k, 2);
                    }
                    else if (k + 3 < t.Count && t[k + 1].Is("(") && t[k + 2].Kind == SqlTokenKind.Number && t[k + 3].Is(")"))
                    {
                        limit = t[k + 2];
                        t.RemoveRange(k, 4);
                    }
                }
                int listEnd = Find(t, k, t.Count, x => IsAny(x, SelectListEnd));
                List<List<SqlToken>> items = SplitCommas(t, k, listEnd);
                bool changed = false;
                foreach (List<SqlToken> item in items)
                {
                    if (item.Count < 3 || !item[1].Is("=") || !(item[0].Kind == SqlTokenKind.Word && !item[0].Text.StartsWith("@") || item[0].Kind == SqlTokenKind.String))
                        continue;
                    SqlToken alias = item[0];
                    if (alias.Kind == SqlTokenKind.String)
                        alias = new SqlToken(SqlTokenKind.QuotedName, "\"" + alias.StringValue.Replace("\"", "\"\"") + "\"");
                    item.RemoveRange(0, 2);
                    item.Add(W("as"));
                    item.Add(alias);
                    changed = true;
                }
                if (changed)
                {
                    List<SqlToken> list = new List<SqlToken>();
                    foreach (List<SqlToken> item in items)
                    {
                        if (list.Count > 0)
                            list.Add(P(","));
                        list.AddRange(item);
                    }
                    t.RemoveRange(k, listEnd - k);
                    t.InsertRange(k, list);
                }
                if (limit != null)
                {
                    int end = Find(t, k, t.Count, x => false);
                    t.InsertRange(end, new[] { W("limit"), limit });
                }
            }
        }

        // ---- SQL Server sorts NULL first ascending and last descending ----

        static void RewriteOrderBy(List<SqlToken> t)
        {
            for (int i = t.Count - 2; i >= 0; i--)
            {
                if (!t[i].Is("order") || !t[i + 1].Is("by"))
                    continue;
                int end = Find(t, i + 2, t.Count, x => IsAny(x, OrderByEnd));
                List<List<SqlToken>> items = SplitCommas(t, i + 2, end);
                List<SqlToken> list = new List<SqlToken>();
                foreach (List<SqlToken> item in items)
                {
                    if (list.Count > 0)
                        list.Add(P(","));
                    list.AddRange(item);
                    if (item.Count == 0 || Find(item, 0, item.Count, x => x.Is("nulls")) < item.Count)
                        continue;
                    list.Add(W("nulls"));
                    list.Add(W(item[item.Count - 1].Is("desc") ? "last" : "first"));
                }
                t.RemoveRange(i + 2, end - i - 2);
                t.InsertRange(i + 2, list);
            }
        }

        // ---- '' and 'True'/'False' for number, date and bit columns ----

        static bool Candidate(SqlToken s)
        {
            string v = s.StringValue.Trim();
            return v.Length == 0 || v.Equals("true", StringComparison.OrdinalIgnoreCase) || v.Equals("false", StringComparison.OrdinalIgnoreCase) || TimeOnly(v);
        }

        // a time of day alone ('08:00', '8:00 PM'): SQL Server puts it on 1900-01-01 in a date column
        static bool TimeOnly(string v)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(v, @"^\d{1,2}:\d{2}(:\d{2}(\.\d+)?)?(\s*[AaPp][Mm])?$");
        }

        static SqlToken Fix(char type, SqlToken s)
        {
            string v = s.StringValue.Trim();
            if (type == 'N')
            {
                // Number columns take '' and 'false' as 0 and 'true' as 1 here, but SQL Server
                // converts '' to 0 only for integer and float types, raises a conversion error for
                // decimal and numeric, and rejects 'true' and 'false' for every number type except
                // bit.
                if (v.Length == 0 || v.Equals("false", StringComparison.OrdinalIgnoreCase))
                    return S("0");
                if (v.Equals("true", StringComparison.OrdinalIgnoreCase))
                    return S("1");
            }
            if (type == 'D' && v.Length == 0)
                return S("1900-01-01");
            if (type == 'D' && TimeOnly(v))
                return S("1900-01-01 " + v);
            return null;
        }

        void RewriteLiterals(List<SqlToken> t)
        {
            if (!t.Exists(x => x.Kind == SqlTokenKind.String && Candidate(x)))
                return;
            // tables and aliases named in the statement
            List<string> tables = new List<string>();
            Dictionary<string, string> aliases = new Dictionary<string, string>();
            for (int i = 0; i < t.Count; i++)
            {
                bool fromList = t[i].Is("from") || t[i].Is("using");
                if (!(fromList || t[i].Is("join") || t[i].Is("update") || t[i].Is("into") || (t[i].Is("delete") && i + 1 < t.Count && !t[i + 1].Is("from"))))
                    continue;
                int p = i + 1;
                while (true)
                {
                    string name;
                    int q = SkipName(t, p, out name);
                    if (name == null)
                        break;
                    name = name.ToLowerInvariant();
                    tables.Add(name);
                    if (q < t.Count && t[q].Is("as"))
                        q++;
                    if (q < t.Count && t[q].Kind == SqlTokenKind.Word && !IsAny(t[q], NotAlias))
                    {
                        aliases[t[q].Text.ToLowerInvariant()] = name;
                        q++;
                    }
                    if (!(fromList && q < t.Count && t[q].Is(",")))
                        break;
                    p = q + 1;
                }
            }
            SchemaInfo info = schema(false);
            if (tables.Exists(x => !info.Tables.ContainsKey(x)))
                info = schema(true);

            Func<SqlToken, SqlToken, char> typeOf = (qual, col) =>
            {
                string c = col.Text.ToLowerInvariant();
                if (qual != null)
                {
                    string q = qual.Text.ToLowerInvariant();
                    string table;
                    return info.ColumnType(aliases.TryGetValue(q, out table) ? table : q, c);
                }
                foreach (string table in tables)
                {
                    char type = info.ColumnType(table, c);
                    if (type != '\0')
                        return type;
                }
                return '\0';
            };

            // insert into T (cols) values (...), (...)
            if (t[0].Is("insert"))
            {
                int p = t.Count > 1 && t[1].Is("into") ? 2 : 1;
                string table;
                int q = SkipName(t, p, out table);
                if (table != null)
                {
                    table = table.ToLowerInvariant();
                    List<string> cols = new List<string>();
                    if (q < t.Count && t[q].Is("("))
                    {
                        int close = Close(t, q);
                        foreach (List<SqlToken> c in SplitCommas(t, q + 1, close))
                            cols.Add(c.Count > 0 ? c[c.Count - 1].Text.ToLowerInvariant() : "");
                        q = close + 1;
                    }
                    else if (info.Tables.ContainsKey(table))
                        foreach (KeyValuePair<string, char> c in info.Tables[table])
                            cols.Add(c.Key);
                    if (q < t.Count && t[q].Is("values"))
                    {
                        q++;
                        while (q < t.Count && t[q].Is("("))
                        {
                            int close = Close(t, q);
                            int start = q + 1;
                            for (int k = 0; k < cols.Count && start <= close; k++)
                            {
                                int e = Find(t, start, close, x => x.Is(","));
                                if (e == start + 1 && t[start].Kind == SqlTokenKind.String && Candidate(t[start]))
                                    t[start] = Fix(info.ColumnType(table, cols[k]), t[start]) ?? t[start];
                                start = e + 1;
                            }
                            q = close + 1;
                            if (q < t.Count && t[q].Is(","))
                                q++;
                        }
                    }
                }
            }

            // col = '' / '' = col (where, on, set, case)
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind != SqlTokenKind.String || !Candidate(t[i]))
                    continue;
                char type = '\0';
                if (i >= 2 && IsAny(t[i - 1], Compare) && t[i - 2].Kind == SqlTokenKind.Word)
                    type = typeOf(i >= 4 && t[i - 3].Is(".") && t[i - 4].Kind == SqlTokenKind.Word ? t[i - 4] : null, t[i - 2]);
                else if (i + 2 < t.Count && IsAny(t[i + 1], Compare) && t[i + 2].Kind == SqlTokenKind.Word)
                {
                    if (i + 4 < t.Count && t[i + 3].Is(".") && t[i + 4].Kind == SqlTokenKind.Word)
                        type = typeOf(t[i + 2], t[i + 4]);
                    else
                        type = typeOf(null, t[i + 2]);
                }
                t[i] = Fix(type, t[i]) ?? t[i];
            }
        }
    }
}

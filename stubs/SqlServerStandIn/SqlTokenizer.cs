// Stand-in for SQL Server, used by the example and the tests: splits T-SQL text into tokens
// (comments and white space dropped; string literals, quoted names and $$ bodies kept whole).
using System.Collections.Generic;

namespace SqlServerStandIn
{
    public static class SqlTokenizer
    {
        public static List<SqlToken> Tokenize(string sql)
        {
            List<SqlToken> list = new List<SqlToken>();
            int i = 0;
            int n = sql.Length;
            bool newLine = false;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c))
                {
                    if (c == '\n' || c == '\r')
                        newLine = true;
                    i++;
                    continue;
                }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n')
                        i++;
                    continue;
                }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int e = sql.IndexOf("*/", i + 2);
                    i = e < 0 ? n : e + 2;
                    continue;
                }
                int start = i;
                SqlTokenKind kind;
                if (c == '\'')
                {
                    i = EndOfQuoted(sql, i, '\'');
                    kind = SqlTokenKind.String;
                }
                else if ((c == 'N' || c == 'n' || c == 'E' || c == 'e') && i + 1 < n && sql[i + 1] == '\'')
                {
                    i = EndOfQuoted(sql, i + 1, '\'');
                    kind = SqlTokenKind.String;
                }
                else if (c == '"')
                {
                    i = EndOfQuoted(sql, i, '"');
                    kind = SqlTokenKind.QuotedName;
                }
                else if (c == '[')
                {
                    i = EndOfQuoted(sql, i, ']');
                    string inner = sql.Substring(start + 1, i - start - 2);
                    if (IsPlainName(inner))
                    {
                        list.Add(new SqlToken(SqlTokenKind.Word, inner) { NewLineBefore = newLine });
                        newLine = false;
                        continue;
                    }
                    i = start + 1;
                    kind = SqlTokenKind.Punct;
                }
                else if (c == '$' && DollarTagEnd(sql, i) > 0)
                {
                    int tagEnd = DollarTagEnd(sql, i);
                    string tag = sql.Substring(i, tagEnd - i);
                    int e = sql.IndexOf(tag, tagEnd);
                    i = e < 0 ? n : e + tag.Length;
                    kind = SqlTokenKind.Dollar;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && char.IsDigit(sql[i]))
                        i++;
                    if (i < n && sql[i] == '.')
                    {
                        i++;
                        while (i < n && char.IsDigit(sql[i]))
                            i++;
                    }
                    if (i + 1 < n && (sql[i] == 'e' || sql[i] == 'E'))
                    {
                        int j = i + 1;
                        if (sql[j] == '+' || sql[j] == '-')
                            j++;
                        if (j < n && char.IsDigit(sql[j]))
                        {
                            i = j;
                            while (i < n && char.IsDigit(sql[i]))
                                i++;
                        }
                    }
                    kind = SqlTokenKind.Number;
                }
                else if (IsWordStart(c))
                {
                    i++;
                    while (i < n && IsWordPart(sql[i]))
                        i++;
                    kind = SqlTokenKind.Word;
                }
                else
                {
                    i++;
                    if (i < n)
                    {
                        string two = sql.Substring(start, 2);
                        if (two == "<>" || two == ">=" || two == "<=" || two == "!=" || two == "::" || two == "||" || two == "!<" || two == "!>" || two == "=>")
                            i++;
                    }
                    kind = SqlTokenKind.Punct;
                }
                list.Add(new SqlToken(kind, sql.Substring(start, i - start)) { NewLineBefore = newLine });
                newLine = false;
            }
            return list;
        }

        static int EndOfQuoted(string sql, int i, char close)
        {
            int n = sql.Length;
            i++;
            while (i < n)
            {
                if (sql[i] == close)
                {
                    if (i + 1 < n && sql[i + 1] == close)
                    {
                        i += 2;
                        continue;
                    }
                    return i + 1;
                }
                i++;
            }
            return n;
        }

        static int DollarTagEnd(string sql, int i)
        {
            int j = i + 1;
            while (j < sql.Length && (char.IsLetter(sql[j]) || sql[j] == '_'))
                j++;
            return j < sql.Length && sql[j] == '$' ? j + 1 : -1;
        }

        static bool IsWordStart(char c)
        {
            return char.IsLetter(c) || c == '_' || c == '@' || c == '#';
        }

        static bool IsWordPart(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';
        }

        static bool IsPlainName(string s)
        {
            if (s.Length == 0 || !IsWordStart(s[0]))
                return false;
            foreach (char c in s)
                if (!IsWordPart(c))
                    return false;
            return true;
        }
    }
}

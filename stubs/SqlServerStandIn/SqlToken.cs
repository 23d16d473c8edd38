// Stand-in for SQL Server, used by the example and the tests: one token of a T-SQL statement.
namespace SqlServerStandIn
{
    public enum SqlTokenKind
    {
        Word,
        Number,
        String,
        QuotedName,
        Punct,
        Dollar
    }

    public class SqlToken
    {
        public SqlTokenKind Kind;
        public string Text;
        public bool NewLineBefore;

        public SqlToken(SqlTokenKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public bool Is(string word)
        {
            return (Kind == SqlTokenKind.Word || Kind == SqlTokenKind.Punct) && string.Equals(Text, word, System.StringComparison.OrdinalIgnoreCase);
        }

        // the text of a '...' literal without the quotes
        public string StringValue
        {
            get
            {
                int start = Text.IndexOf('\'') + 1;
                int end = Text.Length > start && Text.EndsWith("'") ? Text.Length - 1 : Text.Length;
                return Text.Substring(start, end - start).Replace("''", "'");
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}

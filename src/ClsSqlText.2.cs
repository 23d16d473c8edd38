/*
 * Escapes text for SQL literals by doubling apostrophes; null becomes empty.
 */
namespace DAL
{
    internal static class ClsSqlText
    {
        public static string Quote(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }
}

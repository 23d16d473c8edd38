/*
 * Doubles single quotes and maps null to empty: it's becomes it''s.
 */
namespace DAL
{
	internal static class ClsSqlLiteral
	{
		public static string Esc(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}
	}
}

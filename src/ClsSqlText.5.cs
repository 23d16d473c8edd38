/*
 * Doubles each single quote for use inside a SQL string literal and turns null into an empty
 * string, so "it's" becomes "it''s".
 */
using System;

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

/*
 * Doubles each single quote so a string can sit inside a SQL literal; null stays null.
 */
using System;

namespace DAL
{
    internal static class ClsSqlText
    {
        public static string Quote(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
    }
}

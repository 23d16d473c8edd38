/*
 * Doubles every single quote so text can sit inside an SQL string literal; null yields an empty
 * string.
 */
using System;

namespace DAL
{
    /// <summary>
    /// SQL文本转义
    /// </summary>
    internal static class ClsSqlText
    {
        public static string Quote(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }
}

/*
 * Escapes a string for use inside a single-quoted SQL literal by doubling each quote, so A'1
 * becomes A''1. A null input is returned as null.
 */
using System;

namespace DAL
{
    internal static partial class ClsSqlText
    {
        //SQL字符串常量中的单引号转义
        internal static string Quote(string sValue)
        {
            if (sValue == null)
                return sValue;
            return sValue.Replace("'", "''");
        }
    }
}

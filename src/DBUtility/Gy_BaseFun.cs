using System;
using System.Collections.Generic;
using System.Data;

namespace DBUtility
{
    /// <summary>
    /// 基础公用函数
    /// </summary>
    public static class Gy_BaseFun
    {
        /// <summary>
        /// 需要合计的列(小数类型的数量、金额列)，逗号分隔
        /// </summary>
        public static string GetTotalCols(DataSet ds)
        {
            if (ds == null || ds.Tables.Count == 0)
            {
                return "";
            }
            List<string> oCols = new List<string>();
            foreach (DataColumn oCol in ds.Tables[0].Columns)
            {
                if (oCol.DataType == typeof(decimal) || oCol.DataType == typeof(double) || oCol.DataType == typeof(float))
                {
                    oCols.Add(oCol.ColumnName);
                }
            }
            return string.Join(",", oCols.ToArray());
        }
    }
}

using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DAL.Tests
{
    /// <summary>
    /// The tests' own SQL: the rows a form would save (for bills with no AddBill of their own) and the
    /// read-back of what the calls wrote. Values go as parameters @p0, @p1... typed from the values.
    /// </summary>
    internal static class TestDb
    {
        static SqlParameter[] Params(Pub_Class.ClsSqlHelper oCn, object[] values)
        {
            return values.Select((v, i) =>
                v is long ? oCn.MakeInParam("@p" + i, SqlDbType.BigInt, 8, v)
                : v is int ? oCn.MakeInParam("@p" + i, SqlDbType.Int, 4, v)
                : v is double ? oCn.MakeInParam("@p" + i, SqlDbType.Float, 8, v)
                : v is decimal ? oCn.MakeInParam("@p" + i, SqlDbType.Decimal, 16, v)
                : v is DateTime ? oCn.MakeInParam("@p" + i, SqlDbType.DateTime, 8, v)
                : oCn.MakeInParam("@p" + i, SqlDbType.VarChar, 4000, v)).ToArray();
        }

        /// <summary>The SQL on oCn; its first table, or null for a statement that returns none.</summary>
        public static DataTable Rows(Pub_Class.ClsSqlHelper oCn, string sSql, params object[] values)
        {
            DataSet ds = oCn.RunProcReturn(sSql, Params(oCn, values), "t");
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>The SQL on the main database (ClsCN).</summary>
        public static DataTable Rows(string sSql, params object[] values)
        {
            return Rows(new SQLHelper.ClsCN(), sSql, values);
        }

        /// <summary>The SQL on the K3 stand-in (ClsCNK3).</summary>
        public static DataTable K3(string sSql, params object[] values)
        {
            return Rows(new SQLHelper.ClsCNK3(), sSql, values);
        }

        public static void Run(string sSql, params object[] values)
        {
            Rows(sSql, values);
        }

        /// <summary>The first value of the first row, or null when there is no row.</summary>
        public static object Value(string sSql, params object[] values)
        {
            DataTable t = Rows(sSql, values);
            return t == null || t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        public static long NewID(string sBillType)
        {
            string s = "";
            return Pub_Class.ClsPub.CreateBillID(sBillType, ref s);
        }
    }
}

using System.Data;
using System.Data.SqlClient;

namespace DAL.Tests
{
    /// <summary>
    /// For the tests of jobs 11-13: puts in the rows that the web forms save (these bills have no
    /// AddBill of their own) and reads back what the calls wrote. Values go as parameters @p0, @p1...
    /// </summary>
    internal static class PeopleDb
    {
        static SqlParameter[] Params(SQLHelper.ClsCN oCn, object[] values)
        {
            SqlParameter[] prams = new SqlParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                object v = values[i];
                prams[i] = v is long ? oCn.MakeInParam("@p" + i, SqlDbType.BigInt, 8, v)
                    : v is int ? oCn.MakeInParam("@p" + i, SqlDbType.Int, 4, v)
                    : v is double ? oCn.MakeInParam("@p" + i, SqlDbType.Float, 8, v)
                    : oCn.MakeInParam("@p" + i, SqlDbType.VarChar, 200, v);
            }
            return prams;
        }

        public static void Run(string sSql, params object[] values)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            oCn.RunProcReturn(sSql, Params(oCn, values), "t");
        }

        public static DataTable Rows(string sSql, params object[] values)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            return oCn.RunProcReturn(sSql, Params(oCn, values), "t").Tables[0];
        }

        public static long NewID(string sBillType)
        {
            string s = "";
            return Pub_Class.ClsPub.CreateBillID(sBillType, ref s);
        }
    }
}

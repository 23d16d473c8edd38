using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBUtility;
using Pub_Class;

namespace DAL.Tests
{
    /// <summary>What the sales, purchasing and finance tests share: plain rows, and the modify sweep.</summary>
    internal static class TradeBills
    {
        static int iSeed = Environment.TickCount % 100000;

        public static string No(string sPrefix) { return sPrefix + ++iSeed; }

        /// <summary>A statement with its values as parameters (@p0, @p1, ...), on the project's own connection.</summary>
        public static DataTable Sql(string sSql, params object[] values)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            DataSet ds = oCn.RunProcReturn(sSql, values.Select((v, i) => oCn.MakeInParam("@p" + i,
                v is string ? SqlDbType.VarChar : v is double ? SqlDbType.Float : SqlDbType.BigInt, 50, v)).ToArray(), "t");
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        public static object Value(string sSql, params object[] values)
        {
            DataTable t = Sql(sSql, values);
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        /// <summary>A header of the bill type, with a new ID, in the bill's table, as its form saves it.</summary>
        public static long Header(string sTable, string sBillType, string sColumns = "", params object[] values)
        {
            string s = "";
            long lID = ClsPub.CreateBillID(sBillType, ref s);
            string sParams = string.Concat(values.Select((v, i) => ",@p" + (i + 3)));
            Sql("insert into " + sTable + "(HInterID,HBillNo,HBillType" + sColumns + ") values(@p0,@p1,@p2" + sParams + ")",
                new object[] { lID, No("T"), sBillType }.Concat(values).ToArray());
            return lID;
        }

        /// <summary>A line HEntryID of quantity and money, drawn (or not: 0) from a source line.</summary>
        public static void Line(string sTable, long lID, long lEntry, double dQty, double dMoney, long lSourceID = 0, long lSourceEntry = 0)
        {
            Sql("insert into " + sTable + "(HInterID,HEntryID,HQty,HMoney,HSourceInterID,HSourceEntryID) values(@p0,@p1,@p2,@p3,@p4,@p5)",
                lID, lEntry, dQty, dMoney, lSourceID, lSourceEntry);
        }

        public static double Relation(string sTable, long lID, long lEntry)
        {
            return Convert.ToDouble(Value("select HRelationQty from " + sTable + " where HInterID=@p0 and HEntryID=@p1", lID, lEntry));
        }

        /// <summary>AddBill, ModifyBill with a new bill number, ShowBill reads it and the lines back, DeleteBill: each bill with its own AddBill and ModifyBill.</summary>
        public static List<string> Modify(string[] job)
        {
            List<string> lFail = new List<string>();
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(job))
            {
                if (t.GetMethod("ModifyBill").DeclaringType == typeof(ClsXt_BaseBill) || t.GetMethod("AddBill").DeclaringType == typeof(ClsXt_BaseBill)
                    || t.GetMethod("ShowBill", new[] { typeof(long), typeof(string).MakeByRefType() }).DeclaringType == typeof(ClsXt_BaseBill)) continue;
                string s = "", sNo = No("MD");
                try
                {
                    ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    object oMain = Sweep.Get(oBill, "omodel") ?? Sweep.Get(oBill, "oModel");
                    if (oMain == null || oMain.GetType().GetField("HBillNo") == null) continue;
                    Sweep.NewBill(oBill, sNo);
                    if (!oBill.AddBill(ref s)) { lFail.Add(t.Name + ": AddBill: " + s); continue; }
                    long lID = Convert.ToInt64(Sweep.Get(oMain, "HInterID"));
                    int iLines = oBill.MvarItemKeySub == "" ? 0 : Sql("select HInterID from " + oBill.MvarItemKeySub + " where HInterID=@p0", lID).Rows.Count;
                    Sweep.Set(oMain, "HBillNo", sNo + "M");
                    if (!oBill.ModifyBill(lID, ref s)) { lFail.Add(t.Name + ": ModifyBill: " + s); continue; }
                    ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    if (!oLoad.ShowBill(lID, ref s)) { lFail.Add(t.Name + ": ShowBill: " + s); continue; }
                    if (Convert.ToString(Sweep.Get(Sweep.Get(oLoad, "omodel") ?? Sweep.Get(oLoad, "oModel"), "HBillNo")).Trim() != sNo + "M") { lFail.Add(t.Name + ": modified bill number not read back"); continue; }
                    IList lLines = Sweep.Get(oLoad, "DetailColl") as IList;
                    if (lLines != null && iLines > 0 && lLines.Count != iLines) { lFail.Add(t.Name + ": " + lLines.Count + " lines after ModifyBill, " + iLines + " saved"); continue; }
                    if (!oLoad.DeleteBill(lID, ref s) || oLoad.ShowBill(lID, ref s)) lFail.Add(t.Name + ": DeleteBill: " + s);
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            return lFail;
        }
    }
}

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

        /// <summary>A header of the bill type, with a new ID, in the bill's table, as its form saves it.</summary>
        public static long Header(string sTable, string sBillType, string sColumns = "", params object[] values)
        {
            string s = "";
            long lID = ClsPub.CreateBillID(sBillType, ref s);
            string sParams = string.Concat(values.Select((v, i) => ",@p" + (i + 3)));
            TestDb.Rows("insert into " + sTable + "(HInterID,HBillNo,HBillType" + sColumns + ") values(@p0,@p1,@p2" + sParams + ")",
                new object[] { lID, No("T"), sBillType }.Concat(values).ToArray());
            return lID;
        }

        /// <summary>A line HEntryID of quantity and money, drawn (or not: 0) from a source line.</summary>
        public static void Line(string sTable, long lID, long lEntry, double dQty, double dMoney, long lSourceID = 0, long lSourceEntry = 0)
        {
            TestDb.Rows("insert into " + sTable + "(HInterID,HEntryID,HQty,HMoney,HSourceInterID,HSourceEntryID) values(@p0,@p1,@p2,@p3,@p4,@p5)",
                lID, lEntry, dQty, dMoney, lSourceID, lSourceEntry);
        }

        public static double Relation(string sTable, long lID, long lEntry)
        {
            return Convert.ToDouble(TestDb.Value("select HRelationQty from " + sTable + " where HInterID=@p0 and HEntryID=@p1", lID, lEntry));
        }

        // Set by the save itself, or by the audit, close and delete calls, not by what the form fills in.
        static readonly string[] sBySave = { "HInterID", "HBillNo_bak", "HBillStatus", "HMaker", "HMakeDate", "HUpDater", "HUpDateDate", "HChecker", "HCheckDate",
            "HBacker", "HBackDate", "HBackRemark", "HCloseMan", "HCloseDate", "HEntryCloseDate", "HDeleteMan", "HDeleteDate" };

        static string Plain(object v)
        {
            return v is DateTime d ? d.ToString("yyyy-MM-dd") : v is double || v is decimal || v is float ? Convert.ToDouble(v).ToString("0.######") : Convert.ToString(v).Trim();
        }

        /// <summary>The public fields that read back otherwise than they were saved, as " name: saved/read".</summary>
        static string Differ(object oSaved, object oRead)
        {
            return string.Concat(oSaved.GetType().GetFields().Where(f => !sBySave.Contains(f.Name) && Plain(f.GetValue(oSaved)) != Plain(f.GetValue(oRead)))
                .Select(f => " " + f.Name + ": " + Plain(f.GetValue(oSaved)) + "/" + Plain(f.GetValue(oRead))));
        }

        /// <summary>A row of the table with a value of its own in every column (the key columns given), as "column: value".</summary>
        static Dictionary<string, object> Row(string sTable, long lID, long lEntry)
        {
            Dictionary<string, object> d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            DataTable tCols = TestDb.Rows("select column_name, data_type, domain_name from information_schema.columns where table_name=lower(@p0) order by ordinal_position", sTable);
            for (int i = 0; i < tCols.Rows.Count; i++)
            {
                string sCol = (string)tCols.Rows[i][0], sType = (string)tCols.Rows[i][1];
                if (sCol == "hitemid") continue;
                d[sCol] = sCol == "hinterid" ? lID : sCol == "hentryid" ? lEntry : Convert.ToString(tCols.Rows[i][2]) == "sqlbit" ? 1L
                    : sType.Contains("int") ? (object)(i + 10 * lEntry) : sType == "numeric" || sType == "double precision" || sType == "real" ? (object)(i + 10 * lEntry + 0.5)
                    : sType.StartsWith("timestamp") ? new DateTime(2026, 1 + i % 12, 1 + (int)lEntry) : (object)(sCol + lEntry);
            }
            TestDb.Rows("insert into " + sTable + "(" + string.Join(",", d.Keys) + ") values(" + string.Join(",", d.Keys.Select((k, i) => "@p" + i)) + ")",
                d.Values.Select(v => v is DateTime dt ? dt.ToString("yyyy-MM-dd") : v).ToArray());
            return d;
        }

        /// <summary>The fields of the same name as a column that hold another value than the row, as " name: row/read" (a flag, read
        /// into a bool or a text field, as True/False; a date column read into a text field is not compared).</summary>
        static string Differ(object oRead, Dictionary<string, object> dRow)
        {
            return string.Concat(oRead.GetType().GetFields().Where(f => dRow.ContainsKey(f.Name) && f.Name != "HInterID" && !(f.FieldType == typeof(string) && dRow[f.Name] is DateTime))
                .Select(f => new { f.Name, sRow = f.FieldType == typeof(bool) || Plain(f.GetValue(oRead)) == "True" ? (Convert.ToDouble(dRow[f.Name]) != 0 ? "True" : "False") : Plain(dRow[f.Name]), sRead = Plain(f.GetValue(oRead)) })
                .Where(x => x.sRow != x.sRead).Select(x => " " + x.Name + ": " + x.sRow + "/" + x.sRead));
        }

        /// <summary>Each bill's header and two lines put in as rows with a value in every column, loaded by its ShowBill: each field holds the value of its column.</summary>
        public static List<string> ReadBack(string[] job)
        {
            List<string> lFail = new List<string>();
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(job))
            {
                try
                {
                    string s = "";
                    ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    if (oBill.MvarItemKey == "" || t.GetMethod("ShowBill", new[] { typeof(long), typeof(string).MakeByRefType() }).DeclaringType == typeof(ClsXt_BaseBill)) continue;
                    long lID = ClsPub.CreateBillID(oBill.BillType, ref s);
                    Dictionary<string, object> dMain = Row(oBill.MvarItemKey, lID, 0);
                    List<Dictionary<string, object>> lRows = oBill.MvarItemKeySub == "" ? new List<Dictionary<string, object>>() : new[] { 1, 2 }.Select(i => Row(oBill.MvarItemKeySub, lID, i)).ToList();
                    long lKey = Convert.ToInt64(TestDb.Value("select " + (TestDb.Rows("select 1 from information_schema.columns where table_name=lower(@p0) and column_name='hitemid'", oBill.MvarItemKey).Rows.Count > 0 ? "HItemID" : "HInterID")
                        + " from " + oBill.MvarItemKey + " where HInterID=@p0", lID)); // a record keyed by HItemID is shown by it
                    if (!oBill.ShowBill(lKey, ref s)) { lFail.Add(t.Name + ": ShowBill: " + s); continue; }
                    string sDiff = Differ(Sweep.Get(oBill, "omodel") ?? Sweep.Get(oBill, "oModel"), dMain);
                    IList lLines = Sweep.Get(oBill, "DetailColl") as IList;
                    if (lLines != null && lLines.Count > 0 && lLines.Count != lRows.Count) sDiff += " " + lLines.Count + " lines";
                    else for (int i = 0; lLines != null && i < lLines.Count; i++) sDiff += Differ(lLines[i], lRows[i]);
                    if (sDiff != "") lFail.Add(t.Name + ": read back otherwise:" + sDiff);
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            return lFail;
        }

        /// <summary>AddBill, ModifyBill with a new bill number, ShowBill reads it and the lines back with the values saved, DeleteBill: each bill with its own AddBill and ModifyBill.</summary>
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
                    int iLines = oBill.MvarItemKeySub == "" ? 0 : TestDb.Rows("select HInterID from " + oBill.MvarItemKeySub + " where HInterID=@p0", lID).Rows.Count;
                    Sweep.Set(oMain, "HBillNo", sNo + "M");
                    if (!oBill.ModifyBill(lID, ref s)) { lFail.Add(t.Name + ": ModifyBill: " + s); continue; }
                    ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    if (!oLoad.ShowBill(lID, ref s)) { lFail.Add(t.Name + ": ShowBill: " + s); continue; }
                    if (Convert.ToString(Sweep.Get(Sweep.Get(oLoad, "omodel") ?? Sweep.Get(oLoad, "oModel"), "HBillNo")).Trim() != sNo + "M") { lFail.Add(t.Name + ": modified bill number not read back"); continue; }
                    IList lLines = Sweep.Get(oLoad, "DetailColl") as IList;
                    if (lLines != null && iLines > 0 && lLines.Count != iLines) { lFail.Add(t.Name + ": " + lLines.Count + " lines after ModifyBill, " + iLines + " saved"); continue; }
                    string sDiff = Differ(oMain, Sweep.Get(oLoad, "omodel") ?? Sweep.Get(oLoad, "oModel"));
                    for (int i = 0; lLines != null && iLines > 0 && i < iLines; i++) sDiff += Differ(((IList)Sweep.Get(oBill, "DetailColl"))[i], lLines[i]);
                    if (sDiff != "") { lFail.Add(t.Name + ": read back otherwise:" + sDiff); continue; }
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

/*
 * Drives DAL classes by reflection, so one test can cover every class that a job lists. Find and
 * Of turn a job's names into concrete types of the DAL assembly. Get, Set and Fill reach public
 * fields by name, so models spelled oModel or omodel are handled alike. BaseData and Bills run a
 * round trip for each type and catch any exception per class, so one failing class does not stop
 * the rest; Check then turns the collected lines into a single failure. Codes come from iSeed, a
 * counter shared by both sweeps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DBUtility;
using Pub_Class;

namespace DAL.Tests
{
    /// <summary>
    /// Runs the same calls over every class of a job, as a caller uses them: a base-data record is
    /// added through its Ctl class and read back through its View class; a bill is saved with two
    /// lines and loaded again. Each returns the list of failures, one line a class.
    /// </summary>
    internal static class Sweep
    {
        /// <summary>
        /// Incremented before each use, so codes run SW{seed+1}, SW{seed+2} and onward across both
        /// sweeps of a run; for example, a seed of 4321 gives SW4322 first.
        /// </summary>
        static int iSeed = Environment.TickCount % 100000;
        /// <summary>
        /// The DAL assembly, found through ClsUser, is where every job name is looked up.
        /// </summary>
        static readonly Assembly oDal = typeof(ClsUser).Assembly;

        public static Type Find(string sName)
        {
            // A name is tried as DAL.{name} first, then as a type of that simple name in any
            // namespace of the assembly. First throws when neither exists, so a misspelled job
            // entry fails the test.
            return oDal.GetType("DAL." + sName) ?? oDal.GetTypes().First(t => t.Name == sName);
        }

        public static IEnumerable<Type> Of<T>(string[] job)
        {
            // Names that resolve to abstract classes, or to classes not derived from T, are
            // dropped without a failure.
            return job.Select(Find).Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract);
        }

        static FieldInfo Field(object o, params string[] names)
        {
            foreach (string s in names)
            {
                // Only public instance fields are seen; a member that is a property is treated as
                // missing.
                FieldInfo f = o.GetType().GetField(s, BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return f;
            }
            return null;
        }

        public static object Get(object o, string sName)
        {
            FieldInfo f = Field(o, sName);
            // A missing field reads as null, which callers use to fall back to the other spelling
            // of a model field.
            return f == null ? null : f.GetValue(o);
        }

        public static void Set(object o, string sName, object v)
        {
            FieldInfo f = Field(o, sName);
            // A missing field is skipped silently. Convert.ChangeType fits the value to the
            // field's type; for example, the int 1 becomes a long, a decimal or the text "1".
            if (f != null) f.SetValue(o, Convert.ChangeType(v, f.FieldType));
        }

        /// <summary>Gives every public field of an entity a plain value: text, 1, 1.5, today, false; IDs 0.</summary>
        public static object Fill(object o, string sText)
        {
            // Fields of any other type, such as bool, keep their current value.
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                // The ID test ignores case, so HItemID and HCusID both count; the Date and Time
                // test below is case-sensitive.
                bool bId = f.Name.EndsWith("ID", StringComparison.OrdinalIgnoreCase);
                // Text fields ending in Date or Time get today as yyyy-MM-dd. Every other text
                // field gets sText, which puts the same code in both HNumber and HName.
                if (t == typeof(string))
                    f.SetValue(o, f.Name.EndsWith("Date") || f.Name.EndsWith("Time") ? DateTime.Today.ToString("yyyy-MM-dd") : sText);
                else if (t == typeof(long) || t == typeof(int) || t == typeof(short))
                    f.SetValue(o, Convert.ChangeType(bId ? 0 : 1, t));
                else if (t == typeof(double) || t == typeof(float) || t == typeof(decimal))
                    f.SetValue(o, Convert.ChangeType(1.5, t));
                else if (t == typeof(DateTime))
                    f.SetValue(o, DateTime.Today);
            }
            // The object is returned so that a new line can be built and filled in one step.
            return o;
        }

        /// <summary>Fails with every line of the list.</summary>
        public static void Check(List<string> lFail)
        {
            // One exception carries the count and each failure on its own line, so a sweep reports
            // every failing class at once.
            if (lFail.Count > 0) throw new Xunit.Sdk.XunitException(lFail.Count + " failed:\n" + string.Join("\n", lFail));
        }

        static string Error(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // Reflection wraps the thrown exception in TargetInvocationException, so the innermost
            // one is named. Only the first line of its message is kept, so each failure stays one
            // line.
            return e.GetType().Name + ": " + e.Message.Split('\n')[0];
        }

        /// <summary>AddNew, GetInfoByNumber, ModifyByID (a new code), GetInfoByID, DeleteByID.</summary>
        public static List<string> BaseData(string[] job)
        {
            List<string> lFail = new List<string>();
            foreach (Type t in Of<ClsGy_Base_Ctl>(job))
            {
                // The View class is named by replacing _Ctl with _View; this is null when no such
                // class exists.
                Type tView = oDal.GetType("DAL." + t.Name.Replace("_Ctl", "_View"));
                try
                {
                    string sNumber = "SW" + (++iSeed);
                    ClsGy_Base_Ctl oCtl = (ClsGy_Base_Ctl)Activator.CreateInstance(t);
                    // Fill puts sNumber in every text field, so the code and the name are both
                    // sNumber.
                    object oModel = Get(oCtl, "oModel") ?? Get(oCtl, "omodel");
                    Fill(oModel, sNumber);
                    // Set after Fill, this matters where HLevel is not an integer field: a text
                    // field would otherwise hold the code, and a decimal field would hold 1.5.
                    Set(oModel, "HLevel", 1);
                    // AddNew's result is not used; the lookup by number below decides whether the
                    // record was saved.
                    oCtl.AddNew();
                    // Without a matching View class, only AddNew runs and no failure is recorded.
                    if (tView == null || !typeof(ClsGy_Base_View).IsAssignableFrom(tView)) continue;
                    ClsGy_Base_View oView = (ClsGy_Base_View)Activator.CreateInstance(tView);
                    if (!oView.GetInfoByNumber(sNumber)) { lFail.Add(t.Name + ": not found by number after AddNew"); continue; }
                    object oRead = Get(oView, "omodel") ?? oView.oModel;
                    long lID = Convert.ToInt64(Get(oRead, "HItemID"));
                    // The name is compared with sNumber because Fill wrote that same text into
                    // HName.
                    if ((string)Get(oRead, "HName") != sNumber) { lFail.Add(t.Name + ": name not read back"); continue; }
                    // Where the Ctl has an HOldNumber field, it gets the code before the change.
                    // The model then gets sNumber plus A; for example, SW4322 becomes SW4322A.
                    Set(oCtl, "HOldNumber", sNumber);
                    Set(oModel, "HNumber", sNumber + "A");
                    oCtl.ModifyByID(lID);
                    // A fresh View instance is used for each read, so nothing is carried over from
                    // an earlier lookup.
                    oView = (ClsGy_Base_View)Activator.CreateInstance(tView);
                    if (!oView.GetInfoByID(lID) || (string)Get(Get(oView, "omodel") ?? oView.oModel, "HNumber") != sNumber + "A")
                    { lFail.Add(t.Name + ": modified code not read back"); continue; }
                    oCtl.DeleteByID(lID);
                    // After DeleteByID, a read by ID on a new View must fail.
                    if (((ClsGy_Base_View)Activator.CreateInstance(tView)).GetInfoByID(lID)) lFail.Add(t.Name + ": still there after DeleteByID");
                }
                catch (Exception e) { lFail.Add(t.Name + ": " + Error(e)); }
            }
            return lFail;
        }

        /// <summary>Fills a bill's header and two lines the way a bill form does before AddBill.</summary>
        public static long NewBill(ClsXt_BaseBill oBill, string sText)
        {
            string s = "";
            // The bill ID comes from CreateBillID for the class's bill type, before any field is
            // filled.
            long lID = ClsPub.CreateBillID(oBill.BillType, ref s);
            object oMain = Get(oBill, "omodel") ?? Get(oBill, "oModel");
            if (oMain != null)
            {
                Fill(oMain, sText);
                // These overwrite Fill's values: HInterID would be 0 as an ID, and the number,
                // type, subtype and status need the bill's own values.
                Set(oMain, "HInterID", lID);
                Set(oMain, "HBillNo", sText);
                Set(oMain, "HBillType", oBill.BillType);
                Set(oMain, "HBillSubType", oBill.HBillSubType);
                Set(oMain, "HBillStatus", 1);
            }
            IList lLines = Get(oBill, "DetailColl") as IList;
            if (lLines != null)
            {
                // The line type is the collection's generic argument, so each line is built as the
                // class that DetailColl holds.
                Type tLine = lLines.GetType().GetGenericArguments()[0];
                // Two lines, with HEntryID 1 and 2, both tied to the header by HInterID.
                for (int i = 1; i <= 2; i++)
                {
                    object oLine = Fill(Activator.CreateInstance(tLine), sText);
                    Set(oLine, "HInterID", lID);
                    Set(oLine, "HEntryID", i);
                    lLines.Add(oLine);
                }
            }
            return lID;
        }

        /// <summary>The lines saved for the bill; none for a header-only bill (its AddBill writes no lines, its ShowBill reads none).</summary>
        static int SavedLines(ClsXt_BaseBill oBill, long lID)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            // Counts the rows in the bill's line table with that HInterID, read straight from the
            // database.
            return oCn.RunProcReturn("select HInterID from " + oBill.MvarItemKeySub + " where HInterID=@HInterID", new[] {
                oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lID) }, "t").Tables[0].Rows.Count;
        }

        /// <summary>AddBill of a header with two lines, ShowBill on a new instance, then the base DeleteBill.</summary>
        public static List<string> Bills(string[] job)
        {
            List<string> lFail = new List<string>();
            foreach (Type t in Of<ClsXt_BaseBill>(job))
            {
                try
                {
                    string sNo = "SW" + (++iSeed), s = "";
                    ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    // Classes with no model field or no header table name are skipped, not failed.
                    if ((Get(oBill, "omodel") ?? Get(oBill, "oModel")) == null || oBill.MvarItemKey == "") continue;
                    if (Field(Get(oBill, "omodel") ?? Get(oBill, "oModel"), "HBillNo") == null) continue; // a record with no bill number, not a bill
                    if (t.GetMethod("ShowBill", new[] { typeof(long), typeof(string).MakeByRefType() }).DeclaringType == typeof(ClsXt_BaseBill)) continue; // loaded by other means (its own test)
                    long lID = NewBill(oBill, sNo);
                    // True when the class overrides the base AddBill.
                    bool bOwnAdd = t.GetMethod("AddBill", new[] { typeof(string).MakeByRefType() }).DeclaringType != typeof(ClsXt_BaseBill);
                    if (bOwnAdd)
                    {
                        if (!oBill.AddBill(ref s)) { lFail.Add(t.Name + ": AddBill: " + s); continue; }
                        // When the model has no HInterID field, Get gives null and the ID from
                        // NewBill is kept.
                        lID = Convert.ToInt64(Get(Get(oBill, "omodel") ?? Get(oBill, "oModel"), "HInterID") ?? lID); // AddBill may give the bill a new ID
                        sNo = Convert.ToString(Get(Get(oBill, "omodel") ?? Get(oBill, "oModel"), "HBillNo")).Trim(); // and a number of its own
                    }
                    else
                    {
                        // No AddBill of its own: the rows that its ShowBill reads are put in plainly.
                        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
                        // The header gets only its ID and number, and the two lines are added only
                        // when the class names a line table.
                        oCn.RunProcReturn("insert into " + oBill.MvarItemKey + "(HInterID,HBillNo) values(@HInterID,@HBillNo)", new[] {
                            oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lID), oCn.MakeInParam("@HBillNo", SqlDbType.VarChar, 50, sNo) }, "t");
                        for (int i = 1; i <= 2 && oBill.MvarItemKeySub != ""; i++)
                            oCn.RunProcReturn("insert into " + oBill.MvarItemKeySub + "(HInterID,HEntryID) values(@HInterID,@HEntryID)", new[] {
                                oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lID), oCn.MakeInParam("@HEntryID", SqlDbType.BigInt, 8, i) }, "t");
                    }
                    // A new instance is loaded, so the checks read what was stored and not what
                    // NewBill put in memory.
                    ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    if (!oLoad.ShowBill(lID, ref s)) { lFail.Add(t.Name + ": ShowBill: " + s); continue; }
                    object oMain = Get(oLoad, "omodel") ?? Get(oLoad, "oModel");
                    // Both numbers are trimmed, so leading or trailing spaces do not count as a
                    // difference.
                    if (Convert.ToString(Get(oMain, "HBillNo")).Trim() != sNo) { lFail.Add(t.Name + ": bill number not read back"); continue; }
                    IList lLines = Get(oLoad, "DetailColl") as IList;
                    // The line count passes when there is no DetailColl or line table, or when
                    // exactly 2 lines come back. A count of 0 is accepted only when the bill went
                    // through the base AddBill or its own AddBill wrote no lines. For example, own
                    // AddBill with 0 read and 2 saved fails, and 1 read always fails.
                    if (lLines != null && oBill.MvarItemKeySub != "" && lLines.Count != 2 && (lLines.Count > 0 || bOwnAdd && SavedLines(oBill, lID) > 0)) { lFail.Add(t.Name + ": " + lLines.Count + " lines read back"); continue; }
                    // DeleteBill must succeed, and a later ShowBill of the same ID must fail; s
                    // then holds the last message.
                    if (!oLoad.DeleteBill(lID, ref s) || oLoad.ShowBill(lID, ref s)) lFail.Add(t.Name + ": DeleteBill: " + s);
                }
                catch (Exception e) { lFail.Add(t.Name + ": " + Error(e)); }
            }
            return lFail;
        }
    }
}

/*
 * Runs integration tests against a test database, driving base-data Ctl classes to save records
 * and matching View classes or direct TestDb queries to read them back. The three sweep tests
 * reach models and methods by reflection, so one test covers every listed class. Each sweep
 * collects failures class by class and hands the list to Sweep.Check at the end, so one broken
 * class does not hide the others. The other tests check one class each, and several of them insert
 * source rows with raw SQL. All tests share the static iSeed counter for codes and IDs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBUtility;
using Model;
using Xunit;

namespace DAL.Tests
{
    // Job 2: base-data records.
    public class BaseDataTests
    {
        /// <summary>
        /// The counter starts from the clock plus 300000, so repeated runs against the same
        /// database rarely reuse a code. Every NewCode and every ++iSeed takes the next value, so
        /// no two values within a run are equal.
        /// </summary>
        static int iSeed = Environment.TickCount % 100000 + 300000;
        /// <summary>
        /// The counter is incremented before it is read. With iSeed at 312345, NewCode("VR")
        /// returns "VR312346" and leaves iSeed at 312346.
        /// </summary>
        static string NewCode(string sPrefix) { return sPrefix + (++iSeed); }

        // Lists of lines (DetailColl, one table row a line, approved and stopped row by row): no
        // code/name record for the sweep's AddNew/GetInfoByNumber; EveryLineListSavesApprovesAndShowsBack.
        static readonly string[] LineLists = {
            "ClsGy_CostCenterDeptRelation_Ctl", "ClsGy_CostItemAccount_Ctl", "ClsGy_CusNumberRelation_Ctl",
            "ClsGy_MateMouldInfo_Ctl", "ClsGy_MatePriceCus_Ctl", "ClsGy_MatePriceProperty_Ctl", "ClsGy_MatePriceSup_Ctl",
            "ClsGy_MaterStockPlace_Ctl", "ClsGy_ProcPrice_Ctl", "ClsGy_SalePresentRate_Ctl", "ClsGy_SourceShift_Ctl",
            "ClsGy_StdPack_Ctl", "ClsGy_UserCustomerRelation_Ctl", "ClsGy_UserDeptRelation_Ctl",
            "ClsGy_UserEmployeeRelation_Ctl", "ClsGy_UserGroupRelation_Ctl", "ClsGy_UserMaterRelation_Ctl",
            "ClsGy_UserStockRelation_Ctl", "ClsGy_UserSupplierRelation_Ctl",
        };
        // Not a code/name record either: the shift is a header with time slots (AddBill, below);
        // the bar codes are made by the bills (AddNew writes nothing, below: printing); the IC cards
        // (card number), the group pay lines (entry ID) and the net weights (ID) have no code and
        // name (below); a BOM group is found by code only as a leaf and a deduction item's data
        // type must be a SQL type (their rules, below).
        static readonly string[] OwnShape = {
            "ClsGy_WorkShift_Ctl", "ClsGy_BarCodeBill_Ctl", "ClsGy_ICCard_Ctl", "ClsGy_ClassTimePrjSub_Ctl",
            "ClsGy_NetWeight_Ctl", "ClsGy_ICBomGroup_Ctl", "ClsGy_DuSubsidyItem_Ctl",
        };

        [Fact]
        public void EveryCtlSavesAndEveryViewReadsBack()
        {
            // Except removes the line lists and the odd-shaped classes, which have their own tests
            // below. It also yields each name only once.
            Sweep.Check(Sweep.BaseData(Jobs.BaseData.Except(LineLists).Except(OwnShape).ToArray()));
        }

        // What a View reads back of a record saved through its Ctl is what was saved, the record
        // is found by its name, and its code is taken (HavParentCode): every field of the Ctl's
        // model that the View's model has and reads (not empty); flags set but stop and leaf (a
        // parent's code is what HavParentCode finds); dates as dates. HUseFlag is not written by
        // AddNew (the table's default comes back); the maker (HMakeEmp) is the user signed in here,
        // which some AddNew write in place of the model's.
        [Fact]
        public void EveryRecordComesBackWithTheValuesSaved()
        {
            List<string> lFail = new List<string>();
            string sUser = NewCode("user");
            Pub_Class.ClsPub.CurUserName = sUser;
            foreach (Type t in Sweep.Of<ClsGy_Base_Ctl>(Jobs.BaseData.Except(LineLists).Except(OwnShape).ToArray()))
            {
                // The View is looked up by name in the Ctl's own assembly, for example
                // DAL.ClsGy_Material_Ctl becomes DAL.ClsGy_Material_View. A Ctl with no such View
                // is skipped without being reported.
                Type tView = t.Assembly.GetType("DAL." + t.Name.Replace("_Ctl", "_View"));
                if (tView == null) continue;
                try
                {
                    // Each class gets a fresh code, so rows left by earlier runs or by other
                    // classes cannot match the lookups.
                    string sNumber = NewCode("VR");
                    ClsGy_Base_Ctl oCtl = (ClsGy_Base_Ctl)Activator.CreateInstance(t);
                    // Models are reached by field or property name in either capitalisation. When
                    // the first lookup returns null, the ?? operator falls through to the second
                    // spelling.
                    object oModel = Sweep.Get(oCtl, "oModel") ?? Sweep.Get(oCtl, "omodel");
                    Sweep.Fill(oModel, sNumber);
                    Sweep.Set(oModel, "HMakeEmp", sUser);
                    // Every other bool is saved as true. A flag that is lost on save and comes
                    // back as the default false therefore shows up in the comparison.
                    foreach (var f in oModel.GetType().GetFields().Where(f => f.FieldType == typeof(bool))) f.SetValue(oModel, f.Name != "HStopflag" && f.Name != "HEndFlag");
                    oCtl.AddNew();
                    ClsGy_Base_View oView = (ClsGy_Base_View)Activator.CreateInstance(tView);
                    // The lookup uses the code that was handed to Fill, so it only succeeds if
                    // Fill wrote that code into the record's code field.
                    Assert.True(oView.GetInfoByNumber(sNumber));
                    // The View's model is read from its omodel field if one exists; otherwise the
                    // base class's oModel is used.
                    object oRead = Sweep.Get(oView, "omodel") ?? oView.oModel;
                    // Every field of the saved model is compared except those ending in ItemID and
                    // HUseFlag. A field is also skipped when the View's model has no field of that
                    // name or reads it back empty. Both values go through Plain before Equals.
                    // Each difference is written as "name saved -> read".
                    var lDiff = oModel.GetType().GetFields().Where(f => !f.Name.EndsWith("ItemID") && f.Name != "HUseFlag")
                        .Select(f => new { f.Name, Saved = f.GetValue(oModel), Read = oRead.GetType().GetField(f.Name) })
                        .Where(x => x.Read != null && !Empty(x.Read.GetValue(oRead)) && !Equals(Plain(x.Saved), Plain(x.Read.GetValue(oRead))))
                        .Select(x => x.Name + " " + Plain(x.Saved) + " -> " + Plain(x.Read.GetValue(oRead))).ToList();
                    // The else-if chain records only the first problem of each class. The name
                    // lookup passes sNumber, so it only succeeds if Fill gave the name that same
                    // value.
                    if (lDiff.Count > 0) lFail.Add(t.Name + ": " + string.Join(", ", lDiff));
                    else if (!((ClsGy_Base_View)Activator.CreateInstance(tView)).GetInfoByName(sNumber)) lFail.Add(t.Name + ": not found by name");
                    else if (!((ClsGy_Base_Ctl)Activator.CreateInstance(t)).HavParentCode(sNumber, 0)) lFail.Add(t.Name + ": its code not found taken");
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    // Only the first line of the message is kept, so each class adds a single line
                    // to the report.
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            Sweep.Check(lFail);
        }

        static bool Empty(object o)
        {
            // Because && binds tighter than ||, each clause is its own test. A value counts as
            // empty when it is null, a blank string, a DateTime in or before 1900 (which covers
            // DateTime.MinValue), or a value type equal to its default, such as 0, 0.0 or false.
            return o == null || o is string && ((string)o).Trim() == "" || o is DateTime && ((DateTime)o).Year <= 1900
                || o.GetType().IsValueType && o.Equals(Activator.CreateInstance(o.GetType()));
        }

        static object Plain(object o)
        {
            DateTime d;
            // A string of at least ten characters that parses as a date becomes that day's
            // midnight. Text holding a timestamp then compares equal to a DateTime on the same
            // day. Shorter strings are never tried as dates.
            if (o is string && ((string)o).Length >= 10 && DateTime.TryParse((string)o, out d)) return d.Date;
            if (o is string) return ((string)o).Trim();
            if (o is DateTime) return ((DateTime)o).Date;
            // Floats, doubles and decimals are rounded to four places as double. A float 0.1
            // widens to 0.100000001490116, which would not equal a stored double 0.1, but both
            // round to 0.1.
            if (o is float || o is double || o is decimal) return Math.Round(Convert.ToDouble(o), 4);
            // Integers are widened to long, because Equals on a boxed int 5 and a boxed long 5
            // returns false.
            if (o is int || o is long || o is short) return Convert.ToInt64(o);
            return o;
        }

        // A material's minimum comes back through its own View and through the lookup.
        [Fact]
        public void MaterialMinimumComesBackThroughBothViews()
        {
            string sCode = NewCode("WL");
            ClsGy_Material_Ctl oCtl = new ClsGy_Material_Ctl();
            Sweep.Fill(oCtl.oModel, sCode);
            // A fixed value of 15 makes the expected result plain. Both lookups must return 15.0,
            // and comparing them as one array shows both values when the assertion fails.
            oCtl.oModel.HQtyMin = 15;
            oCtl.AddNew();
            ClsGy_Material_View oView = new ClsGy_Material_View();
            Assert.True(oView.GetInfoByNumber(sCode));
            ClsIF_Material_View oLookup = new ClsIF_Material_View();
            Assert.True(oLookup.GetInfoByNumber(sCode));
            Assert.Equal(new[] { 15.0, 15.0 }, new[] { oView.omodel.HQtyMin, oLookup.omodel.HQtyMin });
        }

        [Fact]
        public void EveryLineListSavesApprovesAndShowsBack()
        {
            List<string> lFail = new List<string>();
            foreach (string sName in LineLists)
            {
                try
                {
                    // Each line list is made from its class name and gets exactly one line. That
                    // line's type is the generic argument of DetailColl, and Fill's result is the
                    // new element.
                    ClsGy_Base_Ctl oCtl = (ClsGy_Base_Ctl)Activator.CreateInstance(Sweep.Find(sName));
                    IList lLines = (IList)Sweep.Get(oCtl, "DetailColl");
                    lLines.Add(Sweep.Fill(Activator.CreateInstance(lLines.GetType().GetGenericArguments()[0]), "L"));
                    oCtl.AddNew();
                    // MvarItemKey is used as the table name. The highest HItemID is taken as the
                    // row just saved.
                    long lID = Convert.ToInt64(TestDb.Rows("select max(HItemID) from " + oCtl.MvarItemKey).Rows[0][0]);
                    string s = "";
                    // ShowBill and CheckBill are found by name because not every line list has
                    // them. When a method is missing, that step is skipped.
                    var mShow = oCtl.GetType().GetMethod("ShowBill");
                    var mCheck = oCtl.GetType().GetMethod("CheckBill");
                    // A failed approval skips the rest for this class, including the delete.
                    if (mCheck != null && !(bool)mCheck.Invoke(oCtl, new object[] { lID, s })) { lFail.Add(sName + ": CheckBill"); continue; }
                    oCtl.ModifyByID(lID);
                    // The ID is read again after ModifyByID in case the save wrote the line under
                    // a new HItemID. The steps below use the newest row.
                    lID = Convert.ToInt64(TestDb.Rows("select max(HItemID) from " + oCtl.MvarItemKey).Rows[0][0]);
                    if (mShow != null)
                    {
                        ClsGy_Base_Ctl oLoad = (ClsGy_Base_Ctl)Activator.CreateInstance(oCtl.GetType());
                        // A fresh instance must load exactly the one line that was saved. Both a
                        // false return and any other count are reported as a failure.
                        if (!(bool)mShow.Invoke(oLoad, new object[] { lID, s }) || ((IList)Sweep.Get(oLoad, "DetailColl")).Count != 1)
                        { lFail.Add(sName + ": line not shown back"); continue; }
                    }
                    oCtl.DeleteByID(lID);
                    // After DeleteByID, a direct query by the ID must find no row.
                    if (TestDb.Rows("select HItemID from " + oCtl.MvarItemKey + " where HItemID=@p0", lID).Rows.Count != 0) lFail.Add(sName + ": still there after DeleteByID");
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    lFail.Add(sName + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            Sweep.Check(lFail);
        }

        // Process parameters: a saved line is found by its entry ID, and saved again with all its lines removed, it is gone.
        [Fact]
        public void TechParamsSavedWithNoLinesLeaveNone()
        {
            string s = "";
            // HStd is a fresh counter value, so it identifies this test's line in
            // Gy_TechParamByProc.
            long lStd = ++iSeed;
            ClsGy_TechParamByProc_Ctl oCtl = new ClsGy_TechParamByProc_Ctl();
            oCtl.DetailColl.Add(new ClsGy_TechParamByProc_Model { HStd = lStd, HBeginDate = DateTime.Today, HEndDate = DateTime.Today, HRemark = "", HMaker = "" });
            Assert.True(oCtl.AddNew());
            // The entry ID is read back by HStd, because it is assigned when the line is saved.
            long lEntry = Convert.ToInt64(TestDb.Value("select HEntryID from Gy_TechParamByProc where HStd=@p0", lStd));
            Assert.True(oCtl.ShowBill(lEntry, ref s), s);
            Assert.Equal(lStd, Assert.Single(oCtl.DetailColl).HStd);
            oCtl.DetailColl.Clear();
            Assert.True(oCtl.ModifyByID(lEntry));
            // After the save with no lines, Assert.Null expects the query to return no value at
            // all for that entry ID.
            Assert.Null(TestDb.Value("select HEntryID from Gy_TechParamByProc where HEntryID=@p0", lEntry));
        }

        // A department with a child: the parent's new code reaches the child (and no other code
        // that only starts with the same characters).
        [Fact]
        public void NewCodeOfParentReachesItsChildren()
        {
            // With sOld "RN300001", the other code is "RN3000019". It starts with the same
            // characters as the parent but is not under it, because it lacks the ".01" part.
            string sOld = NewCode("RN"), sNew = NewCode("RN");
            long lParent = AddDepartment(sOld, 0, false);
            long lChild = AddDepartment(sOld + ".01", lParent, false);
            long lOther = AddDepartment(sOld + "9", 0, false);

            ClsGy_Department_Ctl oCtl = new ClsGy_Department_Ctl();
            // The stored model is taken as the starting point, so every field other than the code
            // is saved back unchanged.
            oCtl.oModel = Department(lParent).omodel;
            // HOldNumber gives ModifyByID the code to look for in the children. Without it the
            // rename has no old code to replace.
            oCtl.HOldNumber = sOld;
            oCtl.oModel.HNumber = sNew;
            oCtl.ModifyByID(lParent);

            Assert.Equal(sNew, Department(lParent).omodel.HNumber);
            Assert.Equal(sNew + ".01", Department(lChild).omodel.HNumber);
            Assert.Equal(sOld + "9", Department(lOther).omodel.HNumber);
        }

        // A packing type's new code reaches its children from the old code the caller sets in
        // HOldNumber, as with the other records.
        [Fact]
        public void NewCodeOfPackTypeReachesItsChildren()
        {
            string sOld = NewCode("PT"), sNew = NewCode("PT");
            // Only the parent and one child are saved, and only the child's new code is checked at
            // the end.
            foreach (string sCode in new[] { sOld, sOld + ".01" })
            {
                ClsGy_PackType_Ctl oAdd = new ClsGy_PackType_Ctl();
                Sweep.Fill(oAdd.oModel, sCode);
                oAdd.AddNew();
            }
            ClsGy_PackType_View oView = new ClsGy_PackType_View();
            Assert.True(oView.GetInfoByNumber(sOld));

            ClsGy_PackType_Ctl oCtl = new ClsGy_PackType_Ctl();
            oCtl.oModel = oView.omodel;
            oCtl.HOldNumber = sOld;
            oCtl.oModel.HNumber = sNew;
            oCtl.ModifyByID(oView.omodel.HItemID);

            Assert.True(new ClsGy_PackType_View().GetInfoByNumber(sNew + ".01"));
        }

        // A defect or scrap reason edited to sit under another parent is read back under it.
        [Fact]
        public void ReasonMovedToAnotherParentIsReadBackUnderIt()
        {
            List<string> lFail = new List<string>();
            foreach (string sName in new[] { "ClsGy_BadReason", "ClsGy_ScrapReason" })
            {
                long[] lIDs = new long[3];
                object oRead = null;
                // Three records are saved: the first two at the root, and the third under the
                // first.
                for (int i = 0; i < 3; i++)
                {
                    ClsGy_Base_Ctl oAdd = (ClsGy_Base_Ctl)Activator.CreateInstance(Sweep.Find(sName + "_Ctl"));
                    string sCode = NewCode("MV");
                    // Fill returns the filled model, which is passed straight to Set. The parent
                    // ID is given as 0L so that it is boxed as a long.
                    Sweep.Set(Sweep.Fill(Sweep.Get(oAdd, "oModel"), sCode), "HParentID", i == 2 ? lIDs[0] : 0L);
                    oAdd.AddNew();
                    ClsGy_Base_View oView = (ClsGy_Base_View)Activator.CreateInstance(Sweep.Find(sName + "_View"));
                    Assert.True(oView.GetInfoByNumber(sCode));
                    // After the loop, oRead holds the third record's read-back model, which is the
                    // one that gets moved.
                    oRead = Sweep.Get(oView, "omodel");
                    // Unboxing with (long) works only if HItemID is exactly a long.
                    lIDs[i] = (long)Sweep.Get(oRead, "HItemID");
                }
                ClsGy_Base_Ctl oCtl = (ClsGy_Base_Ctl)Activator.CreateInstance(Sweep.Find(sName + "_Ctl"));
                Sweep.Set(oCtl, "oModel", oRead);
                // The parent is changed from the first record to the second, and the record is
                // then saved under its own ID, lIDs[2].
                Sweep.Set(oRead, "HParentID", lIDs[1]);
                oCtl.ModifyByID(lIDs[2]);
                ClsGy_Base_View oLoad = (ClsGy_Base_View)Activator.CreateInstance(Sweep.Find(sName + "_View"));
                Assert.True(oLoad.GetInfoByID(lIDs[2]));
                if ((long)Sweep.Get(Sweep.Get(oLoad, "omodel"), "HParentID") != lIDs[1]) lFail.Add(sName + ": the move is lost");
            }
            Sweep.Check(lFail);
        }

        static long AddDepartment(string sCode, long lParent, bool bStop)
        {
            // The department is built by hand rather than by Fill, so code, name, parent and stop
            // flag are exactly what the caller asks for.
            ClsGy_Department_Ctl oCtl = new ClsGy_Department_Ctl();
            oCtl.oModel.HNumber = sCode;
            oCtl.oModel.HName = "部门" + sCode;
            oCtl.oModel.HParentID = lParent;
            // A department with no parent is at level 1; any other is at level 2. Each is saved as
            // a leaf.
            oCtl.oModel.HLevel = lParent == 0 ? 1 : 2;
            oCtl.oModel.HEndFlag = true;
            oCtl.oModel.HStopflag = bStop;
            oCtl.AddNew();
            ClsGy_Department_View oView = new ClsGy_Department_View();
            Assert.True(oView.GetInfoByNumber(sCode));
            // The ID is assigned by the save, so it is read back through the View by code.
            return oView.omodel.HItemID;
        }

        static ClsGy_Department_View Department(long lID)
        {
            ClsGy_Department_View oView = new ClsGy_Department_View();
            // A read that fails stops the test right here, rather than at a later null model.
            Assert.True(oView.GetInfoByID(lID));
            return oView;
        }

        [Fact]
        public void DuplicateCodeIsFoundUnlessStoppedOrItself()
        {
            string sCode = NewCode("DP"), sStopped = NewCode("DP");
            long lID = AddDepartment(sCode, 0, false);
            AddDepartment(sStopped, 0, true);
            ClsGy_Department_Ctl oCtl = new ClsGy_Department_Ctl();

            // The second argument names an ID to leave out of the search. With 0 the active
            // duplicate is found, and its HItemID is loaded into oCtl.oModel.
            Assert.True(oCtl.HavParentCode(sCode, 0));
            Assert.Equal(lID, oCtl.oModel.HItemID);
            // Leaving out the record's own ID finds nothing, so a record being edited does not
            // count as its own duplicate.
            Assert.False(oCtl.HavParentCode(sCode, lID));
            // The stopped department is not found, even though its code exists.
            Assert.False(oCtl.HavParentCode(sStopped, 0));
        }

        // Prices by supplier and by customer: the approved price in force today, none before approval.
        [Fact]
        public void PriceOfMaterialBySupplierAndCustomerOnceApproved()
        {
            // The material and the partner are fresh counter values, not rows of any table. The
            // price rows are the only ones that use them.
            long lMater = ++iSeed, lPartner = ++iSeed;
            ClsGy_MatePriceSup_Ctl oSup = new ClsGy_MatePriceSup_Ctl();
            // The price runs from yesterday to thirty days ahead, so it is in force today.
            oSup.DetailColl.Add(new ClsGy_MatePriceSup_Model { HMaterID = lMater, HRelationID = lPartner, HPrice = 12.5,
                HBeginDate = DateTime.Today.AddDays(-1), HEndDate = DateTime.Today.AddDays(30), HMakeDate = DateTime.Today });
            oSup.AddNew();
            // Before approval, the price lookup returns 0.
            Assert.Equal(0, oSup.GetMatePriceBySup(lMater, lPartner));
            string s = "";
            // The row to approve is found by the fresh material ID, which only this price row
            // carries.
            Assert.True(oSup.CheckBill(Convert.ToInt64(TestDb.Rows("select HItemID from Gy_MatePriceSup where HMaterID=@p0", lMater).Rows[0][0]), ref s));
            Assert.Equal(12.5, oSup.GetMatePriceBySup(lMater, lPartner));
            // A different partner gets 0, so the lookup keys on both the material and the partner.
            Assert.Equal(0, oSup.GetMatePriceBySup(lMater, lPartner + 1));

            ClsGy_MatePriceCus_Ctl oCus = new ClsGy_MatePriceCus_Ctl();
            oCus.DetailColl.Add(new ClsGy_MatePriceCus_Model { HMaterID = lMater, HRelationID = lPartner, HPrice = 20,
                HBeginDate = DateTime.Today.AddDays(-1), HEndDate = DateTime.Today.AddDays(30), HMakeDate = DateTime.Today });
            oCus.AddNew();
            Assert.True(oCus.CheckBill(Convert.ToInt64(TestDb.Rows("select HItemID from Gy_MatePriceCus where HMaterID=@p0", lMater).Rows[0][0]), ref s));
            Assert.Equal(20, oCus.GetMatePriceByCus(lMater, lPartner));
        }

        // Lookups by another column than the code: a pack type by its name, a mould file by its
        // mould code, a stock bill's bar codes by the bill's number.
        [Fact]
        public void RecordsAreFoundByTheColumnTheirLookupNames()
        {
            string sCode = NewCode("PT");
            ClsGy_PackType_Ctl oPack = new ClsGy_PackType_Ctl();
            Sweep.Fill(oPack.oModel, sCode);
            oPack.oModel.HName = "包装" + sCode;
            oPack.AddNew();
            ClsGy_PackType_View oPackView = new ClsGy_PackType_View();
            // The pack type is found by its name, and the code read back must be the one that was
            // saved.
            Assert.True(oPackView.GetInfoByName("包装" + sCode));
            Assert.Equal(sCode, oPackView.omodel.HNumber);

            // The mould file is inserted directly with its mould number also stored as the name.
            // GetInfoByNumber must find it by HMouldNo.
            TestDb.Run("insert into Gy_MouldFileMain (HInterID, HMouldNo, HName) values (@p0, @p1, @p1)", TestDb.NewID("MJ"), "MJ" + sCode);
            Assert.True(new ClsGy_MouldFileMain_View().GetInfoByNumber("MJ" + sCode));

            long lBill = TestDb.NewID("1207");
            // The stock bill is inserted with bill type '1207' and a bill number made from the
            // fresh code.
            TestDb.Run("insert into Kf_ICStockBillMain (HInterID, HBillType, HBillNo) values (@p0, '1207', @p1)", lBill, "DB" + sCode);
            ClsGy_BarCodeEdit_Ctl oCodes = new ClsGy_BarCodeEdit_Ctl();
            for (int i = 1; i <= 2; i++)
                oCodes.DetailColl.Add(new ClsGy_BarCodeEdit_Model { HInterID = lBill, HEntryID = i, HBillType = "1207", HBarCode = sCode + "-" + i });
            oCodes.AddNew();
            // Looking up by the bill's number must return both rows in the first table.
            Assert.Equal(2, new ClsGy_BarCodeEdit_Ctl().SetGridViewByBillNo("DB" + sCode).Tables[0].Rows.Count);
        }

        // Approving a user's department row stops the user's earlier row for the same department.
        [Fact]
        public void ApprovedRelationStopsTheEarlierOneOfTheSameKey()
        {
            string sUser = NewCode("U");
            long lDept = ++iSeed;
            ClsGy_UserDeptRelation_Ctl oCtl = new ClsGy_UserDeptRelation_Ctl();
            oCtl.DetailColl.Add(new ClsGy_UserDeptRelation_Model { HUserID = sUser, HDeptID = lDept });
            // The two lines differ only in department: lDept and lDept+1.
            oCtl.DetailColl.Add(new ClsGy_UserDeptRelation_Model { HUserID = sUser, HDeptID = lDept + 1 });
            oCtl.AddNew();
            // Saving twice from the same Ctl writes four rows. Ordered by HItemID, their
            // departments are lDept, lDept+1, lDept, lDept+1.
            oCtl.AddNew();
            DataTable t = TestDb.Rows("select HItemID, HDeptID from Gy_UserDeptRelation where HUserID=@p0 order by HItemID", sUser);
            string s = "";
            // Row 2 is the second save's lDept row. Approving it stops row 0, the earlier row for
            // the same user and department, and leaves both lDept+1 rows and itself active, which
            // gives flags 1, 0, 0, 0.
            Assert.True(oCtl.CheckBill(Convert.ToInt64(t.Rows[2][0]), ref s));
            Assert.Equal(new[] { 1, 0, 0, 0 }, TestDb.Rows("select HStopflag from Gy_UserDeptRelation where HUserID=@p0 order by HItemID", sUser)
                .Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray());
        }

        // A shift: a header with its time slots, saved, read back (also through its View), deleted.
        [Fact]
        public void ShiftIsSavedWithItsSlots()
        {
            string sCode = NewCode("SH"), s = "";
            ClsGy_WorkShift_Ctl oCtl = new ClsGy_WorkShift_Ctl();
            oCtl.omodel.HNumber = sCode;
            oCtl.omodel.HName = "白班";
            oCtl.omodel.HWorkTimes = 8;
            for (int i = 1; i <= 2; i++)
                oCtl.DetailColl.Add(new ClsGy_WorkShiftSub { HEntryID = i, HSno = i, HStartDate = DateTime.Today.AddHours(4 * i + 4), HEndDate = DateTime.Today.AddHours(4 * i + 8) });
            Assert.True(oCtl.AddBill(ref s), s);

            ClsGy_WorkShift_Ctl oLoad = new ClsGy_WorkShift_Ctl();
            // AddBill has to leave the new HInterID on omodel, because that ID is how the shift is
            // read back.
            Assert.True(oLoad.ShowBill(oCtl.omodel.HInterID, ref s), s);
            Assert.Equal(2, oLoad.DetailColl.Count);
            ClsGy_WorkShift_View oView = new ClsGy_WorkShift_View();
            Assert.True(oView.GetInfoByNumber(sCode));
            Assert.Equal("白班", oView.omodel.HName);
            Assert.True(oLoad.DeleteBill(oCtl.omodel.HInterID, ref s), s);
            // After DeleteBill, the View no longer finds the shift by its code.
            Assert.False(new ClsGy_WorkShift_View().GetInfoByNumber(sCode));
        }

        // A bar code is printed once: before printing it is let through (false), after printing
        // it is refused with a message, as is an unknown bar code.
        [Fact]
        public void BarCodeIsPrintedOnce()
        {
            string sCode = NewCode("BC"), s = "";
            TestDb.Run("insert into Gy_BarCodeBill (HBarCode, HNumber, HName) values (@p0, @p0, @p0)", sCode);
            ClsGy_BarCodeBill_Ctl oCtl = new ClsGy_BarCodeBill_Ctl();
            // Before printing, the call returns false, which lets the code through.
            Assert.False(oCtl.Set_BPrintQty(sCode, ref s), s);
            // Set_EPrintQty marks the code as printed.
            Assert.True(new ClsGy_BarCodeBill_Ctl().Set_EPrintQty(sCode));
            Assert.True(new ClsGy_BarCodeBill_Ctl().Set_BPrintQty(sCode, ref s));
            Assert.Contains(sCode, s);
            // An unknown code is refused as well. The message is not checked here.
            Assert.True(new ClsGy_BarCodeBill_Ctl().Set_BPrintQty(sCode + "X", ref s));
            ClsGy_BarCodeBill_View oView = new ClsGy_BarCodeBill_View();
            // Even after printing, the bar code row can still be found by its code.
            Assert.True(oView.GetInfoByNumber(sCode));
        }

        // A vehicle with no purchase date stored is found by its code.
        [Fact]
        public void VehicleWithNoPurchaseDateIsFound()
        {
            string sCode = NewCode("CB");
            // The row is inserted directly so that HBuyDate can be stored as null. The View must
            // still load it by code.
            TestDb.Rows("insert into Gy_Carbook(HNumber,HName,HBuyDate) values(@p0,@p0,null)", sCode);
            ClsGy_Carbook_View oView = new ClsGy_Carbook_View();
            Assert.True(oView.GetInfoByNumber(sCode));
            // The row is removed through the Ctl once the lookup has passed.
            new ClsGy_Carbook_Ctl().DeleteByID(oView.omodel.HItemID);
        }

        // A BOM group is found by its code only as a leaf group.
        [Fact]
        public void BomGroupIsFoundByCodeOnlyAsLeaf()
        {
            string sLeaf = NewCode("BG"), sNode = NewCode("BG");
            foreach (string sCode in new[] { sLeaf, sNode })
            {
                ClsGy_ICBomGroup_Ctl oCtl = new ClsGy_ICBomGroup_Ctl();
                oCtl.oModel.HNumber = sCode;
                oCtl.oModel.HName = sCode;
                oCtl.oModel.HLevel = 1;
                // Only sLeaf is saved as a leaf. Both groups are at level 1.
                oCtl.oModel.HEndFlag = sCode == sLeaf;
                oCtl.AddNew();
            }
            Assert.True(new ClsGy_ICBomGroup_View().GetInfoByNumber(sLeaf));
            Assert.False(new ClsGy_ICBomGroup_View().GetInfoByNumber(sNode));
        }

        // A deduction item adds its column to the payroll lines; a data type that is no SQL type
        // is refused, and nothing is saved.
        [Fact]
        public void DeductionItemAddsItsColumnToPayrollLines()
        {
            string sCode = NewCode("DI");
            ClsGy_DuSubsidyItem_Ctl oCtl = new ClsGy_DuSubsidyItem_Ctl();
            Sweep.Fill(oCtl.oModel, sCode);
            oCtl.oModel.HSQLColumnName = "HDu" + sCode;
            // This first save keeps whatever HDataType Fill left. It must throw ArgumentException,
            // and the next assertion shows that no record was written.
            Assert.Throws<ArgumentException>(() => oCtl.AddNew());
            Assert.False(new ClsGy_DuSubsidyItem_View().GetInfoByNumber(sCode));

            oCtl.oModel.HDataType = "varchar";
            oCtl.oModel.HLength = 50;
            // With varchar of length 50 the save goes through.
            oCtl.AddNew();
            Assert.True(new ClsGy_DuSubsidyItem_View().GetInfoByNumber(sCode));
            // The new column must exist on pay_paymentbillsub. Its name is compared in lower case.
            Assert.Equal(1, TestDb.Rows("select column_name from information_schema.columns where table_name='pay_paymentbillsub' and column_name=@p0", ("HDu" + sCode).ToLower()).Rows.Count);
        }
            // A mould's place comes from the mould stock bills (in less out) and its lives from its
        // latest count.
        [Fact]
        public void MouldPlaceAndLivesComeFromItsStockBills()
        {
            long lMould = ++iSeed, lWh = ++iSeed, lSp = ++iSeed;
            // Each bill type gets one bill of one line, with the same mould, warehouse and place
            // on every line.
            string[] types = { "3795", "3796", "3822" };
            double[] qtys = { 2, 1, 1 };
            for (int i = 0; i < 3; i++)
            {
                long lID = ++iSeed;
                // @p1 is used twice, so each bill's number is its type string.
                TestDb.Run("insert into Sc_MouldStockBillMain (HInterID, HBillType, HBillNo, HDate) values (@p0, @p1, @p1, getdate())", lID, types[i]);
                TestDb.Run("insert into Sc_MouldStockBillSub (HInterID, HEntryID, HMaterID, HWHID, HSPID, HQty, HDesignLife, HUseLife, HLeaveLife)"
                    + " values (@p0, 1, @p1, @p2, @p3, @p4, 1000, 300, 700)", lID, lMould, lWh, lSp, (long)qtys[i]);
            }
            ClsGy_Mould_View oView = new ClsGy_Mould_View();
            // The quantities 2, 1 and 1 are chosen so that the call with 1 finds the warehouse and
            // place, while the call with 2 below does not.
            Assert.True(oView.get_StockAndSPInfoByMould(lMould, 1));
            Assert.Equal(lWh, oView.omodel.HWHID);
            Assert.Equal(lSp, oView.omodel.HSPID);
            Assert.False(new ClsGy_Mould_View().get_StockAndSPInfoByMould(lMould, 2));
            // Every line carries lives of 1000, 300 and 700, so those are the values read back.
            Assert.True(oView.GetMouldLife(lMould));
            Assert.Equal(new long[] { 1000, 300, 700 }, new[] { oView.omodel.HDesignLife, oView.omodel.HUseLife, oView.omodel.HLeaveLife });
        }
            // A group's pay for a period: its piece-work money over its members' hours.
        [Fact]
        public void GroupPayPerHourOfAPeriod()
        {
            long lGroup = ++iSeed, lBal = ++iSeed, lTimes = ++iSeed;
            TestDb.Run("insert into Pay_GroupBalBillMain (HInterID, HYear, HPeriod, HGroupID) values (@p0, 2026, 11, @p1)", lBal, lGroup);
            // The group's piece-work money is 300 + 100 = 400.
            TestDb.Run("insert into Pay_GroupBalBillSub (HInterID, HEntryID, HMoney) values (@p0, 1, 300), (@p0, 2, 100)", lBal);
            TestDb.Run("insert into Pay_WorkTimesBillMain (HInterID, HYear, HPeriod, HGroupID) values (@p0, 2026, 11, @p1)", lTimes, lGroup);
            // The members' hours are (150 + 10) + (40 + 0) = 200, counting base and overtime.
            TestDb.Run("insert into Pay_WorkTimesBillSub (HInterID, HEntryID, HBaseTimes, HOverTimes) values (@p0, 1, 150, 10), (@p0, 2, 40, 0)", lTimes);
            ClsGy_ClassTimePrjSub_Ctl oCtl = new ClsGy_ClassTimePrjSub_Ctl();
            Assert.True(oCtl.GetAvgMoney(2026, 11, lGroup));
            // The rate is 400 / 200 = 2. The leading 400.0 makes the expected array a double
            // array.
            Assert.Equal(new[] { 400.0, 200, 2 }, new[] { oCtl.oModel.HSumMoney, oCtl.oModel.HSumWorkTimes, oCtl.oModel.HRate });
        }

        // The resources of a material: those of the work centers on its routing.
        [Fact]
        public void ResourceOfMaterialIsOneOfItsRoutingsWorkCenters()
        {
            long lMater = ++iSeed, lCenter = ++iSeed, lRouting = ++iSeed;
            string sSource = NewCode("RS");
            ClsGy_Source_Ctl oSource = new ClsGy_Source_Ctl();
            Sweep.Fill(oSource.oModel, sSource);
            oSource.oModel.HCenterID = lCenter;
            oSource.AddNew();
            // Before any routing exists, the resource is not found for the material.
            Assert.False(new ClsGy_Source_View().GetInfoByMater(lMater));
            TestDb.Run("insert into Gy_RoutingBillMain (HInterID, HMaterID) values (@p0, @p1)", lRouting, lMater);
            // The routing's one line uses the resource's work center. That line links the material
            // to the resource.
            TestDb.Run("insert into Gy_RoutingBillSub (HInterID, HEntryID, HCenterID) values (@p0, 1, @p1)", lRouting, lCenter);
            ClsGy_Source_View oView = new ClsGy_Source_View();
            Assert.True(oView.GetInfoByMater(lMater));
            Assert.Equal(sSource, oView.omodel.HNumber);
        }

        // A resource's group is read back by the resource's ID.
        [Fact]
        public void GroupOfResourceIsReadBackByItsID()
        {
            ClsGy_Source_Ctl oSource = new ClsGy_Source_Ctl();
            Sweep.Fill(oSource.oModel, NewCode("RS"));
            oSource.oModel.HGroupID = ++iSeed;
            oSource.AddNew();
            // The ID is read by code, because AddNew assigns it.
            long lID = Convert.ToInt64(TestDb.Rows("select HItemID from Gy_Source where HNumber=@p0", oSource.oModel.HNumber).Rows[0][0]);
            ClsGy_Source_View oView = new ClsGy_Source_View();
            Assert.True(oView.GetGroupBySourceID(lID));
            Assert.Equal(oSource.oModel.HGroupID, oView.omodel.HGroupID);
        }

        // Records keyed otherwise than by a code: an IC card by its card number, a group's pay line
        // by its entry ID, a net weight by its ID; each saved, read back and deleted.
        [Fact]
        public void RecordsKeyedOtherwiseAreSavedAndReadBack()
        {
            string sCard = NewCode("IC");
            ClsGy_ICCard_Ctl oCard = new ClsGy_ICCard_Ctl();
            Sweep.Fill(oCard.oModel, sCard);
            oCard.AddNew();
            ClsGy_ICCard_View oCardView = new ClsGy_ICCard_View();
            Assert.True(oCardView.GetInfoByNumber(sCard));
            // As with the department test, a second argument of 0 finds the card, and passing its
            // own ID leaves it out.
            Assert.True(new ClsGy_ICCard_Ctl().HavParentCode(sCard, 0));
            Assert.False(new ClsGy_ICCard_Ctl().HavParentCode(sCard, oCardView.omodel.HItemID));

            ClsGy_ClassTimePrjSub_Ctl oPay = new ClsGy_ClassTimePrjSub_Ctl();
            // A fresh maker code is the only value that identifies this pay line, so it is used to
            // find the entry ID and to test HavSameNumber.
            oPay.oModel.HMaker = NewCode("M");
            oPay.oModel.HYear = 2026;
            oPay.oModel.HPeriod = 12;
            oPay.oModel.HRate = 2.5;
            oPay.AddNew();
            long lEntry = Convert.ToInt64(TestDb.Rows("select HEntryID from Gy_ClassTimePrjSub where HMaker=@p0", oPay.oModel.HMaker).Rows[0][0]);
            ClsGy_ClassTimePrjSub_View oPayView = new ClsGy_ClassTimePrjSub_View();
            Assert.True(oPayView.GetInfoByID(lEntry));
            Assert.Equal(2.5, oPayView.omodel.HRate);
            Assert.True(new ClsGy_ClassTimePrjSub_Ctl().HavSameNumber(0, oPay.oModel.HMaker));
            // DeleteByID must return true, and the line must then be gone by its entry ID.
            Assert.True(oPay.DeleteByID(lEntry));
            Assert.False(new ClsGy_ClassTimePrjSub_View().GetInfoByID(lEntry));

            ClsGy_NetWeight_Ctl oWeight = new ClsGy_NetWeight_Ctl();
            oWeight.oModel.HInterID = ++iSeed;
            oWeight.oModel.HMaterID = ++iSeed;
            oWeight.oModel.HQty = 12.5;
            oWeight.AddNew();
            // The net weight is stored in hx_changebill. Its HItemID is found through the fresh
            // HInterID.
            long lID = Convert.ToInt64(TestDb.Rows("select HItemID from hx_changebill where HInterID=@p0", oWeight.oModel.HInterID).Rows[0][0]);
            ClsGy_NetWeight_View oWeightView = new ClsGy_NetWeight_View();
            Assert.True(oWeightView.GetInfoByID(lID));
            Assert.Equal(12.5, oWeightView.omodel.HQty);
            oWeight.DeleteByHMaterID(oWeight.oModel.HInterID);
            Assert.False(new ClsGy_NetWeight_View().GetInfoByID(lID));
        }
    }
}

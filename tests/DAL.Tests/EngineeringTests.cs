/*
 * Runs the engineering job's bill classes against the database, mostly through reflection.
 * Sweep.Of and Sweep.Find give the ClsXt_BaseBill types, Activator makes instances, and members
 * such as omodel, HInterID and DetailColl are read and set by name through Sweep.Get and
 * Sweep.Set. Loops over many classes catch each class's failure, unwrap it to its innermost
 * exception and add a one-line message to lFail, which is handed to Sweep.Check at the end, so one
 * failing class does not hide the rest. Rows are mostly inserted straight into the tables
 * (PlainBill, TestDb.Rows). The shared iSeed counter keeps numbers and IDs apart between tests,
 * and most tests delete what they made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DBUtility;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 7: moulds, check tools, engineering data.
    public class EngineeringTests
    {
        // Sets of rows keyed each by its own HItemID, with no bill number: not bills in the sweep's shape.
        static readonly string[] DetailSets = { "ClsGy_CostItemAverageType", "ClsGy_CostItemFixRate",
            "ClsGy_LineCenterSub", "ClsGy_WorkCenterSourceBill", "ClsGy_WorkTypeSub" };
        // Bills whose calls write and read the header only (their lines are never saved nor loaded).
        static readonly string[] HeaderOnly = { "ClsGy_CheckToolsFileMain", "ClsSc_MouldPOContractBill" };

        [Fact]
        public void EveryBillSavesAndLoads()
        {
            // The row sets are left out because they have no bill number and are keyed by HItemID;
            // EveryRowSetSavesLoadsAndDeletes covers them.
            Sweep.Check(Sweep.Bills(Jobs.Engineering.Except(DetailSets).ToArray()));
        }

        // AddBill, ModifyBill with a new bill number, ShowBill reads it back, DeleteBill: each bill with its own ModifyBill.
        [Fact]
        public void EveryBillModifies()
        {
            List<string> lFail = new List<string>();
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(Jobs.Engineering.Except(DetailSets).ToArray()))
            {
                // A class is tried only if it declares both AddBill and ModifyBill itself; if
                // either one is still ClsXt_BaseBill's, the class is skipped.
                if (t.GetMethod("ModifyBill").DeclaringType == typeof(ClsXt_BaseBill) || t.GetMethod("AddBill").DeclaringType == typeof(ClsXt_BaseBill)) continue;
                // Pre-incrementing gives each class its own number: with iSeed at 42016 this is
                // MD42017, and the modify step changes it to MD42017M.
                string s = "", sNo = "MD" + ++iSeed;
                try
                {
                    ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    // After AddBill the ID is read back from the saved model, and that value
                    // replaces the one NewBill returned from here on.
                    long lID = Sweep.NewBill(oBill, sNo);
                    if (!oBill.AddBill(ref s)) { lFail.Add(t.Name + ": AddBill: " + s); continue; }
                    // Some classes name their model omodel and others oModel; the ?? falls back to
                    // oModel when omodel gives null.
                    object oMain = Sweep.Get(oBill, "omodel") ?? Sweep.Get(oBill, "oModel");
                    lID = Convert.ToInt64(Sweep.Get(oMain, "HInterID"));
                    Sweep.Set(oMain, "HBillNo", sNo + "M");
                    if (!oBill.ModifyBill(lID, ref s)) { lFail.Add(t.Name + ": ModifyBill: " + s); continue; }
                    ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    if (!oLoad.ShowBill(lID, ref s)) { lFail.Add(t.Name + ": ShowBill: " + s); continue; }
                    // The number that is read back is trimmed, so a bill number padded with spaces
                    // still compares equal to sNo plus M.
                    if (Convert.ToString(Sweep.Get(Sweep.Get(oLoad, "omodel") ?? Sweep.Get(oLoad, "oModel"), "HBillNo")).Trim() != sNo + "M") { lFail.Add(t.Name + ": modified bill number not read back"); continue; }
                    IList lLines = Sweep.Get(oLoad, "DetailColl") as IList;
                    // A class with a DetailColl must load two lines after ModifyBill. Classes in
                    // HeaderOnly, and classes with no DetailColl, skip this check.
                    if (lLines != null && !HeaderOnly.Contains(t.Name) && lLines.Count != 2) { lFail.Add(t.Name + ": " + lLines.Count + " lines after ModifyBill"); continue; }
                    // Deletion passes only if DeleteBill returns true and a later ShowBill of the
                    // same ID returns false.
                    if (!oLoad.DeleteBill(lID, ref s) || oLoad.ShowBill(lID, ref s)) lFail.Add(t.Name + ": DeleteBill: " + s);
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    // Reflection calls wrap what they throw, so the loop above reaches the
                    // innermost exception; only the first line of its message is kept, so that
                    // each failure stays one line.
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            Sweep.Check(lFail);
        }

        /// <summary>
        /// This counter is shared by every test in the class and advanced with ++ before each use.
        /// TickCount modulo 100000 starts it between -99999 and 99999, because TickCount can be
        /// negative.
        /// </summary>
        static int iSeed = Environment.TickCount % 100000;

        // A header-only bill for the classes without AddBill, as Sweep puts it in.
        static long PlainBill(ClsXt_BaseBill oBill, string sNo)
        {
            string s = "";
            // Takes a new HInterID for the bill's type and inserts only the header (ID, number and
            // type) into the table named by MvarItemKey. There are no lines, so each test inserts
            // the lines it needs.
            long lID = ClsPub.CreateBillID(oBill.BillType, ref s);
            TestDb.Rows("insert into " + oBill.MvarItemKey + "(HInterID,HBillNo,HBillType) values(@p0,@p1,@p2)", lID, sNo, oBill.BillType);
            return lID;
        }

        // The routing is approved and put in use by h_p_Gy_RoutingCheckAndUsed and taken back by h_p_Gy_RoutingUsed_Back;
        // a routing is found by its material and its headers go with DeleteByMaterID. The SOP bill calls the same procedures.
        [Fact]
        public void RoutingIsApprovedAndUsedThenTakenBack()
        {
            ClsPub.CurUserName = "eng";
            // Each test adds iSeed to its own base (700000 here, 800000 for mould life, 900000 for
            // barcodes). The routing gets this material by a direct update, so that IsExistRouting
            // can find it.
            long lMater = 700000 + ++iSeed, lRouting = PlainBill(new ClsGy_RoutingBill(), "RT" + iSeed);
            TestDb.Rows("update Gy_RoutingBillMain set HMaterID=@p0 where HInterID=@p1", lMater, lRouting);
            ClsGy_RoutingBill oRouting = new ClsGy_RoutingBill();
            string s = "";
            Assert.True(oRouting.IsExistRouting(lMater));
            // Approving and putting the routing in use must set HUseFlag and stamp eng as both
            // HChecker and HUseMan. Taking it back clears the flag and leaves HChecker as an empty
            // string.
            Assert.True(oRouting.Sub_RoutingCheckAndUsed(lRouting));
            Assert.True(oRouting.ShowBill(lRouting, ref s));
            Assert.True(oRouting.omodel.HUseFlag);
            Assert.Equal("eng", oRouting.omodel.HChecker);
            Assert.Equal("eng", oRouting.omodel.HUseMan);
            Assert.True(oRouting.Sub_RoutingUsed_Back(lRouting));
            Assert.True(oRouting.ShowBill(lRouting, ref s));
            Assert.False(oRouting.omodel.HUseFlag);
            Assert.Equal("", oRouting.omodel.HChecker);
            // DeleteByMaterID removes the material's routing headers, so the routing needs no
            // DeleteBill and IsExistRouting then finds none.
            Assert.True(oRouting.DeleteByMaterID(lMater));
            Assert.False(oRouting.IsExistRouting(lMater));

            // For the SOP bill only HUseFlag is checked, through the same two calls.
            ClsGy_SOPBill oSop = new ClsGy_SOPBill();
            long lSop = PlainBill(oSop, "SOP" + iSeed);
            Assert.True(oSop.Sub_RoutingCheckAndUsed(lSop));
            Assert.True(oSop.ShowBill(lSop, ref s));
            Assert.True(oSop.omodel.HUseFlag);
            Assert.True(oSop.Sub_RoutingUsed_Back(lSop));
            Assert.True(oSop.ShowBill(lSop, ref s));
            Assert.False(oSop.omodel.HUseFlag);
            oSop.DeleteBill(lSop, ref s);
        }

        // Add1 gives the life a mould has used: the sum of HUseLife over the lines of its bills; a deleted bill takes its part out.
        // Each bill that has one.
        [Fact]
        public void MouldLifeUsedFollowsTheBills()
        {
            // Each class with a public Add1 gets one mould and two header-only bills, each with
            // one line, of HUseLife 100 and 250. Add1 must give 100 + 250 = 350, and 250 once the
            // first bill is deleted.
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(Jobs.Engineering).Where(t => t.GetMethod("Add1") != null))
            {
                ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                long lMould = 800000 + ++iSeed;
                List<long> lBills = new List<long>();
                foreach (int iLife in new[] { 100, 250 })
                {
                    // Both bills get the same number, LF plus the iSeed taken above, because iSeed
                    // is not advanced inside this loop.
                    lBills.Add(PlainBill(oBill, "LF" + iSeed));
                    // The line goes into the class's own line table (MvarItemKeySub), with the
                    // mould as HMaterID, under the bill just made (lBills.Last()).
                    TestDb.Rows("insert into " + oBill.MvarItemKeySub + "(HInterID,HEntryID,HMaterID,HUseLife) values(@p0,1,@p1,@p2)", lBills.Last(), lMould, (long)iLife);
                }
                MethodInfo oAdd1 = oBill.GetType().GetMethod("Add1");
                // Convert.ToInt64 accepts whatever numeric type Add1 returns, so the check does
                // not depend on it.
                Assert.Equal(350L, Convert.ToInt64(oAdd1.Invoke(oBill, new object[] { lMould })));
                string s = "";
                Assert.True(oBill.DeleteBill(lBills[0], ref s));
                Assert.Equal(250L, Convert.ToInt64(oAdd1.Invoke(oBill, new object[] { lMould })));
                Assert.True(oBill.DeleteBill(lBills[1], ref s));
            }
        }

        // A scanned mould barcode gives its material, batch and quantity, with the price of the material's mould stock
        // line; an unknown barcode gives nothing.
        [Fact]
        public void MouldBarcodeGivesItsMaterialAndPrice()
        {
            long lMater = 900000 + ++iSeed;
            string sBarCode = "MB" + iSeed;
            // The barcode supplies material, batch B1 and quantity 2.
            TestDb.Rows("insert into Gy_BarCodeBill(HBarCode,HMaterID,HBatchNo,HQty) values(@p0,@p1,'B1',2)", sBarCode, lMater);
            ClsSc_MouldProdOutBill oOut = new ClsSc_MouldProdOutBill();
            long lID = PlainBill(oOut, "BC" + iSeed);
            // The price comes from a mould stock line of the same material, here 30, so the
            // expected money is 2 × 30 = 60.
            TestDb.Rows("insert into Sc_MouldStockBillSub(HInterID,HEntryID,HMaterID,HPrice) values(@p0,1,@p1,30)", lID, lMater);

            Model.ClsSc_MouldProdInBillSub oIn = new ClsSc_MouldProdInBill().get_MouldProdInInfoByBarCode(sBarCode);
            Assert.Equal(lMater, oIn.HMaterID);
            Assert.Equal("B1", oIn.HBatchNo);
            Assert.Equal(2, oIn.HQty);
            Assert.Equal(30, oIn.HPrice);
            Assert.Equal(60, oIn.HMoney);
            // The out and move bills' lookups are checked only for the material. An unknown
            // barcode (the suffix X) must give null.
            Assert.Equal(lMater, oOut.get_MouldProdOutInfoByBarCode(sBarCode).HMaterID);
            Assert.Equal(lMater, new ClsSc_MouldProdMoveBill().get_MouldProdMoveInfoByBarCode(sBarCode).HMaterID);
            Assert.Null(new ClsSc_MouldProdInBill().get_MouldProdInInfoByBarCode(sBarCode + "X"));
            string s = "";
            oOut.DeleteBill(lID, ref s);
            TestDb.Rows("delete from Gy_BarCodeBill where HBarCode=@p0", sBarCode);
        }

        // CheckBill stamps the checker on the bill: each bill of the job that has one (the mould maintenance plan also
        // raises a stock transfer: its own test).
        [Fact]
        public void EveryCheckBillStampsTheChecker()
        {
            ClsPub.CurUserName = "eng";
            List<string> lFail = new List<string>();
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(Jobs.Engineering).Where(t => t.GetMethod("CheckBill") != null && t.Name != "ClsSc_MouldMaintainPlanBill"))
            {
                ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                string s = "";
                try
                {
                    long lID = PlainBill(oBill, "CK" + ++iSeed);
                    // Invoke gets s by value, so any message CheckBill sets is lost and its return
                    // value is ignored. The test instead reads HChecker from the header table and
                    // expects eng.
                    t.GetMethod("CheckBill").Invoke(oBill, new object[] { lID, s });
                    if (Convert.ToString(TestDb.Rows("select HChecker from " + oBill.MvarItemKey + " where HInterID=@p0", lID).Rows[0][0]) != "eng") lFail.Add(t.Name + ": no checker");
                    oBill.DeleteBill(lID, ref s);
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            Sweep.Check(lFail);
        }

        // Approving a mould maintenance plan raises a stock transfer (1207) with the plan's lines as its source
        // (h_p_Kf_MoveStockBill_Add), and the plan's lines are then related for their whole quantity.
        [Fact]
        public void MouldMaintainPlanApprovalRaisesTransfer()
        {
            ClsPub.CurUserName = "eng";
            ClsSc_MouldMaintainPlanBill oPlan = new ClsSc_MouldMaintainPlanBill();
            long lPlan = PlainBill(oPlan, "MP" + ++iSeed);
            // Two lines, with entries 1 and 2 and HQty equal to the entry number (@p1 used twice),
            // for materials 501 and 502. The transfer must hold 501 and 502 in that order, with a
            // total quantity of 1 + 2 = 3.
            for (int i = 1; i <= 2; i++)
                TestDb.Rows("insert into Sc_MouldMaintainPlanBillSub(HInterID,HEntryID,HMaterID,HQty) values(@p0,@p1,@p2,@p1)", lPlan, (long)i, 500L + i);
            string s = "";
            Assert.True(oPlan.CheckBill(lPlan, ref s));
            Assert.Equal("eng", TestDb.Rows("select HChecker from Sc_MouldMaintainPlanBillMain where HInterID=@p0", lPlan).Rows[0][0]);
            // The transfer is found through its lines, which carry the plan as HSourceInterID and
            // the plan's BillType as HSourceBillType.
            long lMove = Convert.ToInt64(TestDb.Rows("select HInterID from Kf_ICStockBillSub where HSourceInterID=@p0 and HSourceBillType=@p1", lPlan, oPlan.BillType).Rows[0][0]);

            ClsKf_MoveStockBill oMove = new ClsKf_MoveStockBill();
            Assert.True(oMove.ShowBill(lMove, ref s));
            Assert.Equal("1207", oMove.omodel.HBillType.Trim());
            Assert.Equal(new[] { 501L, 502L }, oMove.DetailColl.Select(l => l.HMaterID).ToArray());
            Assert.Equal(3, oMove.DetailColl.Sum(l => l.HQty));
            Assert.All(oMove.DetailColl, l => Assert.Equal(lPlan, l.HSourceInterID));
            // No plan line may have HRelationQty different from HQty, so each line must be related
            // for its whole quantity; the count is compared as a long, 0L.
            Assert.Equal(0L, TestDb.Rows("select count(*) from Sc_MouldMaintainPlanBillSub where HInterID=@p0 and HRelationQty<>HQty", lPlan).Rows[0][0]);

            // The transfer's lines and header are deleted directly, lines first, before the plan
            // is deleted.
            TestDb.Rows("delete from Kf_ICStockBillSub where HInterID=@p0", lMove);
            TestDb.Rows("delete from Kf_ICStockBillMain where HInterID=@p0", lMove);
            oPlan.DeleteBill(lPlan, ref s);
        }

        // The next step of a process plan after a given line (GetNextProcessPlan): its process and work centre; none after the last.
        [Fact]
        public void NextProcessPlanStepIsFound()
        {
            long lPlan = 1100000 + ++iSeed;
            TestDb.Rows("insert into Sc_ProcessPlanMain(HInterID,HBillNo) values(@p0,@p1)", lPlan, "PP" + iSeed);
            // Three steps: entry i has process 10 + i and work centre 20 + i. The step after entry
            // 1 is entry 2, with process 12 and centre 22, and no step follows entry 3.
            for (long i = 1; i <= 3; i++)
                TestDb.Rows("insert into Sc_ProcessPlanSub(HInterID,HEntryID,HProcID,HCenterID) values(@p0,@p1,@p2,@p3)", lPlan, i, 10 + i, 20 + i);
            ClsGy_WorkTypeSub oSteps = new ClsGy_WorkTypeSub();
            string s = "";
            // GetNextProcessPlan fills the header's HInProcID and a single DetailColl line with
            // the work centre, and it must return false after the last entry.
            Assert.True(oSteps.GetNextProcessPlan(lPlan, 1, ref s));
            Assert.Equal(12, oSteps.omodel.HInProcID);
            Assert.Equal(22, oSteps.DetailColl.Single().HWorkCenterID);
            Assert.False(oSteps.GetNextProcessPlan(lPlan, 3, ref s));
            TestDb.Rows("delete from Sc_ProcessPlanSub where HInterID=@p0", lPlan);
            TestDb.Rows("delete from Sc_ProcessPlanMain where HInterID=@p0", lPlan);
        }

        // The sets of rows: AddBill writes a row that ShowBill finds by its own HItemID; ModifyBill writes it again; DeleteBill removes it.
        [Fact]
        public void EveryRowSetSavesLoadsAndDeletes()
        {
            List<string> lFail = new List<string>();
            foreach (Type t in DetailSets.Select(Sweep.Find))
            {
                ClsXt_BaseBill oSet = (ClsXt_BaseBill)Activator.CreateInstance(t);
                IList lRows = (IList)Sweep.Get(oSet, "DetailColl");
                // Each set gets one row: Activator makes the element type of its DetailColl list,
                // and Sweep.Fill fills it from RS plus iSeed.
                lRows.Add(Sweep.Fill(Activator.CreateInstance(lRows.GetType().GetGenericArguments()[0]), "RS" + ++iSeed));
                string s = "";
                try
                {
                    // The results of these calls are not checked; each step is judged by what the
                    // table and a fresh load show afterwards.
                    oSet.AddBill(ref s);
                    // The new row's ID is taken as the table's max(HItemID), so no other row may
                    // be added between the insert and this read.
                    long lID = Convert.ToInt64(TestDb.Rows("select max(HItemID) from " + oSet.MvarItemKeySub).Rows[0][0]);
                    ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    oLoad.ShowBill(lID, ref s);
                    if (((IList)Sweep.Get(oLoad, "DetailColl")).Count != 1) { lFail.Add(t.Name + ": row not read back"); continue; }
                    // ModifyBill puts the set in again: a new row, with an ID of its own.
                    oLoad.ModifyBill(lID, ref s);
                    long lNew = Convert.ToInt64(TestDb.Rows("select max(HItemID) from " + oSet.MvarItemKeySub).Rows[0][0]);
                    oLoad.ShowBill(lID, ref s);
                    // ModifyBill must leave a row with a larger HItemID, and the old ID must then
                    // load nothing; this shows the set was written again and not updated in place.
                    if (lNew <= lID || ((IList)Sweep.Get(oLoad, "DetailColl")).Count != 0) { lFail.Add(t.Name + ": ModifyBill did not put the set in again"); continue; }
                    oLoad.DeleteBill(lNew, ref s);
                    oLoad.ShowBill(lNew, ref s);
                    if (((IList)Sweep.Get(oLoad, "DetailColl")).Count != 0) lFail.Add(t.Name + ": row still there after DeleteBill");
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            Sweep.Check(lFail);
        }

        // A bill saved on the handheld: the barcode is scanned into the bill's scan lines (ClsKF_PonderationBillMain_Temp_Ctl)
        // with the given material, batch, quantity and warehouse, and AddBill_PDA saves the bill, its lines made from the scans.
        static long ScanAndSave(ClsXt_BaseBill oBill, string sBarCode, long lMater, string sBatchNo, double dQty, long lWh)
        {
            string s = "";
            // One new ID goes to both the scan row and the bill header, since AddBill_PDA makes
            // the bill's lines from the scans stored under that ID and bill type.
            long lID = ClsPub.CreateBillID(oBill.BillType, ref s);
            ClsKF_PonderationBillMain_Temp_Ctl oScan = new ClsKF_PonderationBillMain_Temp_Ctl();
            oScan.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillNo = "PD" + lID, HBillType = oBill.BillType,
                HBarCode = sBarCode, HMaterID = lMater, HBatchNo = sBatchNo, HQty = dQty, HWhID = lWh, HMaker = "eng" };
            Assert.True(oScan.AddNew(ref s), s);
            object oMain = Sweep.Get(oBill, "omodel");
            Sweep.Set(oMain, "HInterID", lID);
            Sweep.Set(oMain, "HBillNo", "PD" + lID);
            // AddBill_PDA gets s by value, so its error text does not come back; only the returned
            // bool is asserted.
            Assert.True((bool)oBill.GetType().GetMethod("AddBill_PDA").Invoke(oBill, new object[] { s }));
            // The scan rows are removed by the same ID and type; the saved bill keeps the lines
            // made from them.
            oScan.DeleteByInterID(lID, oBill.BillType);
            return lID;
        }

        // Each handheld bill of the job (AddBill_PDA) is saved with a line for its scanned barcode (its mould, material or
        // check tool), shown with it, and deleted.
        [Fact]
        public void EveryHandheldBillTakesItsLinesFromItsScans()
        {
            ClsPub.CurUserName = "eng";
            List<string> lFail = new List<string>();
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(Jobs.Engineering).Where(t => t.GetMethod("AddBill_PDA") != null))
            {
                string s = "";
                try
                {
                    long lMater = 1300000 + ++iSeed;
                    // The loaded line must carry the material as HCheckToolsID when the line has
                    // that member, and as HMaterID otherwise.
                    long lID = ScanAndSave((ClsXt_BaseBill)Activator.CreateInstance(t), "HB" + iSeed, lMater, "B1", 2, 0);
                    ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    if (!oLoad.ShowBill(lID, ref s)) { lFail.Add(t.Name + ": ShowBill: " + s); continue; }
                    IList lLines = (IList)Sweep.Get(oLoad, "DetailColl");
                    if (lLines.Count != 1 || Convert.ToInt64(Sweep.Get(lLines[0], "HCheckToolsID") ?? Sweep.Get(lLines[0], "HMaterID")) != lMater) lFail.Add(t.Name + ": " + lLines.Count + " lines from the scan");
                    if (!oLoad.DeleteBill(lID, ref s) || oLoad.ShowBill(lID, ref s)) lFail.Add(t.Name + ": DeleteBill: " + s);
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            Sweep.Check(lFail);
        }

        // A mould goes in, out and back by its barcode on the handheld (its material, batch and quantity from the barcode):
        // each bill's line is the scanned mould, and the mould's stock (h_v_KF_ICInventoryList_Mould, get_StockAndSPInfoByMould)
        // and its warehouse follow each move.
        [Fact]
        public void MouldOutByBarcodeAndBackChangesItsStock()
        {
            ClsPub.CurUserName = "eng";
            long lMater = 1200000 + ++iSeed, lWh = 31;
            string sBarCode = "MS" + iSeed, s = "";
            TestDb.Rows("insert into Gy_BarCodeBill(HBarCode,HMaterID,HBatchNo,HQty) values(@p0,@p1,'B1',1)", sBarCode, lMater);
            // The barcode's own lookup supplies the material, batch B1 and quantity 1, and each of
            // the three bills is saved with them.
            Model.ClsSc_MouldProdInBillSub oScanned = new ClsSc_MouldProdInBill().get_MouldProdInInfoByBarCode(sBarCode);
            ClsGy_Mould_View oMould = new ClsGy_Mould_View();
            // The in, out and back bills run in that order on one material. The stock lookup must
            // find the mould after the in and back bills, in warehouse 31, and must not find it
            // after the out bill.
            foreach (ClsXt_BaseBill oBill in new ClsXt_BaseBill[] { new ClsSc_MouldProdInBill(), new ClsSc_MouldProdOutBill(), new ClsSc_MouldProdBackBill() })
            {
                long lID = ScanAndSave(oBill, sBarCode, oScanned.HMaterID, oScanned.HBatchNo, oScanned.HQty, lWh);
                ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(oBill.GetType());
                Assert.True(oLoad.ShowBill(lID, ref s), s);
                Model.ClsSc_MouldStockBillSub oLine = ((IList)Sweep.Get(oLoad, "DetailColl")).Cast<Model.ClsSc_MouldStockBillSub>().Single();
                Assert.Equal(new object[] { lMater, "B1", 1.0, lWh }, new object[] { oLine.HMaterID, oLine.HBatchNo, oLine.HQty, oLine.HWHID });
                bool bOut = oBill is ClsSc_MouldProdOutBill;
                Assert.Equal(!bOut, oMould.get_StockAndSPInfoByMould(lMater, 1));
                if (!bOut) Assert.Equal(lWh, oMould.omodel.HWHID);
            }
            TestDb.Rows("delete from Gy_BarCodeBill where HBarCode=@p0", sBarCode);
        }

        // A BOM's and a routing's lines come back in their order (HEntryID), each with its own values.
        [Fact]
        public void BomAndRoutingLinesComeBackInOrder()
        {
            string s = "";
            ClsGy_ICBomBill oBom = new ClsGy_ICBomBill();
            long lBom = PlainBill(oBom, "BO" + ++iSeed);
            ClsGy_RoutingBill oRouting = new ClsGy_RoutingBill();
            long lRouting = PlainBill(oRouting, "RO" + iSeed);
            // Lines go in as entries 3, 1, 2, so the sorted results show that ShowBill orders them
            // by HEntryID; entry i has material 600 + i and process 70 + i.
            foreach (long i in new long[] { 3, 1, 2 })
            {
                TestDb.Rows("insert into Gy_ICBomBillSub(HInterID,HEntryID,HMaterID) values(@p0,@p1,@p2)", lBom, i, 600 + i);
                TestDb.Rows("insert into Gy_RoutingBillSub(HInterID,HEntryID,HProcID) values(@p0,@p1,@p2)", lRouting, i, 70 + i);
            }
            Assert.True(oBom.ShowBill(lBom, ref s), s);
            Assert.Equal(new[] { 601L, 602L, 603L }, oBom.DetailColl.Select(l => (long)l.HMaterID).ToArray());
            Assert.True(oRouting.ShowBill(lRouting, ref s), s);
            Assert.Equal(new[] { 71L, 72L, 73L }, oRouting.DetailColl.Select(l => (long)l.HProcID).ToArray());
            oBom.DeleteBill(lBom, ref s);
            oRouting.DeleteBill(lRouting, ref s);
        }

        // A mould purchase contract modified with a new quantity, price and amount comes back with the new amount.
        [Fact]
        public void MouldContractKeepsItsModifiedAmount()
        {
            string s = "";
            ClsSc_MouldPOContractBill oContract = new ClsSc_MouldPOContractBill();
            Sweep.NewBill(oContract, "MC" + ++iSeed);
            Assert.True(oContract.AddBill(ref s), s);
            long lID = oContract.omodel.HInterID;
            // Quantity 4 at price 2.5 gives 4 × 2.5 = 10, the amount that is saved and must come
            // back.
            oContract.omodel.HQty = 4;
            oContract.omodel.HPrice = 2.5;
            oContract.omodel.HMoney = 10;
            Assert.True(oContract.ModifyBill(lID, ref s), s);
            ClsSc_MouldPOContractBill oLoad = new ClsSc_MouldPOContractBill();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.Equal(10, oLoad.omodel.HMoney);
            oLoad.DeleteBill(lID, ref s);
        }

        // A BOM line with no close-type flag stored loads, as an open line.
        [Fact]
        public void BomLineWithNoCloseTypeLoads()
        {
            string s = "";
            ClsGy_ICBomBill oBom = new ClsGy_ICBomBill();
            long lBom = PlainBill(oBom, "BN" + ++iSeed);
            // HCloseType is stored as SQL null, and the load must turn it into false rather than
            // fail.
            TestDb.Rows("insert into Gy_ICBomBillSub(HInterID,HEntryID,HMaterID,HCloseType) values(@p0,1,601,null)", lBom);
            Assert.True(oBom.ShowBill(lBom, ref s), s);
            Assert.False(oBom.DetailColl.Single().HCloseType);
            oBom.DeleteBill(lBom, ref s);
        }

        // A check tool's life and quantity figures, shown and saved again, keep their stored values.
        [Fact]
        public void CheckToolFileKeepsItsLifeWhenShownAndSaved()
        {
            string s = "";
            ClsGy_CheckToolsFileMain oFile = new ClsGy_CheckToolsFileMain();
            long lID = PlainBill(oFile, "CF" + ++iSeed);
            // Fractions and whole numbers are set directly, and the file is then shown and saved
            // without change. The five columns read afterwards must hold the same values, compared
            // as doubles.
            TestDb.Rows("update Gy_CheckToolsFileMain set HPrintQty=2,HUseLife=2.5,HLeaveLife=7,HProdQty=3.5,HProdWeight=1.25 where HInterID=@p0", lID);
            Assert.True(oFile.ShowBill(lID, ref s), s);
            Assert.True(oFile.ModifyBill(lID, ref s), s);
            DataRow r = TestDb.Rows("select HPrintQty,HUseLife,HLeaveLife,HProdQty,HProdWeight from Gy_CheckToolsFileMain where HInterID=@p0", lID).Rows[0];
            Assert.Equal(new[] { 2, 2.5, 7, 3.5, 1.25 }, r.ItemArray.Select(Convert.ToDouble).ToArray());
            oFile.DeleteBill(lID, ref s);
        }

        // A check-tool or mould bill's lines keep the fractions of their quantities, unit rate, price and money.
        [Theory]
        [InlineData("ClsSc_CheckToolsCheckStockBill", "HQtyMust,HQty,HPrice,HMoney")]
        [InlineData("ClsSc_CheckToolsInBill", "HQty,HPrice,HMoney")]
        [InlineData("ClsSc_CheckToolsMaintainRuleBill", "HQtyMust,HQty")]
        [InlineData("ClsSc_CheckToolsMaintainBill", "HQtyMust,HQty")]
        [InlineData("ClsSc_CheckToolsMaintainPlanBill", "HQtyMust,HQty")]
        [InlineData("ClsSc_CheckToolsMoveBill", "HQty,HPrice,HMoney")]
        [InlineData("ClsSc_MouldPlanBill", "HMoney")]
        [InlineData("ClsSc_MouldEntrustOutBill", "HSecUnitRate")]
        [InlineData("ClsSc_MouldEntrustOutPlanBill", "HSecUnitRate")]
        [InlineData("ClsSc_MouldProdCheckStockBill", "HSecUnitRate")]
        public void ToolBillLinesKeepTheirFractions(string sClass, string sColumns)
        {
            string s = "";
            string[] sCols = sColumns.Split(',');
            // Column i gets i + 1.5, so for HQty, HPrice and HMoney the values are 1.5, 2.5 and
            // 3.5; a column or field that drops fractions fails the check.
            double[] dValues = sCols.Select((c, i) => i + 1.5).ToArray();
            ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(sClass));
            long lID = PlainBill(oBill, "CT" + ++iSeed);
            // The ID goes in as @p0, and the columns get @p1 to @pn in order, e.g.
            // values(@p0,1,@p1,@p2,@p3) for three columns. The argument array puts the ID first,
            // then the values in the same order.
            TestDb.Rows("insert into " + oBill.MvarItemKeySub + "(HInterID,HEntryID," + sColumns + ") values(@p0,1," + string.Join(",", sCols.Select((c, i) => "@p" + (i + 1))) + ")",
                new object[] { lID }.Concat(dValues.Cast<object>()).ToArray());
            Assert.True(oBill.ShowBill(lID, ref s), s);
            object oLine = ((IList)Sweep.Get(oBill, "DetailColl")).Cast<object>().Single();
            Assert.Equal(dValues, sCols.Select(c => Convert.ToDouble(Sweep.Get(oLine, c))).ToArray());
            oBill.DeleteBill(lID, ref s);
        }

        // A mould file and a mould purchase contract are found by their key (GetByID), a BOM's number by its key; not by another key.
        [Fact]
        public void RecordsAreFoundByKey()
        {
            ClsGy_MouldFile oFile = new ClsGy_MouldFile();
            // The ID is kept as an int for GetByID and cast to long for the insert. iID + 1 has no
            // row in either table, so both lookups must give false for it.
            int iID = 1000000 + ++iSeed;
            // @p1 is used for both the bill number and the barcode, so HBarCode must read back as
            // MF plus iSeed.
            TestDb.Rows("insert into Gy_MouldFileMain(HInterID,HBillNo,HMaterID,HBarCode) values(@p0,@p1,@p2,@p1)", (long)iID, "MF" + iSeed, 77L);
            Assert.True(oFile.GetByID(iID));
            Assert.Equal(77, oFile.omodel.HMaterID);
            Assert.Equal("MF" + iSeed, oFile.omodel.HBarCode);
            Assert.False(oFile.GetByID(iID + 1));

            ClsSc_MouldPOContractBill oContract = new ClsSc_MouldPOContractBill();
            TestDb.Rows("insert into Sc_MouldPOContractBillMain(HInterID,HBillNo) values(@p0,@p1)", (long)iID, "MC" + iSeed);
            Assert.True(oContract.GetByID(iID));
            Assert.False(oContract.GetByID(iID + 1));
            string s = "";
            oFile.DeleteBill(iID, ref s);
            oContract.DeleteBill(iID, ref s);

            ClsGy_ICBomBill oBom = new ClsGy_ICBomBill();
            long lBom = PlainBill(oBom, "BOM" + iSeed);
            // GetICBomBillNo loads the header's HBillNo by its key, and it must give false for
            // lBom + 1.
            Assert.True(oBom.GetICBomBillNo(lBom));
            Assert.Equal("BOM" + iSeed, oBom.omodel.HBillNo);
            Assert.False(oBom.GetICBomBillNo(lBom + 1));
            oBom.DeleteBill(lBom, ref s);
        }
    }
}

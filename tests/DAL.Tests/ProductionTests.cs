/*
 * Checks the production bill classes against the database. A sweep saves, modifies and reloads
 * every bill named in Jobs.Production. Focused tests then follow how bills post quantities onto
 * rows they draw from (flow card lines, work orders, process plans, outsourcing orders, barcodes),
 * and how they take them back on delete or when an audit is undone. Others check how schedule
 * batches keep their main rows and day lines. Where a bill has no save of its own, its rows are
 * written with TestDb.Rows as its form would leave them, and the class under test is driven from
 * there. NewFlowCard, StationIn, InQty and Schedule build the setups that several tests share.
 */
using System;
using System.Data;
using System.Linq;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 6: production.
    public class ProductionTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            // The two scheduling bills are saved and loaded by batch, not by bill: ScheduleIsSavedByBatch.
            Sweep.Check(Sweep.Bills(Jobs.Production.Except(new[] { "ClsSc_WorkBillAutoSortBill", "ClsSc_WorkBillMonthSortBill" }).ToArray()));
        }

        // Fields the bill's own code sets (the user and server time at save, audit) or does not keep:
        // ShowBill does not read HPrintQty, nor the status rows their HInterID; ModifyBill keeps
        // the bill number; the outsourced station-in bill's save writes no HReportType / HSourceName.
        static readonly System.Text.RegularExpressions.Regex NotKept = new System.Text.RegularExpressions.Regex(
            "^(HMaker|HMakeDate|HUpDater|HUpDateDate|HBacker|HBackDate|HChecker|HCheckDate|HCloseMan|HCloseDate|HDeleteMan|HDeleteDate|HBillStatus|HPrintQty|HDate|HStationInTime|HBarCodeMakeDate|HReportType|HSourceName|HBillNo|HInterID)$");

        // AddBill of a header with two lines, ModifyBill with a new remark where the bill has its own,
        // then ShowBill gives back the values saved, header and first line.
        [Fact]
        public void EveryBillModifiesAndComesBackWithItsValues()
        {
            // Failures are collected rather than asserted one by one, so one bill's failure does
            // not hide another's. Sweep.Check reports them all at the end.
            var lFail = new System.Collections.Generic.List<string>();
            foreach (Type t in Sweep.Of<DBUtility.ClsXt_BaseBill>(Jobs.Production))
            {
                // A class is skipped when its AddBill(ref string) or ShowBill(long, ref string) is
                // still the one from ClsXt_BaseBill, since then there is nothing of its own to
                // save or load.
                if (t.GetMethod("AddBill", new[] { typeof(string).MakeByRefType() }).DeclaringType == typeof(DBUtility.ClsXt_BaseBill)
                    || t.GetMethod("ShowBill", new[] { typeof(long), typeof(string).MakeByRefType() }).DeclaringType == typeof(DBUtility.ClsXt_BaseBill)) continue;
                string s = "";
                try
                {
                    DBUtility.ClsXt_BaseBill oBill = (DBUtility.ClsXt_BaseBill)Activator.CreateInstance(t);
                    // Sweep.NewBill fills a header and its lines with values seeded from "MV", and
                    // those are the values compared after reload.
                    Sweep.NewBill(oBill, "MV");
                    if (!oBill.AddBill(ref s)) { lFail.Add(t.Name + ": AddBill: " + s); continue; }
                    // Classes name their header field either omodel or oModel; ?? takes whichever
                    // is set.
                    object oMain = Sweep.Get(oBill, "omodel") ?? Sweep.Get(oBill, "oModel");
                    long lID = Convert.ToInt64(Sweep.Get(oMain, "HInterID"));
                    // A class gets a modify only where it overrides ModifyBill. The remark is
                    // changed first, so the reload must show "changed" and not the value that was
                    // added.
                    if (t.GetMethod("ModifyBill").DeclaringType != typeof(DBUtility.ClsXt_BaseBill))
                    {
                        Sweep.Set(oMain, "HRemark", "changed");
                        if (!oBill.ModifyBill(lID, ref s)) { lFail.Add(t.Name + ": ModifyBill: " + s); continue; }
                    }
                    // A new instance is used for the load, so every value compared comes from the
                    // database and not from the object that saved it.
                    DBUtility.ClsXt_BaseBill oLoad = (DBUtility.ClsXt_BaseBill)Activator.CreateInstance(t);
                    if (!oLoad.ShowBill(lID, ref s)) { lFail.Add(t.Name + ": ShowBill: " + s); continue; }
                    System.Collections.IList lSaved = Sweep.Get(oBill, "DetailColl") as System.Collections.IList, lRead = Sweep.Get(oLoad, "DetailColl") as System.Collections.IList;
                    var pairs = new[] { Tuple.Create("", oMain, Sweep.Get(oLoad, "omodel") ?? Sweep.Get(oLoad, "oModel")) }.ToList();
                    // The header is always compared. The first line is compared only when the load
                    // returned lines, against the first line that was saved.
                    if (lRead != null && lRead.Count > 0) pairs.Add(Tuple.Create("line ", lSaved[0], lRead[0]));
                    foreach (var p in pairs)
                        foreach (System.Reflection.FieldInfo f in p.Item2.GetType().GetFields())
                        {
                            // Both sides are turned into trimmed strings before they are compared:
                            // a padded column then equals its unpadded value, and a null field
                            // gives "". Only public fields are walked, not properties.
                            string sSaved = Convert.ToString(f.GetValue(p.Item2)).Trim(), sRead = Convert.ToString(f.GetValue(p.Item3)).Trim();
                            // A difference counts only when the field name is not matched by
                            // NotKept. The pattern is anchored, so a name that merely contains one
                            // of the listed names is still compared.
                            if (sSaved != sRead && !NotKept.IsMatch(f.Name)) lFail.Add(t.Name + ": " + p.Item1 + f.Name + " saved " + sSaved + ", read " + sRead);
                        }
                }
                catch (Exception e) { lFail.Add(t.Name + ": " + e.GetBaseException().Message); }
            }
            Sweep.Check(lFail);
        }

        // A start-work or end-work bill added with a report type keeps it.
        [Fact]
        public void MesWorkBillsKeepTheirReportType()
        {
            string s = "";
            ClsSc_MESBeginWorkBill oBegin = new ClsSc_MESBeginWorkBill();
            Sweep.NewBill(oBegin, "rt");
            // The same report type is given to the start-work and end-work bill, and each is read
            // back through a new instance.
            oBegin.omodel.HReportType = "返工";
            Assert.True(oBegin.AddBill(ref s), s);
            ClsSc_MESEndWorkBill oEnd = new ClsSc_MESEndWorkBill();
            Sweep.NewBill(oEnd, "rt");
            oEnd.omodel.HReportType = "返工";
            Assert.True(oEnd.AddBill(ref s), s);

            ClsSc_MESBeginWorkBill oBeginLoad = new ClsSc_MESBeginWorkBill();
            Assert.True(oBeginLoad.ShowBill(oBegin.omodel.HInterID, ref s), s);
            ClsSc_MESEndWorkBill oEndLoad = new ClsSc_MESEndWorkBill();
            Assert.True(oEndLoad.ShowBill(oEnd.omodel.HInterID, ref s), s);
            Assert.Equal(new[] { "返工", "返工" }, new[] { oBeginLoad.omodel.HReportType, oEndLoad.omodel.HReportType });
        }

        // A flow card (no AddBill of its own: its rows put in plainly) with one line of 10.
        static long NewFlowCard()
        {
            string s = "";
            long lCard = ClsPub.CreateBillID("3772", ref s);
            TestDb.Rows("insert into Sc_ProcessExchangeBillMain(HInterID,HBillNo) values(@p0,@p1)", lCard, "FC" + lCard);
            TestDb.Rows("insert into Sc_ProcessExchangeBillSub(HInterID,HEntryID,HQty) values(@p0,1,10)", lCard);
            return lCard;
        }

        static ClsSc_StationInBill StationIn(long lCard, double dQty)
        {
            ClsSc_StationInBill o = new ClsSc_StationInBill();
            o.omodel.HBillNo = "SI" + lCard;
            // HSourceName is set to empty rather than left unset, and the bill is built but not
            // saved, so callers can change it before AddBill.
            o.omodel.HSourceName = "";
            o.omodel.HProcExchInterID = lCard;
            o.omodel.HProcExchEntryID = 1;
            o.omodel.HQty = dQty;
            return o;
        }

        static double InQty(long lCard)
        {
            return Convert.ToDouble(TestDb.Value("select HRelationQty_In from Sc_ProcessExchangeBillSub where HInterID=@p0 and HEntryID=1", lCard));
        }

        [Fact]
        public void StationInIsCountedOnTheFlowCardLineWithinItsQuantity()
        {
            string s = "";
            long lCard = NewFlowCard();
            ClsSc_StationInBill oIn = StationIn(lCard, 6);
            // The first 6 goes onto the card line: 0 + 6 = 6, within its 10.
            Assert.True(oIn.AddBill(ref s), s);
            Assert.Equal(6, InQty(lCard));

            // 6 + 5 would pass the line's 10: refused, and nothing of it is kept.
            ClsSc_StationInBill oOver = StationIn(lCard, 5);
            Assert.False(oOver.AddBill(ref s));
            Assert.Contains("超出", s);
            Assert.Equal(6, InQty(lCard));
            // The refused bill left no header behind, so loading its ID fails.
            Assert.False(new ClsSc_StationInBill().ShowBill(oOver.omodel.HInterID, ref s));

            oIn.omodel.HQty = 4;
            // Modifying to 4 replaces the 6 already posted instead of adding to it: 6 - 6 + 4 = 4.
            Assert.True(oIn.ModifyBill(oIn.omodel.HInterID, ref s), s);
            Assert.Equal(4, InQty(lCard));

            // The flow card cannot go while a station bill counts on it.
            ClsSc_ProcessExchangeBill oCard = new ClsSc_ProcessExchangeBill();
            // Deleting the card is refused while a station-in count sits on its line. It is
            // allowed again once the station-in bill's delete, given the card and line, brings the
            // count back to 0.
            Assert.False(oCard.Fun_AllowDeleteBill(lCard, ref s));
            Assert.True(oIn.DeleteBill(oIn.omodel.HInterID, lCard, 1, ref s), s);
            Assert.Equal(0, InQty(lCard));
            Assert.True(oCard.Fun_AllowDeleteBill(lCard, ref s), s);
        }

        // A station-in time keeps its time of day through ModifyBill, a stop-work end time through AddBill.
        [Fact]
        public void StationAndStopTimesKeepTheirTimeOfDay()
        {
            string s = "";
            // The seconds are set so that a stored value cut to the minute or the date fails the
            // exact DateTime comparison.
            DateTime dTime = new DateTime(2024, 5, 6, 14, 30, 15);
            long lCard = NewFlowCard();
            ClsSc_StationInBill oIn = StationIn(lCard, 6);
            Assert.True(oIn.AddBill(ref s), s);
            // The time is set only after AddBill, so it reaches the database through ModifyBill
            // alone.
            oIn.omodel.HStationInTime = dTime;
            Assert.True(oIn.ModifyBill(oIn.omodel.HInterID, ref s), s);
            ClsSc_StationInBill oInLoad = new ClsSc_StationInBill();
            Assert.True(oInLoad.ShowBill(oIn.omodel.HInterID, ref s), s);
            Assert.Equal(dTime, oInLoad.omodel.HStationInTime);
            // These deletes only clean up; their results are not checked.
            oIn.DeleteBill(oIn.omodel.HInterID, lCard, 1, ref s);

            ClsSc_MESStopWorkBill oStop = new ClsSc_MESStopWorkBill();
            Sweep.NewBill(oStop, "SW");
            // Here the time goes in through AddBill, the other path of the two.
            oStop.omodel.HStopEndWorkTime = dTime;
            Assert.True(oStop.AddBill(ref s), s);
            long lStop = oStop.omodel.HInterID;
            ClsSc_MESStopWorkBill oStopLoad = new ClsSc_MESStopWorkBill();
            Assert.True(oStopLoad.ShowBill(lStop, ref s), s);
            Assert.Equal(dTime, oStopLoad.omodel.HStopEndWorkTime);
            oStopLoad.DeleteBill(lStop, ref s);
        }

        // A pause record added with its begin and end times keeps their time of day.
        [Fact]
        public void PauseTimesKeepTheirTimeOfDay()
        {
            string s = "";
            ClsSc_ICMOPauseBill oPause = new ClsSc_ICMOPauseBill();
            Sweep.NewBill(oPause, "PA");
            oPause.omodel.HBeginDate = new DateTime(2024, 5, 6, 8, 15, 0);
            oPause.omodel.HEndDate = new DateTime(2024, 5, 6, 14, 30, 15);
            Assert.True(oPause.AddBill(ref s), s);
            ClsSc_ICMOPauseBill oLoad = new ClsSc_ICMOPauseBill();
            Assert.True(oLoad.ShowBill(oPause.omodel.HInterID, ref s), s);
            // Both begin and end come back with their full time of day, down to the second.
            Assert.Equal(new[] { oPause.omodel.HBeginDate, oPause.omodel.HEndDate }, new[] { oLoad.omodel.HBeginDate, oLoad.omodel.HEndDate });
        }

        [Fact]
        public void OutsourcedStationInIsCountedOnTheOutsourcingOrderToo()
        {
            string s = "";
            long lCard = NewFlowCard(), lOrder = ClsPub.CreateBillID("1602", ref s);
            // The outsourcing order line of 10 is written directly. Its HInQty is what the
            // outsourced station-in bill posts to.
            TestDb.Rows("insert into WW_EntrustWorkOrderBillSub(HInterID,HEntryID,HQty) values(@p0,1,10)", lOrder);
            ClsSc_StationEntrustInBill oIn = new ClsSc_StationEntrustInBill();
            Sweep.Fill(oIn.omodel, "SE");
            oIn.omodel.HProcExchInterID = lCard;
            oIn.omodel.HProcExchEntryID = 1;
            oIn.omodel.HWWWorkOrderInterID = lOrder;
            oIn.omodel.HWWWorkOrderEntryID = 1;
            oIn.omodel.HQty = 6;
            // One AddBill posts 6 to two places: the order line's HInQty and the flow card line's
            // HRelationQty_In.
            Assert.True(oIn.AddBill(ref s), s);
            Func<double> fOrderIn = () => Convert.ToDouble(TestDb.Value("select HInQty from WW_EntrustWorkOrderBillSub where HInterID=@p0", lOrder));
            Assert.Equal(6, fOrderIn());
            Assert.Equal(6, InQty(lCard));

            // Deleting with the card and line takes the 6 back off both places.
            Assert.True(oIn.DeleteBill(oIn.omodel.HInterID, lCard, 1, ref s), s);
            Assert.Equal(0, fOrderIn());
            Assert.Equal(0, InQty(lCard));
        }

        [Fact]
        public void StationOutStaysWithinWhatCameInAndIsTakenBack()
        {
            string s = "";
            long lCard = NewFlowCard();
            // All 10 of the card line has come into the station, which caps what can go out.
            Assert.True(StationIn(lCard, 10).AddBill(ref s), s);
            // A station-out bill has no AddBill here: its row and its count on the line as its
            // (handheld) save leaves them.
            long lOut = ClsPub.CreateBillID("3793", ref s);
            TestDb.Rows("insert into Sc_StationOutBillMain(HInterID,HBillNo,HBillType,HProcExchInterID,HProcExchEntryID,HQty) values(@p0,@p1,'3793',@p2,1,7)", lOut, "SO" + lOut, lCard);
            // The card line's out count is set to 7 by hand, as the handheld save would leave it
            // alongside the out row.
            TestDb.Rows("update Sc_ProcessExchangeBillSub set HRelationQty_Out=7 where HInterID=@p0", lCard);

            ClsSc_StationEntrustOutBill oOut = new ClsSc_StationEntrustOutBill();
            // With 10 in and 7 already out, 3 is left: 4 is refused and 3 passes. The third
            // argument is 0 in both calls.
            Assert.False(oOut.CheckQty(lOut, 4, 0, ref s));
            Assert.True(oOut.CheckQty(lOut, 3, 0, ref s), s);
            // The out bill is audited through ClsSc_StationEntrustOutBill. Auditing posts its 7 to
            // the card line's HReportQty, and undoing the audit takes it back to 0.
            Assert.True(oOut.CheckBill(lOut, ref s), s);
            Assert.Equal(7, Convert.ToDouble(TestDb.Value("select HReportQty from Sc_ProcessExchangeBillSub where HInterID=@p0", lCard)));
            Assert.True(oOut.AbandonCheck(lOut, ref s), s);
            Assert.Equal(0, Convert.ToDouble(TestDb.Value("select HReportQty from Sc_ProcessExchangeBillSub where HInterID=@p0", lCard)));

            // The out bill is deleted through ClsSc_StationOutBill, given the card and line. This
            // clears HRelationQty_Out and removes the header row.
            Assert.True(new ClsSc_StationOutBill().DeleteBill(lOut, lCard, 1, ref s), s);
            Assert.Equal(0, Convert.ToDouble(TestDb.Value("select HRelationQty_Out from Sc_ProcessExchangeBillSub where HInterID=@p0", lCard)));
            Assert.False(new ClsSc_StationOutBill().ShowBill(lOut, ref s));
        }

        [Fact]
        public void AuditedStationInCannotBeDeleted()
        {
            string s = "";
            // CurUserName is static and shared, so it is set just before the audit, which records
            // it as HChecker.
            ClsPub.CurUserName = "tester";
            ClsSc_StationInBill oIn = StationIn(NewFlowCard(), 1);
            Assert.True(oIn.AddBill(ref s), s);
            long lID = oIn.omodel.HInterID;
            // Before the audit, the delete check with the station-in kind passes.
            Assert.True(oIn.DeleteCheck(lID, "进站", ref s), s);

            Assert.True(oIn.CheckBill(lID, ref s), s);
            Assert.Equal("tester", TestDb.Value("select HChecker from Sc_StationInBillMain where HInterID=@p0", lID));
            // After the audit the delete check fails, with a message naming the audit; once the
            // audit is undone it passes again.
            Assert.False(oIn.DeleteCheck(lID, "进站", ref s));
            Assert.Contains("审核", s);

            Assert.True(oIn.AbandonCheck(lID, ref s), s);
            Assert.True(oIn.DeleteCheck(lID, "进站", ref s), s);
        }

        [Fact]
        public void ProcessReportKeepsWorkOrderQuantityInStep()
        {
            string s = "";
            ClsSc_ICMOBill oIcmo = new ClsSc_ICMOBill();
            Sweep.Fill(oIcmo.omodel, "WO");
            // Plan 100 with nothing related yet, so the 50 below comes only from the report.
            oIcmo.omodel.HPlanQty = 100;
            oIcmo.omodel.HRelationQty = 0;
            Assert.True(oIcmo.AddBill(ref s), s);
            long lIcmo = oIcmo.omodel.HInterID;
            // Each call loads the work order through a new instance, so the value read is what is
            // stored at that moment.
            Func<double> fRelation = () => { ClsSc_ICMOBill o = new ClsSc_ICMOBill(); o.ShowBill(lIcmo, ref s); return o.omodel.HRelationQty; };

            // The report has no AddBill of its own: its rows are put in as its form saves them, then
            // the form calls AddNewRelation.
            long lRep = ClsPub.CreateBillID("3714", ref s);
            TestDb.Rows("insert into Sc_ProcessReportMain(HInterID,HBillNo) values(@p0,@p1)", lRep, "PR" + lRep);
            // Two report lines of 30 and 20 against the same work order: AddNewRelation posts 30 +
            // 20 = 50 to its related quantity.
            TestDb.Rows("insert into Sc_ProcessReportSub(HInterID,HEntryID,HICMOInterID,HQty) values(@p0,1,@p1,30)", lRep, lIcmo);
            TestDb.Rows("insert into Sc_ProcessReportSub(HInterID,HEntryID,HICMOInterID,HQty) values(@p0,2,@p1,20)", lRep, lIcmo);
            ClsSc_ProcessReport oRep = new ClsSc_ProcessReport();
            oRep.AddNewRelation(ref s, lRep);
            Assert.Equal(50, fRelation());
            // While a report counts on the work order, the work order may not be deleted.
            Assert.False(oIcmo.Fun_AllowDeleteBill(lIcmo, ref s));

            // ShowBill comes first so the delete works from the loaded lines; with && a failed
            // load skips the delete and fails the assert with its message.
            Assert.True(oRep.ShowBill(lRep, ref s) && oRep.DeleteBill(lRep, ref s), s);
            Assert.Equal(0, fRelation());
            Assert.True(oIcmo.Fun_AllowDeleteBill(lIcmo, ref s), s);
        }

        // A report against a process plan (its form saves the source type): its lines go into the plan line's
        // related quantity, and come off it when the report, loaded by ShowBill, is deleted.
        [Fact]
        public void ProcessReportFromAPlanIsTakenOffThePlanOnDelete()
        {
            string s = "";
            long lPlan = TestDb.NewID("3713"), lRep = TestDb.NewID("3714");
            TestDb.Rows("insert into Sc_ProcessPlanMain(HInterID,HBillNo) values(@p0,@p1)", lPlan, "PP" + lPlan);
            TestDb.Rows("insert into Sc_ProcessPlanSub(HInterID,HEntryID,HQty) values(@p0,1,50)", lPlan);
            // The source type is stored in the report header and also set on the object used for
            // AddNewRelation.
            TestDb.Rows("insert into Sc_ProcessReportMain(HInterID,HBillNo,HMainSourceBillType) values(@p0,@p1,'工序计划单')", lRep, "PR" + lRep);
            TestDb.Rows("insert into Sc_ProcessReportSub(HInterID,HEntryID,HProcPlanInterID,HProcPlanEntryID,HQty) values(@p0,1,@p1,1,30)", lRep, lPlan);
            Func<double> fRelation = () => Convert.ToDouble(TestDb.Value("select HRelationQty from Sc_ProcessPlanSub where HInterID=@p0", lPlan));
            ClsSc_ProcessReport oRep = new ClsSc_ProcessReport();
            oRep.omodel.HMainSourceBillType = "工序计划单";
            // The plan line's related quantity goes from 0 to the report line's 30.
            oRep.AddNewRelation(ref s, lRep);
            Assert.Equal(30, fRelation());

            ClsSc_ProcessReport oLoad = new ClsSc_ProcessReport();
            // A new instance, which has its source type only from ShowBill, must take the 30 back
            // off the plan line.
            Assert.True(oLoad.ShowBill(lRep, ref s) && oLoad.DeleteBill(lRep, ref s), s);
            Assert.Equal(0, fRelation());
            // The plan rows are removed by hand at the end, since no bill class here deletes them.
            TestDb.Rows("delete from Sc_ProcessPlanSub where HInterID=@p0", lPlan);
            TestDb.Rows("delete from Sc_ProcessPlanMain where HInterID=@p0", lPlan);
        }

        [Fact]
        public void ReportedBarcodeIsCountedAndRefusedASecondTime()
        {
            string s = "", sBar = "BC" + Environment.TickCount;
            // The barcode starts with HQty 0 and an initial quantity of 8.
            TestDb.Rows("insert into Gy_BarCodeBill(HBarCode,HQty,HinitQty) values(@p0,0,8)", sBar);
            // GetInfo returns the barcode row in table 0 and, in table 1, a first cell that is 0
            // before any report. An unknown barcode gives an empty table 0.
            DataSet ods = new ClsSc_ICMOReportBill().GetInfo(sBar, ref s);
            Assert.Equal(sBar, ods.Tables[0].Rows[0]["HBarCode"]);
            Assert.Equal(0, Convert.ToInt32(ods.Tables[1].Rows[0][0]));
            Assert.Equal(0, new ClsSc_ICMOReportBill().GetInfo("NO" + sBar, ref s).Tables[0].Rows.Count);

            // A handheld scan of 5 on the barcode, reported for its work order.
            long lIcmo = ClsPub.CreateBillID("3710", ref s);
            ClsSc_ICMOReportBillSub_WMS oScan = new ClsSc_ICMOReportBillSub_WMS();
            oScan.omodel.HBarCode = sBar;
            oScan.omodel.HQty = 5;
            oScan.omodel.HSourceInterID = lIcmo;
            // A handheld scan line of 5 on the barcode is saved against the work order.
            // AddBillMul_PDA then makes the report from it and sets the barcode's HQty to 5.
            Assert.True(oScan.AddBill(ref s), s);
            ClsSc_ICMOReportBill oRep = new ClsSc_ICMOReportBill();
            oRep.omodel.HInterID = ClsPub.CreateBillID(oRep.BillType, ref s);
            oRep.omodel.HBillNo = oRep.GetNewBillNo();
            oRep.omodel.HCheckType = "合格";
            Assert.True(oRep.AddBillMul_PDA(lIcmo, ref s), s);
            Assert.Equal(5, Convert.ToDouble(TestDb.Value("select HQty from Gy_BarCodeBill where HBarCode=@p0", sBar)));

            // The message is cleared first, so the one checked next can only come from this
            // GetInfo call.
            s = "";
            new ClsSc_ICMOReportBill().GetInfo(sBar, ref s);
            Assert.Equal("条码已汇报！", s);

            // Removing the report's relation puts the barcode's HQty back to its initial 8 and
            // empties its status.
            oRep.DeleteRelation(oRep.omodel.HInterID);
            Assert.Equal(8, Convert.ToDouble(TestDb.Value("select HQty from Gy_BarCodeBill where HBarCode=@p0", sBar)));
            Assert.Equal("", Convert.ToString(TestDb.Value("select HBarCodeStatus from Gy_BarCodeBill where HBarCode=@p0", sBar)));

            // Split (拆) into 3 good and 2 bad: two new reports of the barcode; the source one is voided.
            Assert.True(oRep.AddBill_Cai_PDA(oRep.omodel.HInterID, sBar, 3, 2, ref s), s);
            Assert.Equal("admin", TestDb.Value("select HDeleteMan from Sc_ICMOReportBillMain where HInterID=@p0", oRep.omodel.HInterID));
            // The two new reports of the barcode, the source left out by its ID, add up to 3 + 2 =
            // 5.
            Assert.Equal(5, Convert.ToDouble(TestDb.Value("select sum(s.HQty) from Sc_ICMOReportBillSub s join Sc_ICMOReportBillMain m on m.HInterID=s.HInterID"
                + " where s.HBarCode=@p0 and m.HCheckType in ('合格','不合格') and m.HInterID<>@p1", sBar, oRep.omodel.HInterID)));
            // The barcode is left holding the 3 of the first part.
            Assert.Equal(3, Convert.ToDouble(TestDb.Value("select HQty from Gy_BarCodeBill where HBarCode=@p0", sBar)));
        }

        [Fact]
        public void AuditedPackUnionBecomesABarcodeOfItsOwn()
        {
            string s = "", sPack = "PK" + Environment.TickCount;
            ClsSc_PackUnionBill oPack = new ClsSc_PackUnionBill();
            Model.ClsSc_PackUnionBillMain oMain = (Model.ClsSc_PackUnionBillMain)Sweep.Fill(new Model.ClsSc_PackUnionBillMain(), "PU");
            oMain.HInterID = ClsPub.CreateBillID(oPack.BillType, ref s);
            oMain.HBarCode_Pack = sPack;
            // The scanned lines are written by the handheld as it scans.
            TestDb.Rows("insert into Sc_PackUnionBillSub(HInterID,HEntryID,HBarCode,HQty) values(@p0,1,'A',3)", oMain.HInterID);
            TestDb.Rows("insert into Sc_PackUnionBillSub(HInterID,HEntryID,HBarCode,HQty) values(@p0,2,'B',4)", oMain.HInterID);
            Assert.True(oPack.AddBill_PDA(oMain, ref s), s);
            // The view of the pack returns its two lines.
            Assert.Equal(2, oPack.GetInfoByID_View(oMain.HInterID, "").Tables[0].Rows.Count);

            Assert.True(oPack.CheckBill(oMain.HInterID, ref s), s);
            // Auditing makes the pack code a barcode of its own, holding 3 + 4 = 7.
            Assert.Equal(7, Convert.ToDouble(TestDb.Value("select HQty from Gy_BarCodeBill where HBarCode=@p0", sPack)));
        }

        [Fact]
        public void ProcessPlanChangeIsAppliedOnce()
        {
            string s = "";
            // Plan and change bill have no AddBill here: their rows put in as their forms save them.
            long lPlan = ClsPub.CreateBillID("3715", ref s), lChange = ClsPub.CreateBillID("3716", ref s);
            TestDb.Rows("insert into Sc_ProcessPlanMain(HInterID,HBillNo) values(@p0,@p1)", lPlan, "PP" + lPlan);
            TestDb.Rows("insert into Sc_ProcessPlanSub(HInterID,HEntryID,HProcID,HQty) values(@p0,1,1,10)", lPlan);
            TestDb.Rows("insert into Sc_ProcessPlanChangeMain(HInterID,HBillNo) values(@p0,@p1)", lChange, "PC" + lChange);
            TestDb.Rows("insert into Sc_ProcessPlanChangeSub(HInterID,HEntryID,HSourceInterID,HSourceEntryID,HProcID,HQty) values(@p0,1,@p1,1,2,12)", lChange, lPlan);

            ClsSc_ProcessPlanChange oChange = new ClsSc_ProcessPlanChange();
            Assert.True(oChange.ChangeBill(lChange, ref s), s);
            ClsSc_ProcessPlan oPlan = new ClsSc_ProcessPlan();
            Assert.True(oPlan.ShowBill(lPlan, ref s), s);
            Assert.Equal(12, oPlan.DetailColl.Single().HQty);
            Assert.Equal(2, oPlan.DetailColl.Single().HProcID);
            // A second application is refused with that exact message, so the change cannot be
            // applied twice.
            Assert.False(oChange.ChangeBill(lChange, ref s));
            Assert.Equal("单据已变更,变更失败！", s);
        }

        [Fact]
        public void DailyPlanClosesWithItsDepartmentsDay()
        {
            string s = "";
            // The department ID is drawn from the tick count, so earlier runs' plans and close
            // bills for another department do not count here.
            long lDept = 800000 + Environment.TickCount % 100000;
            ClsSc_ICMOBill oIcmo = new ClsSc_ICMOBill();
            Sweep.Fill(oIcmo.omodel, "WO");
            Assert.True(oIcmo.AddBill(ref s), s);
            // The daily plan has no save of its own here: its row put in as the planning form writes it.
            long lPlan = ClsPub.CreateBillID("3708", ref s);
            // The plan row is its own batch (HRelationInterID equals HInterID), on resource 7 for
            // 40, with an empty HDeleteMan. Its dates are written as yyyy-MM-dd strings for today.
            TestDb.Rows("insert into Sc_ICMOSortBillMain(HInterID,HRelationInterID,HICMOInterID,HDeptID,HSourceID,HDate,HPlanBeginDate,HPlanEndDate,HPlanQty,HDeleteMan)"
                + " values(@p0,@p0,@p1,@p2,7,@p3,@p3,@p3,40,'')", lPlan, oIcmo.omodel.HInterID, lDept, DateTime.Today.ToString("yyyy-MM-dd"));
            ClsSc_ICMOSortBill oSort = new ClsSc_ICMOSortBill();
            Assert.True(oSort.ShowBill(lPlan, ref s), s);
            float fPlanned = 0, fSplit = 0;
            // The planned quantity of the work order on resource 7 is the 40 of this plan. The
            // split figure is not checked.
            Assert.True(oSort.GetSourceRelationQty(oIcmo.omodel.HInterID, 7, ref fPlanned, ref fSplit));
            Assert.Equal(40, fPlanned);
            // The plan is not yet closed: no close bill exists for its department and day.
            Assert.False(oSort.Sub_GetICMOSortClose(lPlan, ref s));

            ClsSc_ICMOSortCloseBill oClose = new ClsSc_ICMOSortCloseBill();
            oClose.DetailColl.Add(new Model.ClsSc_ICMOSortCloseBillMain { HBillType = oClose.BillType, HDate = DateTime.Today, HDeptID = lDept, HMakeDate = DateTime.Today.ToString("yyyy-MM-dd") });
            // One close bill for today and this department turns Sub_GetICMOSortClose to true for
            // the plan of that department and day.
            Assert.True(oClose.AddBill(DateTime.Today, lDept, ref s), s);
            Assert.True(oSort.Sub_GetICMOSortClose(lPlan, ref s));

            // A closed work order's plans are no longer shown.
            TestDb.Rows("update Sc_ICMOBillMain set HCloseMan='tester' where HInterID=@p0", oIcmo.omodel.HInterID);
            // Once the work order carries a close user, ShowBill of its plan fails.
            Assert.False(new ClsSc_ICMOSortBill().ShowBill(lPlan, ref s));
        }

        // A daily-plan change drawn from the work order's production-status row of the day, saved and applied: the plan of
        // that work order, resource, split number and day, its line of the day and the status row take the new quantity;
        // the plan of another split number keeps its own.
        [Fact]
        public void DailyPlanChangeIsAppliedToThePlanOfItsDay()
        {
            string s = "", sDay = DateTime.Today.ToString("yyyy-MM-dd");
            ClsSc_ICMOBill oIcmo = new ClsSc_ICMOBill();
            Sweep.Fill(oIcmo.omodel, "WO");
            Assert.True(oIcmo.AddBill(ref s), s);
            // The second plan shares the first one's ID as its HRelationInterID, so both load as
            // one batch. Each gets one line of 40 for today, and they differ only in split number.
            long lPlan = ClsPub.CreateBillID("3708", ref s), lOther = ClsPub.CreateBillID("3708", ref s);
            foreach (var p in new[] { (lPlan, "S1"), (lOther, "S2") })
            {
                TestDb.Rows("insert into Sc_ICMOSortBillMain(HInterID,HRelationInterID,HICMOInterID,HSourceID,HSplitNo,HDate,HPlanBeginDate,HPlanEndDate,HPlanQty,HDeleteMan)"
                    + " values(@p0,@p1,@p2,7,@p3,@p4,@p4,@p4,40,'')", p.Item1, lPlan, oIcmo.omodel.HInterID, p.Item2, sDay);
                TestDb.Rows("insert into Sc_ICMOSortBillSub(HInterID,HEntryID,HMasterDate,HDate,HQty) values(@p0,1,@p1,@p1,40)", p.Item1, sDay);
            }
            ClsSc_ICMOBillStatus_Tmp oStatus = new ClsSc_ICMOBillStatus_Tmp();
            Sweep.Fill(oStatus.omodel, "ST");
            oStatus.omodel.HDate = DateTime.Today;
            oStatus.omodel.HSourceID = 7;
            oStatus.omodel.HICMOInterID = oIcmo.omodel.HInterID;
            oStatus.omodel.HSplitNO = "S1";
            oStatus.omodel.HDatePlanQty = 40;
            Assert.True(oStatus.AddBill(ref s), s);

            ClsSc_ICMOSortChangeBill oChange = new ClsSc_ICMOSortChangeBill();
            Sweep.Fill(oChange.omodel, "CH");
            // The change bill is filled from the status row of split S1.
            Assert.True(oChange.GetICMOSortInfoByID(oStatus.omodel.HInterID, ref s), s);
            oChange.omodel.HChangeQty = 32;
            Assert.True(oChange.AddBill(ref s), s);
            // Applying the change of 32 touches only the plan with split S1: its header and its
            // line of the day.
            oChange.UpDateICMOSortBillByID(oChange.omodel.HInterID, ref s);

            ClsSc_ICMOSortBill oSort = new ClsSc_ICMOSortBill();
            Assert.True(oSort.ShowBill(lPlan, ref s), s);
            // Each loaded main row has exactly one line. S1 shows 32 in the header and on the
            // line, while S2 keeps 40 in both.
            Assert.Equal(new[] { "S1:32:32", "S2:40:40" }, oSort.MainColl.OrderBy(m => m.HSplitNo)
                .Select(m => m.HSplitNo + ":" + m.HPlanQty + ":" + m.DetailColl.Single().HQty));
            Assert.True(oChange.GetICMOSortInfoByID(oStatus.omodel.HInterID, ref s), s);
            // Reading the status row again gives 32 as the old quantity, so the status row took
            // the new figure too.
            Assert.Equal(32, oChange.omodel.HOldQty);
        }

        [Fact]
        public void WorkOrderFeedingListFromItsBomOnce()
        {
            string s = "";
            long lDept = 700000 + Environment.TickCount % 100000;
            // A BOM of 2 of the product taking 3 of material 5 with 50% waste (BOM rows put in plainly).
            long lBom = ClsPub.CreateBillID("BOM", ref s) + 700000;
            TestDb.Rows("insert into Gy_ICBomBillMain(HInterID,HMaterID,HQty) values(@p0,1,2)", lBom);
            TestDb.Rows("insert into Gy_ICBomBillSub(HInterID,HEntryID,HMaterID,HQty,HWasteRate) values(@p0,1,5,3,50)", lBom);
            ClsSc_ICMOBill oIcmo = new ClsSc_ICMOBill();
            Sweep.Fill(oIcmo.omodel, "WO");
            oIcmo.omodel.HBomID = lBom;
            oIcmo.omodel.HPlanQty = 10;
            Assert.True(oIcmo.AddBill(ref s), s);
            Assert.True(oIcmo.AddPPBom(oIcmo.omodel.HInterID, ref s), s);
            // A second feeding list for the same work order is refused with that exact message.
            Assert.False(oIcmo.AddPPBom(oIcmo.omodel.HInterID, ref s));
            Assert.Equal("本任务单已经生成投料单！", s);

            // A daily plan of 4 of it: 4 x 3/2 x 1.5 to feed.
            TestDb.Rows("insert into Sc_ICMOSortBillMain(HInterID,HRelationInterID,HICMOInterID,HICMOBillNo,HDeptID,HDate,HSplitPlanQty,HDeleteMan) values(@p0,@p0,@p1,'WO',@p2,@p3,4,'')",
                lDept, oIcmo.omodel.HInterID, lDept, DateTime.Today.ToString("yyyy-MM-dd"));
            ClsSc_ICMOSortBill oSort = new ClsSc_ICMOSortBill();
            oSort.FillData(lDept);
            Assert.True(oSort.FillTag);
            // Each unit needs 3 / 2 = 1.5 of material, 4 units need 6, and 50% waste makes it 6 ×
            // 1.5 = 9.
            Assert.Equal(9f, oSort.oDetailColl.Single().JHTLS);
        }

        [Fact]
        public void ScheduleIsSavedByBatch()
        {
            string s = "";
            long lDept = 900000 + Environment.TickCount % 100000;

            ClsSc_WorkBillAutoSortBill oAuto = new ClsSc_WorkBillAutoSortBill();
            Model.ClsSc_WorkBillAutoSortBillMain oMain = (Model.ClsSc_WorkBillAutoSortBillMain)Sweep.Fill(new Model.ClsSc_WorkBillAutoSortBillMain(), "AS");
            oMain.HInterID = ClsPub.CreateBillID(oAuto.BillType, ref s);
            oMain.HDeptID = lDept;
            // The work order ID is set to the department ID; no work order row is written for it.
            oMain.HICMOInterID = lDept;
            oMain.HLocked = false;
            oAuto.MainColl.Add(oMain);
            Model.ClsSc_WorkBillAutoSortBillSub oLine = (Model.ClsSc_WorkBillAutoSortBillSub)Sweep.Fill(new Model.ClsSc_WorkBillAutoSortBillSub(), "AS");
            oLine.HInterID = oMain.HInterID;
            oAuto.DetailColl.Add(oLine);
            // AddBill takes the department and the batch key, which is the first main row's ID.
            Assert.True(oAuto.AddBill(lDept, oMain.HInterID, ref s), s);
            // The department's batch key is found again from the saved rows.
            Assert.Equal(oMain.HInterID, oAuto.GetRelationInterIDByDept(lDept));
            ClsSc_WorkBillAutoSortBill oLoad = new ClsSc_WorkBillAutoSortBill();
            Assert.True(oLoad.ShowBill(oMain.HInterID, ref s), s);
            // Sweep.Fill put its seed "AS" into HBillNo, so the reloaded batch is checked to have
            // its one main row and one line.
            Assert.Equal("AS", oLoad.MainColl.Single().HBillNo);
            Assert.Single(oLoad.DetailColl);
            Assert.True(oAuto.SetICMOBill_HangUp(lDept));
            Assert.True(oAuto.SetICMOBill_UnHangUp(lDept));

            // The department's unlocked schedule is cleared.
            Assert.True(oAuto.DeleteBillUnlock(lDept));
            Assert.False(new ClsSc_WorkBillAutoSortBill().ShowBill(oMain.HInterID, ref s));

            ClsSc_WorkBillMonthSortBill oMonth = new ClsSc_WorkBillMonthSortBill();
            Model.ClsSc_WorkBillMonthSortBillMain oMonthMain = (Model.ClsSc_WorkBillMonthSortBillMain)Sweep.Fill(new Model.ClsSc_WorkBillMonthSortBillMain(), "MS");
            oMonthMain.HInterID = ClsPub.CreateBillID(oMonth.BillType, ref s);
            oMonthMain.HDeptID = lDept;
            oMonthMain.HLocked = false;
            oMonth.MainColl.Add(oMonthMain);
            // The monthly schedule is saved without lines, by department and batch key, and is
            // cleared the same way.
            Assert.True(oMonth.AddBill(lDept, oMonthMain.HInterID, ref s), s);
            Assert.True(new ClsSc_WorkBillMonthSortBill().ShowBill(oMonthMain.HInterID, ref s), s);
            Assert.True(oMonth.DeleteBillUnlock(lDept));
            Assert.False(new ClsSc_WorkBillMonthSortBill().ShowBill(oMonthMain.HInterID, ref s));
        }

        // A monthly schedule of two locked rows: each row is saved with only its own day lines, and the batch is
        // loaded with all of them, by process (ShowBillByProc) and as a whole (ShowBill).
        [Fact]
        public void MonthScheduleBringsTheLockedRowsLines()
        {
            string s = "";
            ClsSc_WorkBillMonthSortBill oMonth = new ClsSc_WorkBillMonthSortBill();
            for (int n = 0; n < 2; n++)
            {
                Model.ClsSc_WorkBillMonthSortBillMain oMain = (Model.ClsSc_WorkBillMonthSortBillMain)Sweep.Fill(new Model.ClsSc_WorkBillMonthSortBillMain(), "ML" + n);
                oMain.HInterID = ClsPub.CreateBillID(oMonth.BillType, ref s);
                oMain.HLocked = true;
                oMonth.MainColl.Add(oMain);
                for (int i = 1; i <= 2; i++)
                {
                    Model.ClsSc_WorkBillMonthSortBillSub oLine = (Model.ClsSc_WorkBillMonthSortBillSub)Sweep.Fill(new Model.ClsSc_WorkBillMonthSortBillSub(), "ML");
                    oLine.HInterID = oMain.HInterID;
                    oLine.HEntryID = i;
                    oMonth.DetailColl.Add(oLine);
                }
            }
            long lBatch = oMonth.MainColl[0].HInterID;
            // Department 0 and the first row's ID as batch key, so both locked rows are saved into
            // one batch.
            Assert.True(oMonth.AddBill(0, lBatch, ref s), s);
            string[] sLines = oMonth.DetailColl.Select(d => d.HInterID + ":" + d.HEntryID).ToArray();
            ClsSc_WorkBillMonthSortBill oLoad = new ClsSc_WorkBillMonthSortBill();
            Assert.True(oLoad.ShowBillByProc(lBatch, ref s), s);
            // The loaded rows are sorted before comparing because their load order is not what is
            // under test; only the set of rows and lines is.
            Assert.Equal(oMonth.MainColl.Select(m => m.HInterID), oLoad.MainColl.Select(m => m.HInterID).OrderBy(l => l));
            Assert.Equal(sLines, oLoad.DetailColl.Select(d => d.HInterID + ":" + d.HEntryID).OrderBy(x => x));
            Assert.True(oLoad.ShowBill(lBatch, ref s), s);
            Assert.Equal(sLines, oLoad.DetailColl.Select(d => d.HInterID + ":" + d.HEntryID).OrderBy(x => x));
            // The locked rows are deleted by batch key at the end, straight from the tables.
            TestDb.Rows("delete from Sc_WorkBillMonthSortBillSub where HRelationInterID=@p0", lBatch);
            TestDb.Rows("delete from Sc_WorkBillMonthSortBillMain where HRelationInterID=@p0", lBatch);
        }

        // A department's schedule on resource lSource as the scheduling form saves it: a main row per
        // (work order, process, locked), each with two day lines keyed by its HInterID; batch key = first row's ID.
        static ClsSc_WorkBillAutoSortBill Schedule(long lDept, long lSource, params (long lIcmo, long lProc, bool bLocked)[] rows)
        {
            string s = "";
            ClsSc_WorkBillAutoSortBill oAuto = new ClsSc_WorkBillAutoSortBill();
            foreach (var r in rows)
            {
                Model.ClsSc_WorkBillAutoSortBillMain oMain = (Model.ClsSc_WorkBillAutoSortBillMain)Sweep.Fill(new Model.ClsSc_WorkBillAutoSortBillMain(), "AS");
                oMain.HInterID = ClsPub.CreateBillID(oAuto.BillType, ref s);
                oMain.HDeptID = lDept;
                oMain.HSourceID = lSource;
                oMain.HICMOInterID = r.lIcmo;
                oMain.HProcID = r.lProc;
                oMain.HLocked = r.bLocked;
                oAuto.MainColl.Add(oMain);
                for (int i = 1; i <= 2; i++)
                {
                    Model.ClsSc_WorkBillAutoSortBillSub oLine = (Model.ClsSc_WorkBillAutoSortBillSub)Sweep.Fill(new Model.ClsSc_WorkBillAutoSortBillSub(), "AS");
                    oLine.HInterID = oMain.HInterID;
                    oLine.HEntryID = i;
                    oAuto.DetailColl.Add(oLine);
                }
            }
            // AddBill uses the first row's ID as the batch key, and callers take it back from
            // MainColl[0].
            Assert.True(oAuto.AddBill(lDept, oAuto.MainColl[0].HInterID, ref s), s);
            return oAuto;
        }

        [Fact]
        public void AutoScheduleGroupsProcessesByWorkOrderAndKeepsLockedRows()
        {
            string s = "";
            long lDept = 600000 + Environment.TickCount % 100000;
            // Two unlocked processes (1 and 2) of work order lDept and one locked process of work
            // order lDept+1, all on resource 7.
            ClsSc_WorkBillAutoSortBill oAuto = Schedule(lDept, 7, (lDept, 1, false), (lDept, 2, false), (lDept + 1, 1, true));
            long lBatch = oAuto.MainColl[0].HInterID;

            // By process: a row per work order, a row per process, the day lines by row then entry.
            ClsSc_WorkBillAutoSortBill oLoad = new ClsSc_WorkBillAutoSortBill();
            Assert.True(oLoad.ShowBillByProc(lBatch, ref s), s);
            // By process, MainColl holds one row per work order: 2 here.
            Assert.Equal(new[] { lDept, lDept + 1 }, oLoad.MainColl.Select(m => m.HICMOInterID).OrderBy(l => l));
            // Main2Coll holds one row per process row: 3.
            Assert.Equal(3, oLoad.Main2Coll.Count);
            // The day lines are compared without sorting, so they must come back in main-row order
            // and then entry order, as they were saved.
            Assert.Equal(oAuto.MainColl.SelectMany(m => new[] { m.HInterID + ":1", m.HInterID + ":2" }), oLoad.DetailColl.Select(d => d.HInterID + ":" + d.HEntryID));

            // Clearing the department's schedule keeps the locked row and its lines.
            Assert.True(oAuto.DeleteBillUnlock(lDept));
            // The unlocked rows are gone; the locked row and its two lines still load under the
            // old batch key.
            Assert.True(oLoad.ShowBill(lBatch, ref s), s);
            Assert.Equal(lDept + 1, oLoad.MainColl.Single().HICMOInterID);
            Assert.Equal(2, oLoad.DetailColl.Count);
        }

        // Each main row of a saved schedule gets only its own two day lines, and loading the batch brings the lines of every row.
        [Fact]
        public void AutoScheduleKeepsEachRowsOwnLines()
        {
            string s = "";
            long lDept = 400000 + Environment.TickCount % 100000;
            ClsSc_WorkBillAutoSortBill oAuto = Schedule(lDept, 7, (lDept, 1, false), (lDept, 2, false));
            // Two rows of two day lines each give 4 lines under the batch key, with none repeated
            // across rows.
            Assert.Equal(4L, Convert.ToInt64(TestDb.Value("select count(*) from Sc_WorkBillAutoSortBillSub where HRelationInterID=@p0", oAuto.MainColl[0].HInterID)));
            ClsSc_WorkBillAutoSortBill oLoad = new ClsSc_WorkBillAutoSortBill();
            Assert.True(oLoad.ShowBill(oAuto.MainColl[0].HInterID, ref s), s);
            // Sorted, each main row's ID appears exactly twice among the loaded lines, once for
            // each of its own lines.
            Assert.Equal(oAuto.MainColl.SelectMany(m => new[] { m.HInterID, m.HInterID }), oLoad.DetailColl.Select(d => d.HInterID).OrderBy(l => l));
        }

        // A WIP stock change bill's quantities, header and line, are loaded with their fractions.
        [Fact]
        public void WipStockChangeKeepsFractionalQuantities()
        {
            string s = "";
            ClsSc_WIPStockChangeBill oBill = new ClsSc_WIPStockChangeBill();
            long lID = TestDb.NewID(oBill.BillType);
            // 10.5, 8.25, 4.5 and 0.75 are exact in binary, so the equality check is exact. A load
            // that rounds or truncates to an integer fails it.
            TestDb.Rows("insert into Sc_WIPStockChangeBillMain(HInterID,HBillNo,HICMOQty,HPlanQty) values(@p0,@p1,@p2,@p3)", lID, "WC" + lID, 10.5, 8.25);
            TestDb.Rows("insert into Sc_WIPStockChangeBillSub(HInterID,HEntryID,HMustQty,HQty) values(@p0,1,@p1,@p2)", lID, 4.5, 0.75);
            Assert.True(oBill.ShowBill(lID, ref s), s);
            Assert.Equal(new[] { 10.5, 8.25, 4.5, 0.75 }, new[] { oBill.omodel.HICMOQty, oBill.omodel.HPlanQty, oBill.DetailColl[0].HMustQty, oBill.DetailColl[0].HQty });
        }

        // Both loaders of the process exchange return bill read each line's planned begin date as well as its end date.
        [Fact]
        public void ProcessExchangeReturnLinesKeepTheirPlannedBeginDate()
        {
            string s = "";
            ClsSc_ProcessExchangeBackBill oBill = new ClsSc_ProcessExchangeBackBill();
            long lID = TestDb.NewID(oBill.BillType);
            TestDb.Rows("insert into Sc_ProcessExchangeBillMain(HInterID,HBillNo) values(@p0,@p1)", lID, "PB" + lID);
            // The dates are written as strings and must come back as the DateTime values below.
            TestDb.Rows("insert into Sc_ProcessExchangeBillSub(HInterID,HEntryID,HPlanBeginDate,HPlanEndDate) values(@p0,1,@p1,@p2)", lID, "2026-03-02", "2026-03-09");
            Assert.True(oBill.ShowBill(lID, ref s), s);
            Assert.Equal(new DateTime(2026, 3, 2), oBill.DetailColl[0].HPlanBeginDate);
            // The overload with false as its third argument is the second loader, and it must also
            // read the begin date as well as the end date.
            Assert.True(oBill.ShowBill(lID, ref s, false), s);
            Assert.Equal(new DateTime(2026, 3, 2), oBill.DetailColl[0].HPlanBeginDate);
            Assert.Equal(new DateTime(2026, 3, 9), oBill.DetailColl[0].HPlanEndDate);
        }

        [Fact]
        public void WorkOrderStatusIsSetOnItsScheduleAndItsDay()
        {
            string s = "";
            long lIcmo = 500000 + Environment.TickCount % 100000;
            // The work order ID also serves as the department, so the schedule batch can be found
            // from it.
            Schedule(lIcmo, 7, (lIcmo, 1, false));
            // The work order's production-status rows of today and yesterday on the resource.
            Func<DateTime, long> fStatusRow = d =>
            {
                ClsSc_ICMOBillStatus_Tmp o = new ClsSc_ICMOBillStatus_Tmp();
                Sweep.Fill(o.omodel, "ST");
                o.omodel.HDate = d;
                o.omodel.HSourceID = 7;
                o.omodel.HICMOInterID = lIcmo;
                o.omodel.HICMOStatus = 0;
                // Each status row starts with status 0, one for today and one for yesterday, both
                // on resource 7.
                Assert.True(o.AddBill(ref s), s);
                return o.omodel.HInterID;
            };
            long lToday = fStatusRow(DateTime.Today), lYesterday = fStatusRow(DateTime.Today.AddDays(-1));
            Func<long, long> fStatus = l => { ClsSc_ICMOBillStatus_Tmp o = new ClsSc_ICMOBillStatus_Tmp(); o.ShowBill(l, ref s); return o.omodel.HICMOStatus; };
            // Each call reloads the department's batch and reads the status of its single main
            // row.
            Func<long> fScheduled = () => { ClsSc_WorkBillAutoSortBill o = new ClsSc_WorkBillAutoSortBill(); o.ShowBill(o.GetRelationInterIDByDept(lIcmo), ref s); return o.MainColl.Single().HICMOStatus; };

            // Status 2 for resource 7, the work order and today goes onto today's status row and
            // onto the scheduled row.
            Assert.True(new ClsSc_ICMOSortBill().Sub_SetStatusByInfo(7, lIcmo, DateTime.Today, 2, ref s), s);
            Assert.Equal(2, fStatus(lToday));
            Assert.Equal(2, fScheduled());
            // Sub_SetStartByInfo sets 3 in the same two places.
            Assert.True(new ClsSc_WorkBillAutoSortBill().Sub_SetStartByInfo(7, lIcmo, DateTime.Today, 3, ref s), s);
            Assert.Equal(3, fStatus(lToday));
            Assert.Equal(3, fScheduled());
            // Yesterday's row keeps 0, so only the row of the given day is changed.
            Assert.Equal(0, fStatus(lYesterday));
        }
    }
}

/*
 * Checks that warehouse bills saved from handheld scan lists are written locally and reach the K3
 * tables with the right kind, source, quantities and stock. Each test seeds rows through TestDb,
 * on the main database with Rows and on K3 with K3. It then builds scan rows with
 * ClsKF_PonderationBillMain_Temp_Ctl, calls a save or check method, and reads back both sides.
 * Handheld prepares the scans and the bill header, Save calls a save method by name, and K3Bill
 * finds the K3 bill by the number Handheld gave it. IDs come from NewID, and material, warehouse
 * and notice ids are offsets from one of them. The sweep tests collect failures per save and
 * report them together through Sweep.Check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DBUtility;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 4: warehouse bills saved from the handheld and handed on to the K3 stand-in (h_p_IFK3_ToERP_*).
    public class WarehouseK3Tests
    {
        /// <summary>
        /// The header date every handheld bill gets; the date test expects its year 2003 and period
        /// 3 back, the period Handheld makes sure exists.
        /// </summary>
        static readonly DateTime dDate = new DateTime(2003, 3, 5);

        /// <summary>
        /// Every ID comes from CreateBillID under the type name "WarehouseK3Tests"; tests use it
        /// for bill IDs and as the base of material (+900000) and warehouse (+800000) ids.
        /// </summary>
        static long NewID()
        {
            // Receives CreateBillID's message, which is not used.
            string s = "";
            return ClsPub.CreateBillID("WarehouseK3Tests", ref s);
        }

        // A handheld bill of oBill's type ready to save: March 2003 open, barcodes of 2 and 3 of material
        // lMater scanned in warehouse 8 (a move: from 8 to 9) against source line (lSrc, 1).
        static long Handheld(ClsXt_BaseBill oBill, long lMater, long lSrc)
        {
            string s = "";
            // The scan rows and the bill header share this HInterID.
            long lID = NewID();
            // Inserts the period row only when none exists for that year and period, so repeated
            // runs add no duplicates.
            TestDb.Rows("insert into Kf_BillDatePeriod(HYear,HPeriod,HBeginDate,HEndDate) select 2003,3,'2003-03-01','2003-03-31' " +
                "where not exists (select 1 from Kf_BillDatePeriod where HYear=2003 and HPeriod=3)");
            ClsKF_PonderationBillMain_Temp_Ctl oScan = new ClsKF_PonderationBillMain_Temp_Ctl();
            // Only bill type 1207 is treated as a move: its scans go into warehouse 9 from HSCWHID
            // 8. Every other type scans into 8 with HSCWHID 0.
            bool bMove = oBill.BillType == "1207";
            // Two scans of 2 and 3 make the 5 that the K3 line quantity and the stock change are
            // checked against.
            foreach (int i in new[] { 2, 3 })
            {
                // A fresh model for each scan; the "-2"/"-3" suffix keeps the two barcodes
                // distinct.
                oScan.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillType = oBill.BillType, HMaterID = lMater,
                    HWhID = bMove ? 9 : 8, HSCWHID = bMove ? 8 : 0, HQty = i, HBarCode = "K" + lID + "-" + i, HSourceInterID = lSrc, HSourceEntryID = 1 };
                // Stores the current oModel as a scan row; on failure the test stops with
                // AddNew_Source's message.
                Assert.True(oScan.AddNew_Source(ref s), s);
            }
            // The bill's header model is reached by its field name "omodel" through Sweep.Get and
            // Sweep.Set.
            object oModel = Sweep.Get(oBill, "omodel");
            Sweep.Set(oModel, "HInterID", lID);
            // "HK" + lID is the FBillNo that K3Bill and the refusal test look up in K3.
            Sweep.Set(oModel, "HBillNo", "HK" + lID);
            Sweep.Set(oModel, "HDate", dDate);
            // Biller 16 is expected back as the K3 bill's FCheckerID in the first test.
            Sweep.Set(oModel, "HBillerID", 16);
            return lID;
        }

        /// <summary>
        /// Calls the named parameterless-but-ref save method through reflection, so one table of
        /// method names can drive the tests. Invoke writes the ref argument back into args[0], and
        /// the finally copies it into s even when the call throws. Invoke wraps exceptions in
        /// TargetInvocationException, which is why the callers print InnerException.
        /// </summary>
        static bool Save(ClsXt_BaseBill oBill, string sMethod, ref string s)
        {
            object[] args = { s };
            try { return (bool)oBill.GetType().GetMethod(sMethod).Invoke(oBill, args); }
            finally { s = (string)args[0]; }
        }

        // The K3 stock bill a local bill was handed on as.
        static DataRow K3Bill(long lID)
        {
            // Single throws unless exactly one K3 bill carries the number, so both a missing
            // hand-on and a doubled hand-on fail here.
            return TestDb.K3("select * from ICStockBill where FBillNo=@p0", "HK" + lID).Rows.Cast<DataRow>().Single();
        }

        /// <summary>
        /// One row per handheld save method; a failing save is recorded and the sweep goes on, so
        /// one run shows every save that is wrong.
        /// </summary>
        [Fact]
        public void EveryHandheldSaveHandsTheBillOnToK3WithItsKindAndStock()
        {
            // bill, its handheld save, K3 FTranType, FROB, stock in warehouse 8 after 5 (+ in, - out)
            var saves = new (string, string, int, int, int)[] {
                ("ClsKf_POStockInBill", "AddBill_PDA", 1, 1, 5), ("ClsKf_POStockInBill", "AddBill_PDA_POOrder", 1, 1, 5),
                ("ClsKf_POStockInBackBill", "AddBill_PDA_NoSource", 1, -1, -5),
                ("ClsKf_ProductInBill", "AddBill_PDA", 2, 1, 5), ("ClsKf_ProductInBackBill", "AddBill_PDA_NoSource", 2, -1, -5),
                ("ClsKf_EntrustInBill", "AddBill_PDA", 5, 1, 5), ("ClsKf_EntrustInBill", "AddBill_PDA_ByWWOrder", 5, 1, 5),
                ("ClsKf_EntrustInBackBill", "AddBill_PDA_NoSource", 5, -1, -5),
                ("ClsKf_OtherInBill", "AddBill_PDA", 10, 1, 5), ("ClsKf_OtherInBackBill", "AddBill_PDA_NoSource", 10, -1, -5),
                ("ClsKf_SellOutBill", "AddBill_PDA", 21, 1, -5), ("ClsKf_SellOutBackBill", "AddBill_PDA_NoSource", 21, -1, 5),
                ("ClsKf_MateOutBill", "AddBill_PDA", 24, 1, -5), ("ClsKf_MateOutBackBill", "AddBill_PDA_NoSource", 24, -1, 5),
                ("ClsKf_EntrustOutBill", "AddBill_PDA", 28, 1, -5), ("ClsKf_EntrustOutBackBill", "AddBill_PDA_NoSource", 28, -1, 5),
                ("ClsKf_OtherOutBill", "AddBill_PDA", 29, 1, -5), ("ClsKf_OtherOutBackBill", "AddBill_PDA_NoSource", 29, -1, 5),
                ("ClsKf_MoveStockBill", "AddBill_PDA", 41, 1, -5), ("ClsKf_MoveStockBill", "AddBill_PDA_SeOutStock", 41, 1, -5) };
            var lFail = new List<string>();
            foreach (var (sClass, sMethod, iTranType, iROB, iStock) in saves)
            {
                string s = "";
                try
                {
                    // Sweep.Find gives the bill type by its class name, and a new instance is made
                    // for each save.
                    ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(sClass));
                    // A material of its own, so the K3 stock sum below counts only this bill.
                    long lMater = NewID() + 900000;
                    // Source 0: the scans point at no source line.
                    long lID = Handheld(oBill, lMater, 0);
                    if (!Save(oBill, sMethod, ref s)) { lFail.Add(sClass + "." + sMethod + ": " + s); continue; }
                    DataRow r = K3Bill(lID);
                    // Single requires both scans of the material to arrive as exactly one K3
                    // entry.
                    DataRow e = TestDb.K3("select * from ICStockBillEntry where FInterID=@p0", Convert.ToInt64(r["FInterID"])).Rows.Cast<DataRow>().Single();
                    // Order: tran type, FROB, status, checker, item, entry quantity, then stock in
                    // warehouse 8. Each value is converted to int or long so that it equals the
                    // matching boxed value in want.
                    var got = new object[] { Convert.ToInt32(r["FTranType"]), Convert.ToInt32(r["FROB"]), Convert.ToInt32(r["FStatus"]), Convert.ToInt64(r["FCheckerID"]),
                        Convert.ToInt64(e["FItemID"]), Convert.ToInt32(e["FQty"]),
                        Convert.ToInt32(TestDb.K3("select sum(FQty) from ICInventory where FItemID=@p0 and FStockID=8", lMater).Rows[0][0]) };
                    var want = new object[] { iTranType, iROB, 1, 16L, lMater, 5, iStock };
                    // On a mismatch only the values got are reported, in the order of want.
                    if (!got.SequenceEqual(want)) lFail.Add(sClass + "." + sMethod + ": " + string.Join(",", got));
                }
                catch (Exception x) { lFail.Add(sClass + "." + sMethod + ": " + (x.InnerException ?? x).Message + " " + s); }
            }
            Sweep.Check(lFail);
        }

        [Fact]
        public void HandheldBillIsStoredWithItsOwnDate()
        {
            // Each handheld save of a bill dated 2003-03-05: the header keeps that date, with its year and period.
            string[] saves = { "ClsKf_POStockInBill.AddBill_PDA", "ClsKf_POStockInBill.AddBill_PDA_POOrder", "ClsKf_POStockInBackBill.AddBill_PDA_NoSource",
                "ClsKf_ProductInBill.AddBill_PDA", "ClsKf_ProductInBackBill.AddBill_PDA_NoSource", "ClsKf_EntrustInBill.AddBill_PDA",
                "ClsKf_EntrustInBill.AddBill_PDA_ByWWOrder", "ClsKf_EntrustInBackBill.AddBill_PDA_NoSource", "ClsKf_OtherInBill.AddBill_PDA",
                "ClsKf_OtherInBackBill.AddBill_PDA_NoSource", "ClsKf_SellOutBill.AddBill_PDA", "ClsKf_SellOutBackBill.AddBill_PDA_NoSource",
                "ClsKf_MateOutBill.AddBill_PDA", "ClsKf_MateOutBackBill.AddBill_PDA_NoSource", "ClsKf_EntrustOutBill.AddBill_PDA",
                "ClsKf_EntrustOutBackBill.AddBill_PDA_NoSource", "ClsKf_OtherOutBill.AddBill_PDA", "ClsKf_OtherOutBackBill.AddBill_PDA_NoSource",
                "ClsKf_MoveStockBill.AddBill_PDA", "ClsKf_MoveStockBill.AddBill_PDA_SeOutStock" };
            var lFail = new List<string>();
            foreach (string sSave in saves)
            {
                string s = "";
                // Each entry is "class.method"; a[0] finds the type and a[1] names the save to
                // call.
                string[] a = sSave.Split('.');
                try
                {
                    ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(a[0]));
                    // Material base plus 900000, as in the other tests; source 0.
                    long lID = Handheld(oBill, NewID() + 900000, 0);
                    if (!Save(oBill, a[1], ref s)) { lFail.Add(sSave + ": " + s); continue; }
                    // The local header row the save wrote; Rows[0] throws when the save wrote
                    // none, and the catch records that.
                    DataRow r = TestDb.Rows("select HDate,HYear,HPeriod from Kf_ICStockBillMain where HInterID=@p0", lID).Rows[0];
                    string sGot = Convert.ToDateTime(r[0]).ToString("yyyy-MM-dd") + "/" + r[1] + "/" + r[2];
                    // Date, year and period are compared as one string, so any of the three being
                    // off is reported together.
                    if (sGot != "2003-03-05/2003/3") lFail.Add(sSave + ": " + sGot);
                }
                catch (Exception x) { lFail.Add(sSave + ": " + (x.InnerException ?? x).Message + " " + s); }
            }
            Sweep.Check(lFail);
        }

        [Fact]
        public void HandheldReceiptExecutesTheK3NoticeLineItCameFrom()
        {
            string s = "";
            // The notice ID is also the base of its material, so both are new to this test.
            long lNotice = NewID(), lMater = lNotice + 900000;
            // A K3 notice of tran type 72, status 1, holding one line of 5 of the material.
            TestDb.K3("insert into POInStock (FInterID,FTranType,FBillNo,FStatus) values (@p0,'72',@p1,1)", lNotice, "PN" + lNotice);
            TestDb.K3("insert into POInStockEntry (FInterID,FEntryID,FItemID,FQty) values (@p0,1,@p1,5)", lNotice, lMater);
            // The local copy of the same notice line, keyed by the K3 notice's FInterID, with
            // HRelationQty to be raised by the receipt.
            TestDb.Rows("insert into Cg_POInStockBillSub(HInterID,HEntryID,HQty) values(@p0,1,5)", lNotice);
            ClsKf_POStockInBill oBill = new ClsKf_POStockInBill();
            long lID = Handheld(oBill, lMater, lNotice);
            Assert.True(oBill.AddBill_PDA(ref s), s);

            DataRow e = TestDb.K3("select * from ICStockBillEntry where FInterID=@p0", Convert.ToInt64(K3Bill(lID)["FInterID"])).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { 72, lNotice, 1L, "PN" + lNotice, 8L },
                new object[] { Convert.ToInt32(e["FSourceTranType"]), Convert.ToInt64(e["FSourceInterId"]), Convert.ToInt64(e["FSourceEntryID"]), e["FSourceBillNo"], Convert.ToInt64(e["FDCStockID"]) });
            // the notice line is done (5 of 5) and the notice closed; the local notice line took the 5 too
            Assert.Equal(5, Convert.ToInt32(TestDb.K3("select FStockQty from POInStockEntry where FInterID=@p0", lNotice).Rows[0][0]));
            // FStatus 3 after all 5 of 5 were received.
            Assert.Equal(3, Convert.ToInt32(TestDb.K3("select FStatus from POInStock where FInterID=@p0", lNotice).Rows[0][0]));
            Assert.Equal(5, Convert.ToInt32(TestDb.Rows("select HRelationQty from Cg_POInStockBillSub where HInterID=@p0", lNotice).Rows[0][0]));
        }

        [Fact]
        public void HandheldBillIsStartedFromAK3SourceBillAndItsBarcodes()
        {
            string s = "";
            // lID is the scan bill that the notice is drawn onto.
            long lNotice = NewID(), lID = NewID(), lMater = lNotice + 900000;
            // A K3 notice of tran type 72 with one line of 6; the barcode seeded next holds 4 of
            // the same material.
            TestDb.K3("insert into POInStock (FInterID,FTranType,FBillNo) values (@p0,'72',@p1)", lNotice, "SN" + lNotice);
            TestDb.K3("insert into POInStockEntry (FInterID,FEntryID,FItemID,FQty) values (@p0,1,@p1,6)", lNotice, lMater);
            TestDb.Rows("insert into Gy_BarCodeBill(HBarCode,HMaterID,HBatchNo,HQty) values(@p0,@p1,'',4)", "SB" + lNotice, lMater);
            ClsKF_PonderationBillMain_Temp_Ctl oScan = new ClsKF_PonderationBillMain_Temp_Ctl();

            // The notice, by a part of its number: copied here with its K3 ids and put on the bill as its source line.
            Assert.False(oScan.AddNew_Source(lID, "B" + lID, "1201", "NoSuchNotice", "72", "0", ref s));
            // A number matching no notice is refused, with a message containing the text checked.
            Assert.Contains("较完整", s);
            // The bare notice ID finds the notice numbered "SN" + ID.
            Assert.True(oScan.AddNew_Source(lID, "B" + lID, "1201", lNotice.ToString(), "72", "0", ref s), s);
            // Drawing the same notice onto the bill again is refused, with a message containing
            // the text checked on the next line.
            Assert.False(oScan.AddNew_Source(lID, "B" + lID, "1201", "SN" + lNotice, "72", "0", ref s));
            Assert.Contains("已经被关联", s);
            // The copied local notice line keeps the K3 line's 6 under the K3 notice's FInterID.
            Assert.Equal(6, Convert.ToInt32(TestDb.Rows("select HQty from Cg_POInStockBillSub where HInterID=@p0 and HEntryID=1", lNotice).Rows[0][0]));
            Assert.Equal(6, Convert.ToInt32(TestDb.Rows("select HQtyMust from KF_PonderationBillMain_Temp where HInterID=@p0 and HSourceInterID=@p1", lID, lNotice).Rows[0][0]));

            // Its barcode scanned against the line brings the barcode's material and quantity.
            oScan.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HWhID = 8, HBillType = "1201", HBarCode = "SB" + lNotice, HSourceInterID = lNotice, HSourceEntryID = 1 };
            // The model gives only the barcode and source line; material and quantity are expected
            // from Gy_BarCodeBill.
            Assert.True(oScan.AddNew_More());
            DataRow r = TestDb.Rows("select HMaterID,HQty from KF_PonderationBillMain_Temp where HInterID=@p0 and HBarCode=@p1", lID, "SB" + lNotice).Rows[0];
            Assert.Equal(new[] { lMater, 4L }, new[] { Convert.ToInt64(r[0]), Convert.ToInt64(r[1]) });

            // The line wants 2 more: a barcode of 3 is cut to 2, one of 2 fits; the list shows the bill 4 of 6 scanned.
            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            // 4 of 6 already scanned leaves 2: asking for 3 returns false and cuts dQty to 2, then
            // asking for 2 returns true.
            double dQty = 3;
            Assert.False(oView.CheckQtyByBarCodeBill(lID, "1201", "", "SB" + lNotice, ref dQty));
            Assert.Equal(2, dQty);
            Assert.True(oView.CheckQtyByBarCodeBill(lID, "1201", "", "SB" + lNotice, ref dQty));
            // The filter is an SQL fragment appended as text; one row for the bill is required.
            DataRow b = oView.GetKf_PonderationBillMain_TempList("1201", " and HInterID=" + lID).Tables[0].Rows.Cast<DataRow>().Single();
            // Still 4 scanned, since the quantity checks added no scan.
            Assert.Equal(new[] { 6, 4 }, new[] { Convert.ToInt32(b["HQtyMust"]), Convert.ToInt32(b["HQty"]) });
            // The detail view shows the bill's single line with the 4 from the barcode.
            Assert.Equal(4, Convert.ToInt32(oView.GetInfoByID_View_Sub(lID, "1201", "").Tables[0].Rows.Cast<DataRow>().Single()["HQty"]));
        }

        [Fact]
        public void IssueScansGoToTheBillsSourceLineOfTheirMaterial()
        {
            string s = "";
            long lID = NewID(), lMater = lID + 900000;
            TestDb.Rows("insert into KF_PonderationBillMain_Temp(HInterID,HBillType,HMaterID,HQtyMust,HSourceInterID,HSourceEntryID) values(@p0,'1205',@p1,9,77,2)", lID, lMater);
            TestDb.Rows("insert into Gy_BarCodeBill(HBarCode,HMaterID,HQty) values(@p0,@p1,4)", "SL" + lID, lMater);
            ClsKF_PonderationBillMain_Temp_Ctl oScan = new ClsKF_PonderationBillMain_Temp_Ctl();
            // The model names no material or source; AddNew_More is expected to fill them in from
            // the barcode and the bill's line of that material.
            oScan.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillType = "1205", HBarCode = "SL" + lID, HWhID = 8 };
            Assert.True(oScan.AddNew_More(ref s), s);
            // The test expects IsBarCode to answer false for the barcode just added, with these
            // arguments.
            Assert.False(oScan.IsBarCode("SL" + lID, lID, 0, "1205", 8, 0, 0, 0, false));
            // Adds 2 of the material without a barcode, through the shorter overload.
            Assert.True(oScan.AddNew_More_ChangGui(lID, lMater, "1205", 2.0, ref s), s);
            // 3 more of the barcode's batch line, then 7 off: the line goes
            Assert.True(oScan.AddNew_More_ChangGui(lID, lMater, 0, "", 8, 0, 0, 0, "", 77, 2, "SL" + lID, "1205", 3.0, ref s), s);
            // Takes 7 off the same source line after the 3 added on the line before.
            Assert.True(oScan.AddNew_Clear_ChangGui(lID, lMater, 0, "", 8, 0, 0, 0, "", 77, 2, "SL" + lID, "1205", 7.0, ref s), s);
            DataTable dt = TestDb.Rows("select HSourceInterID,HSourceEntryID,HQty from KF_PonderationBillMain_Temp where HInterID=@p0 and HQty<>0", lID);
            // Exactly one row with a quantity must remain, on source 77/2 with 2; this agrees with
            // 4 from the barcode, plus 2, plus 3, minus 7.
            Assert.Equal(new[] { "77/2/2" }, dt.Rows.Cast<DataRow>().Select(r => r[0] + "/" + r[1] + "/" + Convert.ToInt32(r[2])));
        }

        [Fact]
        public void StockCountListsTheBookStockAgainstTheCount()
        {
            string s = "";
            // The warehouse id is derived from the new ID, so its book stock holds only the row
            // seeded here.
            long lID = NewID(), lMater = lID + 900000, lWH = lID + 800000;
            TestDb.Rows("insert into Kf_ICInventory(HMaterID,HWHID,HSPID,HBatchNo,HQty) values(@p0,@p1,0,'',5)", lMater, lWH);
            ClsKF_PonderationBillMain_Temp_Ctl oScan = new ClsKF_PonderationBillMain_Temp_Ctl();
            // Starts a count bill of type 1215 for that warehouse.
            Assert.True(oScan.AddNew_CheckStock(lID, "C" + lID, "1215", lWH, 0, ref s), s);
            oScan.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillType = "1215", HMaterID = lMater, HQty = 3 };
            Assert.True(oScan.AddNew_Check(ref s), s);
            DataRow r = new ClsKF_PonderationBillMain_Temp_View().GetInfoByID_View_CheckStcok(lID, "1215", "").Tables[0].Rows.Cast<DataRow>().Single();
            // Book stock 5 against a count of 3; the difference is read as 3 − 5 = −2.
            Assert.Equal(new[] { 5, 3, -2 }, new[] { "HQtyMust", "HQty", "HDiffQty" }.Select(c => Convert.ToInt32(r[c])));
        }

        [Fact]
        public void ScannedQuantityIsHeldToTheStockHereAndInK3()
        {
            long lMater = NewID() + 900000;
            string sBar = "ST" + lMater;
            // The barcode holds 9 and local stock holds 5, so K3's 3 is the smallest limit and the
            // one that cuts.
            TestDb.Rows("insert into Gy_BarCodeBill(HBarCode,HMaterID,HBatchNo,HQty) values(@p0,@p1,'',9)", sBar, lMater);
            TestDb.Rows("insert into Kf_ICInventory(HMaterID,HWHID,HSPID,HBatchNo,HQty) values(@p0,8,0,'',5)", lMater);
            TestDb.K3("insert into ICInventory(FItemID,FStockID,FBatchNo,FQty) values(@p0,8,'',3)", lMater);
            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            // 4 is more than K3 holds (3): cut to 3; 2 fits both.
            double dRel = 0;
            Assert.False(oView.CheckQtyByBarCode(sBar, 8, 0, 0, "", "", 4, ref dRel));
            Assert.Equal(3, dRel);
            Assert.True(oView.CheckQtyByBarCode(sBar, 8, 0, 0, "", "", 2, ref dRel));
            // With no warehouse given, the one holding the material is found.
            long lWH = 0, lSP = 0;
            // With warehouse 0, the overload fills lWH with 8, where the material is held, and
            // cuts 4 to 3.
            Assert.False(oView.CheckQtyByBarCode(1, "1205", sBar, ref lWH, ref lSP, 4, ref dRel));
            Assert.Equal(new[] { 8L, 3L }, new[] { lWH, (long)dRel });
            // Only known barcodes are expected to pass the audit check; a suffix makes an unknown
            // one.
            Assert.True(oView.CheckQtyByBarCode_WHAndSP(1, sBar));
            // The audit screen holds it the same way.
            ClsKF_PonderationBillMain_Audit_Temp_View oAudit = new ClsKF_PonderationBillMain_Audit_Temp_View();
            Assert.False(oAudit.CheckQtyByBarCode(sBar, 8, 0, "", 4, ref dRel));
            Assert.Equal(3, dRel);
            Assert.True(oAudit.CheckInfoByBarCode_Audit(1, sBar));
            Assert.False(oAudit.CheckInfoByBarCode_Audit(1, sBar + "x"));
        }

        [Fact]
        public void K3DeliveryNoticeIsPutOnTheAuditAndOBDAREXScanLists()
        {
            string s = "";
            long lNotice = NewID(), lID = NewID();
            // A K3 delivery notice of tran type 83; its line orders 7 with 2 already out, leaving
            // 5.
            TestDb.K3("insert into SEOutStock (FInterID,FTranType,FBillNo) values (@p0,83,@p1)", lNotice, "DN" + lNotice);
            TestDb.K3("insert into SEOutStockEntry (FInterID,FEntryID,FItemID,FQty,FStockQty) values (@p0,1,5,7,2)", lNotice);
            ClsKF_PonderationBillMain_Audit_Temp_Ctl oAudit = new ClsKF_PonderationBillMain_Audit_Temp_Ctl();
            // A number matching no notice is refused with the same message text as the receipt
            // notice test.
            Assert.False(oAudit.AddNew_Source(lID, "A" + lID, "1205", "DN-none", "83", "0", ref s));
            Assert.Contains("较完整", s);
            // The three lists take the notice under lID, lID + 1 and lID + 2, each a bill of its
            // own.
            Assert.True(oAudit.AddNew_Source(lID, "A" + lID, "1205", "DN" + lNotice, "83", "0", ref s), s);
            Assert.True(oAudit.AddNew_Aduit_Source(lID + 1, "A" + lID, "1205", "DN" + lNotice, "83", "0", ref s), s);
            Assert.True(new ClsKF_PonderationBillMain_Temp_Ctl().AddNew_Source_OBDAREX(lID + 2, "A" + lID, "1205", "DN" + lNotice, "83", "0", ref s), s);
            // 5 of the line's 7 are left: to scan on the audit list, counted already when added directly, and on the scan list
            string sLine = "select HQtyMust,HQty from {0} where HInterID=@p0 and HSourceInterID=@p1 and HSourceEntryID=1";
            DataRow[] r = { TestDb.Rows(string.Format(sLine, "KF_PonderationBillMain_Audit_Temp"), lID, lNotice).Rows[0],
                TestDb.Rows(string.Format(sLine, "KF_PonderationBillMain_Audit_Temp"), lID + 1, lNotice).Rows[0],
                TestDb.Rows(string.Format(sLine, "KF_PonderationBillMain_Temp"), lID + 2, lNotice).Rows[0] };
            // Pairs of HQtyMust and HQty for the three rows in order: audit list (5, 0), direct
            // audit add (5, 5), scan list (5, 0).
            Assert.Equal(new[] { 5, 0, 5, 5, 5, 0 }, r.SelectMany(x => new[] { Convert.ToInt32(x[0]), Convert.ToInt32(x[1]) }));
        }

        [Fact]
        public void HandheldProductReceiptExecutesTheK3WorkOrder()
        {
            string s = "";
            long lICMO = NewID(), lMater = lICMO + 900000;
            // A K3 work order for 8 of the material, none received yet, status 1; the local order
            // below shares its ID and number.
            TestDb.K3("insert into ICMO (FInterID,FBillNo,FItemID,Fauxqty,FStockQty,Fstatus) values (@p0,@p1,@p2,8,0,1)", lICMO, "MO" + lICMO, lMater);
            TestDb.Rows("insert into Sc_ICMOBillMain(HInterID,HBillNo) values(@p0,@p1)", lICMO, "MO" + lICMO);
            ClsKf_ProductInBill oBill = new ClsKf_ProductInBill();
            long lID = Handheld(oBill, lMater, lICMO);
            Assert.True(oBill.AddBill_PDA(ref s), s);

            // 5 of 8 received: the work order stays open
            DataRow m = TestDb.K3("select FStockQty,FStatus from ICMO where FInterID=@p0", lICMO).Rows[0];
            // FStockQty 5 after 5 of 8 received, and FStatus still 1.
            Assert.Equal(new[] { 5, 1 }, new[] { Convert.ToInt32(m[0]), Convert.ToInt32(m[1]) });
            Assert.Equal(5, Convert.ToInt32(TestDb.Rows("select HRelationQty from Sc_ICMOBillMain where HInterID=@p0", lICMO).Rows[0][0]));
            // The K3 entry names the work order as its source with type 85.
            Assert.Equal(85, Convert.ToInt32(TestDb.K3("select FSourceTranType from ICStockBillEntry where FInterID=@p0", Convert.ToInt64(K3Bill(lID)["FInterID"])).Rows[0][0]));
        }

        [Fact]
        public void FailedOrRefusedK3HandOnLeavesNeitherBill()
        {
            string s = "";
            // The K3 server out of reach: the receipt's save throws and is rolled back, local relation too.
            long lNotice = NewID();
            // A local notice line of 5, to check that the failed save leaves its HRelationQty at
            // 0.
            TestDb.Rows("insert into Cg_POInStockBillSub(HInterID,HEntryID,HQty) values(@p0,1,5)", lNotice);
            ClsKf_POStockInBill oIn = new ClsKf_POStockInBill();
            long lIn = Handheld(oIn, lNotice + 900000, lNotice);
            // Points the foreign server k3 at another database name so that the hand-on fails. The
            // finally restores the name, formed from the current database plus "_k3", even when
            // the assertion fails, so later tests reach K3 again.
            TestDb.Rows("alter server k3 options (set dbname 'k3_out_of_reach')");
            // ThrowsAny passes on any exception type, derived ones included.
            try { Assert.ThrowsAny<Exception>(() => oIn.AddBill_PDA(ref s)); }
            finally { TestDb.Rows("alter server k3 options (set dbname '" + TestDb.Rows("select current_database()").Rows[0][0] + "_k3')"); }
            // Neither the local header nor the relation raised by the receipt survives the failed
            // save.
            Assert.Empty(TestDb.Rows("select 1 from Kf_ICStockBillMain where HInterID=@p0", lIn).Rows);
            Assert.Equal(0, Convert.ToInt32(TestDb.Rows("select HRelationQty from Cg_POInStockBillSub where HInterID=@p0", lNotice).Rows[0][0]));

            // Stock of the issued material already short here: the issue is refused after the hand-on,
            // and the K3 bill goes with the local one.
            ClsKf_SellOutBill oOut = new ClsKf_SellOutBill();
            long lMater = NewID() + 900000;
            // Local stock of −1 in warehouse 8, so an issue of 5 would take it further below zero.
            TestDb.Rows("insert into Kf_ICInventory(HMaterID,HWHID,HBatchNo,HQty) values(@p0,8,'',-1)", lMater);
            long lOut = Handheld(oOut, lMater, 0);
            // The save returns false rather than throwing, and its message must contain the text
            // checked on the next line.
            Assert.False(oOut.AddBill_PDA(ref s));
            Assert.Contains("负库存", s);
            Assert.Empty(TestDb.Rows("select 1 from Kf_ICStockBillMain where HInterID=@p0", lOut).Rows);
            // The K3 bill with the local number "HK" + lOut is gone too.
            Assert.Empty(TestDb.K3("select 1 from ICStockBill where FBillNo=@p0", "HK" + lOut).Rows);
        }
    }
}

/*
 * Exercises the weighing-scan tables and the box-change slip. Scans are recorded through
 * ClsKF_PonderationBillMain_Temp_Ctl or its audit counterpart and read back through the matching
 * View classes. The tests cover the limits a scan is held to: the source line's wanted qty,
 * first-in-first-out batches, the smaller of local and K3 stock, and customer numbers.
 * NoticeAndStock seeds the K3 database through TestDb.K3 and the local one through TestDb.Run.
 * Test IDs are taken from ClsPub.CreateBillID and offset by 6000000.
 */
using System;
using System.Data;
using System.Linq;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 5: weighing and box change.
    public class WeighingTests
    {
        // A K3 delivery notice SO<id> of customer <id> wanting 10 of material <id>, and that material in
        // warehouse <id>: batch A (older, place 1, barcode OA<id> of 10) and batch B (place 2, barcode NB<id> of 10).
        static long NoticeAndStock()
        {
            string s = "";
            // A single value serves as the notice ID, customer, material and warehouse, so every
            // row the test seeds can be found by it.
            long lID = ClsPub.CreateBillID("WeighingTests", ref s) + 6000000;
            // The SQL concatenation gives the notice number "SO" plus the ID. Type 83 is the
            // source type later tests pass as "83".
            TestDb.K3("insert into SEOutStock(FInterID,FTranType,FBillNo,FCustID) values(@p0,83,'SO' || @p0,@p0)", lID);
            TestDb.K3("insert into SEOutStockEntry(FInterID,FEntryID,FItemID,FQty) values(@p0,1,@p0,10)", lID);
            // Places 1 and 2 hold 10 each of batches A and B, 20 in all.
            TestDb.Run("insert into Kf_ICInventory(HMaterID,HWHID,HSPID,HBatchNo,HQty) values(@p0,@p0,1,'A',10),(@p0,@p0,2,'B',10)", lID);
            // One barcode of 10 per batch: OA for batch A and NB for batch B.
            TestDb.Run("insert into Gy_BarCodeBill(HBarCode,HMaterID,HBatchNo,HQty) values('OA' || @p0,@p0,'A',10),('NB' || @p0,@p0,'B',10)", lID);
            return lID;
        }

        [Fact]
        public void EveryBillSavesAndLoads()
        {
            // Hands whatever Sweep.Bills reports for the weighing job to Sweep.Check.
            Sweep.Check(Sweep.Bills(Jobs.Weighing));
        }

        [Fact]
        public void BoxChangeSlipIsModified()
        {
            string s = "";
            ClsKF_ChangeBoxBill oBill = new ClsKF_ChangeBoxBill();
            oBill.omodel.HBillNo = "CB-1";
            oBill.omodel.HDate = DateTime.Today;
            oBill.omodel.HPlanQty = 40;
            // AddBill assigns HInterID on the model, and the test reads it back for the modify.
            Assert.True(oBill.AddBill(ref s), s);
            long lID = oBill.omodel.HInterID;

            oBill.omodel.HBillNo = "CB-2";
            oBill.omodel.HBatchNo = "B7";
            oBill.omodel.HPlanQty = 36;
            Assert.True(oBill.ModifyBill(lID, ref s), s);
            ClsKF_ChangeBoxBill oLoad = new ClsKF_ChangeBoxBill();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            // HPlanQty is compared as 36.0 because the boxed values in the arrays must match in
            // type as well as value.
            Assert.Equal(new object[] { "CB-2", "B7", 36.0, DateTime.Today }, new object[] { oLoad.omodel.HBillNo, oLoad.omodel.HBatchNo, oLoad.omodel.HPlanQty, oLoad.omodel.HDate });
            Assert.True(oLoad.DeleteBill(lID, ref s), s);
        }

        [Fact]
        public void ScansAgainstASourceLineStopAtItsQuantity()
        {
            string s = "";
            long lID = ClsPub.CreateBillID("WeighingTests", ref s) + 6000000;
            // A barcode of 10 that no bill has scanned yet.
            TestDb.Run("insert into Gy_BarCodeBill(HBarCode,HBarCodeType,HQty) values('WB' || @p0,'批次条码',10)", lID);

            // The source line: 10 wanted, nothing scanned.
            ClsKF_PonderationBillMain_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Temp_Ctl();
            oCtl.oModel.HInterID = lID; oCtl.oModel.HBillType = "1201"; oCtl.oModel.HMaterID = 12;
            oCtl.oModel.HSourceInterID = 500; oCtl.oModel.HSourceEntryID = 1; oCtl.oModel.HQtyMust = 10;
            // The source line is registered with 10 wanted and no barcode before anything is
            // scanned against it.
            Assert.True(oCtl.AddNew_Source(ref s), s);

            // A scan of 6, then a scan with no quantity takes the 4 left, then a third is refused.
            string sBarCode = "WB" + lID;
            double dLeft = 0;
            Assert.True(oCtl.IsBarCode(sBarCode, lID, "1201"));
            Assert.True(oCtl.IsBarCode(sBarCode, lID, 0, "1201"));
            // All three IsBarCode overloads accept the unscanned code; the ref overload also
            // reports the 10 left on it.
            Assert.True(oCtl.IsBarCode(sBarCode, "1201", false, ref dLeft, ref s), s);
            Assert.Equal(10, dLeft);
            oCtl.oModel.HBarCode = sBarCode;
            oCtl.oModel.HQtyMust = 10;
            Assert.True(oCtl.AddNew_Source(6, ref s), s);
            // Once scanned onto this bill and type, the code no longer passes this overload.
            Assert.False(oCtl.IsBarCode(sBarCode, lID, "1201"));
            oCtl.oModel.HQtyMust = 10;
            // A quantity of 0 takes what is left of the 10 wanted: 10 - 6 = 4.
            Assert.True(oCtl.AddNew_Source(0, ref s), s);
            Assert.Equal(4, oCtl.oModel.HQty);
            oCtl.oModel.HQtyMust = 10;
            // Nothing is left, so a third scan is refused.
            Assert.False(oCtl.AddNew_Source(0, ref s));
            Assert.Contains("不能大于", s);
            Assert.False(oCtl.IsBarCode(sBarCode, lID, 0, "1201"));
            // The ref overload now rejects the code because it has been scanned.
            Assert.False(oCtl.IsBarCode(sBarCode, "1201", false, ref dLeft, ref s));
            Assert.Contains("已被其他单据扫描", s);

            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            DataRow r = oView.GetInfoByID_View_Sum(lID, "1201", "").Tables[0].Rows[0];
            // The sum row shows 10 wanted and 6 + 4 = 10 scanned.
            Assert.Equal(new[] { 10.0, 10.0 }, new[] { Convert.ToDouble(r["HQtyMust"]), Convert.ToDouble(r["HQty"]) });
            // Three rows: the source line plus the two scans.
            Assert.Equal(3, oView.GetInfoByID_View(lID, "1201", "").Tables[0].Rows.Count);
            DataTable tScans = oView.GetInfoByIDDetails_View(lID, "1201", "").Tables[0];
            // The detail rows come back as 4, then 6.
            Assert.Equal(new[] { 4.0, 6.0 }, tScans.Rows.Cast<DataRow>().Select(x => Convert.ToDouble(x["HQty"])));
            Assert.True(oView.GetInfoByNumber(sBarCode));
            // Looking the barcode up finds the source line's ID, 500.
            Assert.Equal(500, oView.omodel.HSourceInterID);

            // Deleting the barcode's scans makes it scannable again. Deleting by ID clears the
            // rest, after which the view returns null.
            Assert.True(oCtl.DeleteByBarCode(lID, sBarCode, "1201"));
            Assert.True(oCtl.IsBarCode(sBarCode, lID, "1201"));
            Assert.True(oCtl.DeleteByInterID(lID, "1201"));
            Assert.Null(oView.GetInfoByID_View(lID, "1201", ""));
        }

        [Fact]
        public void StockCountScanTakesATypedQuantity()
        {
            string s = "";
            long lID = ClsPub.CreateBillID("WeighingTests", ref s) + 6000000;
            // The line is seeded directly with 10 wanted and 0 scanned, under type 1215.
            TestDb.Run("insert into KF_PonderationBillMain_Temp(HInterID,HBillType,HMaterID,HQty,HQtyMust,HSourceInterID,HSourceEntryID) values(@p0,'1215',@p0,0,10,@p0,1)", lID);
            ClsKF_PonderationBillMain_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Temp_Ctl();
            oCtl.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillType = "1215", HMaterID = lID };
            // AddNew_CheckAdd records the typed 4, so the scanned sum for the ID becomes 4.
            Assert.True(oCtl.AddNew_CheckAdd(4, ref s), s);
            Assert.Equal(4, Convert.ToInt32(TestDb.Value("select sum(HQty) from KF_PonderationBillMain_Temp where HInterID=@p0", lID)));
        }

        [Fact]
        public void ScannedQuantityIsHeldToTheSmallerStock()
        {
            string s = "";
            long lID = ClsPub.CreateBillID("WeighingTests", ref s) + 6000000;
            // In warehouse <id>: barcode SL<id> with 3 here and 5 in K3, barcode SK<id> with 5 here and 3 in K3.
            TestDb.Run("insert into Gy_BarCodeBill(HBarCode,HMaterID,HBatchNo,HQty) values('SL' || @p0,@p0,'',9),('SK' || @p0,@p1,'',9)", lID, lID + 1);
            TestDb.Run("insert into Kf_ICInventory(HMaterID,HWHID,HSPID,HBatchNo,HQty) values(@p0,@p0,0,'',3),(@p1,@p0,0,'',5)", lID, lID + 1);
            // SL has 3 locally and 5 in K3; SK has 5 locally and 3 in K3.
            TestDb.K3("insert into ICInventory(FItemID,FStockID,FBatchNo,FQty) values(@p0,@p0,'',5),(@p1,@p0,'',3)", lID, lID + 1);
            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            ClsKF_PonderationBillMain_Audit_Temp_View oAudit = new ClsKF_PonderationBillMain_Audit_Temp_View();
            // Formats the four checks (two overloads on each of the two views) as result/allowed
            // qty, separated by spaces.
            Func<string, double, string> check = (sBar, dQty) =>
            {
                double a = 0, b = 0, c = 0, d = 0;
                long lWH = lID, lSP = 0, lWH2 = lID, lSP2 = 0;
                return oView.CheckQtyByBarCode(sBar, lID, 0, 0, "", "", dQty, ref a) + "/" + a + " " + oView.CheckQtyByBarCode(1, "1205", sBar, ref lWH, ref lSP, dQty, ref b) + "/" + b
                    + " " + oAudit.CheckQtyByBarCode(sBar, lID, 0, "", dQty, ref c) + "/" + c + " " + oAudit.CheckQtyByBarCode(1, "1205", sBar, ref lWH2, ref lSP2, dQty, ref d) + "/" + d;
            };
            // Over both: cut to the smaller; equal to one and over the other: cut to the other; equal to the smaller: taken.
            Assert.Equal("False/3 False/3 False/3 False/3", check("SL" + lID, 6));
            Assert.Equal("False/3 False/3 False/3 False/3", check("SK" + lID, 5));
            Assert.Equal("True/3 True/3 True/3 True/3", check("SK" + lID, 3));
        }

        [Fact]
        public void AuditScansStopAtTheSourceQuantityAndAuditedBillsAreKnown()
        {
            string s = "";
            long lID = ClsPub.CreateBillID("WeighingTests", ref s) + 6000000;
            ClsKF_PonderationBillMain_Audit_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Audit_Temp_Ctl();
            oCtl.oModel.HInterID = lID; oCtl.oModel.HBillType = "1202"; oCtl.oModel.HMaterID = 12;
            // No source line is registered first here; the audit control scans against source ID +
            // 700000, entry 1, directly.
            oCtl.oModel.HSourceInterID = lID + 700000; oCtl.oModel.HSourceEntryID = 1;
            oCtl.oModel.HBarCode = "AB" + lID;
            Assert.True(oCtl.IsBarCode(oCtl.oModel.HBarCode, lID, "1202"));
            oCtl.oModel.HQtyMust = 5;
            // 0 takes the whole 5 wanted.
            Assert.True(oCtl.AddNew_Source(0, ref s), s);
            Assert.Equal(5, oCtl.oModel.HQty);
            Assert.False(oCtl.IsBarCode(oCtl.oModel.HBarCode, lID, "1202"));
            oCtl.oModel.HQtyMust = 5;
            // The 5 are used up, so 2 more is refused.
            Assert.False(oCtl.AddNew_Source(2, ref s));
            Assert.Contains("不能大于", s);

            ClsKF_PonderationBillMain_Audit_Temp_View oView = new ClsKF_PonderationBillMain_Audit_Temp_View();
            Assert.Equal(5, Convert.ToDouble(oView.GetInfoByID_View_Sum(lID, "1202", "").Tables[0].Rows[0]["HQty"]));
            Assert.True(oView.GetInfoByNumber(oCtl.oModel.HBarCode));

            // A bill with rows in the audit table counts as audited.
            Assert.True(oCtl.IsAuditBill(lID, "1202"));
            TestDb.Run("insert into Kf_ICStockBillSub_Audit_WMS(HInterID,HBillType) values(@p0,'1202')", lID);
            Assert.False(oCtl.IsAuditBill(lID, "1202"));

            // DeleteBillList clears the bill's audit scans, so the view returns null.
            Assert.True(oCtl.DeleteBillList(lID));
            Assert.Null(oView.GetInfoByID_View(lID, "1202", ""));
        }

        [Fact]
        public void FifoScanTakesTheOlderBatchFirst()
        {
            string s = "";
            long lID = NoticeAndStock();
            ClsKF_PonderationBillMain_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Temp_Ctl();
            // An unknown notice number is refused, with the message text asserted.
            Assert.False(oCtl.AddNew_Source_FIFO(lID, "F" + lID, "24", "NoSuchNotice", "83", lID, "0", ref s));
            Assert.Contains("较完整", s);
            // The notice's line is listed for FIFO under bill type 24 and warehouse ID.
            Assert.True(oCtl.AddNew_Source_FIFO(lID, "F" + lID, "24", "SO" + lID, "83", lID, "0", ref s), s);

            // The 10 wanted are all in the older batch: the newer one's barcode is refused, the older one's
            // is taken from its place, cut to the 10 listed.
            oCtl.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillNo = "F" + lID, HBillType = "24", HMaterID = lID, HBarCode = "NB" + lID, HBatchNo = "B", HQty = 10 };
            // Batch B is newer, and the 10 wanted fit in batch A, so B's barcode is refused.
            Assert.False(oCtl.AddNew_FIFO(ref s));
            Assert.Contains("先进先出", s);
            oCtl.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillNo = "F" + lID, HBillType = "24", HMaterID = lID, HBarCode = "OA" + lID, HBatchNo = "A", HQty = 12 };
            // The OA scan of 12 is cut to the 10 listed; warehouse ID and place 1 are filled in
            // from the stock row.
            Assert.True(oCtl.AddNew_FIFO(ref s), s);
            Assert.Equal(new[] { 10.0, lID, 1 }, new[] { oCtl.oModel.HQty, oCtl.oModel.HWhID, oCtl.oModel.HStockPlaceID });

            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            DataRow r = oView.GetInfoByID_View_Sub_FIFO(lID, "24", "").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "OA" + lID, 10.0 }, new object[] { r["HBarCode"], Convert.ToDouble(r["HScanQty"]) });
            // The temp scans match the FIFO list, and the stock check passes.
            Assert.True(oView.CheckICInventory_FIFO_Tmp(lID, "24", ref s), s);
            Assert.True(oCtl.IsCheckStock_ICInventory(lID));

            // With the list struck off, the scan no longer follows one.
            Assert.True(oCtl.DeleteFIFOByInterID(lID, "24"));
            // Once the list is deleted, the check fails and names the scanned barcode.
            Assert.False(oView.CheckICInventory_FIFO_Tmp(lID, "24", ref s));
            Assert.Contains("OA" + lID, s);
        }

        [Fact]
        public void BarcodeStockIsListedByMaterialAndPlace()
        {
            long lID = NoticeAndStock();
            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            DataRow m = oView.GetMaterByBarCode_View(" and HMaterID=" + lID).Tables[0].Rows.Cast<DataRow>().Single();
            // Material ID has 2 barcodes totalling 10 + 10 = 20.
            Assert.Equal(new[] { 2.0, 20.0 }, new[] { Convert.ToDouble(m["HBarCodeCount"]), Convert.ToDouble(m["HQty"]) });
            DataTable tCodes = oView.GetICInventoryByBarCode_View(" and HMaterID=" + lID).Tables[0];
            // The rows come back as OA at place 1, then NB at place 2.
            Assert.Equal(new[] { "OA" + lID + "/1", "NB" + lID + "/2" }, tCodes.Rows.Cast<DataRow>().Select(x => x["HBarCode"] + "/" + x["HSPID"]));
            // Filtering on warehouse and place 2 gives batch B's 10.
            DataRow p = oView.GetICInventoryByBarCodeSP_View(" and HWHID=" + lID + " and HSPID=2").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(10, Convert.ToDouble(p["HQty"]));
            Assert.Equal("B", oView.GetMaterByBarCodeSP_View(" and HWHID=" + lID + " and HSPID=2").Tables[0].Rows[0]["HBatchNo"]);

            // Stock gone from place 1 takes its barcode off the lists.
            TestDb.Run("update Kf_ICInventory set HQty=0 where HMaterID=@p0 and HSPID=1", lID);
            Assert.Equal("NB" + lID, oView.GetICInventoryByBarCode_View(" and HMaterID=" + lID).Tables[0].Rows.Cast<DataRow>().Single()["HBarCode"]);
        }

        [Fact]
        public void BarcodeStockListIsFilteredOnText()
        {
            long lID = NoticeAndStock();
            // The filter text is appended to each view's condition as given.
            string sWhere = " and HBarCode='NB" + lID + "'";
            DataRow[] r = { new ClsKF_PonderationBillMain_Temp_View().GetICInventoryByBarCode_View(sWhere).Tables[0].Rows.Cast<DataRow>().Single(),
                new ClsKF_PonderationBillMain_Audit_Temp_View().GetICInventoryByBarCode_View(sWhere).Tables[0].Rows.Cast<DataRow>().Single() };
            // Both the scan view and the audit view report batch B at place 2 for NB.
            Assert.Equal(new[] { "B/2", "B/2" }, r.Select(x => x["HBatchNo"] + "/" + x["HSPID"]));
        }

        [Fact]
        public void ChangeBoxAndComplementSourcesGoOnTheScanList()
        {
            string s = "";
            long lID = NoticeAndStock();
            ClsKF_PonderationBillMain_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Temp_Ctl();
            // An unknown notice is refused; a known one goes on the type-30 list with relation ID
            // + 1, bill number CB plus the ID, and maker "me".
            Assert.False(oCtl.AddNew_Source_ChangeBox(lID, "C" + lID, "30", "NoSuchNotice", "83", "0", lID + 1, "CB" + lID, "me", ref s));
            Assert.True(oCtl.AddNew_Source_ChangeBox(lID, "C" + lID, "30", "SO" + lID, "83", "0", lID + 1, "CB" + lID, "me", ref s), s);
            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            DataRow b = oView.GetKf_PonderationBillMain_TempList_ChangeBox("30", " and HInterID=" + lID).Tables[0].Rows.Cast<DataRow>().Single();
            // The 10 wanted come from the notice line.
            Assert.Equal(new object[] { 10.0, lID + 1, "CB" + lID, "me" }, new object[] { Convert.ToDouble(b["HQtyMust"]), Convert.ToInt64(b["HRelationInterID"]), b["HRelationBillNo"], b["HMaker"] });

            // A production BOM of an order for 100 (plan mode 14036) wanting 50: a complement issue for 4 more
            // wants 2; not in another plan mode, and once only.
            TestDb.K3("insert into ICMO(FInterID,FPlanMode,Fauxqty) values(@p0,14036,100)", lID);
            TestDb.K3("insert into PPBOM(FInterID,FTranType,FBillNo,FICMOInterID) values(@p0,88,'PB' || @p0,@p0)", lID);
            TestDb.K3("insert into PPBOMEntry(FInterID,FEntryID,FItemID,FQtyMust) values(@p0,1,@p0,50)", lID);
            // Plan mode 14035 does not match the order's 14036, so the issue is refused with the
            // plan-mode message.
            Assert.False(oCtl.AddNew_Source_MateOut(lID + 2, "M" + lID, "25", "PB" + lID, "88", "0", "me", 4, 14035, ref s));
            Assert.Contains("计划模式", s);
            Assert.True(oCtl.AddNew_Source_MateOut(lID + 2, "M" + lID, "25", "PB" + lID, "88", "0", "me", 4, 14036, ref s), s);
            Assert.Equal(2, Convert.ToDouble(oView.GetKf_PonderationBillMain_TempList("25", " and HInterID=" + (lID + 2)).Tables[0].Rows[0]["HQtyMust"]));
            // The same source for the same ID is refused a second time, as already linked.
            Assert.False(oCtl.AddNew_Source_MateOut(lID + 2, "M" + lID, "25", "PB" + lID, "88", "0", "me", 4, 14036, ref s));
            Assert.Contains("已经被关联", s);
        }

        [Fact]
        public void BarcodesAreCheckedAgainstTheCustomersNumber()
        {
            string s = "";
            long lID = NoticeAndStock();
            // Customer ID's number for material ID is "CP" plus the ID.
            TestDb.Run("insert into Gy_CusNumberRelation(HCusID,HMaterID,HCusRelationNumber) values(@p0,@p0,'CP' || @p0)", lID);
            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            // The check passes only when customer, customer number and barcode all match; another
            // customer or number fails.
            Assert.True(oView.CheakBarCodeAndCP(lID, "CP" + lID, "OA" + lID, ref s), s);
            Assert.False(oView.CheakBarCodeAndCP(lID + 1, "CP" + lID, "OA" + lID, ref s));
            Assert.False(oView.CheakBarCodeAndCP(lID, "CP0", "OA" + lID, ref s));

            // A barcode scanned against the notice shows the notice's customer.
            ClsKF_PonderationBillMain_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Temp_Ctl();
            // The notice is loaded under type 1203, and the OA barcode is then added at warehouse
            // ID, place 1.
            Assert.True(oCtl.AddNew_Source_OBDAREX(lID, "S" + lID, "1203", "SO" + lID, "83", "0", ref s), s);
            oCtl.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillNo = "S" + lID, HBillType = "1203", HBarCode = "OA" + lID, HWhID = lID, HStockPlaceID = 1 };
            Assert.True(oCtl.AddNew_More(ref s), s);
            // The customer shown for the scan is the notice's FCustID, the ID itself.
            Assert.Equal(lID, Convert.ToInt64(oView.GetCusAndBarCodeByID_View(lID, "").Tables[0].Rows.Cast<DataRow>().Single()["HCusID"]));
        }
    }
}

/*
 * Exercises the warehouse bill classes against a test database. Each test seeds rows straight into
 * the tables through TestDb, drives a bill object's save, delete, audit, split or handheld-save
 * methods, then reads the tables back to check quantities. StockBill and VirtualBill stand in for
 * a bill form by writing a header and one line directly, with IDs taken from ClsPub.CreateBillID
 * through NewID. Tests that post stock derive a material ID of their own by adding 900000 to a
 * fresh ID, so inventory sums only see rows the test wrote. Error text comes back through a ref
 * string that each assert passes on as its failure message.
 */
using System;
using System.Data;
using System.Linq;
using DBUtility;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 4: warehouse bills.
    public class WarehouseTests
    {
        /// <summary>
        /// Returns a fresh ID from ClsPub.CreateBillID under this class's key; the message the call
        /// fills in is thrown away.
        /// </summary>
        static long NewID()
        {
            string s = "";
            return ClsPub.CreateBillID("WarehouseTests", ref s);
        }

        static double Qty(string sSql, params object[] values)
        {
            return Convert.ToDouble(TestDb.Rows(sSql, values).Rows[0][0]);
        }

        // A stock bill as its form leaves it in the tables: a header and one line of qty 4 drawn from
        // the source line (lSrc, 1).
        static long StockBill(ClsXt_BaseBill oBill, string sSourceType, long lSrc)
        {
            long lID = NewID();
            // The header takes the bill type from the bill object, so the class's own queries find
            // it. Its number is "WH" plus the ID, the number that
            // BillNumberIsTakenWithinItsTypeOnly looks up.
            TestDb.Rows("insert into Kf_ICStockBillMain(HInterID,HBillType,HBillNo,HMainSourceBillType) values(@p0,@p1,@p2,@p3)",
                lID, oBill.BillType, "WH" + lID, sSourceType);
            // The line is fixed at entry 1 against source entry 1, with qty 4, material 7 and
            // warehouse 8. Tests that need another material, batch or warehouse update this line
            // afterwards.
            TestDb.Rows("insert into Kf_ICStockBillSub(HInterID,HEntryID,HSourceInterID,HSourceEntryID,HQty,HMaterID,HWHID) values(@p0,1,@p1,1,4,7,8)", lID, lSrc);
            return lID;
        }

        [Fact]
        public void EveryBillSavesAndLoads()
        {
            // Hands whatever Sweep.Bills reports for the warehouse job to Sweep.Check, which fails
            // on a non-empty list.
            Sweep.Check(Sweep.Bills(Jobs.Warehouse));
        }

        [Fact]
        public void BuildingRecordsSaveAndLoad()
        {
            // ClsGy_Building_Ctl (in the warehouse's Kf_ProcInOutBillBusinessLogicEx.cs); renumbering runs h_p_Gy_UpdateNumber.
            Sweep.Check(Sweep.BaseData(Jobs.Warehouse));
        }

        /// <summary>
        /// Each row pairs a stock bill class with the source type written into its header and the
        /// table holding the source line. Some receipt and issue classes appear with both of their
        /// source types.
        /// </summary>
        [Theory]
        [InlineData("ClsKf_POStockInBill", "收料通知单", "Cg_POInStockBillSub")]
        [InlineData("ClsKf_POStockInBill", "退料通知单", "Cg_POInStockBillSub")]
        [InlineData("ClsKf_POStockInBackBill", "退料通知单", "Cg_POInStockBillSub")]
        [InlineData("ClsKf_SellOutBill", "发货通知单", "Xs_SeOutStockBillSub")]
        [InlineData("ClsKf_SellOutBill", "退货通知单", "Xs_SeOutStockBackBillSub")]
        [InlineData("ClsKf_SellOutBackBill", "退货通知单", "Xs_SeOutStockBackBillSub")]
        public void SavingAndDeletingKeepTheSourceRelationQty(string sClass, string sSourceType, string sSourceTable)
        {
            string s = "";
            long lSrc = NewID();
            // The source line wants 10 and already has 1 booked against it, so the test can tell
            // an added quantity from a reset.
            TestDb.Rows("insert into " + sSourceTable + "(HInterID,HEntryID,HQty,HRelationQty) values(@p0,1,10,1)", lSrc);
            string sSrcQty = "select HRelationQty from " + sSourceTable + " where HInterID=@p0 and HEntryID=1";

            ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(sClass));
            long lID = StockBill(oBill, sSourceType, lSrc);
            // AddNewRelation reads the source type from the bill's model, not from the header row,
            // so it is set there as well. The model is reached by name through Sweep because the
            // bill is typed as ClsXt_BaseBill here.
            Sweep.Set(Sweep.Get(oBill, "omodel"), "HMainSourceBillType", sSourceType);
            oBill.AddNewRelation(ref s, lID);
            // Adding the relation books the line's 4 onto the source: 1 + 4 = 5.
            Assert.Equal(5, Qty(sSrcQty, lSrc));

            // A fresh instance loads the bill before deleting it, so the delete works from what is
            // stored rather than from the object that made the relation.
            ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(sClass));
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.True(oLoad.DeleteBill(lID, ref s), s);
            // Deleting takes the 4 back off (5 - 4 = 1) and removes the bill's lines.
            Assert.Equal(1, Qty(sSrcQty, lSrc));
            Assert.Equal(0, TestDb.Rows("select HInterID from Kf_ICStockBillSub where HInterID=@p0", lID).Rows.Count);
        }

        [Fact]
        public void DeletingOutsourcedProcessBillsGivesBackTheirSourceQty()
        {
            string s = "";
            // A process report line, an issue (1233) of 4 against it, and a receipt (1232) of 4 against the issue.
            long lReport = NewID();
            TestDb.Rows("insert into Sc_ProcessReportSub(HInterID,HEntryID,HQty,HRelationQty) values(@p0,1,10,4)", lReport);
            ClsKf_EntrustProcOutBill oOut = new ClsKf_EntrustProcOutBill();
            long lOut = StockBill(oOut, "", lReport);
            // StockBill writes no relation qty, so the issue line is given 4 by hand, as if the
            // receipt's 4 were already booked against it.
            TestDb.Rows("update Kf_ICStockBillSub set HRelationQty=4 where HInterID=@p0", lOut);
            ClsKf_EntrustProcInBill oIn = new ClsKf_EntrustProcInBill();
            long lIn = StockBill(oIn, "", lOut);

            // The receipt is deleted first, so the issue is deleted only once nothing is drawn
            // against it. Its 4 go back to the issue line: 4 - 4 = 0.
            Assert.True(oIn.DeleteBill(lIn, ref s), s);
            Assert.Equal(0, Qty("select HRelationQty from Kf_ICStockBillSub where HInterID=@p0", lOut));
            // The issue then gives its 4 back to the report line: 4 - 4 = 0. Both headers are gone
            // afterwards.
            Assert.True(oOut.DeleteBill(lOut, ref s), s);
            Assert.Equal(0, Qty("select HRelationQty from Sc_ProcessReportSub where HInterID=@p0", lReport));
            Assert.Equal(0, TestDb.Rows("select HInterID from Kf_ICStockBillMain where HInterID in (@p0,@p1)", lIn, lOut).Rows.Count);
        }

        [Fact]
        public void AuditPostsStockAndNeverLeavesItShort()
        {
            string s = "", sQty = "";
            long lMater = NewID() + 900000;
            // 3 of batch B1 on hand in warehouse 8.
            TestDb.Rows("insert into Kf_ICInventory(HMaterID,HWHID,HBatchNo,HQty) values(@p0,8,'B1',3)", lMater);

            // Auditing (2) a stock-out of 4 against 3 on hand is refused and posts nothing; with 5 on hand it
            // posts, leaving 1; unauditing (1) gives the 4 back.
            string sStock = "select sum(HQty) from Kf_ICInventory where HMaterID=@p0 and HWHID=@p1";
            ClsKf_SellOutBill oOut = new ClsKf_SellOutBill();
            long lID = StockBill(oOut, "", 0);
            // The line is pointed at this material and batch B1; its qty of 4 and warehouse 8 come
            // from StockBill.
            TestDb.Rows("update Kf_ICStockBillSub set HMaterID=@p1,HBatchNo='B1' where HInterID=@p0", lID, lMater);
            // Mode 2 audits a stock bill here and mode 1 unaudits it. The refusal must leave the 3
            // untouched.
            Assert.False(oOut.CheckKF(lID, 2, ref s));
            Assert.Contains("库存不足", s);
            Assert.Equal(3, Qty(sStock, lMater, 8));
            // A second row of 2 raises the on-hand sum to 5. The stock query sums every row of the
            // material and warehouse, whatever the batch.
            TestDb.Rows("insert into Kf_ICInventory(HMaterID,HWHID,HBatchNo,HQty) values(@p0,8,'B1',2)", lMater);
            // Auditing now posts the issue: 5 - 4 = 1. Unauditing gives it back: 1 + 4 = 5.
            Assert.True(oOut.CheckKF(lID, 2, ref s), s);
            Assert.Equal(1, Qty(sStock, lMater, 8));
            Assert.True(oOut.CheckKF(lID, 1, ref s), s);
            Assert.Equal(5, Qty(sStock, lMater, 8));
            Assert.True(oOut.DeleteBill(lID, ref s), s);

            // A move of 4 from warehouse 8 to 9; a receipt of 4 into 8.
            ClsKf_MoveStockBill oMove = new ClsKf_MoveStockBill();
            lID = StockBill(oMove, "", 0);
            // HSCWHID is the warehouse the move takes from (8) and HWHID the one it puts into (9).
            TestDb.Rows("update Kf_ICStockBillSub set HMaterID=@p1,HBatchNo='B1',HSCWHID=8,HWHID=9 where HInterID=@p0", lID, lMater);
            Assert.True(oMove.CheckKF(lID, 2, ref s), s);
            // Warehouse 8 drops from 5 to 1 and warehouse 9 gets the 4.
            Assert.Equal(new[] { 1.0, 4.0 }, new[] { Qty(sStock, lMater, 8), Qty(sStock, lMater, 9) });
            ClsKf_OtherInBill oIn = new ClsKf_OtherInBill();
            lID = StockBill(oIn, "", 0);
            TestDb.Rows("update Kf_ICStockBillSub set HMaterID=@p1,HBatchNo='B1' where HInterID=@p0", lID, lMater);
            // The receipt of 4 into warehouse 8 brings it back to 1 + 4 = 5, the figure checked
            // next.
            Assert.True(oIn.CheckKF(lID, 2, ref s), s);

            // Get_ICInventoryQty hands the on-hand qty back as text in sQty, hence the conversion.
            Assert.True(new ClsKf_CheckStockBill().Get_ICInventoryQty(lMater, 8, ref sQty, ref s));
            Assert.Equal(5, Convert.ToDouble(sQty));
            // Several bill classes answer CheckStockQty the same way: true for a material,
            // warehouse and batch that hold stock, and false for batch B2 or warehouse 7, which
            // hold none.
            Assert.True(new ClsKf_SellOutBill().CheckStockQty(lMater, 8, "B1"));
            Assert.True(new ClsKf_ProductInBill().CheckStockQty(lMater, 8, "B1"));
            Assert.True(new ClsKf_AuxProductInBill().CheckStockQty(lMater, 8, "B1"));
            Assert.False(new ClsKf_MoveStockBill().CheckStockQty(lMater, 8, "B2"));
            Assert.False(new ClsKf_MoveStockBill().CheckStockQty(lMater, 7, "B1"));
        }

        [Fact]
        public void BillNumberIsTakenWithinItsTypeOnly()
        {
            string s = "";
            // Taken for the bill's own type, but not by the bill itself on modify, nor for another type.
            ClsKf_SellOutBill oBill = new ClsKf_SellOutBill();
            long lID = StockBill(oBill, "", 0);
            // When adding, the number counts as taken by the bill's own type. On edit, the bill's
            // own ID is excluded, and a bill of another class does not see it.
            Assert.True(oBill.IsExistBillNo(ref s, "WH" + lID, ClsPub.Enum_BillStatus.isAdd, 0));
            Assert.False(oBill.IsExistBillNo(ref s, "WH" + lID, ClsPub.Enum_BillStatus.Edit, lID));
            Assert.False(new ClsKf_POStockInBill().IsExistBillNo(ref s, "WH" + lID, ClsPub.Enum_BillStatus.isAdd, 0));
            Assert.True(oBill.DeleteBill(lID, ref s), s);
        }

        [Fact]
        public void OpeningBalancesAreSavedOncePerPeriod()
        {
            string s = "";
            long lMater = NewID() + 900000;
            ClsKf_ICBal oBal = new ClsKf_ICBal();
            // Year 2001, period 4, opening qty 6 for a material no other test uses.
            oBal.omodel.HYear = 2001; oBal.omodel.HPeriod = 4; oBal.omodel.HMaterID = lMater; oBal.omodel.HBeginQty = 6;
            // HavBillCode is false before the save, true after it, and false for period 5, so
            // balances are keyed on year, period and material.
            Assert.False(oBal.HavBillCode(2001, 4, lMater));
            Assert.True(oBal.AddBill(ref s), s);
            Assert.True(oBal.HavBillCode(2001, 4, lMater));
            Assert.False(oBal.HavBillCode(2001, 5, lMater));

            ClsKf_WIPBal oWip = new ClsKf_WIPBal();
            // The work-in-progress balance sets HEndQty rather than HBeginQty, but is keyed the
            // same way.
            oWip.omodel.HYear = 2001; oWip.omodel.HPeriod = 4; oWip.omodel.HMaterID = lMater; oWip.omodel.HEndQty = 2;
            Assert.False(oWip.HavBillCode(2001, 4, lMater));
            Assert.True(oWip.AddBill(ref s), s);
            Assert.True(oWip.HavBillCode(2001, 4, lMater));
        }

        [Fact]
        public void RequisitionCardIsWrittenOnce()
        {
            string s = "";
            // The requisition methods take an int ID, hence the cast.
            int iID = (int)NewID();
            TestDb.Rows("insert into Kf_MateOutRequestBillMain(HInterID,HBillNo,HBillType) values(@p0,@p1,'1245')", iID, "MR" + iID);
            TestDb.Rows("insert into Kf_MateOutRequestBillSub(HInterID,HEntryID,HQty) values(@p0,1,3)", iID);
            ClsKf_MateOutRequestBill oBill = new ClsKf_MateOutRequestBill();
            // CXCardNo answers true while the requisition has no card and false once AddCardNo has
            // written one.
            Assert.True(oBill.CXCardNo(iID, ref s));
            Assert.True(oBill.AddCardNo(iID, "C-01", ref s), s);
            Assert.False(oBill.CXCardNo(iID, ref s));
            // Writing the card leaves the requisition's single line intact.
            Assert.True(oBill.ShowBill(iID, ref s), s);
            Assert.Equal(1, oBill.DetailColl.Count);

            // The picker finds the open requisition by number and by ID.
            ClsKf_MateOutRequestBill_View oView = new ClsKf_MateOutRequestBill_View();
            Assert.True(oView.GetInfoByNumber("MR" + iID));
            Assert.Equal(iID, oView.omodel.HInterID);
            Assert.True(oView.GetInfoByID(iID));
            Assert.Equal("MR" + iID, oView.omodel.HBillNo);
        }

        [Fact]
        public void SellOutLinesAreSplitRepricedAndTheirBarcodesDropped()
        {
            string s = "";
            ClsKf_SellOutBill oBill = new ClsKf_SellOutBill();
            long lID = StockBill(oBill, "", 0);
            // 10 at price 2 on the bill's one line.
            TestDb.Rows("update Kf_ICStockBillSub set HQty=10,HPrice=2 where HInterID=@p0", lID);

            // 3 of the 10 go to a new bill; a split of all or more is refused.
            oBill.SplitQty(lID, 1, "WS" + lID, 3);
            Assert.Equal(7, Qty("select HQty from Kf_ICStockBillSub where HInterID=@p0", lID));
            // The new bill is found through its number by joining header to line.
            DataTable t = TestDb.Rows("select m.HInterID,s.HQty from Kf_ICStockBillMain m join Kf_ICStockBillSub s on s.HInterID=m.HInterID where m.HBillNo=@p0", "WS" + lID);
            Assert.Equal(3, Convert.ToDouble(t.Rows[0]["HQty"]));
            // 7 of the 7 left is a split of all, so it throws; the test accepts an exception of
            // any type.
            Assert.ThrowsAny<Exception>(() => oBill.SplitQty(lID, 1, "WT" + lID, 7));
            // The split-off bill is deleted by the ID read from the join, so only the original
            // remains.
            Assert.True(oBill.DeleteBill(Convert.ToInt64(t.Rows[0]["HInterID"]), ref s), s);

            // A new price of 2.5 on the remaining 7 gives HMoney 7 * 2.5 = 17.5.
            oBill.ChangePrice(lID, 1, 2.5);
            Assert.Equal(17.5, Qty("select HMoney from Kf_ICStockBillSub where HInterID=@p0", lID));

            // The line's scanned barcodes: one is dropped.
            for (int i = 1; i <= 2; i++)
                TestDb.Rows("insert into Kf_ICStockBillSub_WMS(HInterID,HEntryID,HBillType,HBarCode,HQty) values(@p0,1,@p1,@p2,5)", lID, oBill.BillType, "BC" + i);
            Assert.True(oBill.ShowBill_Scheme(lID, ref s), s);
            Assert.Equal(2, oBill.DetailSubColl.Count);
            // The first loaded barcode is deleted by its item ID; the reload must leave only BC2.
            Assert.True(oBill.Sub_DelBarCode(oBill.DetailSubColl[0].HItemID, ref s), s);
            Assert.True(oBill.ShowBill_Scheme(lID, ref s), s);
            Assert.Equal("BC2", oBill.DetailSubColl.Single().HBarCode);
            Assert.True(oBill.DeleteBill(lID, ref s), s);
        }

        [Fact]
        public void AuxProductReceiptIsModified()
        {
            string s = "";
            ClsKf_AuxProductInBill oBill = new ClsKf_AuxProductInBill();
            // Sweep.NewBill fills the model and lines; the test relies on it giving at least two
            // lines, since it removes index 1.
            Sweep.NewBill(oBill, "AP1");
            Assert.True(oBill.AddBill(ref s), s);
            long lID = oBill.omodel.HInterID;

            // One line dropped, the other given 9; the header's remark changed.
            oBill.DetailColl.RemoveAt(1);
            oBill.DetailColl[0].HQty = 9;
            oBill.omodel.HRemark = "changed";
            // ModifyBill rewrites the stored lines from DetailColl, so the dropped line must be
            // gone when the bill is reloaded.
            Assert.True(oBill.ModifyBill(lID, ref s), s);
            ClsKf_AuxProductInBill oLoad = new ClsKf_AuxProductInBill();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.Equal("changed", oLoad.omodel.HRemark);
            Assert.Equal(9, oLoad.DetailColl.Single().HQty);
            Assert.True(oLoad.DeleteBill(lID, ref s), s);
        }

        [Fact]
        public void GoodsSentBackForAWrongOrderAreNotSoldAgain()
        {
            string s = "";
            long lID = NewID(), lMater = lID + 900000;
            ClsKf_SellOutBill oBill = new ClsKf_SellOutBill();
            // With no complaint on the batch, IsSave allows the material and batch.
            Assert.True(oBill.IsSave(lMater, "B1", ref s), s);

            // A complaint on the batch, disposed of as 订错退回 (ordered wrongly, sent back).
            TestDb.Rows("insert into Crm_CusAppealBillSub(HInterID,HEntryID,HMaterID,HBatchNo) values(@p0,1,@p1,'B1')", lID, lMater);
            // The complaint and its disposal share one ID, and the disposal points at complaint
            // line (ID, 1). A back type of 退货 still lets the batch be saved.
            TestDb.Rows("insert into Crm_CusAppealDisposeBillMain(HInterID,HSourceInterID,HSourceEntryID,HBackType) values(@p0,@p0,1,'退货')", lID);
            Assert.True(oBill.IsSave(lMater, "B1", ref s), s);
            // Only the 订错退回 back type blocks the batch, and the message names it.
            TestDb.Rows("update Crm_CusAppealDisposeBillMain set HBackType='订错退回' where HInterID=@p0", lID);
            Assert.False(oBill.IsSave(lMater, "B1", ref s));
            Assert.Contains("订错退回", s);
        }

        // A virtual-warehouse bill of one line: qty of material lMater into (or out of) warehouse 8, or moved from 8 to 9.
        static long VirtualBill(ClsXt_BaseBill oBill, long lMater, double dQty)
        {
            string s = "";
            long lID = NewID();
            TestDb.Rows("insert into Kf_VirtualStockBillMain(HInterID,HBillType,HBillNo) values(@p0,@p1,@p2)", lID, oBill.BillType, "WV" + lID);
            // Move bills put HWHID 9 as the target and HSCWHID 8 as the source; the other virtual
            // bills use warehouse 8 in HWHID.
            TestDb.Rows("insert into Kf_VirtualStockBillSub(HInterID,HEntryID,HMaterID,HWHID,HSCWHID,HQty) values(@p0,1,@p1,@p2,@p3,@p4)",
                lID, lMater, oBill is ClsKf_VirtualStockMoveBill ? 9 : 8, 8, dQty);
            return lID;
        }

        [Fact]
        public void VirtualStockIsPostedOnAuditAndNeverLeftShort()
        {
            string s = "";
            long lMater = NewID() + 900000;
            // coalesce turns "no rows" into 0, so Qty works for a warehouse the test has not
            // posted to yet.
            string sStock = "select coalesce(sum(HQty),0) from Kf_VirtualICInventory where HMaterID=@p0 and HWHID=@p1";
            ClsKf_VirtualStockInBill oIn = new ClsKf_VirtualStockInBill();
            long lIn = VirtualBill(oIn, lMater, 5);
            // Virtual bills use mode 1 to audit and 0 to unaudit, unlike the stock bills above.
            // The receipt posts 5 into warehouse 8.
            Assert.True(oIn.CheckKF(lIn, 1, ref s), s);
            Assert.Equal(5, Qty(sStock, lMater, 8));

            // An issue of 8 is refused and posts nothing; a move of 3 to warehouse 9 goes through.
            ClsKf_VirtualStockOutBill oOut = new ClsKf_VirtualStockOutBill();
            // An issue of 8 against 5 on hand is refused.
            Assert.False(oOut.CheckKF(VirtualBill(oOut, lMater, 8), 1, ref s));
            Assert.Contains("库存不足", s);
            ClsKf_VirtualStockMoveBill oMove = new ClsKf_VirtualStockMoveBill();
            Assert.True(oMove.CheckKF(VirtualBill(oMove, lMater, 3), 1, ref s), s);
            // The move leaves 5 - 3 = 2 in warehouse 8 and puts 3 in warehouse 9.
            Assert.Equal(new[] { 2.0, 3.0 }, new[] { Qty(sStock, lMater, 8), Qty(sStock, lMater, 9) });

            // Unauditing the receipt would leave warehouse 8 at -3: refused.
            Assert.False(oIn.CheckKF(lIn, 0, ref s));
            // The refused unaudit posts nothing, so warehouse 8 stays at 2.
            Assert.Equal(2, Qty(sStock, lMater, 8));
        }

        [Fact]
        public void EveryBillLoadsItsScannedBarcodes()
        {
            // Failures are collected rather than asserted one by one, so a single run names every
            // failing class.
            var lFail = new System.Collections.Generic.List<string>();
            // Only classes of the job that have a ShowBill_Scheme method are checked. The method
            // is looked up and invoked by reflection per class.
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(Jobs.Warehouse).Where(t => t.GetMethod("ShowBill_Scheme") != null))
            {
                string s = "";
                ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                long lID = NewID();
                // The barcode table is named from the class's line table by replacing "Sub" with
                // "Sub_WMS", for example Kf_ICStockBillSub becomes Kf_ICStockBillSub_WMS.
                string sTable = oBill.MvarItemKeySub.Replace("Sub", "Sub_WMS");
                TestDb.Rows("insert into " + sTable + "(HInterID,HEntryID,HBillType,HBarCode,HQty) values(@p0,1,@p1,'BC',2)", lID, oBill.BillType);
                // A second row with the same ID but type 'other' must be filtered out, so exactly
                // one barcode line is expected.
                TestDb.Rows("insert into " + sTable + "(HInterID,HEntryID,HBillType,HBarCode,HQty) values(@p0,1,'other','BC',2)", lID);
                try
                {
                    // The array carries the ref message argument; the value the method writes back
                    // into args[1] is not read.
                    object[] args = { lID, s };
                    t.GetMethod("ShowBill_Scheme").Invoke(oBill, args);
                    int n = ((System.Collections.IList)Sweep.Get(oBill, "DetailSubColl")).Count;
                    if (n != 1) lFail.Add(t.Name + ": " + n + " barcode lines");
                }
                catch (Exception e) { lFail.Add(t.Name + ": " + (e.InnerException ?? e).Message); }
            }
            Sweep.Check(lFail);
        }

        [Fact]
        public void HandheldVirtualIssueIsSavedFromItsScans()
        {
            string s = "";
            ClsKf_VirtualStockOutBill oBill = new ClsKf_VirtualStockOutBill();
            long lID = NewID(), lMater = lID + 900000;
            // Two barcodes of the material scanned for the issue from warehouse 8.
            ClsKF_PonderationBillMain_Temp_Ctl oScan = new ClsKF_PonderationBillMain_Temp_Ctl();
            // Scans of 2 and 3 add up to the 5 the saved line must carry.
            foreach (int i in new[] { 2, 3 })
            {
                oScan.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillType = oBill.BillType, HMaterID = lMater, HWhID = 8, HQty = i, HBarCode = "VB" + i };
                Assert.True(oScan.AddNew_Source(ref s), s);
            }

            // Saved twice from the handheld: one bill, one line of 5 with its two barcodes.
            oBill.omodel.HInterID = lID;
            oBill.omodel.HBillNo = "VO" + lID;
            oBill.omodel.HDate = DateTime.Today;
            // The second handheld save must not add a header or a line: the checks expect one
            // header and one line of 5 with both barcodes.
            Assert.True(oBill.AddBill_PDA(ref s), s);
            Assert.True(oBill.AddBill_PDA(ref s), s);
            Assert.Equal(1, TestDb.Rows("select HInterID from Kf_VirtualStockBillMain where HInterID=@p0", lID).Rows.Count);
            ClsKf_VirtualStockOutBill oLoad = new ClsKf_VirtualStockOutBill();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.Equal(5, oLoad.DetailColl.Single().HQty);
            Assert.True(oLoad.ShowBill_Scheme(lID, ref s), s);
            Assert.Equal(2, oLoad.DetailSubColl.Count);

            // Audited against 4 in the virtual warehouse it is refused; against 6 it posts, leaving 1.
            TestDb.Rows("insert into Kf_VirtualICInventory(HMaterID,HWHID,HQty) values(@p0,8,4)", lMater);
            Assert.False(oLoad.CheckKF(lID, 1, ref s));
            // Another 2 makes 6, and the audit posts, leaving 6 - 5 = 1 summed over all warehouses
            // of the material.
            TestDb.Rows("insert into Kf_VirtualICInventory(HMaterID,HWHID,HQty) values(@p0,8,2)", lMater);
            Assert.True(oLoad.CheckKF(lID, 1, ref s), s);
            Assert.Equal(1, Qty("select sum(HQty) from Kf_VirtualICInventory where HMaterID=@p0", lMater));
        }

        [Fact]
        public void HandheldMoveIsSavedInItsPeriodAgainstTheRequest()
        {
            string s = "";
            // The request and the move each get their own fresh ID; the material is offset from
            // the move's ID.
            long lReq = NewID(), lID = NewID(), lMater = lID + 900000;
            TestDb.Rows("insert into Kf_MoveStockRequestBillMain(HInterID,HBillNo) values(@p0,@p1)", lReq, "MQ" + lReq);
            // The request line wants 10, with nothing booked against it yet.
            TestDb.Rows("insert into Kf_MoveStockRequestBillSub(HInterID,HEntryID,HMaterID,HQty) values(@p0,1,@p1,10)", lReq, lMater);
            ClsKf_MoveStockBill oBill = new ClsKf_MoveStockBill();
            // Two barcodes scanned against the request line, from warehouse 8 to 9.
            ClsKF_PonderationBillMain_Temp_Ctl oScan = new ClsKF_PonderationBillMain_Temp_Ctl();
            foreach (int i in new[] { 2, 3 })
            {
                oScan.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillType = oBill.BillType, HMaterID = lMater,
                    HSCWHID = 8, HWhID = 9, HQty = i, HBarCode = "MB" + i, HSourceInterID = lReq, HSourceEntryID = 1 };
                Assert.True(oScan.AddNew_Source(ref s), s);
            }
            oBill.omodel.HInterID = lID;
            oBill.omodel.HBillNo = "MV" + lID;
            oBill.omodel.HDate = new DateTime(2002, 6, 10);

            // Refused until June 2002 has an accounting period; then saved in it.
            Assert.False(oBill.AddBill_PDA_MoveStockRequest(ref s));
            Assert.Contains("会计期间", s);
            TestDb.Rows("insert into Kf_BillDatePeriod(HYear,HPeriod,HBeginDate,HEndDate) values(2002,6,'2002-06-01','2002-06-30')");
            Assert.True(oBill.AddBill_PDA_MoveStockRequest(ref s), s);

            ClsKf_MoveStockBill oLoad = new ClsKf_MoveStockBill();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            // The saved header carries year 2002, period 6 from that row, and status 2.
            Assert.Equal(new long[] { 2002, 6, 2 }, new long[] { oLoad.omodel.HYear, oLoad.omodel.HPeriod, oLoad.omodel.HBillStatus });
            Assert.Equal(5, oLoad.DetailColl.Single().HQty);
            // The 2 + 3 scanned are booked against the request line: relation qty 5.
            Assert.Equal(5, Qty("select HRelationQty from Kf_MoveStockRequestBillSub where HInterID=@p0", lReq));
        }

        [Fact]
        public void HandheldRedSalesIssueTakesAndGivesBackTheReturnNotice()
        {
            string s = "";
            long lNotice = NewID(), lID = NewID();
            // The return notice line has qty 6 and no relation qty yet.
            TestDb.Rows("insert into Xs_SeOutStockBackBillSub(HInterID,HEntryID,HQty) values(@p0,1,6)", lNotice);
            // A July 2002 period, so the bill dated 2002-07-03 has one to be saved in.
            TestDb.Rows("insert into Kf_BillDatePeriod(HYear,HPeriod,HBeginDate,HEndDate) values(2002,7,'2002-07-01','2002-07-31')");
            ClsKf_SellOutBill oBill = new ClsKf_SellOutBill();
            ClsKF_PonderationBillMain_Temp_Ctl oScan = new ClsKF_PonderationBillMain_Temp_Ctl();
            foreach (int i in new[] { 1, 2 })
            {
                // Scans of 1 and 2 of material 5 against notice line (notice, 1) make a line of 3.
                oScan.oModel = new Model.ClsKF_PonderationBillMain_Temp { HInterID = lID, HBillType = oBill.BillType, HMaterID = 5,
                    HWhID = 8, HQty = i, HBarCode = "RB" + i, HSourceInterID = lNotice, HSourceEntryID = 1 };
                Assert.True(oScan.AddNew_Source(ref s), s);
            }
            oBill.omodel.HInterID = lID;
            oBill.omodel.HBillNo = "RS" + lID;
            oBill.omodel.HDate = new DateTime(2002, 7, 3);
            // The red flag and the return-notice source type are what AddBill_PDA_Red books
            // against the notice.
            oBill.omodel.HRedBlueFlag = true;
            oBill.omodel.HMainSourceBillType = "退货通知单";
            Assert.True(oBill.AddBill_PDA_Red(ref s), s);
            string sNoticeQty = "select HRelationQty from Xs_SeOutStockBackBillSub where HInterID=@p0";
            // The notice's relation qty becomes 1 + 2 = 3.
            Assert.Equal(3, Qty(sNoticeQty, lNotice));

            ClsKf_SellOutBill oLoad = new ClsKf_SellOutBill();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.True(oLoad.omodel.HRedBlueFlag);
            Assert.Equal(3, oLoad.DetailColl.Single().HQty);
            // Deleting the red bill takes its 3 back: 3 - 3 = 0.
            Assert.True(oLoad.DeleteBill(lID, ref s), s);
            Assert.Equal(0, Qty(sNoticeQty, lNotice));
        }
    }
}

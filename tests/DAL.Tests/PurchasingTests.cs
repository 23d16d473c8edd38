using System;
using DBUtility;
using Pub_Class;
using Xunit;
using static DAL.Tests.TradeBills;

namespace DAL.Tests
{
    // Job 9: purchasing, supplier, outsourcing.
    public class PurchasingTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Purchasing));
        }

        [Fact]
        public void EveryBillModifies()
        {
            Sweep.Check(TradeBills.Modify(Jobs.Purchasing));
        }

        // Each bill's ShowBill reads every column of its header and lines into the field of the same name.
        [Fact]
        public void EveryBillReadsBackItsRows()
        {
            Sweep.Check(TradeBills.ReadBack(Jobs.Purchasing));
        }

        // A receiving notice posts its quantity to the order line it was drawn from (a purchase order or an outsourcing
        // order, as its header says), a return notice takes its quantity off; loaded and deleted, each gives back what it
        // posted. A notice of another source posts nothing.
        [Theory]
        [InlineData("采购订单", "Cg_POOrderBillMain", "Cg_POOrderBillSub", "1102")]
        [InlineData("委外订单", "WW_EntrustOrderBillMain", "WW_EntrustOrderBillSub", "1601")]
        public void NoticesKeepTheOrderRelationInStep(string sSource, string sOrderMain, string sOrderSub, string sOrderType)
        {
            string s = "";
            long lOrder = Header(sOrderMain, sOrderType);
            Line(sOrderSub, lOrder, 1, 10, 100);

            ClsCg_POInStockBill oIn = new ClsCg_POInStockBill();
            long lIn = Header(oIn.MvarItemKey, oIn.BillType, ",HMainSourceBillType", sSource);
            Line(oIn.MvarItemKeySub, lIn, 1, 6, 60, lOrder, 1);
            Assert.True(oIn.ShowBill(lIn, ref s), s);
            oIn.AddNewRelation(ref s, lIn);
            Assert.Equal(6, Relation(sOrderSub, lOrder, 1));

            ClsCg_POInStockBackBill oBack = new ClsCg_POInStockBackBill();
            long lBack = Header(oBack.MvarItemKey, oBack.BillType, ",HMainSourceBillType", sSource);
            Line(oBack.MvarItemKeySub, lBack, 1, 2, 20, lOrder, 1);
            Assert.True(oBack.ShowBill(lBack, ref s), s);
            oBack.AddNewRelation(ref s, lBack);
            Assert.Equal(4, Relation(sOrderSub, lOrder, 1));

            ClsCg_POInStockBill oOther = new ClsCg_POInStockBill();
            long lOther = Header(oOther.MvarItemKey, oOther.BillType, ",HMainSourceBillType", "销售订单");
            Line(oOther.MvarItemKeySub, lOther, 1, 3, 30, lOrder, 1);
            Assert.True(oOther.ShowBill(lOther, ref s), s);
            oOther.AddNewRelation(ref s, lOther);
            Assert.Equal(4, Relation(sOrderSub, lOrder, 1));

            Assert.True(oBack.DeleteBill(lBack, ref s), s);
            Assert.Equal(6, Relation(sOrderSub, lOrder, 1));
            Assert.True(oIn.DeleteBill(lIn, ref s), s);
            Assert.Equal(0, Relation(sOrderSub, lOrder, 1));
        }

        // A purchase invoice drawn from in-stock lines posts its quantity to them; deleting the invoice takes it back.
        [Fact]
        public void InvoiceKeepsTheInStockRelationInStep()
        {
            string s = "";
            long lStock = Header("Kf_ICStockBillMain", "1201");
            Line("Kf_ICStockBillSub", lStock, 1, 9, 90);
            ClsCg_InvoiceBill oInvoice = new ClsCg_InvoiceBill();
            long lInvoice = Header(oInvoice.MvarItemKey, oInvoice.BillType);
            Line(oInvoice.MvarItemKeySub, lInvoice, 1, 4, 40, lStock, 1);
            oInvoice.AddNewRelation(ref s, lInvoice);
            Assert.Equal(4, Relation("Kf_ICStockBillSub", lStock, 1));
            Assert.Equal(40.0, Convert.ToDouble(TestDb.Value("select HRelationMoney from Kf_ICStockBillSub where HInterID=@p0", lStock)));

            Assert.True(new ClsCg_InvoiceBill().DeleteBill(lInvoice, ref s), s);
            Assert.Equal(0, Relation("Kf_ICStockBillSub", lStock, 1));
        }

        // An approved price-change request gives the supplier's new price of the material; it can't be approved twice (the
        // caller gets the procedure's text as raised); a closed line gives none until it is opened again; withdrawing the
        // approval takes the price back, and a bill that is not approved can't be withdrawn.
        [Fact]
        public void PriceRequestIsApprovedClosedAndWithdrawn()
        {
            string s = "";
            ClsPub.CurUserName = "buyer";
            long lSup = 800000 + Environment.TickCount % 100000, lMater = lSup + 1;
            ClsCg_PORequestPriceBill oBill = new ClsCg_PORequestPriceBill();
            long lID = Header(oBill.MvarItemKey, oBill.BillType, ",HSupID", lSup);
            TestDb.Rows("insert into Cg_PORequestPriceBillSub(HInterID,HEntryID,HMaterID,HOldPrice,HPrice) values(@p0,1,@p1,@p2,@p3)", lID, lMater, 10.0, 12.5);
            Assert.Equal(0, oBill.GetNewPrice(lSup, lMater));

            Assert.True(oBill.CheckBill(lID, ref s), s);
            Assert.Equal(12.5, oBill.GetNewPrice(lSup, lMater));
            Assert.Equal("buyer", TestDb.Value("select HChecker from Cg_PORequestPriceBillMain where HInterID=@p0", lID));
            Assert.ThrowsAny<Exception>(() => oBill.CheckBill(lID, ref s));
            Assert.Equal("单据已审核，不能再次审核！", s);

            Assert.True(oBill.EntryClose(lID, 1, ref s), s);
            Assert.True(oBill.ShowBill(lID, ref s), s);
            Assert.True(oBill.DetailColl[0].HCloseType);
            Assert.Equal("buyer", oBill.DetailColl[0].HCloseMan);
            Assert.Equal(0, oBill.GetNewPrice(lSup, lMater));
            Assert.True(oBill.CancelEntryClose(lID, 1, ref s), s);
            Assert.Equal(12.5, oBill.GetNewPrice(lSup, lMater));

            Assert.True(oBill.BackBill(lID, ref s), s);
            Assert.Equal(0, oBill.GetNewPrice(lSup, lMater));
            Assert.ThrowsAny<Exception>(() => oBill.BackBill(lID, ref s));
        }

        // An outsourcing order's lines each get a feeding list from their BOM (quantity per unit times the line's quantity);
        // a line that has one is refused a second.
        [Fact]
        public void OutsourcingOrderGetsOneFeedingListALine()
        {
            string s = "";
            ClsPub.CurUserName = "ww";
            long lBom = Header("Gy_ICBomBillMain", "BOM", ",HQty", 2.0);
            TestDb.Rows("insert into Gy_ICBomBillSub(HInterID,HEntryID,HMaterID,HQty,HWasteRate) values(@p0,1,@p1,@p2,@p3)", lBom, 9001L, 3.0, 0.0);
            TestDb.Rows("insert into Gy_ICBomBillSub(HInterID,HEntryID,HMaterID,HQty,HWasteRate) values(@p0,2,@p1,@p2,@p3)", lBom, 9002L, 1.0, 10.0);
            ClsWW_EntrustOrderBill oOrder = new ClsWW_EntrustOrderBill();
            long lOrder = Header(oOrder.MvarItemKey, oOrder.BillType);
            TestDb.Rows("insert into WW_EntrustOrderBillSub(HInterID,HEntryID,HBomID,HQty) values(@p0,1,@p1,@p2)", lOrder, lBom, 4.0);

            Assert.True(oOrder.GetWWOrderList(lOrder, ref s), s);
            Assert.Equal(2, TestDb.Rows("select HInterID from Sc_PPBomBillSub where HSourceInterID=@p0 and HSourceEntryID=1", lOrder).Rows.Count);
            Assert.Equal(6.0, Convert.ToDouble(TestDb.Value("select HQtyMust from Sc_PPBomBillSub where HSourceInterID=@p0 and HMaterID=9001", lOrder)));
            Assert.Equal(2.2, Convert.ToDouble(TestDb.Value("select HQtyMust from Sc_PPBomBillSub where HSourceInterID=@p0 and HMaterID=9002", lOrder)), 6);
            Assert.Equal("ww", TestDb.Value("select m.HMaker from Sc_ppbomBillmain m join Sc_PPBomBillSub s on s.HInterID=m.HInterID where s.HSourceInterID=@p0 limit 1", lOrder));

            Assert.False(oOrder.AddPPBom(lOrder, 1, ref s));
            Assert.Equal("本单已经生成投料单！", s);
            Assert.False(oOrder.GetWWOrderList(lOrder + 100000, ref s));
        }

        // Deleting an outsourcing work order takes its quantity back off the process-card line it was drawn from; printing counts.
        [Fact]
        public void WorkOrderDeleteGivesTheProcessCardBack()
        {
            string s = "";
            long lCard = Header("Sc_ProcessExchangeBillMain", "3772");
            TestDb.Rows("insert into Sc_ProcessExchangeBillSub(HInterID,HEntryID,HQty,HRelationQty_WWOrder) values(@p0,1,@p1,@p2)", lCard, 10.0, 3.0);
            ClsWW_EntrustWorkOrderBill oWork = new ClsWW_EntrustWorkOrderBill();
            long lWork = Header(oWork.MvarItemKey, oWork.BillType);
            TestDb.Rows("insert into WW_EntrustWorkOrderBillSub(HInterID,HEntryID,HQty,HSourceInterID,HSourceEntryID) values(@p0,1,@p1,@p2,1)", lWork, 3.0, lCard);

            Assert.True(oWork.Set_PrintQty(lWork));
            Assert.True(oWork.ShowBill(lWork, ref s), s);
            Assert.Equal(1, Convert.ToInt32(TestDb.Value("select HPrintQty from WW_EntrustWorkOrderBillMain where HInterID=@p0", lWork)));
            Assert.True(oWork.DeleteBill(lWork, ref s), s);
            Assert.Equal(0.0, Convert.ToDouble(TestDb.Value("select HRelationQty_WWOrder from Sc_ProcessExchangeBillSub where HInterID=@p0", lCard)));
            Assert.False(new ClsWW_EntrustWorkOrderBill().ShowBill(lWork, ref s));
        }
    }
}

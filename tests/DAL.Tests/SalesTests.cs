using System;
using Pub_Class;
using Xunit;
using static DAL.Tests.TradeBills;

namespace DAL.Tests
{
    // Job 8: sales.
    public class SalesTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Sales));
        }

        [Fact]
        public void EveryBillModifies()
        {
            Sweep.Check(TradeBills.Modify(Jobs.Sales));
        }

        // Each bill's ShowBill reads every column of its header and lines into the field of the same name.
        [Fact]
        public void EveryBillReadsBackItsRows()
        {
            Sweep.Check(TradeBills.ReadBack(Jobs.Sales));
        }

        // A delivery notice drawn from an order line adds its quantity to the line's relation quantity, which marks the order
        // as used and closes the line once it is delivered in full; a return notice against the line takes its quantity off
        // and opens the line again; deleting each gives back what it posted.
        [Fact]
        public void NoticesKeepTheOrderRelationInStep()
        {
            string s = "";
            ClsXs_SeOrderBill oOrder = new ClsXs_SeOrderBill();
            long lOrder = Header(oOrder.MvarItemKey, oOrder.BillType);
            Line(oOrder.MvarItemKeySub, lOrder, 1, 5, 50);
            Assert.False(oOrder.isUse(lOrder, ref s));

            ClsXs_SeOutStockBill oOut = new ClsXs_SeOutStockBill();
            long lOut = Header(oOut.MvarItemKey, oOut.BillType);
            Line(oOut.MvarItemKeySub, lOut, 1, 5, 50, lOrder, 1);
            oOut.AddNewRelation(ref s, lOut);
            Assert.Equal(5, Relation(oOrder.MvarItemKeySub, lOrder, 1));
            Assert.True(oOrder.isUse(lOrder, ref s));
            Assert.True(Closed(lOrder));

            ClsXs_SeOutStockBackBill oBack = new ClsXs_SeOutStockBackBill();
            long lBack = Header(oBack.MvarItemKey, oBack.BillType);
            Line(oBack.MvarItemKeySub, lBack, 1, 1, 10, lOrder, 1);
            oBack.AddNewRelation(ref s, lBack);
            Assert.Equal(4, Relation(oOrder.MvarItemKeySub, lOrder, 1));
            Assert.False(Closed(lOrder));

            Assert.True(new ClsXs_SeOutStockBackBill().DeleteBill(lBack, ref s), s);
            Assert.Equal(5, Relation(oOrder.MvarItemKeySub, lOrder, 1));
            Assert.True(Closed(lOrder));
            Assert.True(new ClsXs_SeOutStockBill().DeleteBill(lOut, ref s), s);
            Assert.Equal(0, Relation(oOrder.MvarItemKeySub, lOrder, 1));
            Assert.Equal(0.0, Convert.ToDouble(TestDb.Value("select HRelationMoney from Xs_SeOrderBillSub where HInterID=@p0", lOrder)));
            Assert.False(Closed(lOrder));
            Assert.False(oOrder.isUse(lOrder, ref s));
        }

        static bool Closed(long lOrder)
        {
            string s = "";
            ClsXs_SeOrderBill oOrder = new ClsXs_SeOrderBill();
            Assert.True(oOrder.ShowBill(lOrder, ref s), s);
            return oOrder.DetailColl[0].HCloseType;
        }

        // An invoice drawn from sales out-stock lines posts its quantity to them; deleting the invoice takes it back.
        [Fact]
        public void InvoiceKeepsTheOutStockRelationInStep()
        {
            string s = "";
            long lStock = Header("Kf_ICStockBillMain", "1205");
            Line("Kf_ICStockBillSub", lStock, 1, 8, 80);
            Line("Kf_ICStockBillSub", lStock, 2, 5, 50);

            ClsXs_InvoiceBill oInvoice = new ClsXs_InvoiceBill();
            long lInvoice = Header(oInvoice.MvarItemKey, oInvoice.BillType);
            Line(oInvoice.MvarItemKeySub, lInvoice, 1, 3, 30, lStock, 1);
            Line(oInvoice.MvarItemKeySub, lInvoice, 2, 5, 50, lStock, 2);
            oInvoice.AddNewRelation(ref s, lInvoice);
            Assert.Equal(3, Relation("Kf_ICStockBillSub", lStock, 1));
            Assert.Equal(5, Relation("Kf_ICStockBillSub", lStock, 2));

            Assert.True(new ClsXs_InvoiceBill().DeleteBill(lInvoice, ref s), s);
            Assert.Equal(0, Relation("Kf_ICStockBillSub", lStock, 1));
            Assert.Equal(0, Relation("Kf_ICStockBillSub", lStock, 2));
        }

        // Deleting a plan execution bill takes what it executed back off the plan line.
        [Fact]
        public void PlanExecutionDeleteGivesThePlanBack()
        {
            string s = "";
            long lPlan = Header("Xs_SellPlanBillMain", "1415");
            Line("Xs_SellPlanBillSub", lPlan, 1, 20, 200);
            ClsXs_SellPlanExecuteBill oExec = new ClsXs_SellPlanExecuteBill();
            long lExec = Header(oExec.MvarItemKey, oExec.BillType);
            Line(oExec.MvarItemKeySub, lExec, 1, 6, 60, lPlan, 1);
            TestDb.Rows("update Xs_SellPlanBillSub set HRelationQty=6, HRelationMoney=60 where HInterID=@p0", lPlan); // as the save posted it

            Assert.True(oExec.DeleteBill(lExec, ref s), s);
            Assert.Equal(0, Relation("Xs_SellPlanBillSub", lPlan, 1));
            Assert.False(oExec.ShowBill(lExec, ref s));
        }

        // A price change of one order line gives the line its new price and money and the order the changer; printing counts.
        [Fact]
        public void OrderPriceChangesAndPrintsCount()
        {
            string s = "";
            ClsPub.CurUserName = "sales";
            ClsXs_SeOrderBill oOrder = new ClsXs_SeOrderBill();
            long lOrder = Header(oOrder.MvarItemKey, oOrder.BillType);
            Line(oOrder.MvarItemKeySub, lOrder, 1, 4, 40);
            Line(oOrder.MvarItemKeySub, lOrder, 2, 2, 20);

            Assert.True(oOrder.ChangePrice(lOrder, 1, 12.5));
            oOrder.BackPrintQty(lOrder);
            Assert.True(oOrder.ShowBill(lOrder, ref s), s);
            Assert.Equal(12.5, oOrder.DetailColl.Find(l => l.HEntryID == 1).HPrice);
            Assert.Equal(50, oOrder.DetailColl.Find(l => l.HEntryID == 1).HMoney);
            Assert.Equal(20, oOrder.DetailColl.Find(l => l.HEntryID == 2).HMoney);
            Assert.Equal("sales", oOrder.omodel.HUpDater);
            Assert.Equal(1, Convert.ToInt32(TestDb.Value("select HPrintQty from Xs_SeOrderBillMain where HInterID=@p0", lOrder)));
        }

        // A quotation is found by the source it was drawn from: the latest of its quotations, with its lines.
        [Fact]
        public void QuotationIsFoundByItsSource()
        {
            string s = "", sSource = No("");
            ClsXs_SeQuotationBill oBill = new ClsXs_SeQuotationBill();
            long lOld = Header(oBill.MvarItemKey, oBill.BillType), lNew = Header(oBill.MvarItemKey, oBill.BillType);
            TestDb.Rows("insert into Xs_SeQuotationBillSub(HInterID,HEntryID,HSourceInterID,HQty) values(@p0,1,@p1,@p2)", lOld, sSource, 1.0);
            TestDb.Rows("insert into Xs_SeQuotationBillSub(HInterID,HEntryID,HSourceInterID,HQty) values(@p0,1,@p1,@p2)", lNew, sSource, 2.0);
            TestDb.Rows("insert into Xs_SeQuotationBillSub(HInterID,HEntryID,HSourceInterID,HQty) values(@p0,2,@p1,@p2)", lNew, sSource, 3.0);

            Assert.True(oBill.ShowBill_SourceInterID(sSource, ref s), s);
            Assert.Equal(lNew, oBill.omodel.HInterID);
            Assert.Equal(2, oBill.DetailColl.Count);
            Assert.False(new ClsXs_SeQuotationBill().ShowBill_SourceInterID(sSource + "9", ref s));
        }

        // The price-cut bill is audited by CheckBill: the current user and the server date.
        [Fact]
        public void PriceCutIsAudited()
        {
            string s = "";
            ClsPub.CurUserName = "auditor";
            ClsXs_SaleCutPriceBill oBill = new ClsXs_SaleCutPriceBill();
            long lID = Header(oBill.MvarItemKey, oBill.BillType);
            Assert.True(oBill.CheckBill(lID, ref s), s);
            Assert.Equal("auditor", TestDb.Value("select HChecker from Xs_SaleCutPriceBillMain where HInterID=@p0", lID));
            Assert.Equal(DateTime.Today, Convert.ToDateTime(TestDb.Value("select HCheckDate from Xs_SaleCutPriceBillMain where HInterID=@p0", lID)).Date);
        }

        // The sample requirement sheet: saving starts its sign-off chain at the manager; each sign-off moves it on, an unknown
        // step is refused; sending it back hides it; it is deleted by its own ID.
        [Fact]
        public void SampleSheetIsSignedOffAlongItsChain()
        {
            string s = "", sNo = No("SS");
            ClsPub.CurUserName = "mgr";
            ClsXs_SeSampleBill_Extend_Ctl oSheet = new ClsXs_SeSampleBill_Extend_Ctl();
            oSheet.omodel.HBillNo = sNo;
            oSheet.omodel.HRequester = "req";
            oSheet.omodel.HRequesterDate = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.True(oSheet.AddBill(ref s), s);

            ClsXs_SeSampleBill_Extend_Ctl oLoad = new ClsXs_SeSampleBill_Extend_Ctl();
            Assert.True(oLoad.ShowBill(sNo, ref s), s);
            Assert.Equal(1, oLoad.omodel.HStatus);
            Assert.True(oLoad.CheckBill(sNo, 0, "HManager", "ok", ref s), s);
            Assert.True(oLoad.CheckBill(sNo, 300, "HAccManager", "paid", ref s), s);
            Assert.True(oLoad.ShowBill(sNo, ref s), s);
            Assert.Equal(3, oLoad.omodel.HStatus);
            Assert.Equal("mgr", oLoad.omodel.HManager);
            Assert.Equal("paid", oLoad.omodel.HAccManagerNote);
            Assert.Equal(300, oLoad.omodel.HReceiveMoney);

            Assert.False(oLoad.CheckBill(sNo, 0, "HNobody", "", ref s));

            Assert.True(oLoad.CloseBill(sNo, ref s), s);
            Assert.False(new ClsXs_SeSampleBill_Extend_Ctl().ShowBill(sNo, ref s));
            Assert.True(oLoad.DeleteBill(oLoad.omodel.HItemID, ref s), s);
            Assert.Null(TestDb.Value("select HItemID from Xs_SeSampleBill_Extend where HBillNo=@p0", sNo));
        }
    }
}

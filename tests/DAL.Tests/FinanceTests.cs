using System;
using System.Collections;
using DBUtility;
using Pub_Class;
using Xunit;
using static DAL.Tests.TradeBills;

namespace DAL.Tests
{
    // Job 10: payables, receivables, costing.
    public class FinanceTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Finance));
        }

        [Fact]
        public void EveryBillModifies()
        {
            Sweep.Check(TradeBills.Modify(Jobs.Finance));
        }

        // Each bill's ShowBill reads every column of its header and lines into the field of the same name.
        [Fact]
        public void EveryBillReadsBackItsRows()
        {
            Sweep.Check(TradeBills.ReadBack(Jobs.Finance));
        }

        // Splitting a cost bill's line moves the quantity (and its money) to a new bill of the given number; the old line keeps
        // the rest. A split of all the line (or more) is refused.
        [Fact]
        public void CostBillLineIsSplit()
        {
            string s = "", sNo = No("SP");
            ClsPub.CurUserName = "cost";
            ClsCB_ItemMoneyBill oBill = new ClsCB_ItemMoneyBill();
            long lID = Header(oBill.MvarItemKey, oBill.BillType, ",HMaterID", 77L);
            TestDb.Rows("insert into CB_ItemMoneyBillSub(HInterID,HEntryID,HMaterID,HQty,HPrice,HMoney) values(@p0,1,77,@p1,@p2,@p3)", lID, 10.0, 2.0, 20.0);

            Assert.True(oBill.SplitQty(lID, 1, sNo, 4));
            Assert.True(oBill.ShowBill(lID, ref s), s);
            Assert.Equal(6, oBill.DetailColl[0].HQty);
            Assert.Equal(12, oBill.DetailColl[0].HMoney);
            long lNew = Convert.ToInt64(TestDb.Value("select HInterID from CB_ItemMoneyBillMain where HBillNo=@p0", sNo));
            ClsCB_ItemMoneyBill oNew = new ClsCB_ItemMoneyBill();
            Assert.True(oNew.ShowBill(lNew, ref s), s);
            Assert.Equal(77, oNew.omodel.HMaterID);
            Assert.Equal("cost", oNew.omodel.HMaker);
            Assert.Single(oNew.DetailColl);
            Assert.Equal(4, oNew.DetailColl[0].HQty);
            Assert.Equal(8, oNew.DetailColl[0].HMoney);

            Assert.ThrowsAny<Exception>(() => oBill.SplitQty(lID, 1, No("SP"), 6));
            Assert.True(oBill.ShowBill(lID, ref s), s);
            Assert.Equal(6, oBill.DetailColl[0].HQty);
        }

        // A cost bill's line with no close-type flag stored loads, as an open line.
        [Theory]
        [InlineData("ClsCB_WIPChangeMoneyBill")]
        [InlineData("ClsCB_UnQualiFiedCheckBill")]
        public void CostLineWithNoCloseTypeLoads(string sClass)
        {
            string s = "";
            ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(sClass));
            long lID = Header(oBill.MvarItemKey, oBill.BillType, ",HDate", DateTime.Today);
            TestDb.Rows("insert into " + oBill.MvarItemKeySub + "(HInterID,HEntryID,HCloseType) values(@p0,1,null)", lID);
            Assert.True(oBill.ShowBill(lID, ref s), s);
            Assert.False((bool)Sweep.Get(((IList)Sweep.Get(oBill, "DetailColl"))[0], "HCloseType"));
            oBill.DeleteBill(lID, ref s);
        }

        // The header amounts of the payment table, past seven significant digits, are loaded in full by the payment,
        // prepayment and refund bills.
        [Fact]
        public void PaymentBillAmountsAreLoadedInFull()
        {
            string s = "";
            double d = 12345678.91;
            string[] sAmounts = { "HCheckMoney", "HCheckMoneyFor", "HRemainMoney", "HRelSumMoney", "HSumMoneyBB", "HRelSumMoneyBB" };
            foreach (DBUtility.ClsXt_BaseBill oBill in new DBUtility.ClsXt_BaseBill[] { new ClsYF_PayMentBill(), new ClsYF_PayMentBeforeBill(), new ClsYF_PayMentBackBill() })
            {
                long lID = Header(oBill.MvarItemKey, oBill.BillType, "," + string.Join(",", sAmounts), d, d, d, d, d, d);
                Assert.True(oBill.ShowBill(lID, ref s), s);
                foreach (string sAmount in sAmounts)
                    Assert.Equal(oBill.GetType().Name + "." + sAmount + " " + d, oBill.GetType().Name + "." + sAmount + " " + Sweep.Get(Sweep.Get(oBill, "omodel"), sAmount));
            }
        }

        // A receipt of 123456.78 loads its checked and remaining amounts, header and line, with their cents.
        [Fact]
        public void ReceiptAmountsAreLoadedWithTheirCents()
        {
            string s = "";
            double d = 123456.78;
            ClsYS_ReceiveBill oBill = new ClsYS_ReceiveBill();
            long lID = Header(oBill.MvarItemKey, oBill.BillType, ",HCheckMoney,HRemainMoney", d, d);
            TestDb.Rows("insert into YS_ReceiveBillSub(HInterID,HEntryID,HCheckMoney,HUnCheckMoney) values(@p0,1,@p1,@p1)", lID, d);
            Assert.True(oBill.ShowBill(lID, ref s), s);
            Assert.Equal(new double[] { d, d, d, d }, new double[] { oBill.omodel.HCheckMoney, oBill.omodel.HRemainMoney, oBill.DetailColl[0].HCheckMoney, oBill.DetailColl[0].HUnCheckMoney });
        }

        // An expense bill drawn from delivery (or return) notice lines posts its quantities to them; deleting it takes them back.
        [Theory]
        [InlineData("发货通知单", "Xs_SeOutStockBillSub")]
        [InlineData("退货通知单", "Xs_SeOutStockBackBillSub")]
        public void ExpenseBillKeepsItsNoticeRelationInStep(string sSourceType, string sNotice)
        {
            string s = "";
            long lNotice = ClsPub.CreateBillID("N", ref s);
            Line(sNotice, lNotice, 1, 10, 0);
            Line(sNotice, lNotice, 2, 3, 0);
            ClsCB_ItemMoneyBill oBill = new ClsCB_ItemMoneyBill();
            long lID = Header(oBill.MvarItemKey, oBill.BillType);
            Line(oBill.MvarItemKeySub, lID, 1, 10, 100, lNotice, 1);
            Line(oBill.MvarItemKeySub, lID, 2, 3, 30, lNotice, 2);
            oBill.omodel.HMainSourceBillType = sSourceType; // as the form holds it
            oBill.AddNewRelation(ref s, lID);
            Assert.Equal(new[] { 10.0, 3.0 }, new[] { Relation(sNotice, lNotice, 1), Relation(sNotice, lNotice, 2) });
            Assert.True(oBill.DeleteBill(lID, ref s), s);
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { Relation(sNotice, lNotice, 1), Relation(sNotice, lNotice, 2) });
        }

        // An expense bill shown from its stored header (source type and all) and deleted takes back what it posted to its notice.
        [Fact]
        public void ShownExpenseBillTakesBackItsNoticeRelationOnDelete()
        {
            string s = "";
            long lNotice = ClsPub.CreateBillID("N", ref s);
            Line("Xs_SeOutStockBillSub", lNotice, 1, 10, 0);
            ClsCB_ItemMoneyBill oBill = new ClsCB_ItemMoneyBill();
            long lID = Header(oBill.MvarItemKey, oBill.BillType, ",HMainSourceBillType", "发货通知单");
            Line(oBill.MvarItemKeySub, lID, 1, 10, 100, lNotice, 1);
            oBill.omodel.HMainSourceBillType = "发货通知单";
            oBill.AddNewRelation(ref s, lID);

            ClsCB_ItemMoneyBill oLoad = new ClsCB_ItemMoneyBill();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.True(oLoad.DeleteBill(lID, ref s), s);
            Assert.Equal(0.0, Relation("Xs_SeOutStockBillSub", lNotice, 1));
        }

        // A cost bill may not be saved for a material and batch whose complaint was disposed of as a wrong-order return;
        // a complaint disposed of otherwise, or none, lets it be saved.
        [Fact]
        public void CostBillIsRefusedForAWrongOrderReturn()
        {
            string s = "", sBatch = No("B");
            ClsCB_ItemMoneyBill oBill = new ClsCB_ItemMoneyBill();
            Assert.True(oBill.IsSave(78, sBatch, ref s));
            long lAppeal = Header("Crm_CusAppealBillMain", "1471");
            TestDb.Rows("insert into Crm_CusAppealBillSub(HInterID,HEntryID,HMaterID,HBatchNo) values(@p0,1,78,@p1)", lAppeal, sBatch);
            long lDispose = Header("Crm_CusAppealDisposeBillMain", "1472", ",HSourceInterID,HSourceEntryID,HBackType", lAppeal, 1L, "质量退回");
            Assert.True(oBill.IsSave(78, sBatch, ref s));
            TestDb.Rows("update Crm_CusAppealDisposeBillMain set HBackType='订错退回' where HInterID=@p0", lDispose);
            Assert.False(oBill.IsSave(78, sBatch, ref s));
            Assert.Contains("订错退回", s);
        }

        // The customer of a K3 sales return bill is found by the return bill's number; an unknown number gives none.
        [Fact]
        public void CustomerIsFoundByTheReturnBill()
        {
            string sNo = No("RB");
            long lID = 820000 + Environment.TickCount % 100000;
            TestDb.Rows("insert into k3.SEOutStock(FInterID,FBillNo,FTranType,FCustID,FROB) values(@p0,@p1,83,@p2,-1)", lID, sNo, 4711L);
            TestDb.Rows("insert into k3.SEOutStockEntry(FInterID,FEntryID,FQty) values(@p0,1,@p1)", lID, 2.0);
            ClsCB_ItemMoneyBill oBill = new ClsCB_ItemMoneyBill();
            Assert.Equal(4711, oBill.Get_CusBySeOutStockBackBillNo(sNo));
            Assert.Equal(0, oBill.Get_CusBySeOutStockBackBillNo(sNo + "9"));
        }

        // A cost bill's material is in stock in a warehouse and batch only when the stock there is above zero.
        [Fact]
        public void CostBillChecksTheStockOnHand()
        {
            string sBatch = No("B");
            ClsCB_ItemMoneyBill oBill = new ClsCB_ItemMoneyBill();
            Assert.False(oBill.CheckStockQty(79, 3, sBatch));
            TestDb.Rows("insert into Kf_ICInventory(HMaterID,HWHID,HBatchNo,HQty) values(79,3,@p0,@p1)", sBatch, 2.0);
            Assert.True(oBill.CheckStockQty(79, 3, sBatch));
            Assert.False(oBill.CheckStockQty(79, 4, sBatch));
            TestDb.Rows("insert into Kf_ICInventory(HMaterID,HWHID,HBatchNo,HQty) values(79,3,@p0,@p1)", sBatch, -2.0);
            Assert.False(oBill.CheckStockQty(79, 3, sBatch));
        }

        // The cost bill's work records of a period: saved, found by their own ID, modified, and cleared by period and kind.
        [Fact]
        public void CostWorkRecordsAreClearedByPeriod()
        {
            string s = "", sKind = No("K");
            ClsCB_ItemMoneyBill_Tmp oTmp = new ClsCB_ItemMoneyBill_Tmp();
            Sweep.Fill(oTmp.omodel, sKind);
            oTmp.omodel.HYear = 2026;
            oTmp.omodel.HPeriod = 12;
            oTmp.omodel.HBillSubType = sKind;
            Assert.True(oTmp.AddBill(ref s), s);
            Assert.True(oTmp.AddBill(ref s), s);
            long lID = Convert.ToInt64(TestDb.Value("select min(HItemID) from CB_ItemMoneyBill_Tmp where HBillSubType=@p0", sKind));

            oTmp.omodel.HQty = 7;
            Assert.True(oTmp.ModifyBill(lID, ref s), s);
            ClsCB_ItemMoneyBill_Tmp oLoad = new ClsCB_ItemMoneyBill_Tmp();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.Equal(7, oLoad.omodel.HQty);
            Assert.Equal(sKind, oLoad.omodel.HRemark);

            Assert.True(oLoad.DeleteBill(0, 2026, 12, sKind, ref s), s);
            Assert.Null(TestDb.Value("select HItemID from CB_ItemMoneyBill_Tmp where HBillSubType=@p0", sKind));
        }

        // A product's cost, from the cost rows saved for it: its material cost, and material with labour and outsourcing
        // together; none for a product without a material cost.
        [Fact]
        public void ProductCostIsMaterialLabourAndOutsourcing()
        {
            long lProduct = 810000 + Environment.TickCount % 100000;
            double dMater = -1, dAll = -1;
            ClsCB_UnQualiFiedCheckBill oBill = new ClsCB_UnQualiFiedCheckBill();
            Assert.False(oBill.GetPriceCostByHMaterID(lProduct, ref dMater, ref dAll));
            Assert.Equal(0, dMater);

            string s = "";
            foreach (double d in new[] { 30.0, 12.0 })
            {
                ClsCB_MaterMoneyCost_D oMater = new ClsCB_MaterMoneyCost_D();
                Sweep.Fill(oMater.omodel, "M");
                oMater.omodel.HMaterID = lProduct;
                oMater.omodel.HMoney = d;
                Assert.True(oMater.AddBill(ref s), s);
            }
            ClsCB_PayMoneyCost_D oPay = new ClsCB_PayMoneyCost_D();
            Sweep.Fill(oPay.omodel, "P");
            oPay.omodel.HMaterID = lProduct;
            oPay.omodel.HMoney = 5;
            Assert.True(oPay.AddBill(ref s), s);
            ClsCB_EntrustMoneyCost_D oEntrust = new ClsCB_EntrustMoneyCost_D();
            Sweep.Fill(oEntrust.omodel, "E");
            oEntrust.omodel.HMaterID = lProduct;
            oEntrust.omodel.HMoney = 3;
            Assert.True(oEntrust.AddBill(ref s), s);
            Assert.True(oBill.GetPriceCostByHMaterID(lProduct, ref dMater, ref dAll));
            Assert.Equal(42, dMater);
            Assert.Equal(50, dAll);
        }
    }
}

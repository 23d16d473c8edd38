/*
 * Checks the quality-job bills against the test database. A sweep saves and loads each bill, and
 * three project bills go through add, modify, reload and delete. Nonconformity reviews are seeded
 * straight into the tables by NewReview, then deleted, checked, unchecked and abandoned.
 * ClsPub.CurUserName is static state that the bills record as checker. The value captured when
 * xUnit builds the instance for a test is put back in Dispose, so a test may set it freely.
 */
using System;
using System.Data;
using System.Linq;
using DBUtility;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 14: quality, equipment, service, projects, MI.
    public class QualityTests : IDisposable
    {
        readonly string sUser = ClsPub.CurUserName;

        public void Dispose()
        {
            ClsPub.CurUserName = sUser;   // the user signed in is shared by the other tests
        }

        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Quality));
        }

        [Fact]
        public void ProjectBillsModify()
        {
            // Each name is resolved by Sweep.Find, and NewBill gets "PM" plus the name's length,
            // so the three bills get "PM28", "PM23" and "PM25".
            foreach (string sName in new[] { "ClsPro_DesignBlueRequestBill", "ClsPro_ProjectCheckBill", "ClsPro_ProjectRequestBill" })
            {
                string s = "";
                ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(sName));
                Sweep.NewBill(oBill, "PM" + sName.Length);
                Assert.True(oBill.AddBill(ref s), sName + ": " + s);
                // HInterID is read from the header model after AddBill, because ModifyBill,
                // ShowBill and DeleteBill all take that ID.
                object oMain = Sweep.Get(oBill, "omodel");
                long lID = Convert.ToInt64(Sweep.Get(oMain, "HInterID"));
                Sweep.Set(oMain, "HRemark", "modified");
                Assert.True(oBill.ModifyBill(lID, ref s), sName + ": " + s);
                // A fresh instance of the same type is used, so the remark asserted next comes
                // back from the database and not from the object that set it.
                ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(oBill.GetType());
                Assert.True(oLoad.ShowBill(lID, ref s), sName + ": " + s);
                Assert.Equal("modified", Sweep.Get(Sweep.Get(oLoad, "omodel"), "HRemark"));
                Assert.True(oLoad.DeleteBill(lID, ref s), sName + ": " + s);
            }
        }

        // A nonconformity review raised on line 1 of a new process card, its bad quantity posted there.
        static long NewReview(out long lCard)
        {
            string s = "";
            lCard = ClsPub.CreateBillID(new ClsSc_ProcessExchangeBill().BillType, ref s);
            long lID = ClsPub.CreateBillID(new ClsQC_NoPassProdCheckBill().BillType, ref s);
            // The card line already holds the review's 3 as its bad relation quantity, so deleting
            // the review should bring it to 3 − 3 = 0.
            TestDb.Rows("insert into Sc_ProcessExchangeBillSub(HInterID,HEntryID,HRelationQty_Bad) values(@p0,1,3)", lCard);
            TestDb.Rows("insert into QC_NoPassProdCheckBillMain(HInterID,HBillNo,HBillStatus,HBadQty,HProcExchInterID,HProcExchEntryID) values(@p0,@p1,1,3,@p2,1)",
                lID, "NP" + lID, lCard);
            TestDb.Rows("insert into QC_NoPassProdCheckBillSub(HInterID,HEntryID,HBadQty) values(@p0,1,3)", lID);
            return lID;
        }

        [Fact]
        public void NoPassReviewDeleteTakesItsBadQtyBackFromTheProcessCard()
        {
            string s = "";
            long lCard, lID = NewReview(out lCard);
            Assert.True(new ClsQC_NoPassProdCheckBill().DeleteBill(lID, ref s), s);
            Assert.Equal(0m, TestDb.Rows("select HRelationQty_Bad from Sc_ProcessExchangeBillSub where HInterID=@p0 and HEntryID=1", lCard).Rows[0][0]);
            Assert.False(new ClsQC_NoPassProdCheckBill().ShowBill(lID, ref s));
        }

        [Fact]
        public void NoPassReviewUnCheckIsRefusedOnceTheNextOperationIsScannedIn()
        {
            string s = "";
            long lCard, lID = NewReview(out lCard);
            ClsQC_NoPassProdCheckBill oBill = new ClsQC_NoPassProdCheckBill();
            ClsPub.CurUserName = "qc";
            Assert.True(oBill.CheckBill(lID, ref s));
            Assert.True(oBill.ShowBill(lID, ref s));
            Assert.Equal("qc", oBill.omodel.HChecker);
            Assert.Equal(2, oBill.omodel.HBillStatus);
            Assert.True(oBill.UnCheck(lID, ref s));

            // A station-in header on card entry 2, the entry after the review's entry 1, marks the
            // next operation as scanned in. From here UnCheck must fail with the message below.
            TestDb.Rows("insert into Sc_StationInBillMain(HInterID,HBillNo,HProcExchInterID,HProcExchEntryID) values(@p0,@p1,@p2,2)", lID, "SI" + lID, lCard);
            Assert.False(oBill.UnCheck(lID, ref s));
            Assert.Equal("下道工序已经进站扫描，不允许反审核！", s);

            // The station-in row does not block AbandonCheck: it clears the checker to an empty
            // string and puts the status back to 1.
            Assert.True(oBill.AbandonCheck(lID, ref s));
            Assert.True(oBill.ShowBill(lID, ref s));
            Assert.Equal("", oBill.omodel.HChecker);
            Assert.Equal(1, oBill.omodel.HBillStatus);
        }

        [Fact]
        public void QCBillsAreCheckedByTheUserSignedIn()
        {
            ClsPub.CurUserName = "checker";
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(Jobs.Quality).Where(t => t.Name.StartsWith("ClsQC_")))
            {
                string s = "";
                ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                long lID = ClsPub.CreateBillID(oBill.BillType, ref s);
                TestDb.Rows("insert into " + oBill.MvarItemKey + "(HInterID,HBillNo) values(@p0,@p1)", lID, "CK" + lID);
                // CheckBill is invoked through reflection with s as a plain array element, so any
                // message it writes back is not kept, and only the type name labels a failure.
                Assert.True((bool)t.GetMethod("CheckBill").Invoke(oBill, new object[] { lID, s }), t.Name);
                Assert.True(oBill.ShowBill(lID, ref s), t.Name + ": " + s);
                Assert.Equal("checker", Sweep.Get(Sweep.Get(oBill, "omodel") ?? Sweep.Get(oBill, "oModel"), "HChecker"));
            }
        }
    }
}

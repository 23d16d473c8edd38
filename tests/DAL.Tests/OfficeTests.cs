/*
 * Tests for the office and OA bills. Each test either seeds rows straight into the database
 * through TestDb or fills a bill model through Sweep.Fill. It then drives the bill class (add,
 * modify, show, check, delete or a bill-specific action) and checks the stored rows, or a model
 * loaded by a fresh instance. ClsPub.CurUserName is static state that several bill actions read as
 * the current user, so each test that depends on it sets it just before those calls. Keys come
 * from TestDb.NewID and texts carry a Guid fragment, so rows left by earlier runs don't match the
 * queries.
 */
using System;
using System.Data;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 13: OA and office.
    public class OfficeTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            // Sweep.Bills runs the job's bills through saving and loading and gives back failures
            // in the form Sweep.Check takes, so one run reports every failing bill rather than
            // stopping at the first.
            Sweep.Check(Sweep.Bills(Jobs.Office));
        }

        // The meeting items (ClsOa_Meetingitem_Ctl / _View): added, modified with a new code, deleted. The
        // express passwords, the other records of the job, have no code (see ExpressPasswordIsOneAUser).
        [Fact]
        public void MeetingItemSavesAndLoads()
        {
            // Both the Ctl that writes the item and the View that reads it go into one
            // Sweep.BaseData pass.
            Sweep.Check(Sweep.BaseData(new[] { "ClsOa_Meetingitem_Ctl", "ClsOa_Meetingitem_View" }));
        }

        // Opening a message marks it read only for its receiver (h_p_OA_EmpMessageBill_Read); opening a
        // work-link bill records each reader once in its send status (h_p_OA_WorkLinkBill_Read).
        [Fact]
        public void OpeningMarksReadForTheReader()
        {
            string s = "";
            long lMsg = TestDb.NewID("4510");
            // The sender is boss and HReceiveMan is a comma-separated list holding clerk and ann;
            // HReadFlag is not inserted, and the first check expects it to read 0.
            TestDb.Run("insert into OA_EmpMessageBillMain(HInterID,HBillNo,HSendMan,HReceiveMan,HDescription) values(@p0,@p1,'boss','clerk,ann','开会')", lMsg, "MSG" + lMsg);
            // Opened by its sender, who is not among the receivers, the message must stay unread.
            ClsPub.CurUserName = "boss";
            Assert.True(new ClsOA_EmpMessageBill().ShowBill(lMsg, ref s), s);
            Assert.Equal(0, Convert.ToInt32(TestDb.Rows("select HReadFlag from OA_EmpMessageBillMain where HInterID=@p0", lMsg).Rows[0][0]));
            // ann is the second name in the receiver list, so her opening sets HReadFlag to 1.
            ClsPub.CurUserName = "ann";
            Assert.True(new ClsOA_EmpMessageBill().ShowBill(lMsg, ref s), s);
            Assert.Equal(1, Convert.ToInt32(TestDb.Rows("select HReadFlag from OA_EmpMessageBillMain where HInterID=@p0", lMsg).Rows[0][0]));

            // CurUserName is still ann here, so the two openings below are by ann, the link's
            // receiver.
            long lLink = TestDb.NewID("4501");
            TestDb.Run("insert into OA_WorkLinkBillMain(HInterID,HBillNo,HBillType,HSendMan,HReceiveMan) values(@p0,@p1,'4501','boss','ann')", lLink, "WL" + lLink);
            Assert.True(new ClsOA_WorkLinkBill().ShowBill(lLink, ref s), s);
            // A second opening by the same user must not add another Sub2 row; the count of two
            // below is ann plus bob.
            Assert.True(new ClsOA_WorkLinkBill().ShowBill(lLink, ref s), s);
            // bob is not in HReceiveMan yet still gets a row, so any reader is recorded, not only
            // receivers.
            ClsPub.CurUserName = "bob";
            Assert.True(new ClsOA_WorkLinkBill().ShowBill(lLink, ref s), s);
            // Ordering by HEntryID makes row 0 the first reader (ann) and row 1 the later one
            // (bob).
            DataTable t = TestDb.Rows("select HReceiveMan,HReadFlag from OA_WorkLinkBillSub2 where HInterID=@p0 order by HEntryID", lLink);
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("ann", t.Rows[0]["HReceiveMan"]);
            Assert.Equal("bob", t.Rows[1]["HReceiveMan"]);
            Assert.Equal(1, Convert.ToInt32(t.Rows[0]["HReadFlag"]));
        }

        // An approved file change request stamps its checker and removes the company file it
        // replaces (h_p_OA_FileBill_Del).
        [Fact]
        public void ApprovedFileChangeRemovesTheOldFile()
        {
            string s = "";
            // The current user becomes the request's checker once it is approved.
            ClsPub.CurUserName = "oa";
            long lFile = TestDb.NewID("4507"), lReq = TestDb.NewID("4520");
            TestDb.Run("insert into OA_ComFileBillMain(HInterID,HBillNo,HBillType,HWord) values(@p0,@p1,'4507','旧制度')", lFile, "CF" + lFile);
            // A line row lets the test confirm that the delete removes the file's lines as well as
            // its header.
            TestDb.Run("insert into OA_ComFileBillSub(HInterID,HEntryID,HReceiveMan) values(@p0,1,5)", lFile);
            TestDb.Run("insert into OA_FileChangeRequestBillMain(HInterID,HBillNo,HBillType,HFileInterID) values(@p0,@p1,'4520',@p2)", lReq, "FC" + lReq, lFile);
            // The file loads before approval, so the failed load afterwards shows the removal and
            // not a bad key.
            Assert.True(new ClsOA_ComFileBill().ShowBill(lFile, ref s), s);

            // CheckBill gets both the request's ID and the ID of the file it replaces.
            Assert.True(new ClsOA_FileChangeRequestBill().CheckBill(lReq, lFile, ref s));
            Assert.False(new ClsOA_ComFileBill().ShowBill(lFile, ref s));
            Assert.Equal(0, TestDb.Rows("select HInterID from OA_ComFileBillSub where HInterID=@p0", lFile).Rows.Count);
            Assert.Equal("oa", TestDb.Rows("select HChecker from OA_FileChangeRequestBillMain where HInterID=@p0", lReq).Rows[0][0]);
        }

        // An injury record comes back with its remark, so that saving it again keeps it.
        [Fact]
        public void InjuryRecordComesBackWithItsRemark()
        {
            string s = "";
            ClsOF_WorkInjuryBill oBill = new ClsOF_WorkInjuryBill();
            // Sweep.Fill fills the model's fields from the seed x; the reason and remark then get
            // distinct text, so a dropped or swapped column shows.
            Sweep.Fill(oBill.omodel, "x");
            oBill.omodel.HInjuryReason = "搬运";
            oBill.omodel.HRemark = "已送医";
            Assert.True(oBill.AddBill(ref s), s);
            ClsOF_WorkInjuryBill oLoad = new ClsOF_WorkInjuryBill();
            // AddBill left the new key in omodel.HInterID; a separate instance loads it, so the
            // values come from the database and not the saving object.
            Assert.True(oLoad.ShowBill(oBill.omodel.HInterID, ref s));
            Assert.Equal("搬运", oLoad.omodel.HInjuryReason);
            Assert.Equal("已送医", oLoad.omodel.HRemark);
        }

        // A goods pass keeps the reason a modify gives it.
        [Fact]
        public void GoodsPassKeepsAChangedReason()
        {
            string s = "";
            ClsOF_GoodsPassBill oBill = new ClsOF_GoodsPassBill();
            Sweep.Fill(oBill.omodel, "外出维修");
            Assert.True(oBill.AddBill(ref s), s);
            // Only the reason changes between add and modify, and ModifyBill gets the key the add
            // assigned.
            oBill.omodel.HReason = "客户演示";
            Assert.True(oBill.ModifyBill(oBill.omodel.HInterID, ref s), s);
            ClsOF_GoodsPassBill oLoad = new ClsOF_GoodsPassBill();
            Assert.True(oLoad.ShowBill(oBill.omodel.HInterID, ref s), s);
            Assert.Equal("客户演示", oLoad.omodel.HReason);
        }

        // A visitor is signed for by the current user and leaves at the server's time.
        [Fact]
        public void VisitorIsSignedForAndLeaves()
        {
            string s = "";
            ClsPub.CurUserName = "guard";
            // The key is drawn for the bill's own BillType, and the row is inserted directly with
            // just key and number.
            long lVisit = TestDb.NewID(new ClsOF_VisitorBookBill().BillType);
            TestDb.Run("insert into OF_VisitorBookBillMain(HInterID,HBillNo) values(@p0,@p1)", lVisit, "VB" + lVisit);
            ClsOF_VisitorBookBill oVisit = new ClsOF_VisitorBookBill();
            // SignBill stamps HSignName with CurUserName, here guard.
            Assert.True(oVisit.SignBill(lVisit, ref s));
            Assert.True(oVisit.CusOutBill(lVisit, ref s));
            DataTable t = TestDb.Rows("select HSignName,HOutComDate from OF_VisitorBookBillMain where HInterID=@p0", lVisit);
            Assert.Equal("guard", t.Rows[0]["HSignName"]);
            // HOutComDate is compared to the test machine's clock with a five-minute allowance,
            // since the stamp comes from the server's time.
            Assert.True(Math.Abs((DateTime.Now - (DateTime)t.Rows[0]["HOutComDate"]).TotalMinutes) < 5);
        }

        // A user has one express-collection password: setting it again replaces the old one.
        [Fact]
        public void ExpressPasswordIsOneAUser()
        {
            // A fresh user name, u plus eight hex digits, makes the one-row count depend on this
            // test alone.
            string sUser = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ClsOF_ReceiveExpressPassWord_Ctl oCtl = new ClsOF_ReceiveExpressPassWord_Ctl();
            oCtl.oModel.HUserName = sUser;
            oCtl.oModel.HExpressPsd = "1111";
            Assert.True(oCtl.AddNew());
            oCtl.oModel.HExpressPsd = "2222";
            // The second AddNew for the same user must replace the first: one row remains, holding
            // 2222.
            Assert.True(oCtl.AddNew());
            DataTable t = TestDb.Rows("select HItemID,HExpressPsd from OF_ReceiveExpressPassWord where HUserName=@p0", sUser);
            Assert.Equal(1, t.Rows.Count);
            ClsOF_ReceiveExpressPassWord_View oView = new ClsOF_ReceiveExpressPassWord_View();
            Assert.True(oView.GetInfoByID(Convert.ToInt64(t.Rows[0]["HItemID"])));
            Assert.Equal("2222", oView.omodel.HExpressPsd);
        }

        // A short message (个人微讯, keyed by its row) is sent unread and marked read by a modify.
        [Fact]
        public void ShortMessageIsSentUnreadAndMarkedRead()
        {
            // The Guid fragment makes sText unique, so the description finds exactly this
            // message's row.
            string s = "", sText = "微讯" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ClsOA_EmpMinMessage oMsg = new ClsOA_EmpMinMessage();
            oMsg.omodel.HDate = DateTime.Today;
            oMsg.omodel.HSendMan = "boss";
            oMsg.omodel.HReceiveMan = "ann";
            oMsg.omodel.HDescription = sText;
            oMsg.omodel.HBillType = oMsg.BillType;
            Assert.True(oMsg.AddBill(ref s), s);
            // The row's HItemID is the key that ShowBill, ModifyBill and DeleteBill take.
            long lID = Convert.ToInt64(TestDb.Rows("select HItemID from OA_EmpMinMessage where HDescription=@p0", sText).Rows[0][0]);

            ClsOA_EmpMinMessage oRead = new ClsOA_EmpMinMessage();
            Assert.True(oRead.ShowBill(lID, ref s));
            Assert.Equal("ann", oRead.omodel.HReceiveMan);
            Assert.Equal(DateTime.Today, oRead.omodel.HDate);
            // A message added without a read flag comes back unread.
            Assert.False(oRead.omodel.HReadFlag);
            oRead.omodel.HReadFlag = true;
            Assert.True(oRead.ModifyBill(lID, ref s), s);
            // The first instance reloads the row, which shows the flag reached the database.
            Assert.True(oMsg.ShowBill(lID, ref s));
            Assert.True(oMsg.omodel.HReadFlag);
        }

        // Deleting a short message by its row removes that message and no other.
        [Fact]
        public void ShortMessageIsDeletedByItsRow()
        {
            string s = "", sText = "微讯" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ClsOA_EmpMinMessage oMsg = new ClsOA_EmpMinMessage();
            oMsg.omodel.HDate = DateTime.Today;
            oMsg.omodel.HDescription = sText;
            // One model instance adds two messages that differ only in receiver.
            foreach (string sTo in new[] { "ann", "bob" })
            {
                oMsg.omodel.HReceiveMan = sTo;
                Assert.True(oMsg.AddBill(ref s), s);
            }
            // Ordered by HItemID, row 0 is ann's and row 1 is bob's, in the order they were added.
            DataTable t = TestDb.Rows("select HItemID from OA_EmpMinMessage where HDescription=@p0 order by HItemID", sText);
            Assert.True(oMsg.DeleteBill(Convert.ToInt64(t.Rows[0][0]), ref s), s);
            // The deleted row no longer loads, while the other still does and is bob's.
            Assert.False(oMsg.ShowBill(Convert.ToInt64(t.Rows[0][0]), ref s));
            Assert.True(oMsg.ShowBill(Convert.ToInt64(t.Rows[1][0]), ref s));
            Assert.Equal("bob", oMsg.omodel.HReceiveMan);
        }
    }
}

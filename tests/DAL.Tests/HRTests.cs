/*
 * Exercises the HR and payroll bill classes against the test database. Most tests write header and
 * line rows straight into the tables with TestDb, then call the class's approve, post or show
 * methods and read the tables or the loaded models back. ClsPub.CurUserName is shared static
 * state: a test sets it before a call whose checker column it later asserts. IDs from
 * TestDb.NewID, a GUID or a random year keep one run's rows from matching another's.
 */
using System;
using System.Data;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 12: HR and payroll.
    public class HRTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            // Runs the common save-and-load sweep over every bill listed for the HR job.
            Sweep.Check(Sweep.Bills(Jobs.HR));
        }

        // An engage request makes the employee once (h_p_Gy_Employee_Add); an approved change bill
        // moves the employee (h_p_Gy_Employee_Update); a dimission stops the employee.
        [Fact]
        public void EmployeeIsEngagedMovedAndDimissed()
        {
            string s = "";
            // CheckBill at 408 is expected to stamp this name into HChecker, which 409 asserts.
            ClsPub.CurUserName = "hr";
            long lReq = TestDb.NewID("2301");
            // The employee number comes from the request's new ID, so the Gy_Employee lookup at
            // 400 finds only this run's employee.
            string sNo = "EMP" + lReq;
            TestDb.Run("insert into HR_EmpEngageRequestBillMain(HInterID,HBillNo,HDate,HName,HSex,HIDCard) values(@p0,@p1,getdate(),'张三','男','110101')", lReq, sNo);
            ClsHR_EmpEngageRequestBill oReq = new ClsHR_EmpEngageRequestBill();
            Assert.True(oReq.InPutBill(lReq, ref s));
            // The second InPutBill of the same request must not add a second employee; the count
            // of 1 at 401 checks this.
            Assert.True(oReq.InPutBill(lReq, ref s));
            DataTable t = TestDb.Rows("select HItemID,HName,HIDCard from Gy_Employee where HNumber=@p0", sNo);
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal("张三", t.Rows[0]["HName"]);
            long lEmp = Convert.ToInt64(t.Rows[0]["HItemID"]);

            long lChange = TestDb.NewID("2310");
            TestDb.Run("insert into HR_EmpChangeBillMain(HInterID,HBillNo) values(@p0,@p1)", lChange, "CH" + lChange);
            // Department 21, group 22 and post 23 are the values that 411 expects on the employee
            // after approval.
            TestDb.Run("insert into HR_EmpChangeBillSub(HInterID,HEntryID,HEmpID,HDeptID,HGroupID,HPostID) values(@p0,1,@p1,21,22,23)", lChange, lEmp);
            Assert.True(new ClsHR_EmpChangeBill().CheckBill(lChange, ref s));
            Assert.Equal("hr", TestDb.Rows("select HChecker from HR_EmpChangeBillMain where HInterID=@p0", lChange).Rows[0][0]);
            t = TestDb.Rows("select HDeptID,HGroupID,HPostID from Gy_Employee where HItemID=@p0", lEmp);
            // The row is compared element by element with boxed longs, so the three columns must
            // come back as Int64; an int column would fail the comparison.
            Assert.Equal(new object[] { 21L, 22L, 23L }, t.Rows[0].ItemArray);

            long lDim = TestDb.NewID("2311");
            // The dimission type '辞职' is expected to be copied into the employee's
            // HDimissionReason at 418.
            TestDb.Run("insert into HR_EmpDimissionBillMain(HInterID,HBillNo,HEmpID,HDimissionDate,HDimissionType) values(@p0,@p1,@p2,'2026-11-30','辞职')", lDim, "DM" + lDim, lEmp);
            Assert.True(new ClsHR_EmpDimissionBill().DimissionBill(lDim, ref s));
            t = TestDb.Rows("select HStopflag,HDimissionReason,HDimissionDate from Gy_Employee where HItemID=@p0", lEmp);
            Assert.Equal(true, t.Rows[0]["HStopflag"]);
            Assert.Equal("辞职", t.Rows[0]["HDimissionReason"]);
            Assert.Equal(new DateTime(2026, 11, 30), t.Rows[0]["HDimissionDate"]);
        }

        // A deduct/subsidy item adds its column to the payroll lines (Fun_AddField), which the
        // payroll bill then reads per line; a line is marked paid, and unmarking is refused while
        // the bill is drawn on.
        [Fact]
        public void PayrollItemAddsItsColumnAndLinesArePaid()
        {
            // A fresh column name per run, because AddNew adds it as a real column of
            // Pay_PayMentBillSub and the insert at 439 names it directly.
            string s = "", sCol = "HSelf" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ClsGy_DuSubsidyItem_Ctl oItem = new ClsGy_DuSubsidyItem_Ctl();
            // The lookup at 444 relies on the item's column name coming out as sCol; the lines
            // after this override the hierarchy, type and caption.
            Sweep.Fill(oItem.oModel, sCol);
            oItem.oModel.HLevel = 1;
            oItem.oModel.HParentID = 0;
            oItem.oModel.HDataType = "decimal";
            oItem.oModel.HCaption = "夜班补贴";
            Assert.True(oItem.AddNew());

            long lBill = TestDb.NewID("2202");
            TestDb.Run("insert into Pay_PayMentBillMain(HInterID,HBillNo,HBillType) values(@p0,@p1,'2202')", lBill, "PAY" + lBill);
            TestDb.Run("insert into Pay_PayMentBillSub(HInterID,HEntryID,HEmpName,HRelPay," + sCol + ") values(@p0,1,'张三',3000,120.5)", lBill);
            TestDb.Run("insert into Pay_PayMentBillSub(HInterID,HEntryID,HEmpName,HRelPay) values(@p0,2,'李四',2800)", lBill);

            ClsPay_PayMentBill oPay = new ClsPay_PayMentBill();
            Assert.True(oPay.ShowBill(lBill, ref s));
            // If the payroll bill did not read the new column, Find returns null and the next line
            // throws.
            Model.ClsGy_SelfEntryValue oValue = oPay.DetailColl[0].oSelfValue.Find(v => v.HSQLColumnName == sCol);
            Assert.Equal("夜班补贴", oValue.HCaption);
            Assert.Equal(120.5m, Convert.ToDecimal(oValue.HValue));

            // Marks entry 1 alone as paid; 450 and 451 check that entry 2 stays unpaid.
            Assert.True(oPay.PayFlagBill(lBill, 1, "工行", ref s), s);
            Assert.True(oPay.ShowBill(lBill, ref s));
            Assert.True(oPay.DetailColl[0].HPayStatus);
            Assert.False(oPay.DetailColl[1].HPayStatus);

            // Only entry 2 is drawn on, yet unmarking entry 1 is refused, so the check covers the
            // whole bill, not the one line.
            TestDb.Run("update Pay_PayMentBillSub set HRelationQty=1 where HInterID=@p0 and HEntryID=2", lBill);
            Assert.False(oPay.AbandonPayFlag(lBill, 1, "退回", ref s));
            // After the refusal, entry 1 is still marked paid.
            Assert.Equal(1, Convert.ToInt32(TestDb.Rows("select HPayStatus from Pay_PayMentBillSub where HInterID=@p0 and HEntryID=1", lBill).Rows[0][0]));
            TestDb.Run("update Pay_PayMentBillSub set HRelationQty=0 where HInterID=@p0", lBill);
            Assert.True(oPay.AbandonPayFlag(lBill, 1, "退回", ref s), s);
            DataTable t = TestDb.Rows("select HPayStatus,HPayType,HUnPayRemark from Pay_PayMentBillSub where HInterID=@p0 and HEntryID=1", lBill);
            // After unmarking, the status reads back as a short 0, the pay type as '现金', and the
            // remark as the reason given.
            Assert.Equal(new object[] { (short)0, "现金", "退回" }, t.Rows[0].ItemArray);
        }

        // An approved piece-rate request writes its prices into the process prices (h_p_Gy_ProcPrice_Update):
        // the existing price of a material and process is replaced, a new one added.
        [Fact]
        public void ApprovedProcessPriceRequestSetsThePrices()
        {
            string s = "";
            ClsPub.CurUserName = "pay";
            long lMater = TestDb.NewID("PM");
            // The existing price for process 1 is 0.5 with a fixed price of 100.
            TestDb.Run("insert into Gy_ProcPrice(HMaterID,HProcID,HSourceID,HPrice,HFixPrice) values(@p0,1,0,0.5,100)", lMater);
            long lReq = TestDb.NewID("2219");
            TestDb.Run("insert into Pay_ProcPriceRequestBillMain(HInterID,HBillNo) values(@p0,@p1)", lReq, "PR" + lReq);
            // Process 1 at 0.8/120 must replace the existing row; process 2 at 1.2/80 has no row
            // yet and must be added.
            TestDb.Run("insert into Pay_ProcPriceRequestBillSub(HInterID,HEntryID,HMaterID,HProcID,HSourceID,HPrice,HFixPrice) values(@p0,1,@p1,1,0,0.8,120)", lReq, lMater);
            TestDb.Run("insert into Pay_ProcPriceRequestBillSub(HInterID,HEntryID,HMaterID,HProcID,HSourceID,HPrice,HFixPrice) values(@p0,2,@p1,2,0,1.2,80)", lReq, lMater);

            Assert.True(new ClsPay_ProcPriceRequestBill().CheckBill(lReq, ref s));
            DataTable t = TestDb.Rows("select HProcID,HPrice,HFixPrice,HChecker from Gy_ProcPrice where HMaterID=@p0 order by HProcID", lMater);
            // Two rows, not three, shows the process 1 price was replaced rather than duplicated.
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal(new object[] { 1L, 0.8m, 120m, "pay" }, t.Rows[0].ItemArray);
            Assert.Equal(new object[] { 2L, 1.2m, 80m, "pay" }, t.Rows[1].ItemArray);
        }

        // A month's payroll settings are set once: HavSameYearPeriod finds another row of the same
        // year and month, but not the row itself.
        [Fact]
        public void PayrollMonthIsSetOnce()
        {
            // A random year from 2000 to 2899 makes a clash with an earlier run's rows for month
            // 11 unlikely.
            long lYear = 2000 + new Random().Next(900);
            ClsPay_PeriodInfoSet_Ctl oCtl = new ClsPay_PeriodInfoSet_Ctl();
            oCtl.oModel.HYear = lYear;
            oCtl.oModel.HPeriod = 11;
            oCtl.oModel.HWorkTimes = 174;
            oCtl.oModel.HBasePay = 2500;
            // An ID of 0 excludes no row, so this is false only while no row for the year and
            // month exists.
            Assert.False(oCtl.HavSameYearPeriod(0, lYear.ToString(), "11"));
            Assert.True(oCtl.AddNew());
            long lID = Convert.ToInt64(TestDb.Rows("select HItemID from Pay_PeriodInfoSet where HYear=@p0 and HPeriod=11", lYear).Rows[0][0]);
            Assert.True(oCtl.HavSameYearPeriod(0, lYear.ToString(), "11"));
            // Passing the row's own ID excludes it, so editing a month does not report itself as a
            // duplicate.
            Assert.False(oCtl.HavSameYearPeriod(lID, lYear.ToString(), "11"));
            Assert.False(oCtl.HavSameYearPeriod(0, lYear.ToString(), "12"));

            ClsPay_PeriodInfoSet_View oView = new ClsPay_PeriodInfoSet_View();
            Assert.True(oView.GetInfoByID(lID));
            Assert.Equal(174f, oView.omodel.HWorkTimes);
            Assert.Equal(2500f, oView.omodel.HBasePay);
        }

        // An abnormal-hours dispatch is one a source, department and group (DeptGroup refuses the
        // second); finishing it (完工) sends it to approval (h_p_Pay_GetErrWorkTimesSendBillCheckFlow).
        [Fact]
        public void AbnormalHoursDispatchIsOneAGroupAndGoesToApprovalWhenDone()
        {
            string s = "";
            ClsPay_ErrWorkTimesSendBill oSend = new ClsPay_ErrWorkTimesSendBill();
            // lReq is only a source ID; no request row is written for it.
            long lReq = TestDb.NewID("ERQ"), lSend = TestDb.NewID(oSend.BillType);
            TestDb.Run("insert into Pay_ErrWorkTimesSendBillMain(HInterID,HBillNo,HSourceInterID,HDeptID,HGroupID,HBillStatus) values(@p0,@p1,@p2,5,6,1)", lSend, "ES" + lSend, lReq);
            // The existing dispatch is passed as its own ID, so it does not count against itself.
            Assert.True(oSend.DeptGroup(5, 6, lReq, lSend, ref s));
            // ID 0 stands for a new dispatch; the same source, department and group are refused,
            // with a message naming them.
            Assert.False(oSend.DeptGroup(5, 6, lReq, 0, ref s));
            Assert.Contains("相同部门班组", s);
            Assert.True(oSend.DeptGroup(5, 7, lReq, 0, ref s));

            // '进行中' leaves HBillStatus at the inserted 1; only '完工' moves it to 2.
            Assert.True(oSend.UpdateNowStatus(lSend, "进行中", ref s));
            Assert.True(oSend.ShowBill(lSend, ref s));
            Assert.Equal(1, oSend.omodel.HBillStatus);
            Assert.True(oSend.UpdateNowStatus(lSend, "完工", ref s));
            Assert.True(oSend.ShowBill(lSend, ref s));
            Assert.Equal("完工", oSend.omodel.HNowStatus);
            Assert.Equal(2, oSend.omodel.HBillStatus);
        }

        // Supplementary pay and deductions (补扣明细, no bill number): the entries saved under one ID
        // are read back, replaced as a whole on modify, and removed with the bill.
        [Fact]
        public void SupplementaryPayEntriesAreSavedReplacedAndDeleted()
        {
            string s = "";
            ClsPay_OtherMoney oMoney = new ClsPay_OtherMoney();
            oMoney.DetailColl.Add(new Model.ClsPay_OtherMoneySub { HItemID = 11, HMoney = 200, HType = "补", HRemark = "夜班" });
            oMoney.DetailColl.Add(new Model.ClsPay_OtherMoneySub { HItemID = 12, HMoney = 50, HType = "扣", HRemark = "迟到" });
            Assert.True(oMoney.AddBill(ref s), s);
            // AddBill is expected to set the new ID into omodel.HInterID.
            long lID = oMoney.omodel.HInterID;

            ClsPay_OtherMoney oLoad = new ClsPay_OtherMoney();
            Assert.True(oLoad.ShowBill(lID, ref s));
            Assert.Equal(2, oLoad.DetailColl.Count);
            Assert.Equal(50, oLoad.DetailColl.Find(m => m.HType == "扣").HMoney);

            oLoad.DetailColl.RemoveAt(1);
            oLoad.DetailColl[0].HMoney = 260;
            // After this modify, only the one entry with 260 may remain, because the entries are
            // replaced as a whole.
            Assert.True(oLoad.ModifyBill(lID, ref s), s);
            // oMoney still holds two entries here, so the single entry at 551 also shows that
            // ShowBill replaces the collection instead of appending to it.
            Assert.True(oMoney.ShowBill(lID, ref s));
            Assert.Single(oMoney.DetailColl);
            Assert.Equal(260, oMoney.DetailColl[0].HMoney);

            Assert.True(oMoney.DeleteBill(lID, ref s), s);
            // ShowBill returns false once the ID has no rows.
            Assert.False(new ClsPay_OtherMoney().ShowBill(lID, ref s));
        }
    }
}

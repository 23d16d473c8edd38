/*
 * Saves settings-type records through the DAL classes and reads them back: a sweep of base-data
 * classes, a module grid layout with its column rows, the print log, the import template and
 * function table, two info boards over schedule rows, accounting periods, and approved supplier
 * prices. Each test tells its rows apart from those of other runs by codes built from iKey. Each
 * test gets a fresh instance, which captures the signed-in user when it is built. Dispose puts
 * that user back and removes the import template rows.
 */
using System;
using System.Data;
using System.Linq;
using Model;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 18: system settings, imports, info boards, accounting periods.
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Computed once, when the class is first used, so every test of a run shares it. For
        /// example, a tick count of 12345678 gives 45678 and template codes IM456780 to IM456782.
        /// </summary>
        static readonly int iKey = Environment.TickCount % 100000;
        /// <summary>
        /// Read at construction, before the test body can change it, so Dispose has the value to
        /// restore.
        /// </summary>
        readonly string sUser = ClsPub.CurUserName;

        // The user signed in and the import template are shared: what a test changed is put back.
        public void Dispose()
        {
            // The supplier price test signs in as another user, and CheckBill records that name as
            // the checker; without this, the changed name would stay for later tests.
            ClsPub.CurUserName = sUser;
            // The like pattern takes the three template rows IM{iKey}0 to IM{iKey}2 that the
            // import test inserted. It runs after every test and finds nothing when that test did
            // not run.
            TestDb.Rows("delete from Gy_DuSubsidyItem where HNumber like @p0", "IM" + iKey + "%");
        }

        [Fact]
        public void SettingsSaveAndReadBack()
        {
            // Source-bill settings, main menu, customer importance (tree records) and the print log;
            // the supplier prices are a list, below.
            Sweep.Check(Sweep.BaseData(Jobs.Settings.Where(n => n != "ClsXt_UserRelationSupplier_Ctl").ToArray()));

            // A module's grid layout: a header and its column rows.
            string s = "";
            // The layout is saved with AddBill, which leaves the header's HInterID set for the
            // ShowBill and DeleteBill calls below. It is loaded into a second instance, so the
            // values checked come from the database and not from the saved object.
            ClsXt_ModuleParameter oLayout = new ClsXt_ModuleParameter();
            oLayout.omodel.HModuleName = "Grid" + iKey;
            oLayout.omodel.HFreezeCol = 2;
            oLayout.DetailColl.Add(new ClsXt_ModuleParameterSub { HEntryID = 1, HCellName = "HBillNo", HDuiQi = "left" });
            // The second column carries the non-default values (right aligned, hidden, two
            // decimals) whose round trip is checked after the reload.
            oLayout.DetailColl.Add(new ClsXt_ModuleParameterSub { HEntryID = 2, HCellName = "HQty", HDuiQi = "right", HHideFlag = true, HDecimal = 2 });
            Assert.True(oLayout.AddBill(ref s), s);
            ClsXt_ModuleParameter oRead = new ClsXt_ModuleParameter();
            Assert.True(oRead.ShowBill(oLayout.omodel.HInterID, ref s), s);
            Assert.Equal("Grid" + iKey, oRead.omodel.HModuleName);
            Assert.Equal(2, oRead.omodel.HFreezeCol);
            // Column rows come back in entry order, HBillNo then HQty.
            Assert.Equal(new[] { "HBillNo", "HQty" }, oRead.DetailColl.Select(c => c.HCellName));
            Assert.True(oRead.DetailColl[1].HHideFlag && oRead.DetailColl[1].HDecimal == 2);
            Assert.True(oRead.DeleteBill(oLayout.omodel.HInterID, ref s), s);
            // Once deleted, the layout can no longer be shown; the message left in s is not
            // checked here.
            Assert.False(oRead.ShowBill(oLayout.omodel.HInterID, ref s));
        }

        // The print log keeps the card number a modify gives it.
        [Fact]
        public void PrintLogKeepsAChangedCard()
        {
            ClsXt_PrintBill_Ctl oCtl = new ClsXt_PrintBill_Ctl();
            oCtl.oModel.HPrintType = "PL" + iKey;
            oCtl.oModel.HPrintDate = DateTime.Now;
            oCtl.oModel.HCardID = 1001;
            Assert.True(oCtl.AddNew());
            // AddNew gives no ID back, so the newest row of this test's own print type is taken;
            // the PL prefix with iKey keeps rows of other runs out.
            long lID = Convert.ToInt64(TestDb.Value("select max(HItemID) from Xt_PrintBill where HPrintType=@p0", "PL" + iKey));
            oCtl.oModel.HCardID = 1005;
            // The same model, with only the card changed from 1001 to 1005, is written over that
            // row; the table is then read directly to confirm the new card.
            Assert.True(oCtl.ModifyByID(lID));
            Assert.Equal(1005L, Convert.ToInt64(TestDb.Value("select HCardID from Xt_PrintBill where HItemID=@p0", lID)));
        }

        [Fact]
        public void ImportTemplateMapsSheetColumnsToFields()
        {
            // Row i of the template gets number IM{iKey}{i}, a name ending in iKey and i, sequence
            // i+1 and sFields[i] as its column; for example, the second row maps sequence 2 to
            // HQty.
            string[] sFields = { "HEmpID", "HQty", "HMoney" };
            for (int i = 0; i < sFields.Length; i++)
                TestDb.Rows("insert into Gy_DuSubsidyItem(HNumber,HName,HSno,HSQLColumnName) values(@p0,@p1,@p2,@p3)", "IM" + iKey + i, "列" + iKey + i, (long)i + 1, sFields[i]);
            BaseSet.ClsGy_DataInTmp_DuSubsidyItem oImport = new BaseSet.ClsGy_DataInTmp_DuSubsidyItem();
            for (int i = 0; i < sFields.Length; i++)
                Assert.Equal(sFields[i], oImport.GetInfoByName("列" + iKey + i, i + 1));
            // The first row's name asked with sequence 2 matches no row, so no field name is given
            // back.
            Assert.Equal("", oImport.GetInfoByName("列" + iKey + "0", 2));

            // The function table behind it: codes are unique, a function with children is a parent.
            TestDb.Rows("insert into Xt_Xtgnb(id,sjgnbm,gnbm) values(@p0,'',@p1)", (long)iKey, "F" + iKey);
            // The second function's parent code is the first one's id written as text, which is
            // what ties them together for HavChildCodes below.
            TestDb.Rows("insert into Xt_Xtgnb(id,sjgnbm,gnbm) values(@p0,@p1,@p2)", (long)iKey + 1, iKey.ToString(), "F" + iKey + "1");
            // HavSameNumber is true when a row with another id already holds the code, and false
            // when the only holder is the id being checked.
            Assert.True(oImport.HavSameNumber(iKey + 1, "F" + iKey));
            Assert.False(oImport.HavSameNumber(iKey, "F" + iKey));
            Assert.True(oImport.HavChildCodes(iKey));
            string s = "";
            // Deleting the only child leaves the parent with none.
            Assert.True(oImport.DeleteByID(iKey + 1, ref s));
            Assert.False(oImport.HavChildCodes(iKey));
        }

        [Fact]
        public void InfoBoardsShowTheSchedule()
        {
            string sOrder = "LED" + iKey;
            // The production line is a Gy_Source row whose name the LED board shows; its new
            // HItemID comes back from the insert itself.
            long lLine = (long)TestDb.Rows("insert into Gy_Source(HNumber,HName) values(@p0,@p1) returning HItemID", sOrder, "线" + iKey).Rows[0][0];
            TestDb.Rows("insert into Sc_WorkBillAutoSortBillMain(HInterID,HICMOBillNo,HSourceID,HYX) values(@p0,@p1,@p2,'1')", (long)iKey, sOrder, lLine);
            // Three schedule lines, entry IDs 1 to 3, dated yesterday, today and tomorrow (i = -1,
            // 0, 1), each for quantity 10.
            for (int i = -1; i <= 1; i++)
                TestDb.Rows("insert into Sc_WorkBillAutoSortBillSub(HInterID,HEntryID,HDate,HQty) values(@p0,@p1,cast(getdate() as date)+cast(@p2 as integer),10)", (long)iKey, (long)i + 2, (long)i);
            string s = "";
            // The board lists every order, so only this test's rows are kept, by filtering on the
            // order-number column.
            DataRow[] oRows = new ClsSc_LEDInfoBoard().ShowBill(ref s).Tables[0].Select("任务单号='" + sOrder + "'");
            Assert.Equal(2, oRows.Length);   // today and tomorrow, in date order
            Assert.Equal("线" + iKey, oRows[0]["产线"]);
            Assert.Equal(DateTime.Today, oRows[0]["日期"]);
            Assert.Equal(DateTime.Today.AddDays(1), oRows[1]["日期"]);

            // The work-process board row uses iKey both as its key and as its source, with 60 done
            // of a plan of 100.
            TestDb.Rows("insert into Sc_WorkProcInfoBoard(HInterID,HSourceID,HCaption,HUnitPlanQty,HUnitQty) values(@p0,@p0,@p1,100,60)", (long)iKey, "线" + iKey);
            ClsSc_WorkProcInfoBoard oBoard = new ClsSc_WorkProcInfoBoard();
            Assert.True(oBoard.ShowBill(iKey, ref s), s);
            Assert.Equal("线" + iKey, oBoard.omodel.HCaption);
            // HUnitQty is held as text in the model, so it is parsed before it is compared.
            Assert.Equal(60m, decimal.Parse(oBoard.omodel.HUnitQty));
        }

        [Fact]
        public void AccountingPeriodsAreKeptByYearAndPeriod()
        {
            // Year 2099 is fixed rather than keyed, so periods 1 and 2 left by an earlier run are
            // deleted first; the results of those deletes are not checked.
            ClsKf_BillDatePeriod oPeriod = new ClsKf_BillDatePeriod { HYear = 2099, HPeriod = 1, HBeginDate = "2099-01-01", HEndDate = "2099-01-31" };
            oPeriod.DeleteByID(2099, 1);
            oPeriod.DeleteByID(2099, 2);
            Assert.True(oPeriod.AddNew());
            Assert.True(oPeriod.HavSameNumber(2099, 1));

            oPeriod.HPeriod = 2;
            oPeriod.HEndDate = "2099-02-28";
            // ModifyByID rewrites the row found by the old key (year 2099, period 1) with the
            // model's period 2, so the old key no longer exists afterwards.
            Assert.True(oPeriod.ModifyByID(2099, 1));
            Assert.False(oPeriod.HavSameNumber(2099, 1));
            ClsKf_BillDatePeriod oRead = new ClsKf_BillDatePeriod();
            Assert.True(oRead.GetInfoByID(2099, 2));
            // The end date comes back in the current culture's short date format, not as the text
            // that was written.
            Assert.Equal(new DateTime(2099, 2, 28).ToShortDateString(), oRead.HEndDate);

            Assert.True(oPeriod.DeleteByID(2099, 2));
            Assert.False(oRead.GetInfoByID(2099, 2));
        }

        [Fact]
        public void SupplierPriceCountsOnlyWhenApprovedAndTheLastApprovalStopsTheOthers()
        {
            ClsXt_UserRelationSupplier_Ctl oCtl = new ClsXt_UserRelationSupplier_Ctl();
            // Two price lines, 5 and 7, for the same material, process 1 and supplier 1, both
            // valid from today for thirty days.
            foreach (double dPrice in new[] { 5.0, 7.0 })
                oCtl.DetailColl.Add(new ClsXt_UserRelationSupplier_Model { HMaterID = iKey, HProcID = 1, HSupID = 1, HPrice = dPrice,
                    HBeginDate = DateTime.Today, HEndDate = DateTime.Today.AddDays(30), HMakeDate = ClsPub.GetServerDate(0) });
            Assert.True(oCtl.AddNew());
            // The IDs are ordered by HItemID; the checks below take lIDs[0] as the price 5 line
            // and lIDs[1] as the price 7 line.
            long[] lIDs = TestDb.Rows("select HItemID from Xt_UserRelationSupplier where HMaterID=@p0 order by HItemID", (long)iKey).Rows.Cast<DataRow>().Select(r => (long)r[0]).ToArray();
            // Neither line is approved yet, so no price is found and 0 comes back.
            Assert.Equal(0, oCtl.LoadProcPrice(iKey, 1));

            string s = "";
            ClsPub.CurUserName = "buyer";
            Assert.True(oCtl.CheckBill(lIDs[0], ref s), s);
            // Approving the first line makes 5 the price; approving the second then gives 7.
            Assert.Equal(5, oCtl.LoadProcPrice(iKey, 1));
            Assert.True(oCtl.CheckBill(lIDs[1], ref s), s);
            Assert.Equal(7, oCtl.LoadProcPrice(iKey, 1));
            Assert.True(oCtl.ShowBill(lIDs[1], ref s), s);
            // The approver's name is taken from the current user, here the one set above.
            Assert.Equal("buyer", oCtl.DetailColl[0].HChecker);

            // The first price was stopped by the second approval: with that withdrawn, none is left.
            Assert.True(oCtl.AbandonCheck(lIDs[1], ref s), s);
            Assert.Equal(0, oCtl.LoadProcPrice(iKey, 1));
        }
    }
}

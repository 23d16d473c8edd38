/*
 * Exercises the CRM bills against the database. Two tests hand the job's bills and its customer
 * record to Sweep, and each other test follows one path: a clue turned into a sell chance and its
 * change bills, or one bill's fields written with AddBill or ModifyBill and read back through
 * ShowBill or a view class. Rows come either from the bill classes or from direct inserts with IDs
 * from TestDb.NewID. The ref string s carries each call's error text, and the asserts show it when
 * they fail.
 */
using System;
using System.Data;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 11: CRM.
    public class CrmTests
    {
        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Crm));
        }

        // The customer record of the job (ClsGy_Customer_Ctl / _View): added, modified with a new code, deleted.
        [Fact]
        public void CustomerRecordSavesAndLoads()
        {
            Sweep.Check(Sweep.BaseData(Jobs.Crm));
        }

        // A clue becomes a sell chance once (h_p_Crm_SellChanceBill_Add); a change bill made from the
        // chance sets its status, and a deal closed (谈成结束) files the customer once.
        [Fact]
        public void ClueBecomesSellChanceWhoseChangesSetItsStatus()
        {
            // The random eight-character suffix keeps the customer name unique, so the counts by
            // HCusName below see only this run's rows.
            string s = "", sCus = "客户" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The sell chance made from the clue must record this user as HMaker, as checked
            // below.
            ClsPub.CurUserName = "crm";
            long lClue = TestDb.NewID("4014");
            // The clue is inserted directly with bill type 4014 and customer 7, and it is the
            // source of the conversion.
            TestDb.Run("insert into Crm_ClueBillMain(HInterID,HBillNo,HBillType,HCusID,HCusName,HClueContext) values(@p0,@p1,'4014',@p2,@p3,@p4)",
                lClue, "CL" + lClue, 7L, sCus, "要报价");

            // The new chance carries the clue's ID as HSourceInterID, which is how this query
            // finds exactly one chance with the clue's customer name.
            Assert.True(new ClsCrm_ClueBill().ProcessPlanBill_Add(lClue.ToString(), ref s), s);
            DataTable t = TestDb.Rows("select HInterID,HCusID,HCusName,HMaker from Crm_SellChanceBillMain where HSourceInterID=@p0", lClue.ToString());
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal(sCus, t.Rows[0]["HCusName"]);
            Assert.Equal("crm", t.Rows[0]["HMaker"]);
            // Converting the same clue a second time must fail with a message containing 已转, and
            // an ID that matches no clue must fail too.
            Assert.False(new ClsCrm_ClueBill().ProcessPlanBill_Add(lClue.ToString(), ref s));
            Assert.Contains("已转", s);
            Assert.False(new ClsCrm_ClueBill().ProcessPlanBill_Add("-1", ref s));

            // Converting the chance makes a change bill; it is found by HSourceInterID and loaded,
            // and its customer name must have come through from the clue.
            long lChance = Convert.ToInt64(t.Rows[0]["HInterID"]);
            Assert.True(new ClsCrm_SellChanceBill().ProcessPlanBill_Add(lChance.ToString(), ref s), s);
            long lChange = Convert.ToInt64(TestDb.Rows("select HInterID from Crm_SellChanceChangeBillMain where HSourceInterID=@p0", lChance).Rows[0][0]);
            ClsCrm_SellChanceChangeBill oChange = new ClsCrm_SellChanceChangeBill();
            Assert.True(oChange.ShowBill(lChange, ref s));
            Assert.Equal(sCus, oChange.omodel.HCusName);

            // Setting the change bill's status to 跟进中 must write the same value into the chance's
            // HSellStatus.
            Assert.True(oChange.CheckBill_UpDate(lChange, "跟进中", ref s));
            ClsCrm_SellChanceBill oChance = new ClsCrm_SellChanceBill();
            Assert.True(oChance.ShowBill(lChance, ref s));
            Assert.Equal("跟进中", oChance.omodel.HSellStatus);

            // The closing status files the customer once, as a type 4021 file. Setting it again
            // must return false, and the count by name over every bill type must still be one.
            Assert.True(oChange.CheckBill_UpDate(lChange, "谈成结束", ref s));
            Assert.Equal(1, TestDb.Rows("select HInterID from Crm_CustomerFileMain where HCusName=@p0 and HBillType='4021'", sCus).Rows.Count);
            Assert.False(oChange.CheckBill_UpDate(lChange, "谈成结束", ref s));
            Assert.Equal(1, TestDb.Rows("select HInterID from Crm_CustomerFileMain where HCusName=@p0", sCus).Rows.Count);
        }

        // A campaign comes back with what it was saved with, its planned and actual dates and its
        // content too, so that saving it again keeps them.
        [Fact]
        public void CampaignComesBackWithItsDatesAndContent()
        {
            string s = "";
            ClsCrm_CampaignBill oBill = new ClsCrm_CampaignBill();
            Sweep.Fill(oBill.omodel, "x");
            oBill.omodel.HBeginDate = "2026-03-01";
            oBill.omodel.HEndDate = "2026-03-31";
            oBill.omodel.HRelBeginDate = "2026-03-02";
            oBill.omodel.HRelEndDate = "2026-04-02";
            oBill.omodel.HCampaignContext = "新品推介";
            oBill.omodel.HCampaignTag = "春季";
            oBill.omodel.HCampaignProc = "展会";
            Assert.True(oBill.AddBill(ref s), s);

            ClsCrm_CampaignBill oLoad = new ClsCrm_CampaignBill();
            Assert.True(oLoad.ShowBill(oBill.omodel.HInterID, ref s));
            // The stored dates are parsed back to DateTime, so the check does not depend on the
            // text format that the read gives back.
            Assert.Equal(new DateTime(2026, 3, 1), DateTime.Parse(oLoad.omodel.HBeginDate));
            Assert.Equal(new DateTime(2026, 3, 31), DateTime.Parse(oLoad.omodel.HEndDate));
            Assert.Equal(new DateTime(2026, 3, 2), DateTime.Parse(oLoad.omodel.HRelBeginDate));
            Assert.Equal(new DateTime(2026, 4, 2), DateTime.Parse(oLoad.omodel.HRelEndDate));
            Assert.Equal(new[] { "新品推介", "春季", "展会" }, new[] { oLoad.omodel.HCampaignContext, oLoad.omodel.HCampaignTag, oLoad.omodel.HCampaignProc });
        }

        // A competitor record saved again with a new explanation and inner bill number comes back with them.
        [Fact]
        public void CompetitorKeepsItsEditedExplanationAndInnerBillNo()
        {
            string s = "";
            ClsCrm_CounterWorkerBill oBill = new ClsCrm_CounterWorkerBill();
            // ModifyBill reuses the model that AddBill saved, with only the explanation and inner
            // bill number changed; a fresh object then loads them.
            Sweep.NewBill(oBill, "cw");
            Assert.True(oBill.AddBill(ref s), s);
            oBill.omodel.HExplanation = "价格战";
            oBill.omodel.HInnerBillNo = "IN-2";
            Assert.True(oBill.ModifyBill(oBill.omodel.HInterID, ref s), s);

            ClsCrm_CounterWorkerBill oLoad = new ClsCrm_CounterWorkerBill();
            Assert.True(oLoad.ShowBill(oBill.omodel.HInterID, ref s), s);
            Assert.Equal(new[] { "价格战", "IN-2" }, new[] { oLoad.omodel.HExplanation, oLoad.omodel.HInnerBillNo });
        }

        // A work note shown and saved again keeps the times of day it began and ended at.
        [Fact]
        public void WorkNoteKeepsItsTimesOfDayWhenShownAndSaved()
        {
            string s = "";
            ClsCrm_WorkNoteBill oBill = new ClsCrm_WorkNoteBill();
            Sweep.NewBill(oBill, "wn");
            // The times are given to the minute. A fresh object shows the bill and saves it again,
            // and the raw columns are then read, so a time of day lost on the way through the
            // model would show as a different DateTime.
            oBill.omodel.HBeginTime = "2026-03-14 08:30";
            oBill.omodel.HEndTime = "2026-03-14 17:45";
            Assert.True(oBill.AddBill(ref s), s);

            ClsCrm_WorkNoteBill oLoad = new ClsCrm_WorkNoteBill();
            Assert.True(oLoad.ShowBill(oBill.omodel.HInterID, ref s), s);
            Assert.True(oLoad.ModifyBill(oBill.omodel.HInterID, ref s), s);
            DataTable t = TestDb.Rows("select HBeginTime, HEndTime from Crm_WorkNoteBillMain where HInterID=@p0", oBill.omodel.HInterID);
            // The column values are compared with DateTime values, so the columns must come back
            // as timestamps and not as text.
            Assert.Equal(new DateTime(2026, 3, 14, 8, 30, 0), t.Rows[0][0]);
            Assert.Equal(new DateTime(2026, 3, 14, 17, 45, 0), t.Rows[0][1]);
        }

        // A contact's English name comes back as its English name.
        [Fact]
        public void ContactComesBackWithItsEnglishName()
        {
            string s = "";
            ClsCrm_LinkManBill oMan = new ClsCrm_LinkManBill();
            Sweep.Fill(oMan.omodel, "x");
            oMan.omodel.HEngName = "Zhao Liu";
            Assert.True(oMan.AddBill(ref s), s);
            ClsCrm_LinkManBill_View oView = new ClsCrm_LinkManBill_View();
            // The read goes through the view class by the new HInterID, not through the bill
            // object that saved it.
            Assert.True(oView.GetInfoByID(oMan.omodel.HInterID));
            Assert.Equal("Zhao Liu", oView.omodel.HEngName);
        }

        // Contacts and customer files are picked through their lists (h_v_Crm_LinkManBillList,
        // h_v_Crm_CustomerFileList); a link note finds the sell chance it follows (h_v_Crm_SellChanceBillMain).
        [Fact]
        public void ContactsFilesAndChancesAreFoundThroughTheirLists()
        {
            string s = "";
            ClsCrm_LinkManBill oMan = new ClsCrm_LinkManBill();
            Sweep.Fill(oMan.omodel, "x");
            oMan.omodel.HName = "王五";
            oMan.omodel.HMovePhone = "13800000000";
            oMan.omodel.HManager = "李经理";
            Assert.True(oMan.AddBill(ref s), s);
            ClsCrm_LinkManBill_View oManView = new ClsCrm_LinkManBill_View();
            Assert.True(oManView.GetInfoByID(oMan.omodel.HInterID));
            Assert.Equal("王五", oManView.omodel.HName);
            Assert.Equal("13800000000", oManView.omodel.HMovePhone);
            Assert.Equal("李经理", oManView.omodel.HManager);

            // The customer file is inserted directly, with HNumber equal to its bill number (@p1
            // twice). GetInfoByNumber with CF plus the ID must therefore find the same HInterID.
            long lFile = TestDb.NewID("4021");
            TestDb.Run("insert into Crm_CustomerFileMain(HInterID,HBillNo,HBillType,HName,HCusName,HNumber) values(@p0,@p1,'4021','张总','客户乙',@p1)", lFile, "CF" + lFile);
            ClsCrm_CustomerFile_View oFileView = new ClsCrm_CustomerFile_View();
            Assert.True(oFileView.GetInfoByID(lFile));
            Assert.Equal("张总", oFileView.omodel.HName);
            oFileView = new ClsCrm_CustomerFile_View();
            Assert.True(oFileView.GetInfoByNumber("CF" + lFile));
            Assert.Equal(lFile, oFileView.omodel.HInterID);

            ClsCrm_SellChanceBill oChance = new ClsCrm_SellChanceBill();
            Sweep.Fill(oChance.omodel, "x");
            oChance.omodel.HChanceName = "扩产";
            Assert.True(oChance.AddBill(ref s), s);
            // The link note looks up the chance by its HInterID and returns a set whose first row
            // carries HChanceName. An ID with no chance gives null rather than an empty set.
            DataSet ds = new ClsCrm_LinkNoteBill().ShowBillMainBySource(oChance.omodel.HInterID, ref s);
            Assert.Equal("扩产", ds.Tables[0].Rows[0]["HChanceName"]);
            Assert.Null(new ClsCrm_LinkNoteBill().ShowBillMainBySource(-1, ref s));
        }
    }
}

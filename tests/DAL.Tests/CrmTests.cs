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

        // A clue becomes a sell chance once (h_p_Crm_SellChanceBill_Add); a change bill made from the
        // chance sets its status, and a deal closed (谈成结束) files the customer once.
        [Fact]
        public void ClueBecomesSellChanceWhoseChangesSetItsStatus()
        {
            string s = "", sCus = "客户" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ClsPub.CurUserName = "crm";
            long lClue = PeopleDb.NewID("4014");
            PeopleDb.Run("insert into Crm_ClueBillMain(HInterID,HBillNo,HBillType,HCusID,HCusName,HClueContext) values(@p0,@p1,'4014',@p2,@p3,@p4)",
                lClue, "CL" + lClue, 7L, sCus, "要报价");

            Assert.True(new ClsCrm_ClueBill().ProcessPlanBill_Add(lClue.ToString(), ref s), s);
            DataTable t = PeopleDb.Rows("select HInterID,HCusID,HCusName,HMaker from Crm_SellChanceBillMain where HSourceInterID=@p0", lClue.ToString());
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal(sCus, t.Rows[0]["HCusName"]);
            Assert.Equal("crm", t.Rows[0]["HMaker"]);
            Assert.False(new ClsCrm_ClueBill().ProcessPlanBill_Add(lClue.ToString(), ref s));
            Assert.Contains("已转", s);
            Assert.False(new ClsCrm_ClueBill().ProcessPlanBill_Add("-1", ref s));

            long lChance = Convert.ToInt64(t.Rows[0]["HInterID"]);
            Assert.True(new ClsCrm_SellChanceBill().ProcessPlanBill_Add(lChance.ToString(), ref s), s);
            long lChange = Convert.ToInt64(PeopleDb.Rows("select HInterID from Crm_SellChanceChangeBillMain where HSourceInterID=@p0", lChance).Rows[0][0]);
            ClsCrm_SellChanceChangeBill oChange = new ClsCrm_SellChanceChangeBill();
            Assert.True(oChange.ShowBill(lChange, ref s));
            Assert.Equal(sCus, oChange.omodel.HCusName);

            Assert.True(oChange.CheckBill_UpDate(lChange, "跟进中", ref s));
            ClsCrm_SellChanceBill oChance = new ClsCrm_SellChanceBill();
            Assert.True(oChance.ShowBill(lChance, ref s));
            Assert.Equal("跟进中", oChance.omodel.HSellStatus);

            Assert.True(oChange.CheckBill_UpDate(lChange, "谈成结束", ref s));
            Assert.Equal(1, PeopleDb.Rows("select HInterID from Crm_CustomerFileMain where HCusName=@p0 and HBillType='4021'", sCus).Rows.Count);
            Assert.False(oChange.CheckBill_UpDate(lChange, "谈成结束", ref s));
            Assert.Equal(1, PeopleDb.Rows("select HInterID from Crm_CustomerFileMain where HCusName=@p0", sCus).Rows.Count);
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Xunit;

namespace DAL.Tests
{
    // Job 7: moulds, check tools, engineering data.
    public class EngineeringTests
    {
        // Sets of rows keyed each by its own HItemID, with no bill number: not bills in the sweep's shape.
        static readonly string[] DetailSets = { "ClsGy_CostItemAverageType", "ClsGy_CostItemFixRate",
            "ClsGy_LineCenterSub", "ClsGy_WorkCenterSourceBill", "ClsGy_WorkTypeSub" };
        // Bills whose calls write and read the header only (their lines are never saved nor loaded).
        static readonly string[] HeaderOnly = { "ClsGy_CheckToolsFileMain", "ClsSc_MouldPOContractBill" };

        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Engineering.Except(DetailSets).Except(HeaderOnly).ToArray()));
        }

        // AddBill, ModifyBill with a new bill number, ShowBill reads it back, DeleteBill: each bill with its own ModifyBill.
        [Fact]
        public void EveryBillModifies()
        {
            List<string> lFail = new List<string>();
            foreach (Type t in Sweep.Of<ClsXt_BaseBill>(Jobs.Engineering.Except(DetailSets).ToArray()))
            {
                if (t.GetMethod("ModifyBill").DeclaringType == typeof(ClsXt_BaseBill) || t.GetMethod("AddBill").DeclaringType == typeof(ClsXt_BaseBill)) continue;
                string s = "", sNo = "MD" + Environment.TickCount % 100000 + t.Name.Length;
                try
                {
                    ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    long lID = Sweep.NewBill(oBill, sNo);
                    if (!oBill.AddBill(ref s)) { lFail.Add(t.Name + ": AddBill: " + s); continue; }
                    object oMain = Sweep.Get(oBill, "omodel") ?? Sweep.Get(oBill, "oModel");
                    lID = Convert.ToInt64(Sweep.Get(oMain, "HInterID"));
                    Sweep.Set(oMain, "HBillNo", sNo + "M");
                    if (!oBill.ModifyBill(lID, ref s)) { lFail.Add(t.Name + ": ModifyBill: " + s); continue; }
                    ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(t);
                    if (!oLoad.ShowBill(lID, ref s)) { lFail.Add(t.Name + ": ShowBill: " + s); continue; }
                    if (Convert.ToString(Sweep.Get(Sweep.Get(oLoad, "omodel") ?? Sweep.Get(oLoad, "oModel"), "HBillNo")).Trim() != sNo + "M") { lFail.Add(t.Name + ": modified bill number not read back"); continue; }
                    IList lLines = Sweep.Get(oLoad, "DetailColl") as IList;
                    if (lLines != null && !HeaderOnly.Contains(t.Name) && lLines.Count != 2) { lFail.Add(t.Name + ": " + lLines.Count + " lines after ModifyBill"); continue; }
                    if (!oLoad.DeleteBill(lID, ref s) || oLoad.ShowBill(lID, ref s)) lFail.Add(t.Name + ": DeleteBill: " + s);
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            Sweep.Check(lFail);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 15: the source-bill lists (Cls_S_*): Refresh opens frmHlpBillList over the list's view, its
    // condition dialog comes first, and the picked lines come back in oBillSelectColl.
    public class SourceBillTests
    {
        /// <summary>
        /// Runs a list's Refresh call as a user does: the condition dialog gets the conditions (field,
        /// comparison, value) and OK; on the list the lines that bPick takes are selected and 返回 is
        /// clicked (退出 when bPick is null). Gives the driver (its Messages) and the rows the list showed.
        /// </summary>
        internal static FormDriver Open(Cls_S_Xt_BaseBill oList, Func<Cls_S_Xt_BaseBill, bool> call, string[][] conds,
            Func<DataRowView, bool> bPick, out bool bResult, out DataView oRows)
        {
            using (FormDriver d = new FormDriver { Mine = f => f == oList.oFrm.frmCondition })
            {
                d.On<frmBillQueryCondition_New>(f =>
                {
                    DataGridView g = FormDriver.Field<DataGridView>(f, "grdCondition");
                    for (int i = 0; i < conds.Length; i++)
                    {
                        g.Rows[i].Cells[2].Value = conds[i][0];
                        g.Rows[i].Cells[3].Value = conds[i][1];
                        g.Rows[i].Cells[4].Value = conds[i][2];
                    }
                    FormDriver.Click(f, "cmdOK");
                });
                d.On<frmHlpBillList>(f => f == oList.oFrm && f.grdMain.DataSource != null, f =>
                {
                    f.grdMain.ClearSelection();
                    if (bPick == null) { FormDriver.Click(f, "tc"); return; }
                    foreach (DataGridViewRow r in f.grdMain.Rows) r.Selected = bPick((DataRowView)r.DataBoundItem);
                    FormDriver.Click(f, "fh");
                });
                bResult = call(oList);
                oRows = oList.oFrm.grdMain.DataSource as DataView;
                return d;
            }
        }

        /// <summary>Opens the list; a failure where it is not filled or lacks a column that the picked
        /// lines are read from (hmainid, hsubid, 单据号) or that the list keys them by (sKey).</summary>
        static string Run(Cls_S_Xt_BaseBill oList, Func<Cls_S_Xt_BaseBill, bool> call, string sKey)
        {
            bool b;
            DataView v;
            FormDriver d = Open(oList, call, new string[0][], null, out b, out v);
            if (d.Messages.Count > 0) return string.Join(" / ", d.Messages);
            if (v == null) return "the list was not filled";
            string sMissing = string.Join(",", new[] { "hmainid", "hsubid", "单据号", sKey }.Where(c => c != "" && !v.Table.Columns.Contains(c)));
            return sMissing == "" ? null : "no column " + sMissing;
        }

        [Fact]
        public void EveryListRunsItsQuery()
        {
            Sweep.Check(Lists(Jobs.SourceBills));
        }

        /// <summary>Refresh, Refresh2 and DisSourceBillList(2) of every list of a job; the failures.</summary>
        internal static List<string> Lists(string[] job)
        {
            List<string> lFail = new List<string>();
            foreach (Type t in Sweep.Of<Cls_S_Xt_BaseBill>(job))
            {
                Cls_S_Xt_BaseBill o = (Cls_S_Xt_BaseBill)Activator.CreateInstance(t);
                string s;
                if (o.ViewName != "" && (s = Run(o, x => x.Refresh(""), o.sKeyCol)) != null) lFail.Add(t.Name + ".Refresh: " + s);
                if (o.ViewName2 != "" && (s = Run((Cls_S_Xt_BaseBill)Activator.CreateInstance(t), x => x.Refresh2(""), o.sKeyCol2)) != null) lFail.Add(t.Name + ".Refresh2: " + s);
                if (o.sShowItemSql.Trim() != "" && o.DisSourceBillList(" where 1=1") == null) lFail.Add(t.Name + ".DisSourceBillList: " + ClsPub.sExeReturnInfo);
                if (o.sShowItemSql2.Trim() != "" && o.DisSourceBillList2(" where 1=1") == null) lFail.Add(t.Name + ".DisSourceBillList2: " + ClsPub.sExeReturnInfo);
                // A list not shown (no view) still has its form's timer armed: dispose of the form.
                o.oFrm.Dispose();
            }
            return lFail;
        }

        static int iSeed = Environment.TickCount % 100000;

        static long Customer(string sName)
        {
            TestDb.Value("insert into Gy_Customer(HNumber,HName) values(@p0,@p0)", sName);
            return Convert.ToInt64(TestDb.Value("select max(HItemID) from Gy_Customer where HNumber=@p0", sName));
        }

        /// <summary>A saved source bill, header and lines, as its bill form leaves it: each line is
        /// { quantity, related quantity, closed (1) }.</summary>
        static long SaveBill(string sTable, string sNo, string sChecker, string sPartyCol, long lParty, params double[][] lines)
        {
            string s = "";
            long lID = ClsPub.CreateBillID(sTable, ref s);
            TestDb.Value("insert into " + sTable + "Main(HInterID,HBillNo,HDate,HChecker," + sPartyCol + ") values(@p0,@p1,@p2,@p3,@p4)",
                (double)lID, sNo, DateTime.Today.ToString("yyyy-MM-dd"), sChecker, (double)lParty);
            for (int i = 0; i < lines.Length; i++)
                TestDb.Value("insert into " + sTable + "Sub(HInterID,HEntryID,HQty,HRelationQty,HCloseMan) values(@p0,@p1,@p2,@p3,@p4)",
                    (double)lID, (double)(i + 1), lines[i][0], lines[i][1], lines[i][2] == 1 ? "closer" : "");
            return lID;
        }

        static string No(string sPrefix)
        {
            return sPrefix + (++iSeed);
        }

        [Fact]
        public void PickedLineComesBackInBillSelectColl()
        {
            string sNo = No("SO");
            long lID = SaveBill("Xs_SeOrderBill", sNo, "checker", "HCusID", Customer(sNo), new[] { 5.0, 0, 0 }, new[] { 5.0, 0, 0 });
            Cls_S_Xs_SeOrderBill oList = new Cls_S_Xs_SeOrderBill();
            bool b;
            DataView v;
            FormDriver d = Open(oList, x => x.Refresh(""), new[] { new[] { "单据号", "=", sNo } },
                r => Convert.ToInt64(r["hsubid"]) == 2, out b, out v);

            Assert.Empty(d.Messages);
            Assert.Equal(2, v.Count);
            Assert.True(b);
            BillSelect o = Assert.Single(oList.oBillSelectColl);
            Assert.Equal(lID, o.BillMainID);
            Assert.Equal(2, o.BillSubID);
            Assert.Equal(sNo, o.BillNo);
            Assert.Equal("1401", o.BillType);

            // The A3 list (Refresh_A3 over the second view) gives the same line with text IDs.
            Cls_S_Xs_SeOrderBill oA3 = new Cls_S_Xs_SeOrderBill();
            Assert.Empty(Open(oA3, x => x.Refresh_A3(""), new[] { new[] { "单据号", "=", sNo } }, r => Convert.ToInt64(r["hsubid"]) == 2, out b, out v).Messages);
            BillSelect_A3 o3 = Assert.Single(oA3.oBillSelectColl2);
            Assert.Equal(new[] { lID.ToString(), "2", sNo, "A3_Order" }, new[] { o3.BillMainID, o3.BillSubID, o3.BillNo, o3.BillType });
        }

        [Fact]
        public void ListOffersOnlyAuditedOpenLinesNotFullyRelatedOrDelivered()
        {
            // A purchase request's line that is fully related (ordered) is not offered again.
            string sNo = No("PR");
            SaveBill("Cg_PORequestBill", sNo, "checker", "HDeptID", 0, new[] { 5.0, 5, 0 }, new[] { 5.0, 2, 0 });
            bool b;
            DataView v;
            Assert.Empty(Open(new Cls_S_Cg_PORequestBill(), x => x.Refresh(""), new[] { new[] { "单据号", "=", sNo } }, null, out b, out v).Messages);
            Assert.Equal(new long[] { 2 }, v.Cast<DataRowView>().Select(r => Convert.ToInt64(r["hsubid"])));

            // A sales order's closed line and a bill not yet audited are not offered.
            string sPrefix = No("SOC");
            long lCus = Customer(sPrefix);
            long lOpen = SaveBill("Xs_SeOrderBill", sPrefix + "A", "checker", "HCusID", lCus, new[] { 5.0, 0, 1 }, new[] { 5.0, 0, 0 });
            SaveBill("Xs_SeOrderBill", sPrefix + "B", "", "HCusID", lCus, new[] { 5.0, 0, 0 });
            Assert.Empty(Open(new Cls_S_Xs_SeOrderBill(), x => x.Refresh(""), new[] { new[] { "单据号", "包含", sPrefix } }, null, out b, out v).Messages);
            Assert.Equal(new[] { lOpen + "/2" }, v.Cast<DataRowView>().Select(r => r["hmainid"] + "/" + r["hsubid"]));

            // A sales-order line delivered in full by a delivery notice (its relation) is not offered;
            // once the notice is deleted it is offered again.
            sNo = No("SOD");
            long lOrder = SaveBill("Xs_SeOrderBill", sNo, "checker", "HCusID", lCus, new[] { 5.0, 0, 0 }, new[] { 5.0, 0, 0 });
            string s = "";
            long lOut = ClsPub.CreateBillID("1402", ref s);
            TestDb.Value("insert into Xs_SeOutStockBillMain(HInterID,HBillNo) values(@p0,@p1)", (double)lOut, sNo);
            TestDb.Value("insert into Xs_SeOutStockBillSub(HInterID,HEntryID,HQty,HSourceInterID,HSourceEntryID) values(@p0,1,5,@p1,1)", (double)lOut, (double)lOrder);
            new ClsXs_SeOutStockBill().AddNewRelation(ref s, lOut);
            Open(new Cls_S_Xs_SeOrderBill(), x => x.Refresh(""), new[] { new[] { "单据号", "=", sNo } }, null, out b, out v);
            Assert.Equal(new long[] { 2 }, v.Cast<DataRowView>().Select(r => Convert.ToInt64(r["hsubid"])));
            Assert.True(new ClsXs_SeOutStockBill().DeleteBill(lOut, ref s), s);
            Open(new Cls_S_Xs_SeOrderBill(), x => x.Refresh(""), new[] { new[] { "单据号", "=", sNo } }, null, out b, out v);
            Assert.Equal(new long[] { 1, 2 }, v.Cast<DataRowView>().Select(r => Convert.ToInt64(r["hsubid"])));
        }

        [Fact]
        public void LinesOfDifferentKeysAreRefusedAndCancelReturnsNothing()
        {
            string sPrefix = No("SOK");
            SaveBill("Xs_SeOrderBill", sPrefix + "A", "checker", "HCusID", Customer(sPrefix + "A"), new[] { 5.0, 0, 0 });
            SaveBill("Xs_SeOrderBill", sPrefix + "B", "checker", "HCusID", Customer(sPrefix + "B"), new[] { 5.0, 0, 0 });
            Cls_S_Xs_SeOrderBill oList = new Cls_S_Xs_SeOrderBill();
            bool b;
            using (FormDriver d = new FormDriver { Mine = f => f == oList.oFrm.frmCondition })
            {
                // 返回 over lines of two customers (the list's key column) is refused; the list stays, then 退出.
                d.On<frmBillQueryCondition_New>(f =>
                {
                    DataGridView g = FormDriver.Field<DataGridView>(f, "grdCondition");
                    g.Rows[0].Cells[2].Value = "单据号";
                    g.Rows[0].Cells[3].Value = "包含";
                    g.Rows[0].Cells[4].Value = sPrefix;
                    FormDriver.Click(f, "cmdOK");
                });
                d.On<frmHlpBillList>(f => f == oList.oFrm && f.grdMain.DataSource != null, f => { f.grdMain.SelectAll(); FormDriver.Click(f, "fh"); });
                d.On<frmHlpBillList>(f => f == oList.oFrm, f => FormDriver.Click(f, "tc"));
                b = oList.Refresh("");
                Assert.Equal(new[] { "不允许选择不同的客户！" }, d.Messages);
            }
            Assert.False(b);
            Assert.Empty(oList.oBillSelectColl);

            // Cancel in the condition dialog: the list stays empty and returns nothing.
            oList = new Cls_S_Xs_SeOrderBill();
            using (FormDriver d = new FormDriver { Mine = f => f == oList.oFrm.frmCondition })
            {
                d.On<frmBillQueryCondition_New>(f => FormDriver.Click(f, "cmdCancel"));
                d.On<frmHlpBillList>(f => f == oList.oFrm && !oList.oFrm.frmCondition.Visible, f => FormDriver.Click(f, "tc"));
                Assert.False(oList.Refresh(""));
                Assert.Empty(d.Messages);
            }
            Assert.Null(oList.oFrm.grdMain.DataSource);
            Assert.Empty(oList.oBillSelectColl);
        }

        // A list used again and left with 退出 gives nothing, not the line picked the first time
        // (Refresh, and Refresh_A3 over the second view).
        [Fact]
        public void ListLeftOnALaterCallGivesNothing()
        {
            string sNo = No("SOR");
            SaveBill("Xs_SeOrderBill", sNo, "checker", "HCusID", Customer(sNo), new[] { 5.0, 0, 0 });
            foreach (Func<Cls_S_Xt_BaseBill, bool> call in new Func<Cls_S_Xt_BaseBill, bool>[] { x => x.Refresh(""), x => x.Refresh_A3("") })
            {
                Cls_S_Xs_SeOrderBill oList = new Cls_S_Xs_SeOrderBill();
                bool b;
                DataView v;
                Open(oList, call, new[] { new[] { "单据号", "=", sNo } }, r => true, out b, out v);
                Assert.True(b);
                using (FormDriver d = new FormDriver { Mine = f => f == oList.oFrm.frmCondition })
                {
                    d.On<frmHlpBillList>(f => f == oList.oFrm, f => FormDriver.Click(f, "tc"));
                    Assert.False(call(oList));
                }
                Assert.Empty(oList.oBillSelectColl);
                Assert.Empty(oList.oBillSelectColl2);
            }
        }

        [Fact]
        public void BillsSavedWithoutLinesAreOfferedByTheirLists()
        {
            // These bills' AddBill saves the header only: each saved bill is a row of its lists
            // (hsubid 0) and comes back when picked.
            Dictionary<Type, Type[]> lLists = new Dictionary<Type, Type[]> {
                { typeof(ClsSc_ICMOBill), new[] { typeof(Cls_S_Sc_ICMOBill), typeof(Cls_S_Sc_ICMOList), typeof(Cls_S_IF_ICMOBill), typeof(Cls_S_IF_ICMOBillList),
                    typeof(Cls_S_IF_ICMOBill_Lite), typeof(Cls_S_IF_ICMOList), typeof(Cls_S_IF_ICMOBackBill_Lite), typeof(Cls_S_IF_XFICMOBill_Lite), typeof(Cls_S_IFCLD_ICMOList) } },
                { typeof(ClsCrm_CampaignBill), new[] { typeof(Cls_S_Crm_CampaignBill) } },
                { typeof(ClsCrm_SellChanceBill), new[] { typeof(Cls_S_Crm_SellChanceBill) } },
                { typeof(ClsKF_ChangeBoxBill), new[] { typeof(Cls_S_IF_ChangeBoxBillList), typeof(Cls_S_KF_ChangeBoxBill_Lite), typeof(Cls_S_KF_ChangeBoxBillList) } },
                { typeof(ClsPay_ErrWorkTimesRequestBill), new[] { typeof(Cls_S_Pay_ErrWorkTimesRequestBill) } } };
            List<string> lFail = new List<string>();
            foreach (KeyValuePair<Type, Type[]> c in lLists)
            {
                // Two bills saved through AddBill and audited.
                string sPrefix = No("HO"), s = "";
                long[] lIDs = new long[2];
                for (int i = 0; i < 2; i++)
                {
                    DBUtility.ClsXt_BaseBill oBill = (DBUtility.ClsXt_BaseBill)Activator.CreateInstance(c.Key);
                    Sweep.NewBill(oBill, sPrefix + i);
                    Sweep.Set(Sweep.Get(oBill, "omodel"), "HRelationQty", 0);
                    Assert.True(oBill.AddBill(ref s), s);
                    lIDs[i] = Convert.ToInt64(Sweep.Get(Sweep.Get(oBill, "omodel"), "HInterID"));
                    TestDb.Run("update " + oBill.MvarItemKey + " set HChecker='checker' where HInterID=@p0", lIDs[i]);
                }
                foreach (Type t in c.Value)
                {
                    bool b;
                    DataView v;
                    Cls_S_Xt_BaseBill oList = (Cls_S_Xt_BaseBill)Activator.CreateInstance(t);
                    FormDriver d = Open(oList, x => x.Refresh(""), new[] { new[] { "单据号", "包含", sPrefix } }, r => Convert.ToInt64(r["hmainid"]) == lIDs[1], out b, out v);
                    string sRows = v == null ? "" : string.Join(",", v.Cast<DataRowView>().OrderBy(r => Convert.ToInt64(r["hmainid"])).Select(r => r["hmainid"] + "/" + r["hsubid"]));
                    string sPicked = string.Join(",", oList.oBillSelectColl.Select(o => o.BillMainID + "/" + o.BillSubID + "/" + o.BillNo));
                    if (d.Messages.Count > 0 || sRows != lIDs[0] + "/0," + lIDs[1] + "/0" || sPicked != lIDs[1] + "/0/" + sPrefix + "1")
                        lFail.Add(t.Name + ": rows " + sRows + ", picked " + sPicked + " " + string.Join(" / ", d.Messages));
                }
            }
            Sweep.Check(lFail);
        }
    }
}

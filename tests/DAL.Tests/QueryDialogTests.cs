/*
 * Drives the query-condition dialogs end to end through FormDriver. A test seeds rows and shows a
 * dialog modally, while handlers registered on the driver fill the condition grid, answer F7
 * pickers and click buttons as each form comes up. The SQL left in SqlStr is asserted as text and
 * then run against the test database to see which bill numbers it returns. Show, Set and F7 are
 * the shared steps, and the static iSeed counter keeps numbers and IDs apart between tests and
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DAL.Tests
{
    // Job 16: the query-condition dialogs: the condition grid (field, comparison, value; F7 pickers on
    // the value) builds the SQL that the list then runs.
    public class QueryDialogTests
    {
        /// <summary>
        /// The tick count varies the start from run to run; TickCount can wrap negative, so the
        /// remainder lies between -99999 and 99999. A test raising it from 1234 uses QD1235 and
        /// header IDs 900012351 to 900012353.
        /// </summary>
        static int iSeed = Environment.TickCount % 100000;

        /// <summary>Shows the dialog over the view; fill works its condition grid, then OK is clicked.</summary>
        static Pub_Control.frmBillQueryCondition_Base Show(Pub_Control.frmBillQueryCondition_Base f, string sView,
            Action<DataGridView> fill, Action<FormDriver> pickers = null)
        {
            // Tag is cleared first, so the "OK" asserted afterwards must come from this showing of
            // the dialog.
            f.ViewName = sView;
            f.Tag = "";
            using (FormDriver d = new FormDriver { Mine = x => x == f })
            {
                d.On<Pub_Control.frmBillQueryCondition_Base>(x =>
                {
                    fill(FormDriver.Field<DataGridView>(x, "grdCondition"));
                    FormDriver.Click(x, "cmdOK");
                });
                // Picker handlers have to be registered before ShowDialog, which blocks until the
                // dialog closes.
                if (pickers != null) pickers(d);
                f.ShowDialog();
                Assert.Empty(d.Messages);
            }
            Assert.Equal("OK", f.Tag);
            return f;
        }

        /// <summary>
        /// Column layout of the condition grid: 0 is the and/or word, 2 the field, 3 the comparison
        /// and 4 the value. Columns 1 and 5 hold an opening and a closing parenthesis, set directly
        /// where needed.
        /// </summary>
        static void Set(DataGridView g, int iRow, string sLogic, string sField, string sCompare, string sValue)
        {
            g.Rows[iRow].Cells[0].Value = sLogic;
            g.Rows[iRow].Cells[2].Value = sField;
            g.Rows[iRow].Cells[3].Value = sCompare;
            g.Rows[iRow].Cells[4].Value = sValue;
        }

        [Fact]
        public void ConditionsBuildTheSqlTheListRuns()
        {
            string sNo = "QD" + (++iSeed);
            for (int i = 1; i <= 3; i++)
            {
                // Three orders numbered -1 to -3 are seeded, each with one line. The checker 'x'
                // lets them pass the list's own isnull(审核人,'')<>'' condition.
                TestDb.Run("insert into Xs_SeOrderBillMain(HInterID,HBillNo,HChecker) values(@p0,@p1,'x')", (double)(900000000 + iSeed * 10 + i), sNo + "-" + i);
                TestDb.Run("insert into Xs_SeOrderBillSub(HInterID,HEntryID,HQty) values(@p0,1,5)", (double)(900000000 + iSeed * 10 + i));
            }
            foreach (Pub_Control.frmBillQueryCondition_Base f in new Pub_Control.frmBillQueryCondition_Base[] { new frmBillQueryCondition_New(), new frm_S_BillQueryCondition_New() })
            {
                Show(f, "h_v_Xs_SeOrderBillList", g =>
                {
                    // Rows 0 and 1 ask for numbers -1 and -3. Row 2 asks for numbers containing
                    // it's and is wrapped in parentheses; its logic word, first set by Set, is
                    // replaced below.
                    Set(g, 0, "并且", "单据号", "=", sNo + "-1");
                    Set(g, 1, "或者", "单据号", "=", sNo + "-3");
                    Set(g, 2, "并且", "单据号", "包含", "it's");
                    g.Rows[2].Cells[1].Value = "(";
                    g.Rows[2].Cells[0].Value = "或者";
                    g.Rows[2].Cells[5].Value = ")";
                });
                // Traced: the first row's and/or word is not written, and the rows are joined
                // inside one pair of parentheses after 1=1 and. 包含 becomes like '%…%', the
                // bracketed row keeps its own parentheses, and the quote in it's is doubled.
                Assert.Equal("select * from h_v_Xs_SeOrderBillList where 1=1 and (单据号 = '" + sNo + "-1' or 单据号 = '" + sNo + "-3' or (单据号 like '%it''s%'))", f.SqlStr);
                // The list runs the dialog's SQL with its own conditions after it (frmHlpBillList.Display).
                Assert.Equal(new[] { sNo + "-1", sNo + "-3" }, TestDb.Rows(f.SqlStr + " and isnull(审核人,'')<>'' order by 单据号").Rows.Cast<DataRow>().Select(r => (string)r["单据号"]));
            }

            // Cancel builds nothing.
            frm_S_BillQueryCondition_New oCancel = new frm_S_BillQueryCondition_New { ViewName = "h_v_Xs_SeOrderBillList", Tag = "" };
            using (FormDriver d = new FormDriver { Mine = x => x == oCancel })
            {
                d.On<frm_S_BillQueryCondition_New>(x => FormDriver.Click(x, "cmdCancel"));
                oCancel.ShowDialog();
            }
            Assert.Equal("", oCancel.Tag);
            Assert.Equal("", oCancel.SqlStr);
        }

        /// <summary>F7 in the value cell being edited, as the key reaches the grid's editing box.</summary>
        static void F7(DataGridView g, int iRow)
        {
            // The value column is made current, and BeginEdit creates EditingControl, which is
            // null outside edit mode. OnKeyDown is protected, hence the reflection call on that
            // control.
            g.CurrentCell = g.Rows[iRow].Cells[4];
            g.BeginEdit(true);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(g.EditingControl, new object[] { new KeyEventArgs(Keys.F7) });
            // EndEdit commits the cell, so a value the picker put in is in Cells[4].Value when the
            // caller reads it.
            g.EndEdit();
        }

        [Fact]
        public void F7PickersFillTheCondition()
        {
            // 工序: the process picker (frmHlpInfo_View over Gy_Process); the picked name is the condition.
            string sProc = "QP" + (++iSeed);
            // The process's number and name are both sProc, and the plan bill uses sProc as its
            // number too. So both the picked value and the returned 单据号 compare with sProc.
            TestDb.Run("insert into Gy_Process(HNumber,HName,HStopflag) values(@p0,@p0,0)", sProc);
            long lProc = Convert.ToInt64(TestDb.Value("select HItemID from Gy_Process where HNumber=@p0", sProc));
            TestDb.Run("insert into Sc_ProcessPlanMain(HInterID,HBillNo) values(@p0,@p1)", (double)(910000000 + iSeed), sProc);
            TestDb.Run("insert into Sc_ProcessPlanSub(HInterID,HEntryID,HProcID) values(@p0,1,@p1)", (double)(910000000 + iSeed), (double)lProc);

            frm_S_BillQueryCondition_New f = new frm_S_BillQueryCondition_New();
            // The picker handler waits until grdShow has rows, then makes the row whose column 1
            // equals sProc current and clicks OK.
            Show(f, "h_v_Sc_ProcessPlanList", g => { Set(g, 0, "并且", "工序", "=", ""); F7(g, 0); }, d =>
                d.On<Pub_Control.frmHlpInfo_View>(x => x.grdShow.Rows.Count > 0, x =>
                {
                    DataGridViewRow r = x.grdShow.Rows.Cast<DataGridViewRow>().First(o => Convert.ToString(o.Cells[1].Value) == sProc);
                    x.grdShow.CurrentCell = r.Cells[1];
                    FormDriver.Click(x, "cmdOK");
                }));
            Assert.Equal("select * from h_v_Sc_ProcessPlanList where 1=1 and (工序 = '" + sProc + "')", f.SqlStr);
            Assert.Equal(new[] { sProc }, TestDb.Rows(f.SqlStr).Rows.Cast<DataRow>().Select(r => (string)r["单据号"]));

            // 日期: the date picker; the picked day is the condition.
            frmBillQueryCondition_New f2 = new frmBillQueryCondition_New();
            DateTime tDay = new DateTime(2024, 5, 17);
            // The calendar is set to the fixed day, and the expected SQL formats it with
            // ToShortDateString under the current culture.
            Show(f2, "h_v_Sc_ProcessPlanList", g => { Set(g, 0, "并且", "日期", ">=", ""); F7(g, 0); }, d =>
                d.On<DBUtility.FrmSelectDate>(x => { x.MC1.SetDate(tDay); FormDriver.Click(x, "cmdOK"); }));
            Assert.Equal("select * from h_v_Sc_ProcessPlanList where 1=1 and (日期 >= '" + tDay.ToShortDateString() + "')", f2.SqlStr);
            TestDb.Rows(f2.SqlStr);
        }

        [Fact]
        public void F7OnWarehouseCodePutsThePickedCodeInTheCell()
        {
            // 仓库代码: the warehouse picker (ClsIF_Warehouse_View); the picked warehouse's code is the value.
            string sWh = "QW" + (++iSeed);
            // The name adds 仓 to the code, so finding sWh in the cell shows the picker wrote the
            // code and not the name.
            TestDb.Run("insert into Gy_Warehouse(HNumber,HName,HStopflag) values(@p0,@p1,0)", sWh, sWh + "仓");
            long lWh = Convert.ToInt64(TestDb.Value("select HItemID from Gy_Warehouse where HNumber=@p0", sWh));
            TestDb.Run("insert into Kf_ICStockBillMain(HInterID,HBillNo,HBillType) values(@p0,@p1,'1201')", (double)(930000000 + iSeed), sWh);
            TestDb.Run("insert into Kf_ICStockBillSub(HInterID,HEntryID,HQty,HWHID) values(@p0,1,5,@p1)", (double)(930000000 + iSeed), (double)lWh);
            foreach (Pub_Control.frmBillQueryCondition_Base f in new Pub_Control.frmBillQueryCondition_Base[] { new frmBillQueryCondition_New(), new frm_S_BillQueryCondition_New() })
            {
                object oCell = null;
                // The cell is read inside fill, after F7 returns and before OK closes the dialog.
                Show(f, "h_v_Kf_POStockInBillList", g => { Set(g, 0, "并且", "仓库代码", "=", ""); F7(g, 0); oCell = g.Rows[0].Cells[4].Value; }, d =>
                    d.On<Pub_Control.frmHlpInfo_View>(x => x.grdShow.Rows.Count > 0, x =>
                    {
                        x.grdShow.CurrentCell = x.grdShow.Rows.Cast<DataGridViewRow>().First(o => Convert.ToString(o.Cells[1].Value) == sWh).Cells[1];
                        FormDriver.Click(x, "cmdOK");
                    }));
                Assert.Equal(sWh, oCell);
                Assert.Equal(new[] { sWh }, TestDb.Rows(f.SqlStr).Rows.Cast<DataRow>().Select(r => (string)r["单据号"]));
            }
        }

        [Fact]
        public void ListQueriesAgainWithTheNewConditions()
        {
            // 查询 on the list opens the condition dialog again; its SQL is what the list shows next.
            string sNo = "QL" + (++iSeed);
            for (int i = 1; i <= 2; i++)
            {
                TestDb.Run("insert into Xs_SeOrderBillMain(HInterID,HBillNo,HChecker) values(@p0,@p1,'x')", (double)(920000000 + iSeed * 10 + i), sNo + "-" + i);
                TestDb.Run("insert into Xs_SeOrderBillSub(HInterID,HEntryID,HQty) values(@p0,1,5)", (double)(920000000 + iSeed * 10 + i));
            }
            // Refresh opens the condition dialog, and the four handlers below follow the round
            // trip. The first dialog asks for -1; the list records what it shows and clicks cx. A
            // new dialog asks for -2; the list records the changed rows, selects all and clicks
            // fh.
            Cls_S_Xs_SeOrderBill oList = new Cls_S_Xs_SeOrderBill();
            List<string> lShown = new List<string>();
            Func<string> shown = () => string.Join(",", ((DataView)oList.oFrm.grdMain.DataSource).Cast<DataRowView>().Select(r => (string)r["单据号"]));
            Form oFirst = null;
            using (FormDriver d = new FormDriver { Mine = x => x == oList.oFrm.frmCondition })
            {
                d.On<frmBillQueryCondition_New>(x => { oFirst = x; Set(FormDriver.Field<DataGridView>(x, "grdCondition"), 0, "并且", "单据号", "=", sNo + "-1"); FormDriver.Click(x, "cmdOK"); });
                d.On<frmHlpBillList>(x => x.grdMain.DataSource != null, x => { lShown.Add(shown()); FormDriver.Click(x, "cx"); });
                // x != oFirst makes this handler answer only the dialog opened again from the
                // list.
                d.On<frmBillQueryCondition_New>(x => x != oFirst, x => { Set(FormDriver.Field<DataGridView>(x, "grdCondition"), 0, "并且", "单据号", "=", sNo + "-2"); FormDriver.Click(x, "cmdOK"); });
                // This fires only once the grid shows something other than the first result, that
                // is, after the requery.
                d.On<frmHlpBillList>(x => shown() != lShown[0], x => { lShown.Add(shown()); x.grdMain.SelectAll(); FormDriver.Click(x, "fh"); });
                Assert.True(oList.Refresh(""));
                Assert.Empty(d.Messages);
            }
            Assert.Equal(new[] { sNo + "-1", sNo + "-2" }, lShown);
            Assert.Equal(sNo + "-2", Assert.Single(oList.oBillSelectColl).BillNo);
        }
    }
}

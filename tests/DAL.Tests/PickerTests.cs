/*
 * Tests for base-data pickers and ClsIF_* lookups. Records are saved through their Ctl classes and
 * read back through their View classes. Pickers are driven by Pick, which lets a WinForms timer
 * find the open frmHlpInfo_View, select the row holding a code and click one of its private
 * buttons by reflection while the picker call waits. Each test then checks the model the pick or
 * lookup filled. The static iSeed counter supplies codes and raw IDs for every test, and some
 * tests write rows straight through SQLHelper.ClsCN.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DBUtility;
using Xunit;

namespace DAL.Tests
{
    // Job 3: base-data pickers (RefreshView -> frmHlpInfo_View) and the ClsIF_* lookups.
    public class PickerTests
    {
        /// <summary>
        /// The start comes from the tick count so runs don't reuse codes: TickCount 1234567 gives
        /// 34567 + 600000 = 634567, and each ++iSeed takes the next number; a negative TickCount
        /// starts below 600000.
        /// </summary>
        static int iSeed = Environment.TickCount % 100000 + 600000;

        /// <summary>
        /// AddNew's result is not read, so the lookup by number both confirms the save and gives
        /// the key the database assigned.
        /// </summary>
        static long AddDepartment(string sCode)
        {
            ClsGy_Department_Ctl oCtl = new ClsGy_Department_Ctl();
            oCtl.oModel.HNumber = sCode;
            oCtl.oModel.HName = "部门" + sCode;
            oCtl.oModel.HLevel = 1;
            oCtl.oModel.HEndFlag = true;
            oCtl.AddNew();
            ClsGy_Department_View oView = new ClsGy_Department_View();
            Assert.True(oView.GetInfoByNumber(sCode));
            return oView.omodel.HItemID;
        }

        // Runs the picker call while a timer, once the picker (frmHlpInfo_View, or frmHlpInfo, which
        // is one) is open, puts the current cell on the row of sCode and clicks the button (cmdOK /
        // cmdCancel); gives the call's result.
        static bool Pick(Func<bool> fRefresh, string sCode, string sButton)
        {
            bool bShown = false;
            // This is the WinForms timer, whose Tick runs on this thread only while a message loop
            // pumps: the picker's own loop inside fRefresh, or the DoEvents calls below.
            Timer oTimer = new Timer { Interval = 50 };
            oTimer.Tick += delegate
            {
                // Every visible form that is not a picker is closed first, such as a dialog left
                // by an earlier test; ToList copies the list because closing changes
                // Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is Pub_Control.frmHlpInfo_View)).ToList()) f.Close();
                Pub_Control.frmHlpInfo_View oFrm = Application.OpenForms.OfType<Pub_Control.frmHlpInfo_View>().FirstOrDefault();
                // Until a picker is open and visible, the timer keeps ticking every 50 ms.
                if (oFrm == null || !oFrm.Visible) return;
                // Stopping before the click keeps a later tick from acting on the same picker
                // again.
                oTimer.Stop();
                bShown = true;
                // Cells[1] holds the code; the first row whose text equals sCode is chosen.
                DataGridViewRow oRow = oFrm.grdShow.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[1].Value) == sCode);
                // Both the current cell and the selection are set, so the row counts as chosen
                // whichever of the two the picker reads.
                oFrm.grdShow.CurrentCell = oRow.Cells[1];
                oRow.Selected = true;
                ((Button)typeof(Pub_Control.frmHlpInfo_View).GetField(sButton, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oFrm)).PerformClick();
            };
            oTimer.Start();
            // Forms that earlier tests made and never showed (a source-bill list opens its condition
            // dialog from a timer started in its constructor) act at the next message loop: let them
            // act before the picker's (a dialog they open is closed by the timer above).
            for (int i = 0; i < 10; i++)
            {
                // A form disposed during a pass can throw ObjectDisposedException here; it is
                // ignored and the loop goes on, about 100 ms in all.
                try { Application.DoEvents(); } catch (ObjectDisposedException) { }
                System.Threading.Thread.Sleep(10);
            }
            bool bResult;
            try
            {
                // The call returns once the clicked button closes the picker; the tests expect
                // true after cmdOK and false after cmdCancel.
                bResult = fRefresh();
            }
            finally
            {
                // The timer is stopped and disposed even when fRefresh throws, so it never acts on
                // a later test's forms.
                oTimer.Stop();
                oTimer.Dispose();
            }
            // A call that returned without ever showing a picker fails here; ClsPub.sExeReturnInfo
            // adds whatever message the data layer left.
            Assert.True(bShown, "the picker was not shown: " + Pub_Class.ClsPub.sExeReturnInfo);
            return bResult;
        }

        [Fact]
        public void PickedRowOfLookupViewComesBackInModel()
        {
            // The picked department sits between two others, so picking a neighbouring row would
            // show up as a wrong ID.
            string sCode = "PK" + (++iSeed);
            AddDepartment("PK" + (++iSeed));
            long lID = AddDepartment(sCode);
            AddDepartment("PK" + (++iSeed));

            ClsIF_Department_View oView = new ClsIF_Department_View();
            Assert.True(Pick(oView.RefreshView, sCode, "cmdOK"));
            Assert.Equal(lID, oView.oModel.HItemID);
            Assert.Equal(sCode, oView.oModel.HNumber);
            Assert.Equal("部门" + sCode, oView.oModel.HName);
        }

        [Fact]
        public void CancelLeavesModelAsItWas()
        {
            string sCode = "PK" + (++iSeed);
            AddDepartment(sCode);
            ClsIF_Department_View oView = new ClsIF_Department_View();
            // The model's reference is kept and its number marked, so the test can tell whether
            // Cancel replaced or changed it.
            Model.ClsGy_Base_Model oBefore = oView.oModel;
            oBefore.HNumber = "before";

            Assert.False(Pick(oView.RefreshView, sCode, "cmdCancel"));
            Assert.Same(oBefore, oView.oModel);
            Assert.Equal("before", oView.oModel.HNumber);
        }

        // The factory picker lists the factories; the team picker takes a condition that a caller
        // appends (SQLWhere).
        [Fact]
        public void PickersListTheirOwnRecordsAndTakeAnAppendedCondition()
        {
            string sFactory = "FC" + (++iSeed), sGroup = "GP" + (++iSeed);
            Add<ClsGy_Factory_View>(new ClsGy_Factory_Ctl(), sFactory);
            ClsGy_Factory_View oFactory = new ClsGy_Factory_View();
            Assert.True(Pick(oFactory.RefreshView, sFactory, "cmdOK"));
            Assert.Equal(sFactory, oFactory.oModel.HNumber);

            Add<ClsGy_Group_View>(new ClsGy_Group_Ctl(), sGroup);
            ClsIF_Group_View oGroup = new ClsIF_Group_View();
            // SQLWhere begins with and because it is appended after the view's own where clause;
            // it narrows the list to this group.
            oGroup.SQLWhere = " and HNumber='" + sGroup + "'";
            Assert.True(Pick(oGroup.RefreshView, sGroup, "cmdOK"));
            Assert.Equal(sGroup, oGroup.oModel.HNumber);
        }

        // The material picker reads the picked row's cells by place: model and unit come back.
        [Fact]
        public void PickedMaterialComesBackWithModelAndUnit()
        {
            string sUnit = "UN" + (++iSeed), sCode = "MT" + (++iSeed);
            ClsGy_Unit_Ctl oUnit = new ClsGy_Unit_Ctl();
            // The unit is saved first so that its HItemID can be put on the material.
            Sweep.Fill(oUnit.oModel, sUnit);
            oUnit.AddNew();
            ClsGy_Unit_View oUnitView = new ClsGy_Unit_View();
            Assert.True(oUnitView.GetInfoByNumber(sUnit));
            ClsGy_Material_Ctl oCtl = new ClsGy_Material_Ctl();
            Sweep.Fill(oCtl.oModel, sCode);
            oCtl.oModel.HModel = "型号" + sCode;
            oCtl.oModel.HUnitID = oUnitView.omodel.HItemID;
            oCtl.AddNew();

            ClsIF_Material_View oView = new ClsIF_Material_View();
            // WherePart limits the listed materials to this code.
            oView.WherePart = sCode;
            Assert.True(Pick(oView.RefreshView, sCode, "cmdOK"));
            Assert.Equal(sCode, oView.omodel.HNumber);
            Assert.Equal("型号" + sCode, oView.omodel.HModel);
            Assert.Equal(oUnitView.omodel.HItemID, oView.omodel.HUnitID);
            // HUnitNumber must come back as the unit's code, not only its ID.
            Assert.Equal(sUnit, oView.omodel.HUnitNumber);
        }

        // A material's stock: its quantity on hand over all warehouses (Kf_ICInventory).
        [Fact]
        public void StockOfMaterialIsItsQuantityOnHand()
        {
            // No material record is made; the inventory rows name the material by this number
            // alone.
            long lMater = ++iSeed;
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            // Two warehouses, each a fresh seed number, hold 5 and 2.5, so the quantity on hand is
            // 7.5.
            foreach (double dQty in new[] { 5, 2.5 })
                oCn.RunProcReturn("insert into Kf_ICInventory (HMaterID, HWHID, HQty) values (@HMaterID, @HWHID, @HQty)", new[] {
                    oCn.MakeInParam("@HMaterID", SqlDbType.BigInt, 8, lMater), oCn.MakeInParam("@HWHID", SqlDbType.BigInt, 8, ++iSeed),
                    oCn.MakeInParam("@HQty", SqlDbType.Decimal, 18, dQty) }, "t");
            string s = "";
            // GetStockQty writes the quantity into s as text, which is parsed with the invariant
            // culture; the IF view and the Gy view must agree.
            Assert.True(new ClsIF_Material_View().GetStockQty(lMater, ref s));
            Assert.Equal(7.5, double.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
            s = "";
            Assert.True(new ClsGy_Material_View().GetStockQty(lMater, ref s));
            Assert.Equal(7.5, double.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
        }

        // A record saved through its Ctl (its model filled with sCode, and sField set to v), read
        // back by its code through its View.
        static V Add<V>(ClsGy_Base_Ctl oCtl, string sCode, string sField = null, long v = 0) where V : ClsGy_Base_View, new()
        {
            // Sweep.Get reads the Ctl's oModel by name, so one helper serves Ctl classes whose
            // model types differ; Sweep.Fill returns the filled model.
            object oModel = Sweep.Fill(Sweep.Get(oCtl, "oModel"), sCode);
            // sField is set after filling, so the fill doesn't overwrite the link it carries.
            if (sField != null) Sweep.Set(oModel, sField, v);
            oCtl.AddNew();
            V oView = new V();
            Assert.True(oView.GetInfoByNumber(sCode));
            return oView;
        }

        // Stock places are in the warehouse of their group, as saved and as changed (the group's
        // warehouse, a place's group): the pickers and lookups by warehouse find them there only.
        [Fact]
        public void StockPlaceIsFoundUnderItsGroupsWarehouse()
        {
            string sWh = "CK" + (++iSeed), sPlace = "CW" + (++iSeed), sOther = "CW" + (++iSeed);
            // Two warehouses: the group starts in lWh, and lWh2 has no group until the group is
            // moved there.
            long lWh = Add<ClsGy_Warehouse_View>(new ClsGy_Warehouse_Ctl(), sWh).omodel.HItemID;
            long lWh2 = Add<ClsGy_Warehouse_View>(new ClsGy_Warehouse_Ctl(), "CK" + (++iSeed)).omodel.HItemID;
            Model.ClsGy_StockPlaceGroup_Model oGroup = Add<ClsGy_StockPlaceGroup_View>(new ClsGy_StockPlaceGroup_Ctl(), "CWZ" + (++iSeed), "HWHID", lWh).omodel;
            Add<ClsGy_StockPlace_View>(new ClsGy_StockPlace_Ctl(), sPlace, "HSPGroupID", oGroup.HItemID);
            Model.ClsGy_StockPlace_Model oOther = Add<ClsGy_StockPlace_View>(new ClsGy_StockPlace_Ctl(), sOther, "HSPGroupID", oGroup.HItemID).omodel;

            // The Gy picker for lWh lists sPlace, and the IF picker lists sOther, the second place
            // of the same group.
            Assert.True(Pick(() => new ClsGy_StockPlace_View().RefreshViewByWh(lWh), sPlace, "cmdOK"));
            ClsIF_StockPlace_View oView = new ClsIF_StockPlace_View();
            Assert.True(Pick(() => oView.RefreshViewByWh(lWh), sOther, "cmdOK"));
            Assert.True(oView.GetInfoByNumber(sPlace));
            // The test expects the warehouse's filled name to equal its code, hence sWh twice.
            Assert.Equal(new object[] { lWh, sWh, sWh }, new object[] { oView.omodel.HWHID, oView.omodel.HWhNumber, oView.omodel.HWhName });
            Assert.True(new ClsIF_StockPlace_View().GetInfoByID(oView.omodel.HItemID, lWh));
            Assert.True(new ClsIF_StockPlace_View().GetInfoByNumber(sOther, lWh));
            // lWh2 has no stock-place group yet, so its picker gives false and its lookup finds
            // nothing.
            Assert.False(new ClsGy_StockPlace_View().RefreshViewByWh(lWh2));
            Assert.False(new ClsIF_StockPlace_View().GetInfoByNumber(sOther, lWh2));

            oGroup.HWHID = lWh2;
            // HOldNumber is set to the unchanged number, and the group now belongs to lWh2.
            new ClsGy_StockPlaceGroup_Ctl { oModel = oGroup, HOldNumber = oGroup.HNumber }.ModifyByID(oGroup.HItemID);
            // Clearing HSPGroupID detaches sOther from any group.
            oOther.HSPGroupID = 0;
            new ClsGy_StockPlace_Ctl { oModel = oOther, HOldNumber = sOther }.ModifyByID(oOther.HItemID);
            // sPlace follows its group to lWh2 and is no longer found under lWh; sOther, with no
            // group, is not found under lWh2.
            Assert.True(new ClsIF_StockPlace_View().GetInfoByNumber(sPlace, lWh2));
            Assert.False(new ClsIF_StockPlace_View().GetInfoByNumber(sPlace, lWh));
            Assert.False(new ClsIF_StockPlace_View().GetInfoByNumber(sOther, lWh2));
        }

        // A warehouse with a stock-place group has that group and is managed by place; one without
        // has neither.
        [Fact]
        public void WarehouseHasItsStockPlaceGroup()
        {
            string sWh = "CK" + (++iSeed), sBare = "CK" + (++iSeed);
            long lWh = Add<ClsGy_Warehouse_View>(new ClsGy_Warehouse_Ctl(), sWh).omodel.HItemID;
            long lGroup = Add<ClsGy_StockPlaceGroup_View>(new ClsGy_StockPlaceGroup_Ctl(), "CWZ" + (++iSeed), "HWHID", lWh).omodel.HItemID;
            Add<ClsGy_Warehouse_View>(new ClsGy_Warehouse_Ctl(), sBare);
            ClsIF_Warehouse_View oView = new ClsIF_Warehouse_View();
            Assert.True(oView.GetInfoByNumber(sWh));
            Assert.Equal(lGroup, oView.omodel.HSPGroupID);
            Assert.True(oView.omodel.HIsStockMgr);
            // The same view loads a second time, and the bare warehouse must come back with
            // HSPGroupID 0 and HIsStockMgr false, not the first warehouse's values.
            Assert.True(oView.GetInfoByNumber(sBare));
            Assert.Equal(0, oView.omodel.HSPGroupID);
            Assert.False(oView.omodel.HIsStockMgr);
        }

        // A supplier saved through its Ctl class is found by the IF lookup by its number and ID.
        [Fact]
        public void LookupLoadsSupplierByNumber()
        {
            string sCode = "SP" + (++iSeed);
            ClsGy_Supplier_Ctl oCtl = new ClsGy_Supplier_Ctl();
            Sweep.Fill(oCtl.oModel, sCode);
            oCtl.oModel.HName = "供应商" + sCode;
            oCtl.AddNew();

            ClsIF_Supplier_View oView = new ClsIF_Supplier_View();
            Assert.True(oView.GetInfoByNumber(sCode));
            Assert.Equal("供应商" + sCode, oView.omodel.HName);
            ClsIF_Supplier_View oByID = new ClsIF_Supplier_View();
            // A fresh view loads by ID, so the number comes from the database; a code with X
            // appended must not match.
            Assert.True(oByID.GetInfoByID(oView.omodel.HItemID));
            Assert.Equal(sCode, oByID.omodel.HNumber);
            Assert.False(new ClsIF_Supplier_View().GetInfoByNumber(sCode + "X"));
        }

        // Every lookup: its picker list and drop-down queries run, and a missing ID or number is
        // no match.
        [Fact]
        public void EveryLookupRunsItsQueries()
        {
            List<string> lFail = new List<string>();
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            foreach (Type t in Sweep.Of<ClsGy_Base_View>(Jobs.Pickers))
            {
                try
                {
                    // Sweep.Of yields the ClsGy_Base_View types of the picker job, and each is
                    // made through its parameterless constructor.
                    ClsGy_Base_View oView = (ClsGy_Base_View)Activator.CreateInstance(t);
                    foreach (string sSql in new[] { oView.SQLName + oView.SQLWhere + oView.SQLOrder,
                        oView.SQLNameForDown + oView.SQLWhereForDown + oView.SQLOrderForDown, oView.SQLNameByRelation })
                    {
                        // The three texts are the picker list, the drop-down list and the relation
                        // query; a blank one is skipped, and the rest run with no parameters.
                        if (sSql.Trim() != "") oCn.RunProcReturn(sSql, new System.Data.SqlClient.SqlParameter[0], "t");
                    }
                    // ID -1 and a code no record has must both give false.
                    if (oView.GetInfoByID(-1) || oView.GetInfoByNumber("-no-such-code-")) lFail.Add(t.Name + ": found what is not there");
                }
                catch (Exception e)
                {
                    while (e.InnerException != null) e = e.InnerException;
                    // The while above unwraps to the innermost exception, such as the cause inside
                    // a constructor that Activator ran; only its type and the first line of its
                    // message are recorded.
                    lFail.Add(t.Name + ": " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
                }
            }
            // Failures are gathered across all types, so one run lists every failing view.
            Sweep.Check(lFail);
        }

        // The process price of a material and process at a work center: the price in force, read
        // through the lookup.
        [Fact]
        public void ProcessPriceIsLookedUpByWorkCenter()
        {
            // Material, process and center are bare seed numbers; only the source, which ties to
            // lCenter, and the price line are saved.
            long lMater = ++iSeed, lProc = ++iSeed, lCenter = ++iSeed;
            string sSource = "SR" + (++iSeed);
            ClsGy_Source_Ctl oSource = new ClsGy_Source_Ctl();
            Sweep.Fill(oSource.oModel, sSource);
            oSource.oModel.HCenterID = lCenter;
            oSource.AddNew();
            ClsGy_Source_View oSourceView = new ClsGy_Source_View();
            Assert.True(oSourceView.GetInfoByNumber(sSource));

            ClsGy_ProcPrice_Ctl oPrice = new ClsGy_ProcPrice_Ctl();
            // The price runs from today for 30 days, so it is in force when it is looked up.
            oPrice.DetailColl.Add(new Model.ClsGy_ProcPrice_Model { HMaterID = lMater, HProcID = lProc, HSourceID = oSourceView.omodel.HItemID,
                HPrice = 3.25, HBeginDate = DateTime.Today, HEndDate = DateTime.Today.AddDays(30) });
            oPrice.AddNew();

            ClsIF_ProcPrice_Ctl oLookup = new ClsIF_ProcPrice_Ctl();
            // The price is found through the source's work center; a center with no source gives
            // 0.
            Assert.Equal(3.25, oLookup.LoadProcPrice(lMater, lProc, lCenter));
            Assert.Equal(0, oLookup.LoadProcPrice(lMater, lProc, lCenter + 1));
        }
    }
}

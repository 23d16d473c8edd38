using System;
using System.Data;
using System.Linq;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 5: weighing and box change.
    public class WeighingTests
    {
        static readonly SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        static void Sql(string sSql, long lID)
        {
            oCn.RunProcReturn(sSql, new[] { oCn.MakeInParam("@p0", SqlDbType.BigInt, 8, lID) }, "t");
        }

        [Fact]
        public void EveryBillSavesAndLoads()
        {
            Sweep.Check(Sweep.Bills(Jobs.Weighing));
        }

        [Fact]
        public void BoxChangeSlipIsModified()
        {
            string s = "";
            ClsKF_ChangeBoxBill oBill = new ClsKF_ChangeBoxBill();
            oBill.omodel.HBillNo = "CB-1";
            oBill.omodel.HDate = DateTime.Today;
            oBill.omodel.HPlanQty = 40;
            Assert.True(oBill.AddBill(ref s), s);
            long lID = oBill.omodel.HInterID;

            oBill.omodel.HBillNo = "CB-2";
            oBill.omodel.HBatchNo = "B7";
            oBill.omodel.HPlanQty = 36;
            Assert.True(oBill.ModifyBill(lID, ref s), s);
            ClsKF_ChangeBoxBill oLoad = new ClsKF_ChangeBoxBill();
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.Equal(new object[] { "CB-2", "B7", 36.0, DateTime.Today }, new object[] { oLoad.omodel.HBillNo, oLoad.omodel.HBatchNo, oLoad.omodel.HPlanQty, oLoad.omodel.HDate });
            Assert.True(oLoad.DeleteBill(lID, ref s), s);
        }

        [Fact]
        public void ScansAgainstASourceLineStopAtItsQuantity()
        {
            string s = "";
            long lID = ClsPub.CreateBillID("WeighingTests", ref s) + 6000000;
            Sql("insert into Gy_BarCodeBill(HBarCode,HBarCodeType,HQty) values('WB' || @p0,'批次条码',10)", lID);

            // The source line: 10 wanted, nothing scanned.
            ClsKF_PonderationBillMain_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Temp_Ctl();
            oCtl.oModel.HInterID = lID; oCtl.oModel.HBillType = "1201"; oCtl.oModel.HMaterID = 12;
            oCtl.oModel.HSourceInterID = 500; oCtl.oModel.HSourceEntryID = 1; oCtl.oModel.HQtyMust = 10;
            Assert.True(oCtl.AddNew_Source(ref s), s);

            // A scan of 6, then a scan with no quantity takes the 4 left, then a third is refused.
            string sBarCode = "WB" + lID;
            double dLeft = 0;
            Assert.True(oCtl.IsBarCode(sBarCode, lID, "1201"));
            Assert.True(oCtl.IsBarCode(sBarCode, lID, 0, "1201"));
            Assert.True(oCtl.IsBarCode(sBarCode, "1201", false, ref dLeft, ref s), s);
            Assert.Equal(10, dLeft);
            oCtl.oModel.HBarCode = sBarCode;
            oCtl.oModel.HQtyMust = 10;
            Assert.True(oCtl.AddNew_Source(6, ref s), s);
            Assert.False(oCtl.IsBarCode(sBarCode, lID, "1201"));
            oCtl.oModel.HQtyMust = 10;
            Assert.True(oCtl.AddNew_Source(0, ref s), s);
            Assert.Equal(4, oCtl.oModel.HQty);
            oCtl.oModel.HQtyMust = 10;
            Assert.False(oCtl.AddNew_Source(0, ref s));
            Assert.Contains("不能大于", s);
            Assert.False(oCtl.IsBarCode(sBarCode, lID, 0, "1201"));
            Assert.False(oCtl.IsBarCode(sBarCode, "1201", false, ref dLeft, ref s));
            Assert.Contains("已被其他单据扫描", s);

            ClsKF_PonderationBillMain_Temp_View oView = new ClsKF_PonderationBillMain_Temp_View();
            DataRow r = oView.GetInfoByID_View_Sum(lID, "1201", "").Tables[0].Rows[0];
            Assert.Equal(new[] { 10.0, 10.0 }, new[] { Convert.ToDouble(r["HQtyMust"]), Convert.ToDouble(r["HQty"]) });
            Assert.Equal(3, oView.GetInfoByID_View(lID, "1201", "").Tables[0].Rows.Count);
            DataTable tScans = oView.GetInfoByIDDetails_View(lID, "1201", "").Tables[0];
            Assert.Equal(new[] { 4.0, 6.0 }, tScans.Rows.Cast<DataRow>().Select(x => Convert.ToDouble(x["HQty"])));
            Assert.True(oView.GetInfoByNumber(sBarCode));
            Assert.Equal(500, oView.omodel.HSourceInterID);

            Assert.True(oCtl.DeleteByBarCode(lID, sBarCode, "1201"));
            Assert.True(oCtl.IsBarCode(sBarCode, lID, "1201"));
            Assert.True(oCtl.DeleteByInterID(lID, "1201"));
            Assert.Null(oView.GetInfoByID_View(lID, "1201", ""));
        }

        [Fact]
        public void AuditScansStopAtTheSourceQuantityAndAuditedBillsAreKnown()
        {
            string s = "";
            long lID = ClsPub.CreateBillID("WeighingTests", ref s) + 6000000;
            ClsKF_PonderationBillMain_Audit_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Audit_Temp_Ctl();
            oCtl.oModel.HInterID = lID; oCtl.oModel.HBillType = "1202"; oCtl.oModel.HMaterID = 12;
            oCtl.oModel.HSourceInterID = lID + 700000; oCtl.oModel.HSourceEntryID = 1;
            oCtl.oModel.HBarCode = "AB" + lID;
            Assert.True(oCtl.IsBarCode(oCtl.oModel.HBarCode, lID, "1202"));
            oCtl.oModel.HQtyMust = 5;
            Assert.True(oCtl.AddNew_Source(0, ref s), s);
            Assert.Equal(5, oCtl.oModel.HQty);
            Assert.False(oCtl.IsBarCode(oCtl.oModel.HBarCode, lID, "1202"));
            oCtl.oModel.HQtyMust = 5;
            Assert.False(oCtl.AddNew_Source(2, ref s));
            Assert.Contains("不能大于", s);

            ClsKF_PonderationBillMain_Audit_Temp_View oView = new ClsKF_PonderationBillMain_Audit_Temp_View();
            Assert.Equal(5, Convert.ToDouble(oView.GetInfoByID_View_Sum(lID, "1202", "").Tables[0].Rows[0]["HQty"]));
            Assert.True(oView.GetInfoByNumber(oCtl.oModel.HBarCode));

            // A bill with rows in the audit table counts as audited.
            Assert.True(oCtl.IsAuditBill(lID, "1202"));
            Sql("insert into Kf_ICStockBillSub_Audit_WMS(HInterID,HBillType) values(@p0,'1202')", lID);
            Assert.False(oCtl.IsAuditBill(lID, "1202"));

            Assert.True(oCtl.DeleteBillList(lID));
            Assert.Null(oView.GetInfoByID_View(lID, "1202", ""));
        }
    }
}

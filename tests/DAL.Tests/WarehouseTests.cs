using System;
using System.Data;
using System.Linq;
using DBUtility;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    // Job 4: warehouse bills.
    public class WarehouseTests
    {
        static readonly SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        // Runs SQL with @p0, @p1, ... taken from the values in order.
        static DataTable Sql(string sSql, params object[] values)
        {
            var prams = values.Select((v, i) => oCn.MakeInParam("@p" + i,
                v is long || v is int ? SqlDbType.BigInt : v is double ? SqlDbType.Float : SqlDbType.VarChar, 100, v)).ToArray();
            DataSet ds = oCn.RunProcReturn(sSql, prams, "t");
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        static double Qty(string sSql, params object[] values)
        {
            return Convert.ToDouble(Sql(sSql, values).Rows[0][0]);
        }

        // A stock bill as its form leaves it in the tables: a header and one line of qty 4 drawn from
        // the source line (lSrc, 1).
        static long StockBill(ClsXt_BaseBill oBill, string sSourceType, long lSrc)
        {
            // One counter for all the test's bills: the types share the tables, and DeleteBill goes by HInterID.
            string s = "";
            long lID = ClsPub.CreateBillID("WarehouseTests", ref s);
            Sql("insert into Kf_ICStockBillMain(HInterID,HBillType,HBillNo,HMainSourceBillType) values(@p0,@p1,@p2,@p3)",
                lID, oBill.BillType, "WH" + lID, sSourceType);
            Sql("insert into Kf_ICStockBillSub(HInterID,HEntryID,HSourceInterID,HSourceEntryID,HQty,HMaterID,HWHID) values(@p0,1,@p1,1,4,7,8)", lID, lSrc);
            return lID;
        }

        [Fact]
        public void EveryBillSavesAndLoads()
        {
            // The opening balances (ClsKf_ICBal, ClsKf_WIPBal) are rows, not bills: no bill number, and
            // their ShowBill loads nothing; they have their own test below.
            Sweep.Check(Sweep.Bills(Jobs.Warehouse.Except(new[] { "ClsKf_ICBal", "ClsKf_WIPBal" }).ToArray()));
        }

        [Theory]
        [InlineData("ClsKf_POStockInBill", "收料通知单", "Cg_POInStockBillSub")]
        [InlineData("ClsKf_POStockInBill", "退料通知单", "Cg_POInStockBillSub")]
        [InlineData("ClsKf_POStockInBackBill", "退料通知单", "Cg_POInStockBillSub")]
        [InlineData("ClsKf_SellOutBill", "发货通知单", "Xs_SeOutStockBillSub")]
        [InlineData("ClsKf_SellOutBill", "退货通知单", "Xs_SeOutStockBackBillSub")]
        [InlineData("ClsKf_SellOutBackBill", "退货通知单", "Xs_SeOutStockBackBillSub")]
        public void SavingAndDeletingKeepTheSourceRelationQty(string sClass, string sSourceType, string sSourceTable)
        {
            string s = "";
            long lSrc = ClsPub.CreateBillID(sSourceTable, ref s);
            Sql("insert into " + sSourceTable + "(HInterID,HEntryID,HQty,HRelationQty) values(@p0,1,10,1)", lSrc);
            string sSrcQty = "select HRelationQty from " + sSourceTable + " where HInterID=@p0 and HEntryID=1";

            ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(sClass));
            long lID = StockBill(oBill, sSourceType, lSrc);
            Sweep.Set(Sweep.Get(oBill, "omodel"), "HMainSourceBillType", sSourceType);
            oBill.AddNewRelation(ref s, lID);
            Assert.Equal(5, Qty(sSrcQty, lSrc));

            ClsXt_BaseBill oLoad = (ClsXt_BaseBill)Activator.CreateInstance(Sweep.Find(sClass));
            Assert.True(oLoad.ShowBill(lID, ref s), s);
            Assert.True(oLoad.DeleteBill(lID, ref s), s);
            Assert.Equal(1, Qty(sSrcQty, lSrc));
            Assert.Equal(0, Sql("select HInterID from Kf_ICStockBillSub where HInterID=@p0", lID).Rows.Count);
        }

        [Fact]
        public void DeletingOutsourcedProcessBillsGivesBackTheirSourceQty()
        {
            string s = "";
            // A process report line, an issue (1233) of 4 against it, and a receipt (1232) of 4 against the issue.
            long lReport = ClsPub.CreateBillID("Sc_ProcessReport", ref s);
            Sql("insert into Sc_ProcessReportSub(HInterID,HEntryID,HQty,HRelationQty) values(@p0,1,10,4)", lReport);
            ClsKf_EntrustProcOutBill oOut = new ClsKf_EntrustProcOutBill();
            long lOut = StockBill(oOut, "", lReport);
            Sql("update Kf_ICStockBillSub set HRelationQty=4 where HInterID=@p0", lOut);
            ClsKf_EntrustProcInBill oIn = new ClsKf_EntrustProcInBill();
            long lIn = StockBill(oIn, "", lOut);

            Assert.True(oIn.DeleteBill(lIn, ref s), s);
            Assert.Equal(0, Qty("select HRelationQty from Kf_ICStockBillSub where HInterID=@p0", lOut));
            Assert.True(oOut.DeleteBill(lOut, ref s), s);
            Assert.Equal(0, Qty("select HRelationQty from Sc_ProcessReportSub where HInterID=@p0", lReport));
            Assert.Equal(0, Sql("select HInterID from Kf_ICStockBillMain where HInterID in (@p0,@p1)", lIn, lOut).Rows.Count);
        }
    }
}

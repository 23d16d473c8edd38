/*
 * Checks that a bill's DeleteBill is all or nothing. A bill is written straight into the stock
 * header and line tables. A delete that is made to fail must leave every one of those rows in
 * place. A plain delete must then remove them all.
 */
using System.Data;
using Xunit;

namespace DAL.Tests
{
    // The base bill's DeleteBill, which most bills use: relations, lines and header go in one transaction.
    public class BaseBillTests
    {
        static int Rows(string sTable, long lID)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            return oCn.RunProcReturn("select HInterID from " + sTable + " where HInterID=@HInterID",
                new[] { oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lID) }, "t").Tables[0].Rows.Count;
        }

        /// <summary>
        /// Takes a new HInterID for the bill's type from CreateBillID and inserts one header and
        /// two lines (entries 1 and 2) under it directly, without AddBill, so that only DeleteBill
        /// is under test.
        /// </summary>
        static long SavedBill(ClsKf_CheckStockBill oBill)
        {
            string s = "";
            long lID = Pub_Class.ClsPub.CreateBillID(oBill.BillType, ref s);
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            oCn.RunProcReturn("insert into Kf_ICStockBillMain (HInterID,HBillNo) values (@HInterID,'DB');" +
                "insert into Kf_ICStockBillSub (HInterID,HEntryID) values (@HInterID,1);insert into Kf_ICStockBillSub (HInterID,HEntryID) values (@HInterID,2)",
                new[] { oCn.MakeInParam("@HInterID", SqlDbType.BigInt, 8, lID) }, "t");
            return lID;
        }

        [Fact]
        public void DeleteBillRemovesTheBillWithItsLinesOrNothing()
        {
            string s = "";
            ClsKf_CheckStockBill oBill = new ClsKf_CheckStockBill();
            long lID = SavedBill(oBill);
            // Pointing the second line table at a table that does not exist makes the delete fail;
            // the asserts then require the header's one row and both lines to remain.
            oBill.MvarItemKeySub2 = "Kf_NoSuchTable";
            Assert.False(oBill.DeleteBill(lID, ref s));
            Assert.Equal(1, Rows("Kf_ICStockBillMain", lID));
            Assert.Equal(2, Rows("Kf_ICStockBillSub", lID));

            // A fresh bill has its default table names again, so this delete must succeed and
            // leave no row in either table.
            oBill = new ClsKf_CheckStockBill();
            Assert.True(oBill.DeleteBill(lID, ref s));
            Assert.Equal(0, Rows("Kf_ICStockBillMain", lID) + Rows("Kf_ICStockBillSub", lID));
        }
    }
}

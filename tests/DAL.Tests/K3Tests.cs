/*
 * Runs the code that talks to the linked K3 database and checks what it leaves there. SQL text
 * built by the static methods of K3_BaseFun is run through SQLHelper.ClsCNK3, in both version
 * strings "12.1" and "12.2", and the rows are read back with TestDb.K3. The bill classes (product
 * card, receipt notice with barcodes, user view, routing) and the source-bill lists are driven
 * directly, the lists through SourceBillTests.Open with a filter on the bill number. IDs and bill
 * numbers come from Environment.TickCount, so each run writes rows of its own.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DAL.Tests
{
    // Job 17: the linked K3 system, over the K3 stand-in (stubs/K3) through SQLHelper.ClsCNK3.
    public class K3Tests
    {
        [Fact]
        public void EveryK3InsertOfK3BaseFunRunsOnTheK3Database()
        {
            long lID = Environment.TickCount;
            string sNo = "KF" + lID;
            // Takes each public static method to accept a model as its first parameter and a
            // version string as its second, and to return SQL text. The model type is read from
            // the first parameter and built by reflection.
            foreach (MethodInfo m in typeof(K3_BaseFun).GetMethods(BindingFlags.Public | BindingFlags.Static))
                foreach (string sVersion in new[] { "12.1", "12.2" })
                {
                    // The model is filled with "1" and then gets a new HInterID on every call. All
                    // calls share one bill number, so the counts below can find every row written
                    // in this test.
                    object oModel = Sweep.Fill(Activator.CreateInstance(m.GetParameters()[0].ParameterType), "1");
                    Sweep.Set(oModel, "HInterID", ++lID);
                    Sweep.Set(oModel, "HBillNo", sNo);
                    Sweep.Set(oModel, "HBillType", 1);
                    new SQLHelper.ClsCNK3().RunProc((string)m.Invoke(null, new[] { oModel, sVersion }));
                }
            // the task-order header is written for version 12.1 only
            Assert.Equal(1, TestDb.K3("select * from ICMO where FBillNo=@p0", sNo).Rows.Count);
            // Eight ICStockBill headers with that number, across both versions. The figure follows
            // the number of K3_BaseFun methods that write an ICStockBill row in each version, so
            // adding or removing one changes it.
            Assert.Equal(8, TestDb.K3("select * from ICStockBill where FBillNo=@p0", sNo).Rows.Count);
        }

        [Fact]
        public void OtherInHeaderKeepsItsStorekeeperInBothVersions()
        {
            long lID = Environment.TickCount;
            // Two headers, at lID+1 and lID+2, one per version. After the loop lID holds the
            // second, which is why the query below uses lID-1 and lID.
            foreach (string sVersion in new[] { "12.1", "12.2" })
                new SQLHelper.ClsCNK3().RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_OtherIn(new Model.ClsKf_OtherInBillMain_K3
                    { HInterID = ++lID, HBillNo = "QI" + lID, HBillType = "10", HDate = DateTime.Today, HManagerID = 3, HSManagerID = 4 }, sVersion));
            // Every row must keep the storekeeper 4 in FSManagerID and the manager 3 in
            // FManagerID, so a version branch that swaps or drops either column fails here.
            foreach (DataRow r in TestDb.K3("select FSManagerID,FManagerID from ICStockBill where FInterID in (@p0,@p1)", lID - 1, lID).Rows)
                Assert.Equal(new[] { 4L, 3L }, new[] { Convert.ToInt64(r[0]), Convert.ToInt64(r[1]) });
        }

        [Fact]
        public void ProductCardIsSavedWithItsStepAndMaterialRows()
        {
            ClsProduct_Add oBill = new ClsProduct_Add();
            oBill.omodel1.pname = "P1";
            oBill.omodel2.strg1 = "cut";
            oBill.omodel3.strm1 = "steel";
            string s = "";
            Assert.True(oBill.AddBill(ref s));
            // AddBill gives omodel1 its HInterID. The card's three tables are then read by that
            // ID: id in Product_Base, and product_id in the step and material tables.
            long lID = oBill.omodel1.HInterID;
            Assert.Equal("P1", TestDb.K3("select pname from Product_Base where id=@p0", lID).Rows[0][0]);
            Assert.Equal("cut", TestDb.K3("select strg1 from Product_gyjd where product_id=@p0", lID).Rows[0][0]);
            Assert.Equal("steel", TestDb.K3("select strm1 from Product_material where product_id=@p0", lID).Rows[0][0]);
        }

        [Fact]
        public void ReceiptNoticeNumbersAuditAndBarcodes()
        {
            long lID = Environment.TickCount;
            TestDb.K3("insert into POInStock (FInterID,FTranType,FBillNo) values (@p0,'72',@p1)", lID, "PN" + lID);
            ClsWeb_BarCodeBill oBill = new ClsWeb_BarCodeBill();
            string s = "";
            // With isAdd, a number already present is reported as existing. With Edit and the
            // bill's own ID, its own row is left out, so the same number is not reported.
            Assert.True(oBill.IsExistBillNo(ref s, "PN" + lID, Pub_Class.ClsPub.Enum_BillStatus.isAdd, 0));
            Assert.False(oBill.IsExistBillNo(ref s, "PN" + lID, Pub_Class.ClsPub.Enum_BillStatus.Edit, lID));

            // Auditing with user 7 writes 7 into the notice's FCheckerID.
            Assert.True(oBill.CheckBill(lID, 7, ref s));
            Assert.Equal(7L, Convert.ToInt64(TestDb.K3("select FCheckerID from POInStock where FInterID=@p0", lID).Rows[0][0]));

            // True while the notice line has no barcodes and false once it has them, so barcodes
            // are not made twice for one line.
            Assert.True(oBill.CheckBarCode(lID, 1));
            // A total of 25 at 10 per barcode gives three rows: 10, 10 and the remaining 5. They
            // are read back ordered by barcode from the main database, not from K3.
            oBill.SaveBarCode(5, 1, 25, 10, lID, 1, "PN" + lID, "72");
            Assert.False(oBill.CheckBarCode(lID, 1));
            DataTable dt = new SQLHelper.ClsCN().RunProcReturn("select HQty from Gy_BarCodeBill where HSourceInterID=@p order by HBarCode",
                new[] { new System.Data.SqlClient.SqlParameter("@p", lID) }, "t").Tables[0];
            Assert.Equal(new object[] { 10m, 10m, 5m }, new[] { dt.Rows[0][0], dt.Rows[1][0], dt.Rows[2][0] });

            // An entry row is added so the delete is checked on lines as well as on the header.
            TestDb.K3("insert into POInStockEntry (FInterID,FEntryID) values (@p0,1)", lID);
            Assert.True(oBill.DeleteBill(lID, ref s), s);
            Assert.Equal(0, TestDb.K3("select FInterID from POInStock where FInterID=@p0 union all select FInterID from POInStockEntry where FInterID=@p0", lID).Rows.Count);
        }
    
        [Fact]
        public void K3UserIsReadThroughTheLinkedView()
        {
            long lID = Environment.TickCount;
            TestDb.K3("insert into t_User (FUserID,FName,FDescription) values (@p0,'li',@p1)", lID, "K3" + lID);
            ClsK3_User_View oView = new ClsK3_User_View();
            // The insert puts the looked-up number in FDescription and the name in FName, so
            // GetInfoByNumber matches on the first and fills HName from the second.
            Assert.True(oView.GetInfoByNumber("K3" + lID));
            Assert.Equal("li", oView.omodel.HName);
            Assert.True(oView.GetInfoByID(lID));
            Assert.False(oView.GetInfoByNumber("none"));
        }
    
        [Fact]
        public void K3PurchaseOrderLineIsPickedFromItsList()
        {
            long lID = Environment.TickCount;
            TestDb.K3("insert into POOrder (FInterID,FBillNo,FTranType) values (@p0,@p1,71);" +
               "insert into POOrderEntry (FInterID,FEntryID,FItemID,FQty) values (@p0,1,5,10);insert into POOrderEntry (FInterID,FEntryID,FItemID,FQty) values (@p0,2,5,20)",
               lID, "PO" + lID);
            Cls_S_K3_POOrderBillList oList = new Cls_S_K3_POOrderBillList();
            bool b;
            System.Data.DataView v;
            // The list is refreshed, filtered to this order's number, and only the row whose
            // hsubid is 2 is picked. b reports whether the pick went through, and d.Messages
            // explains a failure.
            FormDriver d = SourceBillTests.Open(oList, x => x.Refresh(""), new[] { new[] { "单据号", "=", "PO" + lID } },
                r => Convert.ToInt64(r["hsubid"]) == 2, out b, out v);
            Assert.True(b, string.Join(" / ", d.Messages));
            Pub_Class.BillSelect oLine = Assert.Single(oList.oBillSelectColl);
            Assert.Equal(new object[] { lID, 2L, "PO" + lID }, new object[] { oLine.BillMainID, oLine.BillSubID, oLine.BillNo });
        }
    
        [Fact]
        public void K3RoutingIsShownWithItsOperations()
        {
            long lID = Environment.TickCount;
            // Entry 2 (operation number 20) is inserted before entry 1 (number 10), and only entry
            // 2 has an FOperID, which points at the t_Item row named 'cut'.
            TestDb.K3("insert into t_Item (FItemID,FNumber,FName) values (@p0,'OP1','cut');" +
               "insert into t_Routing (FInterID,FBillNo,FName,FItemID) values (@p0,@p1,'R',5);" +
               "insert into t_RoutingOper (FInterID,FEntryID,FOperID,FOperSN,FQty) values (@p0,2,@p0,20,4);insert into t_RoutingOper (FInterID,FEntryID,FOperSN) values (@p0,1,10)",
               lID, "RT" + lID);
            ClsK3_RoutingBill oBill = new ClsK3_RoutingBill();
            string s = "";
            Assert.True(oBill.ShowBill(lID, ref s), s);
            Assert.Equal("RT" + lID, oBill.omodel.HBillNo);
            // Lines come back in operation-number order, and the line with no operation ID is
            // still loaded. The name of the second line comes from t_Item through its FOperID.
            Assert.Equal(new[] { 10, 20 }, oBill.DetailColl.ConvertAll(x => x.HProcNo).ToArray());
            Assert.Equal("cut", oBill.DetailColl[1].HProcName);
            // An ID with no header makes ShowBill return false.
            Assert.False(oBill.ShowBill(-1, ref s));
        }
    
        [Fact]
        public void K3TransferIsOfferedByBothTransferListsWithItsPriceAndAmount()
        {
            long lID = Environment.TickCount;
            SQLHelper.ClsCNK3 oCn = new SQLHelper.ClsCNK3();
            // The header is written through the 12.2 branch; the loop below writes entry 1 through
            // 12.1 and entry 2 through 12.2.
            oCn.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_MoveStock(new Model.ClsKf_MoveStockBillMain_K3 { HInterID = lID, HBillNo = "DB" + lID, HBillType = "41", HDate = DateTime.Today }, "12.2"));
            // one line through each version's branch
            foreach (string sVersion in new[] { "12.1", "12.2" })
                oCn.RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_MoveStock(new Model.ClsKf_MoveStockBillSub_K3 { HInterID = lID, HEntryID = sVersion == "12.1" ? 1 : 2, HQty = 15, HPrice = 2.5, HMoney = 37.5 }, sVersion));
            foreach (Type t in new[] { typeof(Cls_S_K3_MoveStockBill), typeof(Cls_S_OBDAREX_MoveStockBill_Lite) })
            {
                Cls_S_Xt_BaseBill oList = (Cls_S_Xt_BaseBill)Activator.CreateInstance(t);
                bool b;
                DataView v;
                FormDriver d = SourceBillTests.Open(oList, x => x.Refresh(""), new[] { new[] { "单据号", "=", "DB" + lID } }, r => true, out b, out v);
                Assert.True(b, t.Name + ": " + string.Join(" / ", d.Messages));
                // Each list class must offer both lines of the transfer, whichever version wrote
                // them.
                Assert.Equal(new[] { 1L, 2L }, oList.oBillSelectColl.Select(x => x.BillSubID).OrderBy(x => x));
            }
            // The price 2.5 and the amount 37.5 land in Fauxprice and Famount on both lines. The
            // database returns decimals, hence 2.5m and 37.5m.
            foreach (DataRow r in TestDb.K3("select Fauxprice,Famount from ICStockBillEntry where FInterID=@p0", lID).Rows)
                Assert.Equal(new object[] { 2.5m, 37.5m }, r.ItemArray);
        }

        [Fact]
        public void EveryK3AndOBDAREXListRunsItsQuery()
        {
            Sweep.Check(SourceBillTests.Lists(Jobs.K3));
        }
    }
}

using System;
using System.Data;
using System.Reflection;
using Xunit;

namespace DAL.Tests
{
    // Job 17: the linked K3 system, over the K3 stand-in (stubs/K3) through SQLHelper.ClsCNK3.
    public class K3Tests
    {
        static DataTable K3(string sSql)
        {
            return new SQLHelper.ClsCNK3().RunProcReturn(sSql, "t").Tables[0];
        }

        [Fact]
        public void EveryK3InsertOfK3BaseFunRunsOnTheK3Database()
        {
            long lID = Environment.TickCount;
            foreach (MethodInfo m in typeof(K3_BaseFun).GetMethods(BindingFlags.Public | BindingFlags.Static))
                foreach (string sVersion in new[] { "12.1", "12.2" })
                {
                    object oModel = Sweep.Fill(Activator.CreateInstance(m.GetParameters()[0].ParameterType), "1");
                    Sweep.Set(oModel, "HInterID", ++lID);
                    Sweep.Set(oModel, "HBillType", 1);
                    new SQLHelper.ClsCNK3().RunProc((string)m.Invoke(null, new[] { oModel, sVersion }));
                }
            // the task-order header is written for version 12.1 only
            Assert.Equal(1, K3("select * from ICMO where FInterID>" + (lID - 16)).Rows.Count);
            Assert.Equal(8, K3("select * from ICStockBill where FInterID>" + (lID - 16)).Rows.Count);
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
            long lID = oBill.omodel1.HInterID;
            Assert.Equal("P1", K3("select pname from Product_Base where id=" + lID).Rows[0][0]);
            Assert.Equal("cut", K3("select strg1 from Product_gyjd where product_id=" + lID).Rows[0][0]);
            Assert.Equal("steel", K3("select strm1 from Product_material where product_id=" + lID).Rows[0][0]);
        }

        [Fact]
        public void ReceiptNoticeNumbersAuditAndBarcodes()
        {
            long lID = Environment.TickCount;
            new SQLHelper.ClsCNK3().RunProc("insert into POInStock (FInterID,FTranType,FBillNo) values (" + lID + ",'72','PN" + lID + "')");
            ClsWeb_BarCodeBill oBill = new ClsWeb_BarCodeBill();
            string s = "";
            Assert.True(oBill.IsExistBillNo(ref s, "PN" + lID, Pub_Class.ClsPub.Enum_BillStatus.isAdd, 0));
            Assert.False(oBill.IsExistBillNo(ref s, "PN" + lID, Pub_Class.ClsPub.Enum_BillStatus.Edit, lID));

            Assert.True(oBill.CheckBill(lID, 7, ref s));
            Assert.Equal(7L, Convert.ToInt64(K3("select FCheckerID from POInStock where FInterID=" + lID).Rows[0][0]));

            Assert.True(oBill.CheckBarCode(lID, 1));
            oBill.SaveBarCode(5, 1, 25, 10, lID, 1, "PN" + lID, "72");
            Assert.False(oBill.CheckBarCode(lID, 1));
            DataTable dt = new SQLHelper.ClsCN().RunProcReturn("select HQty from Gy_BarCodeBill where HSourceInterID=" + lID + " order by HBarCode", "t").Tables[0];
            Assert.Equal(new object[] { 10m, 10m, 5m }, new[] { dt.Rows[0][0], dt.Rows[1][0], dt.Rows[2][0] });
        }
    }
}

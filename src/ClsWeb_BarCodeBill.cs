/*
 * Works with purchase receipt notices stored in the POInStock and POInStockEntry tables behind the
 * oK3Cn connection, and with barcode rows kept through a separate ClsCN connection. IsExistBillNo
 * checks bill numbers for duplicates, and DeleteBill removes entries then header inside one
 * transaction on oK3Cn. CheckBill runs the approval procedure on its own connection and
 * transaction. SaveBarCode creates barcodes for a source entry through a stored procedure, and
 * CheckBarCode reports whether that entry has no barcode rows yet; both open and dispose a
 * connection per call.
 */
using System;
using SQLHelper;
using DBUtility;

namespace DAL
{
    public class ClsWeb_BarCodeBill : ClsXt_BaseBill
    {
        
    

        public Model.ClsCg_POInStockBillMain_K3 omodel = new Model.ClsCg_POInStockBillMain_K3();
      
 
        public ClsWeb_BarCodeBill()
        {
            this.MvarItemKeyForWeb = "h_v_K3_POInStockBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_K3_POInStockBillSub_ForWeb";
            // An extra web view name for barcode rows, set alongside the usual main and sub views.
            this.MvarItemKeySubForWeb2 = "h_v_Web_BarCodeBill_ForWeb";
            this.MvarItemKeySub = "POInStockEntry";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "POInStock";
            this.MvarReportTitle = "收料通知单";
            // This code is what IsExistBillNo compares with FTranType; unlike the HR bills no
            // HBillSubType is set.
            this.BillType = "72";


        }
        ~ClsWeb_BarCodeBill()
        {
        }

        public bool IsExistBillNo(ref string sReturn, string sBillNo, Pub_Class.ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSql = "";
                // Doubling single quotes keeps a number such as A'1 inside the SQL literal as
                // 'A''1'; null is treated as an empty number.
                string sSafeBillNo = (sBillNo ?? "").Replace("'", "''");

                // When adding, any bill with the same number counts as a duplicate; when editing,
                // the bill's own FInterID is excluded so saving it with an unchanged number is
                // allowed.
                if (oBillStatus == Pub_Class.ClsPub.Enum_BillStatus.isAdd)
                {
                    sSql = "Select FInterID from POInStock where FTranType='" + this.BillType + "' and FBillNo ='" + sSafeBillNo + "'";
                }
                else
                {
                    // Example: editing bill 15 with number R001 while bill 20 also has R001 finds
                    // bill 20 and returns true.
                    sSql = "Select FInterID from POInStock where FTranType='" + this.BillType + "' and FBillNo ='" + sSafeBillNo + "' and FInterID<>" + lngBillKey.ToString();
                }


                System.Data.DataSet ods = this.oK3Cn.RunProcReturn(sSql, "POInStock");
                if (ods.Tables[0].Rows.Count > 0)
                {
                    sReturn = "单号重复";
                    // True means duplicate. An exception also returns false, so callers must read
                    // sReturn to tell a failed lookup from a free number.
                    return true;
                }
                else
                {
                    sReturn = "单号未重复";
                    return false;
                }

            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }

        }


        /// <summary>
        /// Runs on oK3Cn without its own transaction; DeleteBill provides one.
        /// </summary>
        public void DeleteBillSub(long lngBillKey)
        {
             
            this.oK3Cn.RunProc("Delete From POInStockEntry where FInterID=" + lngBillKey.ToString());

        }
        public void DeleteBillMain(long lngBillKey)
        {

            this.oK3Cn.RunProc("Delete From POInStock where FInterID=" + lngBillKey.ToString());
        }

        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {

            System.Data.DataSet ods = new System.Data.DataSet();
            try
            {
                // Entries are deleted before the header inside one transaction, so a failure in
                // either delete rolls both back and no half-deleted bill remains.
                this.oK3Cn.BeginTran();

                DeleteBillSub(lngBillKey);
                DeleteBillMain(lngBillKey);
                 
                sReturn = "删除单据成功！";

                this.oK3Cn.Commit();

                return true;

            }
            catch (Exception e)
            {
                sReturn = e.Message;
                this.oK3Cn.RollBack();
                return false;

            }

        }

        //修改单据
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
          
            return true;


        }

        //新增单据
        public override bool AddBill(ref string sReturn)
        {
       
              return true;

        }

        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
           return true;


        }
        /// <summary>
        /// 审核单据
        /// </summary>
       public bool CheckBill(long lngBillKey, long HBillerID, ref string sReturn)
        {
            // A fresh K3 connection keeps the approval transaction apart from any transaction open
            // on oK3Cn.
            SQLHelper.ClsCNK3 oCheckK3Cn = new ClsCNK3();
            try
            {
                oCheckK3Cn.BeginTran();
                //执行存储过程 审核单据
                oCheckK3Cn.RunProc("exec h_p_K3_Cg_POInStockBill_Check " + lngBillKey.ToString() + "," + HBillerID.ToString());
    
                sReturn = "审核单据成功！";


                // Commit comes before disposal; on failure the transaction is rolled back and the
                // exception is rethrown to the caller.
                oCheckK3Cn.Commit();
                oCheckK3Cn.CnDispose();
                return true;
                  
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCheckK3Cn.RollBack();
                throw e;
            }
        }
       /// <summary>
       /// Builds one procedure call, for example 1001,5,100,10,7,2 with "A'1" and "72" gives exec
       /// h_p_Web_BarCodeBill 1001,5,100,10,7,2,'A''1','72'.
       /// </summary>
       public bool SaveBarCode(long HMaterID,long HUnitID,long HQty,long HMinQty,long HSourceInterID,long HSourceEntryID,string HSourceBillNo, string HSourceBillType)
       {
           // Barcodes are written through ClsCN, not the K3 connection used for the receipt
           // tables.
           SQLHelper.ClsCN oBarCodeCn = new ClsCN();
           string sSafeBillNo = (HSourceBillNo ?? "").Replace("'", "''");
           string sSafeBillType = (HSourceBillType ?? "").Replace("'", "''");
           try
           {
               oBarCodeCn.RunProc("exec h_p_Web_BarCodeBill " + HMaterID.ToString()+ "," + HUnitID.ToString()+ "," + HQty.ToString()+ "," + HMinQty.ToString()+ "," + HSourceInterID.ToString()+ "," + HSourceEntryID.ToString()+ ",'" + sSafeBillNo + "','"+sSafeBillType + "'");
           }
           finally
           {
               // The connection is disposed even when the procedure throws; the exception still
               // reaches the caller, so true is returned only after a call that did not throw.
               oBarCodeCn.CnDispose();
           }
           return true;
       }
       public bool CheckBarCode(long HSourceInterID, long HSourceEntryID)
       {
           SQLHelper.ClsCN oBarCodeCn = new ClsCN();
          System.Data.DataSet odsExport;
          try
          {
              // Looks up existing barcode rows for one source bill and entry pair in
              // Gy_BarCodeBill.
              odsExport = oBarCodeCn.RunProcReturn("select * from Gy_BarCodeBill where HSourceInterID=" + HSourceInterID.ToString() + " and HSourceEntryID=" + HSourceEntryID.ToString()  ,"Gy_BarCodeBill");
          }
          finally
          {
              // Disposal happens whether or not the query throws; with no catch, a query error
              // propagates instead of returning false.
              oBarCodeCn.CnDispose();
          }
           // A null result counts the same as existing barcodes and returns false.
           if (odsExport == null )
           {
               return false;
           }
           else
           {
               if (odsExport.Tables[0].Rows.Count == 0)
               {
                   // True only when the source entry has no barcode rows yet.
                   return true;
               }
               else
               {
                   return false;
               }
           }
       }

    }
}

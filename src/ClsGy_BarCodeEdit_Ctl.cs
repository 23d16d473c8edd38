/*
 * Writes, deletes and looks up barcode rows in Kf_ICStockBillSub_WMS, and checks Gy_BarCodeBill
 * for an existing barcode, all through the one connection object held in oCn. A caller fills
 * DetailColl and calls AddNew, which inserts every entry inside a single transaction. The lookup
 * methods run one query each and report through their return value, and Show also copies the first
 * matching row into omodel. Every text value is passed through SqlText before it is placed inside
 * a quoted SQL literal.
 */
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DAL
{
    public class ClsGy_BarCodeEdit_Ctl
    {
        /// <summary>
        /// The same connection object serves every method, so the transaction that AddNew opens on
        /// it is the only one in play while AddNew runs.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_BarCodeEdit_Model omodel = new ClsGy_BarCodeEdit_Model();
        /// <summary>
        /// AddNew takes its input from this list, so it must be filled first; AddNew does not clear
        /// it afterwards.
        /// </summary>
        public List<ClsGy_BarCodeEdit_Model> DetailColl = new List<ClsGy_BarCodeEdit_Model>();

        /// <summary>
        /// 新增单据
        /// </summary>
        public bool AddNew()
        {
            try
            {
                // All inserts share one transaction, so either every entry in DetailColl is
                // written or, on any error, none is.
                oCn.BeginTran();


                // With an empty DetailColl the loop inserts nothing, and the empty transaction is
                // committed with a result of true.
                foreach (ClsGy_BarCodeEdit_Model mm in DetailColl)
                {
                    // Each entry becomes one row. HInterID is written as a quoted literal while
                    // the other IDs and the quantity are written unquoted from ToString. HMaker
                    // comes from ClsPub.CurUserName and HMakeDate from the server clock, not from
                    // the model.
                    oCn.RunProc("INSERT INTO [Kf_ICStockBillSub_WMS] ([HInterID],[HEntryID],[HBillType],[HMaterID],[HProcID]" +
                     " ,[HWhID],[HSCWhID],[HStockPlaceID],[HOutStockPlaceID],[HGroupID]" +
                     " ,[HQty],[HBarCode],[HAddr],[HBatchNo],[HMaker],[HMakeDate]" +
                     " ,[HSourceInterID],[HSourceEntryID],[HSourceBillType],[HSourceItemID],[HBarCodeType]) " +
                     " Values ('" + mm.HInterID.ToString() + "'," + mm.HEntryID.ToString() + ",'" + SqlText(mm.HBillType) + "'," + mm.HMaterID.ToString() +
                     "," + mm.HProcID.ToString() + "," + mm.HWhID.ToString() + "," + mm.HSCWhID.ToString() +
                     "," + mm.HStockPlaceID.ToString() + "," + mm.HOutStockPlaceID.ToString() + "," + mm.HGroupID.ToString() +
                     "," + mm.HQty.ToString() + ",'" + SqlText(mm.HBarCode) + "','" + SqlText(mm.HAddr) + "','" + SqlText(mm.HBatchNo) + "','" + SqlText(ClsPub.CurUserName) + "',getdate()" +
                     "," + mm.HSourceInterID.ToString() + "," + mm.HSourceEntryID.ToString() + ",'" + SqlText(mm.HSourceBillType) + "'," + mm.HSourceItemID.ToString() +
                     ",'" + SqlText(mm.HBarCodeType) + "')",
                     ref ClsPub.sExeReturnInfo);
                }



                // Commit is reached only after every row has been inserted without an exception.
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback undoes every row inserted so far, and the exception is then passed
                // on to the caller.
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 根据ItemID删除
        /// </summary>
        public bool DeleteByID(long sItemID)
        {
            try
            {
                // The return value of RunProc is ignored, so the method returns true even when no
                // row has that HItemID.
                oCn.RunProc("Delete from Kf_ICStockBillSub_WMS where HItemID='" + sItemID.ToString() + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex) { throw ex; }
        }


        /// <summary>
        /// 按单号获取单据数据
        /// </summary>
        public DataSet SetGridViewByBillNo(string sBillNo)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from h_v_Kf_StockBarCodeList Where HBillNo='" + SqlText(sBillNo) + "'", "h_v_Kf_StockBarCodeList", ref ClsPub.sExeReturnInfo);
                // An empty result and any exception both end in null, so a caller cannot tell "no
                // rows" apart from a failed query.
                if (ds.Tables[0].Rows.Count == 0) return null;
                return ds;
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// 判断有无父码
        /// </summary>
        public bool HavParentCarCode(string sCode)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Gy_BarCodeBill Where hbarcode='" + SqlText(sCode) + "'", "Gy_BarCodeBill", ref ClsPub.sExeReturnInfo);
                // The barcode counts as present when Gy_BarCodeBill holds at least one row with
                // it.
                if (ds.Tables[0].Rows.Count == 0) return false;
                
                return true;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// 根据物料，显示条码对象
        /// </summary>
        public bool Show(long sMater)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS Where HMaterID='" + sMater.ToString() + "'", "Kf_ICStockBillSub_WMS", ref ClsPub.sExeReturnInfo);
                // Returns false and leaves omodel untouched when the material has no rows.
                if (ds.Tables[0].Rows.Count == 0) return false;

                // Only the first row returned is used when several share the material. Fields of
                // omodel that are not listed here keep the values they already had.
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                omodel.HBarCode = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode"]);
                omodel.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);

                return true;

            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal, and turns null
        /// into an empty string. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


    }
}

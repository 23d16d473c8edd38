/*
 * Loads and saves mould stock-in bills: a header row in Sc_MouldStockBillMain plus entry rows in
 * Sc_MouldStockBillSub, with all SQL run through the oCn connection inherited from the base bill
 * class. ShowBill fills the shared omodel header and the DetailColl entry list from a bill's
 * HInterID. AddBill_PDA reads omodel, so omodel must be filled before it is called, and writes the
 * bill inside one transaction. Add1 totals a life value over the entries of one material, and
 * get_MouldProdInInfoByBarCode returns a detached entry model built from a barcode lookup
 * procedure. Text values are placed into SQL through SqlText, which doubles single quotes.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    public class ClsSc_MouldProdInBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill held by this object; ShowBill overwrites its fields, and AddBill_PDA
        /// reads the ID, bill number, department, keeper, manager and biller IDs from it.
        /// </summary>
        public Model.ClsSc_MouldProdInBillMain omodel = new Model.ClsSc_MouldProdInBillMain();
        /// <summary>
        /// Entry rows of the loaded bill, kept in HEntryID order; ShowBill clears and refills it on
        /// every successful header lookup.
        /// </summary>
        public List<Model.ClsSc_MouldStockBillSub> DetailColl = new List<Model.ClsSc_MouldStockBillSub>();
        

        #region ClsSc_MouldStockBill
        /// <summary>
        /// Sets the keys the base class works with: the main table, one sub table with the other
        /// sub keys left empty, the report title, and the bill type codes.
        /// </summary>
        public ClsSc_MouldProdInBill()
        {
            base.MvarItemKeySub = "Sc_MouldStockBillSub";
            base.MvarItemKeySub2 = "";
            base.MvarItemKeySub3 = "";
            base.MvarItemKeySub4 = "";

            base.MvarItemKey = "Sc_MouldStockBillMain";
            base.MvarReportTitle = "模具入库单";
            // BillType is written into the header's FTranType column by AddBill_PDA.
            BillType = "3795";
            HBillSubType = "3795";
        }

        ~ClsSc_MouldProdInBill()
        {
            DetailColl = null;
        }
        #endregion

        /// <summary>
        /// Escapes text for a single-quoted SQL literal by doubling each apostrophe, and turns null
        /// into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return (sValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Sums HUseLIfe over every entry row whose HMaterID equals HMould, across all bills. It
        /// returns 0 when no dataset or no row comes back and -1 on any exception, so callers must
        /// tell the -1 error value apart from a real total. An aggregate without GROUP BY still
        /// returns one row when nothing matches, so that result is whatever ClsPub.isLong makes of
        /// a null sum.
        /// </summary>
        public long  Add1(long  HMould)
        {
            try
            {
                // HMould is a long, so the concatenated value can only contain digits and a sign.
                DataSet rsReturn = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (rsReturn == null || rsReturn.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return Pub_Class.ClsPub.isLong(rsReturn.Tables[0].Rows[0]["sHUseLife"]) ;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Fills omodel from the header row and DetailColl from the entry rows of the bill with
        /// this HInterID. It returns false with a not-found message when no header exists, and true
        /// with a success message otherwise. Exceptions write their message into sReturn and are
        /// then rethrown, so the caller gets both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet rsh = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
            
                // Only the first header row is read; HInterID is expected to identify one bill.
                if (rsh.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                
                // IDs, flags and HDate go through the ClsPub converters, while most audit dates
                // and names below are kept as trimmed text from ToString.
                omodel.HYear = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(rsh.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(rsh.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(rsh.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = rsh.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(rsh.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = rsh.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = rsh.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = rsh.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = rsh.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = rsh.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = rsh.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = rsh.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = rsh.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = rsh.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = rsh.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = rsh.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(rsh.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = rsh.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = rsh.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(rsh.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(rsh.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(rsh.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = Pub_Class.ClsPub.isBool(rsh.Tables[0].Rows[0]["HRedBlueFlag"]);
                
                 // Ordering by HEntryID makes the list index follow entry order.
                 DataSet rs = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");
                 // Clearing first keeps entries of a previously shown bill out of the list.
                 DetailColl.Clear();
                  for (int i = 0; i < rs.Tables[0].Rows.Count; i++)
                  {
                      Model.ClsSc_MouldStockBillSub objItem = new Model.ClsSc_MouldStockBillSub();

                      objItem.HInterID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HInterID"]);
                      objItem.HEntryID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HEntryID"]);
                      objItem.HSourceInterID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSourceInterID"]);
                      objItem.HSourceEntryID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSourceEntryID"]);
                      objItem.HSourceBillType = rs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                      objItem.HSourceBillNo = rs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                      objItem.HRelationQty = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[i]["HRelationQty"]);
                      objItem.HRelationMoney = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[i]["HRelationMoney"]);
                      objItem.HCloseMan = Pub_Class.ClsPub.isStrNull(rs.Tables[0].Rows[i]["HCloseMan"]);
                      objItem.HCloseType = Pub_Class.ClsPub.isBool(rs.Tables[0].Rows[i]["HCloseType"]);
                      objItem.HEntryCloseDate = Pub_Class.ClsPub.isDate(rs.Tables[0].Rows[i]["HEntryCloseDate"]);
                      objItem.HRemark = rs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                      
                      objItem.HMaterID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HMaterID"]);
                      objItem.HPropertyID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HPropertyID"]);
                      objItem.HSecUnitID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSecUnitID"]);
                      // The unit rate is read as a single, while quantities, prices and amounts
                      // are read as doubles.
                      objItem.HSecUnitRate = Pub_Class.ClsPub.isSingle(rs.Tables[0].Rows[i]["HSecUnitRate"]);
                      objItem.HUnitID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HUnitID"]);
                      objItem.HQtyMust = Pub_Class.ClsPub.isDoule (rs.Tables[0].Rows[i]["HQtyMust"]);
                      objItem.HQty = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[i]["HQty"]);
                      objItem.HPrice = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[i]["HPrice"]);
                      objItem.HMoney = Pub_Class.ClsPub.isDoule (rs.Tables[0].Rows[i]["HMoney"]);
                      objItem.HWHID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HWHID"]);
                      objItem.HSCWHID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSCWHID"]);
                      objItem.HSPID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSPID"]);
                      objItem.HSCSPID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSCSPID"]);
                      objItem.HSPGroupID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSPGroupID"]);
                      objItem.HBatchNo = Pub_Class.ClsPub.isStrNull (rs.Tables[0].Rows[i]["HBatchNo"]);

                      objItem.HDesignLife = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[i]["HDesignLife"]);
                      objItem.HLeaveLife = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[i]["HLeaveLife"]);
                      objItem.HUseLife = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[i]["HUseLife"]);

                      objItem.HPOOrderInterID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HPOOrderInterID"]);
                      objItem.HPOOrderEntryID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HPOOrderEntryID"]);
                      objItem.HPOOrderBillNo = Pub_Class.ClsPub.isStrNull(rs.Tables[0].Rows[i]["HPOOrderBillNo"]);
                      objItem.HSeOrderInterID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSeOrderInterID"]);
                      objItem.HSeOrderEntryID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[i]["HSeOrderEntryID"]);
                      objItem.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(rs.Tables[0].Rows[i]["HSeOrderBillNo"]);
                      DetailColl.Add(objItem);
                      
                  }

               sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message ;
                // sReturn is set before the rethrow, so the caller's ref variable already holds
                // the message when the exception arrives.
                throw e;
            }
        }

        /// <summary>
        /// Runs three statements in one transaction: delete any header with omodel.HInterID,
        /// execute the entry insert procedure with that ID and the escaped bill number, then insert
        /// the header row. On any failure all three are rolled back, sReturn gets the message, and
        /// the exception is rethrown.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();

                // Removing the old header first lets the same HInterID be saved again without
                // leaving two header rows.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // The procedure receives the interior ID and the escaped bill number as its two
                // positional arguments.
                oCn.RunProc("EXEC h_p_Sc_MouldProdInBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
            
                //新增主表: 
                oCn.RunProc("INSERT INTO Sc_MouldStockBillMain (FInterID,FBillNo,FBrNo,FTranType,FCancellation ,FStatus," +
                                "FUpStockWhenSave,FROB,FHookStatus,Fdate ,FDeptID,FCheckDate ,FFManagerID,FSManagerID,FBillerID ," +
                                "FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 ,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 ," +
                                "FVchInterID,FSelTranType,FManageType,FPrintCount ) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0'," +
                                "'" + BillType + "',0,0,0,1,0," +
                                "convert(varchar(10),getdate(),120)," + omodel.HDeptID.ToString() + ",Null ," + omodel.HKeeperID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HBillerID.ToString() + "," +
                                "null,null,null,null,null," +
                                "null,0,85,0,0)");

                // The inserted header takes today's server date as yyyy-mm-dd (CONVERT style 120)
                // rather than omodel.HDate, leaves the check date and all multi-check dates null,
                // and maps HKeeperID to FFManagerID and HManagerID to FSManagerID.
                sReturn = "新增单据成功！";
                // Commit only runs once the delete, the procedure and the insert have all
                // succeeded.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // The rollback also undoes the delete, so a failed save leaves the earlier header
                // in place.
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Maps the first result row of the barcode procedure into a new entry model: HAmount goes
        /// to HMoney, plus price, quantity, batch number and material ID. It returns null when no
        /// row comes back. On an exception it appends the message to the shared
        /// ClsPub.sExeReturnInfo and also returns null, so callers must read that text to tell a
        /// failure from a missing barcode.
        /// </summary>
        public Model.ClsSc_MouldProdInBillSub get_MouldProdInInfoByBarCode(string sBarCode)
        {
            try
            {
                Model.ClsSc_MouldProdInBillSub objTmp = new Model.ClsSc_MouldProdInBillSub();
                // ClsPub.sExeReturnInfo is static, is passed by ref here and is shared with every
                // other caller that uses it.
                DataSet rs = oCn.RunProcReturn("exec h_p_Sc_MouldProdInInfoByBarCode '" + SqlText(sBarCode) + "'" , "xt_xtgnb", ref Pub_Class.ClsPub.sExeReturnInfo);
                if (rs == null || rs.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                objTmp.HMoney = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[0]["HAmount"]);
                objTmp.HPrice = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[0]["HPrice"]);
                objTmp.HQty = Pub_Class.ClsPub.isDoule(rs.Tables[0].Rows[0]["HQty"]);
                // The barcode comes from the argument rather than from the result set.
                objTmp.HBarCode = sBarCode;
                objTmp.HBatchNo = rs.Tables[0].Rows[0]["HBatchNo"].ToString();
                objTmp.HMaterID = Pub_Class.ClsPub.isLong(rs.Tables[0].Rows[0]["HMaterID"]);

                return objTmp;
             }
             catch (Exception e)
             {
                 Pub_Class.ClsPub.sExeReturnInfo = Pub_Class.ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！"+e.Message;
                 return null;
             }
        }
		
    }
}

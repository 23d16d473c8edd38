/*
 * Handles the mould requisition bill, whose header and lines are stored in Sc_MouldStockBillMain
 * and Sc_MouldStockBillSub and keyed by HInterID. ShowBill reads one bill into omodel and
 * DetailColl, and AddBill_PDA writes the header from omodel inside a single transaction. Add1
 * totals HUseLife over the detail lines of one material, and get_MouldProdOutInfoByBarCode turns a
 * barcode into a line item through a stored procedure. Every database call goes through the
 * inherited oCn, cast to ClsSqlHelper. The bill number and the barcode pass through SqlText before
 * being placed in quoted SQL literals.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
namespace DAL
{
    //出库单
    public class ClsSc_MouldProdOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill; ShowBill fills it and AddBill_PDA reads it.
        /// </summary>
        public ClsSc_MouldProdOutBillMain omodel = new ClsSc_MouldProdOutBillMain();
        /// <summary>
        /// Detail lines use the shared stock bill line type, while the barcode lookup returns the
        /// separate ClsSc_MouldProdOutBillSub type.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();
        public ClsSc_MouldProdOutBill()
        {
            // Main and detail keys name the shared Sc_MouldStockBill tables, the same ones
            // ShowBill queries.
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            //设置主表类型和单据标题；
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具领用单";
            BillType = "3796";
            HBillSubType = "3796";
        }
        ~ClsSc_MouldProdOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example,
        /// ab'c becomes ab''c. Null stays null, and string concatenation then puts nothing between
        /// the quotes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        //显示单据
        public override  bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet sqlData1;

                //显示主表
                sqlData1 = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                // Only the first header row is used. A missing header returns false and leaves
                // omodel and DetailColl as an earlier call left them.
                if (sqlData1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(sqlData1.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = sqlData1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(sqlData1.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = sqlData1.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = sqlData1.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = sqlData1.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = sqlData1.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = sqlData1.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = sqlData1.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = sqlData1.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = sqlData1.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = sqlData1.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = sqlData1.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = sqlData1.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(sqlData1.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = sqlData1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = sqlData1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Fields read beyond the common header block: supplier, two warehouse ids, staff
                // ids, department, texts and the red/blue flag.
                omodel.HSupID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(sqlData1.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(sqlData1.Tables[0].Rows[0]["HRedBlueFlag"]);

                //显示专用单据详细信息；
                sqlData1 = (oCn as ClsSqlHelper).RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MouldStockBillSub");

                // Cleared after the detail query has returned, so lines from a bill loaded earlier
                // do not mix with this one's.
                DetailColl.Clear();
                for (int i = 0; i < sqlData1.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldStockBillSub DetailRow = new ClsSc_MouldStockBillSub();
                    DetailRow.HInterID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HInterID"]);
                    DetailRow.HEntryID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HEntryID"]);
                    DetailRow.HSourceInterID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSourceInterID"]);
                    DetailRow.HSourceEntryID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSourceEntryID"]);
                    DetailRow.HSourceBillType = sqlData1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    DetailRow.HSourceBillNo = sqlData1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    DetailRow.HRelationQty = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HRelationQty"]);
                    DetailRow.HRelationMoney = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HRelationMoney"]);
                    DetailRow.HCloseMan = ClsPub.isStrNull(sqlData1.Tables[0].Rows[i]["HCloseMan"]);
                    DetailRow.HCloseType = ClsPub.isBool(sqlData1.Tables[0].Rows[i]["HCloseType"]);
                    DetailRow.HEntryCloseDate = ClsPub.isDate(sqlData1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    DetailRow.HRemark = sqlData1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    DetailRow.HMaterID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HMaterID"]);
                    DetailRow.HPropertyID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HPropertyID"]);
                    DetailRow.HSecUnitID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate is read as a single, while quantities, prices and
                    // money are read as doubles.
                    DetailRow.HSecUnitRate = ClsPub.isSingle(sqlData1.Tables[0].Rows[i]["HSecUnitRate"]);
                    DetailRow.HUnitID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HUnitID"]);
                    DetailRow.HQtyMust = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HQtyMust"]);
                    DetailRow.HQty = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HQty"]);
                    DetailRow.HPrice = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HPrice"]);
                    DetailRow.HMoney = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HMoney"]);
                    DetailRow.HWHID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HWHID"]);
                    DetailRow.HSCWHID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSCWHID"]);
                    DetailRow.HSPID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSPID"]);
                    DetailRow.HSCSPID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSCSPID"]);
                    DetailRow.HSPGroupID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSPGroupID"]);
                    DetailRow.HBatchNo = ClsPub.isStrNull(sqlData1.Tables[0].Rows[i]["HBatchNo"]);

                    // Life values are read per line; HUseLife is the same column that Add1 sums
                    // across lines.
                    DetailRow.HDesignLife = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HDesignLife"]);
                    DetailRow.HLeaveLife = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HLeaveLife"]);
                    DetailRow.HUseLife = ClsPub.isDoule(sqlData1.Tables[0].Rows[i]["HUseLife"]);

                    // Links to purchase and sales order lines are stored as interior id, entry id
                    // and bill number.
                    DetailRow.HPOOrderInterID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HPOOrderInterID"]);
                    DetailRow.HPOOrderEntryID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    DetailRow.HPOOrderBillNo = ClsPub.isStrNull(sqlData1.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    DetailRow.HSeOrderInterID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    DetailRow.HSeOrderEntryID = ClsPub.isLong(sqlData1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    DetailRow.HSeOrderBillNo = ClsPub.isStrNull(sqlData1.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(DetailRow);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception x)
            {
                // The message goes into sReturn before the exception is rethrown, so the caller
                // gets the text even when it catches the exception.
                sReturn = x.Message;
                throw x;
            }


        }

        /// <summary>
        /// Sums HUseLife over every Sc_MouldStockBillSub line whose HMaterID equals HMould,
        /// whatever its bill; for example, lines holding 120 and 80 give 200. The sum is passed
        /// through ClsPub.isLong rather than returned as a double. Any exception returns -1, which
        /// callers can tell apart from a real total of 0.
        /// </summary>
        public long Add1(long HMould)
        {
            try
            {
                DataSet sqlData1;
                sqlData1 = (oCn as ClsSqlHelper).RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (sqlData1.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isLong(sqlData1.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch (System.Exception)
            {
                return -1;
            }


        }

        /// <summary>
        /// Saves the bill in omodel in one transaction. It deletes the header row with
        /// omodel.HInterID, runs h_p_Sc_MouldProdOutBillSub_Insert with that id and the bill
        /// number, then inserts a new header row. Deleting first means saving the same HInterID
        /// again replaces its header instead of adding a second one.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            // The insert takes its date from getdate(), converted with style 120 into a
            // ten-character yyyy-mm-dd string. It takes the transaction type from BillType and the
            // department, keeper, manager and biller ids from omodel; the remaining columns are
            // fixed literals.
            try
            {
                (oCn as ClsSqlHelper).BeginTran();

                //主表
                (oCn as ClsSqlHelper).RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                (oCn as ClsSqlHelper).RunProc("EXEC h_p_Sc_MouldProdOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                (oCn as ClsSqlHelper).RunProc("INSERT INTO Sc_MouldStockBillMain " +
                "(FInterID,FBillNo,FBrNo,FTranType,FCancellation ," +
                "FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate ," +
                "FDeptID,FCheckDate ,FFManagerID,FSManagerID,FBillerID ," +
                "FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 ," +
                "FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 ," +
                "FVchInterID,FSelTranType,FManageType,FPrintCount ) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + BillType + "',0,0,0,1,0," +
                "convert(varchar(10),getdate(),120)," + omodel.HDeptID.ToString() + ",Null ," + omodel.HKeeperID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HBillerID.ToString() + "," +

                "null,null,null,null,null,null,0,85,0,0)"
                );

                // sReturn is set before Commit; if Commit throws, the catch block overwrites it
                // with the exception message.
                sReturn = "新增单据成功！";
                (oCn as ClsSqlHelper).Commit();
                return true;
            }
            catch (System.Exception x)
            {

                // On any failure the message goes into sReturn, the transaction is rolled back and
                // the exception is rethrown, so the method never returns false.
                sReturn = x.Message;
                (oCn as ClsSqlHelper).RollBack();
                throw x;
            }

        }


        //根据条码获取相应信息
        public ClsSc_MouldProdOutBillSub get_MouldProdOutInfoByBarCode(string sBarCode)
        {
            try
            {
                ClsSc_MouldProdOutBillSub Row = new ClsSc_MouldProdOutBillSub();
                DataSet sqlData1;
                //调用自定义存储过程返回数据
                sqlData1 = (oCn as ClsSqlHelper).RunProcReturn("exec h_p_Sc_MouldProdOutInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // The same shared ClsPub.sExeReturnInfo field is passed by ref to the call and
                // appended to in the catch block.
                if (sqlData1 == null || sqlData1.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                Row.HMoney = ClsPub.isDoule(sqlData1.Tables[0].Rows[0]["HAmount"]);
                Row.HPrice = ClsPub.isDoule(sqlData1.Tables[0].Rows[0]["HPrice"]);
                Row.HQty = ClsPub.isDoule(sqlData1.Tables[0].Rows[0]["HQty"]);
                Row.HBarCode = sBarCode;
                // The batch number is read with ToString() and no Trim, so any padding returned by
                // the procedure is kept.
                Row.HBatchNo = sqlData1.Tables[0].Rows[0]["HBatchNo"].ToString();
                Row.HMaterID = ClsPub.isLong(sqlData1.Tables[0].Rows[0]["HMaterID"]);

                return Row;

            }
            catch (System.Exception x)
            {
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + x.Message;
                return null;
            }
        }
    }
}

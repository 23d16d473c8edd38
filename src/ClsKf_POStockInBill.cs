/*
 * Reads and writes purchase stock-in bills: the header is in Kf_ICStockBillMain, the lines in
 * Kf_ICStockBillSub and the barcode detail in Kf_ICStockBillSub_WMS. ShowBill and ShowBill_Scheme
 * fill the shared omodel, DetailColl and DetailSubColl fields. The relation methods and both PDA
 * add methods then read omodel, so its header values must be set before they are called. Each PDA
 * add method does the header insert, approval, ERP interface hand-off and stock updates inside one
 * transaction on oCn. SplitQty and CheckKF each hand their work to a single stored procedure, and
 * text values reach SQL through SqlText.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;


namespace DAL
{
    /// <summary>
    /// Purchase stock-in bill handled by the shared base bill class, which supplies oCn, BillType,
    /// HBillSubType and the MvarItemKey settings filled in by the constructor.
    /// </summary>
    public class ClsKf_POStockInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header state shared by every method here: ShowBill fills it, and the relation and PDA
        /// add methods read HMainSourceBillType, HInterID, HBillNo and the other header values from
        /// it.
        /// </summary>
        public ClsKf_POStockInBillMain omodel = new ClsKf_POStockInBillMain();

        /// <summary>
        /// Bill lines, cleared and refilled by ShowBill with one entry per Kf_ICStockBillSub row of
        /// the bill.
        /// </summary>
        public List<ClsKf_POStockInBillSub> DetailColl = new List<ClsKf_POStockInBillSub>();

        /// <summary>
        /// Barcode detail rows, cleared and refilled by ShowBill_Scheme from Kf_ICStockBillSub_WMS.
        /// </summary>
        public List<ClsKf_POStockInBillScheme> DetailSubColl = new List<ClsKf_POStockInBillScheme>();

        /// <summary>
        /// Sets the header and line table names and the bill type. BillType "1201" is written into
        /// HBillType by the PDA inserts and also filters the barcode query in ShowBill_Scheme.
        /// HBillSubType goes into the HBillSubType column.
        /// </summary>
        public ClsKf_POStockInBill()
        {
            this.MvarItemKeySub = "Kf_ICStockBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Kf_ICStockBillMain";
            this.MvarReportTitle = "采购入库单";
            this.BillType = "1201";
            HBillSubType = "1201"; 
        }

        /// <summary>
        /// Finalizer only drops the reference to the line list; DetailSubColl and omodel are left
        /// as they are.
        /// </summary>
        ~ClsKf_POStockInBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null becomes an empty string, so a missing value is written as
        /// ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 删除单据时删除下推来的关系
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override  void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // Picks the undo procedure from omodel.HMainSourceBillType, so the header has to be
            // loaded first (for example by ShowBill). Any other source type, including an empty
            // one, does nothing, and sReturn is never set.
            try
            {
                // A receipt-notice source runs the receipt relation delete procedure; a
                // return-notice source runs its Back variant below. Both get the bill's internal
                // ID.
                if (omodel.HMainSourceBillType == "收料通知单")
                {
                    oCn.RunProc("exec h_p_Cg_UpDatePOInStockRelation_Del " + lngBillKey.ToString());
                }
                else if (omodel.HMainSourceBillType == "退料通知单")
                {
                    oCn.RunProc("exec h_p_Cg_UpDatePOInStockRelation_Back_Del " + lngBillKey.ToString());
                }

                else
                {
                   
                }

                
            }
            catch (System.Exception e)
            {
                // Rethrows to the caller with no message set and no rollback here; any transaction
                // is left to the caller.
                throw (e);
            }
        }


        /// <summary>
        /// 增加单据时处理关系
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override  void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            // Mirror of DeleteRelation using the _Add procedures. It branches on the same
            // omodel.HMainSourceBillType values, and any other source type is silently skipped.
            try
            {
                if (omodel.HMainSourceBillType == "收料通知单")
                {
                    oCn.RunProc("exec h_p_Cg_UpDatePOInStockRelation_Add " + lngBillKey.ToString());
                }
                else if(omodel.HMainSourceBillType =="退料通知单")
                {
                    oCn.RunProc("exec h_p_Cg_UpDatePOInStockRelation_Back_Add " + lngBillKey.ToString());
                }

                else
                {
                }

                
            }
            catch (System.Exception e)
            {
                // Failures propagate to the caller with no rollback here.
                throw (e);
            }
        }
        /// <summary>
        /// 查看单据
        /// </summary>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Loads one bill by internal ID into omodel and DetailColl. It returns false with a
            // message when no header row exists, and true otherwise, even when the bill has no
            // lines.
            try
            {
                //获取表头
                DataSet oDataSet = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // With no header row the method stops before touching omodel or DetailColl, so
                // both keep whatever they held before.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;

                }
                // Only the first header row is read. ClsPub conversion helpers turn the database
                // values into the model types.
                omodel.HMainSourceBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                // Free-text and date-like columns are taken as trimmed strings through ToString,
                // so a database NULL becomes an empty string.
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // Close type and red/blue flag are read as booleans through ClsPub.isBool.
                omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Supplier, warehouse, staff and department references are read as long IDs.
                // HBillerID is not read here, so it keeps its earlier value.
                omodel.HSupID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HRedBlueFlag"]);





                //获取表体
                DataSet oDataSet_S = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Clearing first means that calling ShowBill again replaces the lines instead of
                // adding to them.
                DetailColl.Clear();
                // Builds one line model per detail row, in the order the query returns them; no
                // ORDER BY is given.
                for (int i = 0; i < oDataSet_S.Tables[0].Rows.Count; i++)
                {
                    ClsKf_POStockInBillSub  oModel_S = new ClsKf_POStockInBillSub();
                    oModel_S.HInterID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HInterID"]);
                    oModel_S.HEntryID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HEntryID"]);
                    oModel_S.HSourceInterID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSourceInterID"]);
                    oModel_S.HSourceEntryID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModel_S.HSourceBillType = oDataSet_S.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModel_S.HSourceBillNo = oDataSet_S.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModel_S.HRelationQty = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HRelationQty"]);
                    oModel_S.HRelationMoney = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HRelationMoney"]);
                    oModel_S.HCloseMan = ClsPub.isStrNull(oDataSet_S.Tables[0].Rows[i]["HCloseMan"]);
                    oModel_S.HCloseType = ClsPub.isBool(oDataSet_S.Tables[0].Rows[i]["HCloseType"]);
                    oModel_S.HEntryCloseDate = ClsPub.isDate(oDataSet_S.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModel_S.HRemark = oDataSet_S.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModel_S.HMaterID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HMaterID"]);
                    oModel_S.HPropertyID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HPropertyID"]);
                    oModel_S.HSecUnitID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSecUnitID"]);
                    oModel_S.HSecUnitRate = ClsPub.isSingle(oDataSet_S.Tables[0].Rows[i]["HSecUnitRate"]);
                    oModel_S.HUnitID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HUnitID"]);
                    oModel_S.HQtyMust = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HQtyMust"]);
                    oModel_S.HQty = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HQty"]);
                    oModel_S.HPrice = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HPrice"]);
                    oModel_S.HMoney = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HMoney"]);
                    oModel_S.HTaxPrice = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HTaxPrice"]);
                    oModel_S.HTaxMoney = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HTaxMoney"]);
                    oModel_S.HOrderPrice = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HOrderPrice"]);
                    oModel_S.HWHID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HWHID"]);
                    oModel_S.HSCWHID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSCWHID"]);
                    oModel_S.HSPID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSPID"]);
                    oModel_S.HSCSPID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSCSPID"]);
                    oModel_S.HSPGroupID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSPGroupID"]);
                    oModel_S.HBatchNo = ClsPub.isStrNull(oDataSet_S.Tables[0].Rows[i]["HBatchNo"]);
                    oModel_S.HPOOrderInterID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oModel_S.HPOOrderEntryID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oModel_S.HPOOrderBillNo = ClsPub.isStrNull(oDataSet_S.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oModel_S.HSeOrderInterID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oModel_S.HSeOrderEntryID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oModel_S.HSeOrderBillNo = ClsPub.isStrNull(oDataSet_S.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(oModel_S);
                }
                // Success text for the caller's display; sReturn is overwritten on every
                // successful load.
                sReturn = "显示单据成功！";
                return true;
            }

            catch (System.Exception e)
            {
                // The exception message is copied into sReturn before the rethrow, so a caller
                // that catches it can still read the text.
                sReturn = e.Message;
                throw e;
            }
        }


        /// <summary>
        /// 查看条码明细
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            // Loads the barcode rows of one bill into DetailSubColl. The query reads with nolock
            // and keeps only rows whose HBillType matches this.BillType, so rows stored under a
            // different bill type do not appear.
            try
            {
                //获取表体
                DataSet oDataSet_S = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + this.BillType + "'", "Kf_ICStockBillSub_WMS");
                // Cleared before filling, so repeated calls do not pile up rows.
                DetailSubColl.Clear();
                for (int i = 0; i < oDataSet_S.Tables[0].Rows.Count; i++)
                {
                    ClsKf_POStockInBillScheme oModel_S = new ClsKf_POStockInBillScheme();
                    // Each value goes through ToString before conversion, so a NULL reaches the
                    // ClsPub helper as an empty string and not as DBNull.
                    oModel_S.HInterID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HInterID"].ToString());
                    oModel_S.HEntryID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HEntryID"].ToString());
                    oModel_S.HItemID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HItemID"].ToString());
                    oModel_S.HBillType = oDataSet_S.Tables[0].Rows[i]["HBillType"].ToString();
                    oModel_S.HMaterID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HMaterID"].ToString());
                    oModel_S.HProcID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HProcID"].ToString());
                    oModel_S.HWhID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HWhID"].ToString());
                    oModel_S.HGroupID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HGroupID"].ToString());
                    oModel_S.HQty = ClsPub.isDoule(oDataSet_S.Tables[0].Rows[i]["HQty"].ToString());
                    oModel_S.HBarCode = oDataSet_S.Tables[0].Rows[i]["HBarCode"].ToString();
                    oModel_S.HAddr = oDataSet_S.Tables[0].Rows[i]["HAddr"].ToString();
                    oModel_S.HMaker = oDataSet_S.Tables[0].Rows[i]["HMaker"].ToString();
                    oModel_S.HMakeDate = ClsPub.isDate(oDataSet_S.Tables[0].Rows[i]["HMakeDate"].ToString());
                    oModel_S.HSourceInterID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oModel_S.HSourceEntryID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oModel_S.HSourceBillType = oDataSet_S.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    oModel_S.HSourceBillNo = oDataSet_S.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    oModel_S.HSourceItemID = ClsPub.isLong(oDataSet_S.Tables[0].Rows[i]["HSourceItemID"].ToString());
                  

                    DetailSubColl.Add(oModel_S);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }


        /// <summary>
        /// 物料拆批
        /// </summary>
        public  bool SplitQty(long HMainID, long HSubID, string HBillNo, double HSplitQty)
        {
            // Splits a quantity off a bill line by calling h_p_Kf_ICStockBill_Split with the
            // header ID, line ID, bill number, split quantity, a new bill ID and the current user
            // name.
            try
            {
                long lngBillID;
                // Gets a fresh ID for this bill type. The shared ClsPub.sExeReturnInfo receives
                // any message from that call.
                lngBillID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                string HConnUserName = ClsPub.CurUserName; 

                // HSplitQty.ToString() uses the current culture, so the decimal separator in the
                // command follows the thread's culture. For example, 2.5 becomes "2.5" under an
                // invariant or English culture.
                oCn.RunProc("exec h_p_Kf_ICStockBill_Split " + HMainID.ToString() + "," + HSubID.ToString() + ",'" + SqlText(HBillNo) + "'," + HSplitQty.ToString() + "," + lngBillID.ToString() + ",'" + SqlText(HConnUserName) + "'");


                // Returns true whenever the procedure call does not throw; failures surface only
                // as exceptions.
                return true;
            }
            catch (System.Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// 增加单据(审核、然后推送金蝶单据)
        /// 由于pda走的数据仓库是erp，所以凡是erp有的逻辑，pda也要走一遍
        /// </summary>
        /// <returns></returns>
        public  bool AddBill_PDA(ref string sReturn)
        {
            // Saves a bill sent from a PDA and takes it through approval, the ERP interface and
            // the stock updates in one pass. The period check runs before the transaction starts;
            // every write after that is committed together or rolled back together.
            try
            {
                //判断是否允许新增单据
                string strRet = "";
                // Filled by Fun_AllowYearPeriod from omodel.HDate. A false return (the inline
                // comment marks a closed period) ends the method with that function's message and
                // writes nothing.
                int iYear = 0;
                int iPeriod = 0;
                //判断当前期间是否已结账
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref strRet))
                {
                    sReturn = strRet;
                    return false;
                }

                // The accounting year and period are taken from the check, not from any value the
                // caller set.
                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;


                // Everything from here to Commit shares one transaction, so a failure in any later
                // procedure also undoes the header insert and the relation write-back.
                oCn.BeginTran();
                // Any header already saved under the same HInterID is deleted first, so resending
                // the same bill replaces the header row instead of adding a second one. Steps then
                // run in this order: line build, header insert, source write-back, approval
                // (HBillStatus=2), ERP interface insert and relation update, ERP check, stock
                // update, source order update. The header date is formatted yyyy-MM-dd with the
                // invariant culture, and the make and check dates come from the server's getdate()
                // in style 120, cut to 10 characters.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                //删除临时表,插入表体临时表
                oCn.RunProc("EXEC h_p_Kf_POStockInBillSub_Insert "+omodel.HInterID.ToString()+",'" + SqlText(omodel.HBillNo) + "'");

                //插入pda传来的数据
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + this.BillType + "','"+HBillSubType+"'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() +"," + omodel.HManagerID.ToString() +"," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() +"," + omodel.HDeptID.ToString() +",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                //单据回写源单数量
                oCn.RunProc("exec h_p_Cg_UpDatePOInStockRelation_Add " + omodel.HInterID.ToString());

                //审核
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                //插入到金蝶中间表
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',"+omodel.HBillerID.ToString());

                //更新金蝶中间表关联字段
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_UpdateBillRelateData " + omodel.HInterID.ToString());

                //推送金蝶创建财务单据
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());

                //更新库存
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_UpdateStock " + omodel.HInterID.ToString());

                //更新源单已执行数量、状态
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_UpdateOrderStock " + omodel.HInterID.ToString());

                // The success text is set just before Commit; if Commit throws, the catch block
                // overwrites it with the error message.
                sReturn = "新增单据成功！";
                // Commit comes only after the last procedure has run, so the bill and all its
                // downstream updates become visible together.
                oCn.Commit();
                return true;
            }
            catch (System.Exception e)
            {
                // Any exception rolls back everything done since BeginTran, then is rethrown with
                // its message left in sReturn. A period-check failure returns earlier, before any
                // transaction exists.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 增加单据(审核、然后推送金蝶单据,)--采购订单扫码入库
        /// 由于pda走的数据仓库是erp，所以凡是erp有的逻辑，pda也要走一遍
        /// </summary>
        /// <returns></returns>
        public bool AddBill_PDA_POOrder(ref string sReturn)
        {
            // Same flow as AddBill_PDA for bills scanned straight against a purchase order. Three
            // calls differ: the line build uses the _POOrder procedure, the write-back uses
            // h_p_Kf_UpDatePOOrderRelation_Add, and the interface relation update uses its
            // _POOrder variant.
            try
            {
                //判断是否允许新增单据
                string strRet = "";
                int iYear = 0;
                int iPeriod = 0;
                //判断当前期间是否已结账
                if (!Xt_BaseBillFun.Fun_AllowYearPeriod(omodel.HDate, ref iYear, ref iPeriod, ref strRet))
                {
                    sReturn = strRet;
                    return false;
                }

                omodel.HYear = iYear;
                omodel.HPeriod = iPeriod;


                // One transaction covers the header delete and every later procedure, so a partial
                // save is rolled back as a whole.
                oCn.BeginTran();
                // Deleting the header with the same HInterID first lets a resent bill replace its
                // earlier header row.
                oCn.RunProc("Delete From Kf_ICStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                //删除临时表,插入表体临时表
                oCn.RunProc("EXEC h_p_Kf_POStockInBillSub_Insert_POOrder " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                //插入pda传来的数据
                oCn.RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMainSourceBillType,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + this.BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "','" + SqlText(omodel.HMainSourceBillType) + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',convert(varchar(10),getdate(),120), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                //单据回写订单
                oCn.RunProc("exec h_p_Kf_UpDatePOOrderRelation_Add " + omodel.HInterID.ToString());

                //审核
                oCn.RunProc("Update Kf_ICStockBillMain Set HChecker='" + SqlText(omodel.HMaker) + "',HCheckDate=convert(varchar(10),getdate(),120),HBillStatus=2 where HInterID= " + omodel.HInterID.ToString());

                //插入到金蝶中间表
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillerID.ToString());

                //更新金蝶中间表关联字段
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_UpdateBillRelateData_POOrder " + omodel.HInterID.ToString());

                //推送金蝶创建财务单据
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_Check " + omodel.HInterID.ToString() + "," + omodel.HBillerID.ToString());

                //更新库存
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_UpdateStock " + omodel.HInterID.ToString());

                //更新源单已执行数量、状态
                oCn.RunProc("exec h_p_IFK3_ToERP_POStockInBill_UpdateOrderStock " + omodel.HInterID.ToString());

                // Success text is set before Commit and is replaced by the error message if Commit
                // fails.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (System.Exception e)
            {
                // Rollback undoes the header insert, the order write-back and the interface and
                // stock steps before the exception is rethrown.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Asks h_p_Kf_ICStockBill_CheckKF about a bill, passing the bill key and iType. The first
        /// column of the first row decides the result and the second column is the message.
        /// </summary>
        public bool CheckKF(long lngBillKey, int iType, ref string sReturn)
        {
            try
            {
                // The empty DataSet is replaced at once by the procedure result. "gy_czygl" is
                // only the name given to the returned table.
                DataSet oDataSet = new DataSet();

                oDataSet = oCn.RunProcReturn("exec  h_p_Kf_ICStockBill_CheckKF  " + lngBillKey.ToString() + ","+iType.ToString(), "gy_czygl"); //检查是否有库存不足

                // A null result or an empty first table returns false and leaves sReturn
                // unchanged, so the caller gets no explanation in that case.
                if (oDataSet == null || oDataSet.Tables[0].Rows.Count == 0)
                {
                    return false;

                }

                // Only the exact value "N" means failure. Any other value, including an empty
                // string, counts as a pass.
                if (ClsPub.isStrNull(oDataSet.Tables[0].Rows[0][0]) == "N")
                {
                    sReturn = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0][1]);
                    return false;
                }
                else
                {
                    // On a pass, sReturn still receives the procedure's second column, which may
                    // be empty.
                    sReturn = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0][1]);
                    return true;
                }
            }
            catch (System.Exception e)
            {
                // The error text is stored in sReturn before the exception is rethrown to the
                // caller.
                sReturn = e.Message;
                throw e;
            }

        }
    }
}

/*
 * Handles production report bills: it loads a bill's header and entry rows, creates bills from PDA
 * input inside database transactions, and keeps barcode quantities in Gy_BarCodeBill in step with
 * reported quantities. ShowBill fills the shared fields omodel and DetailColl. AddBillMul_PDA
 * reads omodel, so the caller must populate it before calling. DeleteRelation undoes the barcode
 * changes that a saved bill made. Every query is built by string concatenation through the
 * inherited oCn connection, and SqlStr escapes the quoted string values.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using System.Collections.Generic;


namespace DAL
{
    /// <summary>
    /// 生产汇报单
    /// </summary>
    public class ClsSc_ICMOReportBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that ShowBill fills and AddBillMul_PDA reads. The instance is reused across
        /// calls, so values from an earlier load stay until they are overwritten.
        /// </summary>
        public Model.ClsSc_ICMOReportBillMain omodel = new Model.ClsSc_ICMOReportBillMain();
        public Model.ClsSc_ICMOReportBillSub oSub = new Model.ClsSc_ICMOReportBillSub();
        /// <summary>
        /// Entry rows of the loaded bill in HEntryID order. ShowBill clears and refills the list
        /// whenever the header lookup succeeds.
        /// </summary>
        public List<Model.ClsSc_ICMOReportBillSub> DetailColl = new List<Model.ClsSc_ICMOReportBillSub>();

        /// <summary>
        /// Sets the inherited table keys, report title and bill type code. Both BillType and
        /// HBillSubType are "3711", and BillType is the code passed to the bill ID and bill number
        /// generators below.
        /// </summary>
        public ClsSc_ICMOReportBill()
        {
            MvarItemKeySub = "Sc_ICMOReportBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ICMOReportBillMain";
            MvarReportTitle = "生产汇报单";
            BillType = "3711";
            HBillSubType = "3711";
        }
        ~ClsSc_ICMOReportBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Loads bill lngBillKey: the header row goes into omodel, then the entry rows go into
        /// DetailColl. When no header exists it returns false with a message and leaves omodel and
        /// DetailColl as they were. On an exception it puts the message in sReturn and also
        /// rethrows, so callers get both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods1 = oCn.RunProcReturn("Select * from Sc_ICMOReportBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ICMOReportBillMain");
                if (ods1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and boolean columns go through the ClsPub is* helpers. Plain text
                // columns use ToString().Trim().
                omodel.HInterID = ClsPub.isLong(ods1.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ods1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ods1.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods1.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods1.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods1.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods1.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods1.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods1.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods1.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ods1.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods1.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods1.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods1.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods1.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods1.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods1.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods1.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods1.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods1.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods1.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods1.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(ods1.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(ods1.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HEmpID = ClsPub.isLong(ods1.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(ods1.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HGroupID = ClsPub.isLong(ods1.Tables[0].Rows[0]["HGroupID"]);
                omodel.HCheckType = (ClsPub.isStrNull(ods1.Tables[0].Rows[0]["HCheckType"]));
                // Entry rows are queried only after the header was found. An empty result leaves
                // DetailColl empty while ShowBill still returns true.
                DataSet ods = oCn.RunProcReturn("Select * from Sc_ICMOReportBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ICMOReportBillSub");
                // Clearing first keeps rows from a previously shown bill out of this one.
                DetailColl.Clear();
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ICMOReportBillSub oentry = new Model.ClsSc_ICMOReportBillSub();
                    oentry.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);
                    oentry.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);
                    oentry.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);
                    oentry.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);
                    oentry.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oentry.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oentry.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);
                    oentry.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);
                    oentry.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCloseMan"]);
                    oentry.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);
                    oentry.HEntryCloseDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oentry.HRemark = ods.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oentry.HWorkerID = ClsPub.isLong(ods.Tables[0].Rows[i]["HWorkerID"]);
                    oentry.HWorkerNumber = ods.Tables[0].Rows[i]["HWorkerNumber"].ToString().Trim();
                    oentry.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceID"]);
                    oentry.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HMaterID"]);
                    oentry.HMaterNumber = ods.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    oentry.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[i]["HUnitID"]);
                    oentry.HUnitNumber = ods.Tables[0].Rows[i]["HUnitNumber"].ToString().Trim();
                    oentry.HTimes = ClsPub.isSingle(ods.Tables[0].Rows[i]["HTimes"]);
                    oentry.HQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty"]);
                    oentry.HQtyMust = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQtyMust"]);
                    oentry.HBadCount = ClsPub.isDoule(ods.Tables[0].Rows[i]["HBadCount"]);
                    oentry.HWasterQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HWasterQty"]);
                    oentry.HSeOrderInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oentry.HSeOrderEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oentry.HSeOrderBillNo = ods.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    oentry.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HICMOInterID"]);
                    oentry.HICMOBillNo = ods.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    oentry.HBarCode = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HBarCode"]);
                    DetailColl.Add(oentry);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }

        /// <summary>
        /// Returns the single newest row (highest hmainid) in h_v_IF_ICMOReportBillList for the
        /// given HICMOInterID. sWhere is inserted as raw SQL directly between the ID and "order
        /// by", with no spaces added around it.
        /// </summary>
        public DataSet GetInfoByHICMOInterID_chanliang(long HSourceInterID, string sWhere)
        {
            try
            {

                DataSet ods = oCn.RunProcReturn("Select top 1 * from h_v_IF_ICMOReportBillList Where HICMOInterID=" + HSourceInterID.ToString() + sWhere + "order by hmainid desc", "h_v_IF_ICMOReportBillList", ref ClsPub.sExeReturnInfo);
                // No match gives null rather than an empty DataSet, so callers must check for
                // null.
                if (ods.Tables[0].Rows.Count == 0) return null;
                return ods;
            }
            catch (Exception err)
            {
                throw err;
            }
        }



        /// <summary>
        /// Saves the bill described by omodel in one transaction. HInterID, HBillNo, HMaker, HYear,
        /// HPeriod and the other header fields must already be set. The procedure creates entry
        /// rows from source HSource, the header is inserted with getdate() as HDate and HMakeDate,
        /// barcodes may be updated, and a check procedure can then veto the whole save.
        /// </summary>
        public bool AddBillMul_PDA(long HSource, ref string sReturn)
        {
            try
            {

                oCn.BeginTran();

                // Entries are inserted before the header. Both happen inside the same transaction,
                // so any later rollback discards both.
                oCn.RunProc("EXEC h_p_Sc_ICMOReportBillSub_Insert " + omodel.HInterID.ToString() + "," + HSource.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");
                oCn.RunProc("Insert Into Sc_ICMOReportBillMain " +
                    "  (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMaker,HMakeDate,HYear,HPeriod," +
                    "   HRemark,HEmpID,HGroupID,HDeptID,HCheckType,HWorkShift) " +
                    "  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "',getdate(),'" + SqlStr(omodel.HMaker) + "',getdate()," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "'," +
                    omodel.HEmpID.ToString() + "," + omodel.HGroupID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HCheckType) + "','" + SqlStr(omodel.HWorkShift) + "') "
                    );

                // Only a "合格" check type adds to barcode quantities. Any other check type leaves
                // Gy_BarCodeBill untouched here.
                if (omodel.HCheckType == "合格")
                {
                    // Sums this bill's entry HQty per barcode. When HReadyQty is 0 the barcode's
                    // HQty becomes the sum, otherwise the sum is added; either way HReadyQty
                    // becomes the sum. Example: sum 30 with HReadyQty 0 gives HQty 30; HQty 50
                    // with HReadyQty 20 gives HQty 80 and HReadyQty 30.
                    oCn.RunProc(@"update b set b.hbarcodestatus='汇报',b.HQty = case when HReadyQty=0 then a.HQty
 else  a.HQty+b.HQty end ,HReadyQty = a.HQty 
  from (select HInterID,HBarCode,SUM(HQty) HQty from Sc_ICMOReportBillSub Group by HInterID,HBarCode)as a inner join Gy_BarCodeBill b on a.HBarCode=b.HBarCode Where a.HInterID=" + omodel.HInterID.ToString() + " ");
                }

                // Runs after the inserts and updates, so the check sees this bill's rows inside
                // the still-open transaction.
                DataSet ods = oCn.RunProcReturn(@"EXEC h_p_Sc_ICMOReportBill_Check  " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HMaker) + "'", "h_p_Sc_ICMOReportBill_Check");

                if (ods == null)
                {
                    sReturn = "判断条码汇报数量出错！";
                    oCn.RollBack();
                    return false;
                }

                // An empty check result counts as a pass.
                if (ods.Tables[0].Rows.Count == 0)
                {
                }
                else
                {
                    // A first-column value of 2 or more rejects the save, and column 1 holds the
                    // message returned to the caller. Smaller values pass.
                    if (ClsPub.isLong(ods.Tables[0].Rows[0][0]) >= 2)
                    {
                        sReturn = ClsPub.isStrNull(ods.Tables[0].Rows[0][1]);
                        oCn.RollBack();
                        return false;
                    }
                }
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Rolls back before rethrowing so the transaction opened above does not stay open.
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// Generates the next bill number for BillType. Status text from the call goes into the
        /// shared ClsPub.sExeReturnInfo.
        /// </summary>
        public string GetNewBillNo()
        {
            return ClsPub.CreateBillCode(BillType, ref ClsPub.sExeReturnInfo, true);
        }

        /// <summary>
        /// Runs h_p_Sc_CheckICMOReportBill for the key (a string here) and returns every table it
        /// produced. If the first table has rows, a nonzero first column in the second table's
        /// first row puts that row's second column into sReturn, but the DataSet is returned in
        /// every case. On an exception it returns null with the message in sReturn.
        /// </summary>
        public DataSet GetInfo(string lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = oCn.RunProcReturn("exec h_p_Sc_CheckICMOReportBill '" + SqlStr(lngBillKey) + "'", "h_p_Sc_CheckICMOReportBill");
                // With no rows in the first table, the second table is not read and sReturn is
                // left unchanged.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    return ods;
                }

                if (ClsPub.isInt(ods.Tables[1].Rows[0][0]) != 0)
                {
                    sReturn = ods.Tables[1].Rows[0][1].ToString();
                    return ods;
                }

                return ods;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return null;
            }
        }


        /// <summary>
        /// Splits one barcode's report into two new bills in a single transaction: the first with
        /// quantity sHQty as "合格", the second with sHQty1 as "不合格". Each bill is created by
        /// h_p_Sc_CaiICMOReportBill. Afterwards the source bill HSoureInterID is marked deleted and
        /// the barcode is credited with sHQty only.
        /// </summary>
        public bool AddBill_Cai_PDA(long HSoureInterID, string sHBarCode, long sHQty, long sHQty1, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Pass i = 0 handles the qualified quantity and pass i = 1 the unqualified one.
                for (int i = 0; i < 2; i++)
                {
                    long sHQty2 = 0;
                    string Status = "";
                    if (i == 0)
                    {
                        sHQty2 = sHQty;
                        Status = "合格";
                    }
                    else
                    {
                        sHQty2 = sHQty1;
                        Status = "不合格";
                    }

                    long HInterID = 0;
                    string HBillNo = "";
                    // A new ID and bill number are requested on each pass, so each of the two
                    // bills gets its own.
                    HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                    HBillNo = ClsPub.CreateBillCode(BillType, ref ClsPub.sExeReturnInfo, true);
                    DataSet ods = oCn.RunProcReturn("exec h_p_Sc_CaiICMOReportBill '" + SqlStr(sHBarCode) + "'," + HInterID.ToString() + "," + sHQty2.ToString() + ", '" + Status + "','" + SqlStr(HBillNo) + "'," + HSoureInterID.ToString(), "h_p_Sc_CaiICMOReportBill");
                    // These steps run once, after both bills are created, because they are limited
                    // to the last pass.
                    if (i == 1)
                    {
                        // Sets HDeleteMan and HDeleteDate on the source header only when it has at
                        // least one entry row, because of the inner join. The rows themselves are
                        // kept.
                        oCn.RunProc(" UpDate a  set   a.HDeleteMan='admin'   ,a.HDeleteDate=getdate()   from Sc_ICMOReportBillMain a inner join Sc_ICMOReportBillSub b on a.HInterID=b.HInterID  where a.HInterID = " + HSoureInterID.ToString());
                        // Same rule as the "合格" update in AddBillMul_PDA, but with sHQty directly.
                        // With HReadyQty 0 the barcode's HQty becomes sHQty, otherwise sHQty is
                        // added, and HReadyQty becomes sHQty. sHQty1 never reaches the barcode.
                        oCn.RunProc("update Gy_BarCodeBill set hbarcodestatus='汇报',HQty =case when HReadyQty=0 then  "+sHQty.ToString()+" else HQty + "+sHQty.ToString()+" end ,HReadyQty=    "+sHQty.ToString()+" where HBarCode = '" + SqlStr(sHBarCode) + "'");
                    }

                }
                oCn.Commit();
                sReturn = "新增单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// Same lookup as GetInfoByHICMOInterID_chanliang, but on h_v_Sc_ICMOReportBillList
        /// filtered by 源单主内码. sWhere is placed the same way, and null is returned when nothing
        /// matches.
        /// </summary>
        public DataSet GetInfoByHICMOInterID(long HSourceInterID, string sWhere)
        {
            try
            {

                DataSet ods = oCn.RunProcReturn("Select top 1 * from h_v_Sc_ICMOReportBillList Where 源单主内码=" + HSourceInterID.ToString() + sWhere + "order by hmainid desc", "h_v_Sc_ICMOReportBillList", ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0) return null;
                return ods;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Reverses a bill's barcode quantities using per-barcode sums of its entry HQty. If HQty
        /// minus the sum stays positive, the status stays "汇报", HQty drops by the sum and HReadyQty
        /// becomes the sum. Otherwise the status becomes empty, HQty resets to HinitQty and
        /// HReadyQty to 0. Example: HQty 80 with sum 30 leaves 50; HQty 30 with sum 30 resets to
        /// HinitQty. It starts no transaction of its own.
        /// </summary>
        public void DeleteRelation(long lngBillKey)
        {
            oCn.RunProc(@"update b set b.HBarCodeStatus = case when b.HQty - a.HQty > 0 then '汇报' else '' end ,b.HQty = case when b.HQty - a.HQty > 0 then b.HQty-a.HQty else b.HinitQty end ,b.HReadyQty =  case when b.HQty - a.HQty  > 0 then a.HQty else 0 end 
 from (select HInterID,HBarCode,SUM(HQty) HQty from Sc_ICMOReportBillSub Group by HInterID,HBarCode)as a inner join Gy_BarCodeBill b on a.HBarCode=b.HBarCode Where a.HInterID=" + lngBillKey.ToString());
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b. Null becomes an empty string. Numeric values in the queries are
        /// concatenated via ToString without this step.
        /// </summary>
        private static string SqlStr(object sValue)
        {
            if (sValue == null) return "";
            return sValue.ToString().Replace("'", "''");
        }

    }
}

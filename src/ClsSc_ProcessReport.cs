/*
 * Loads, checks and links process report bills, a bill type built on ClsXt_BaseBill with one main
 * row in Sc_ProcessReportMain and entry rows in Sc_ProcessReportSub. ShowBill copies the main row
 * into omodel and rebuilds DetailColl from the entries. DeleteRelation and AddNewRelation then
 * read omodel.HMainSourceBillType to choose which stored procedure updates the upstream bills, so
 * they rely on omodel having been loaded for the same bill first. CheckBill stamps the checker on
 * the main row and returns a comma-joined list of new bill codes, one per entry. CheckStatus asks
 * a stored procedure whether a report may still be changed.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsSc_ProcessReport : ClsXt_BaseBill 
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill; its HMainSourceBillType decides the
        /// branch taken in DeleteRelation and AddNewRelation.
        /// </summary>
        public ClsSc_ProcessReportMain omodel = new ClsSc_ProcessReportMain();
        /// <summary>
        /// Entry rows of the loaded bill in HEntryID order; ShowBill clears and refills it each
        /// time the main row is found.
        /// </summary>
        public List<ClsSc_ProcessReportSub> DetailColl = new List<ClsSc_ProcessReportSub>();

        /// <summary>
        /// Registers what the base class works with: Sc_ProcessReportMain as the main key, which
        /// CheckBill also uses as the table name in its update; Sc_ProcessReportSub as the only
        /// detail key, with the other three detail keys left empty; the report title; and bill type
        /// 3714.
        /// </summary>
        public ClsSc_ProcessReport()
        {
            //明细表关键字
            this.MvarItemKeySub = "Sc_ProcessReportSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            //主表关键字
            this.MvarItemKey = "Sc_ProcessReportMain";
            this.MvarReportTitle = "工序汇报单";
            this.BillType = "3714";

        }

        /// <summary>
        /// The finalizer only drops the reference to the entry list.
        /// </summary>
        ~ClsSc_ProcessReport()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示没有入WIP的汇报单
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            // Returns false with "单据未找到！" when no main row has HInterID equal to lngBillKey, and
            // in that case omodel and DetailColl keep whatever they held before. On success each
            // listed main column is converted through a ClsPub helper into omodel, and then the
            // entries are reloaded. Any exception puts its message in sReturn and is rethrown, so
            // the caller gets both.
            try
            {
                //显示主表
                DataSet ds1 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcessReportMain Where HInterID=" + lngBillKey.ToString(),"Sc_ProcessReportMain");
                if (ds1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    //主表赋值
                    this.omodel.HYear = ClsPub.isLong(ds1.Tables[0].Rows[0]["HYear"]);
                    this.omodel.HPeriod = ClsPub.isLong(ds1.Tables[0].Rows[0]["HPeriod"]);
                    this.omodel.HBillType = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HBillType"]);
                    this.omodel.HBillSubType = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HBillSubType"]);
                    this.omodel.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HInterID"]);
                    // Only HDate is converted with isDate; HBackDate, HCheckDate, HMakeDate,
                    // HUpDateDate, HCloseDate and HDeleteDate below are kept as strings through
                    // isStrNull.
                    this.omodel.HDate = ClsPub.isDate(ds1.Tables[0].Rows[0]["HDate"]);
                    this.omodel.HBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HBillNo"]);
                    this.omodel.HBillStatus = ClsPub.isInt(ds1.Tables[0].Rows[0]["HBillStatus"]);
                    this.omodel.HCheckItemNowID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HCheckItemNowID"]);
                    this.omodel.HCheckItemNextID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HCheckItemNextID"]);
                    this.omodel.HICMOInterID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HICMOInterID"]);
                    this.omodel.HICMOBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HICMOBillNo"]);
                    this.omodel.HSupID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HSupID"]);
                    this.omodel.HDeptID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HDeptID"]);
                    this.omodel.HDeptNumber = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HDeptNumber"]);
                    this.omodel.HGroupID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HGroupID"]);
                    this.omodel.HGroupNumber = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HGroupNumber"]);
                    this.omodel.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HMaterID"]);
                    this.omodel.HMaterNumber = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HMaterNumber"]);
                    this.omodel.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[0]["HUnitID"]);
                    this.omodel.HUnitNumber = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HUnitNumber"]);
                    this.omodel.HPlanQty = ClsPub.isDoule(ds1.Tables[0].Rows[0]["HPlanQty"]);
                    this.omodel.HInStockQty = ClsPub.isDoule(ds1.Tables[0].Rows[0]["HInStockQty"]);
                    this.omodel.HSumTimes =ClsPub.isSingle(ds1.Tables[0].Rows[0]["HSumTimes"]);
                    this.omodel.HExplanation = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HExplanation"]);
                    this.omodel.HRemark = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HRemark"]);
                    this.omodel.HInnerBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HInnerBillNo"]);
                    this.omodel.HMarker = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HMarker"]);
                    this.omodel.HBacker = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HBacker"]);
                    this.omodel.HBackDate = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HBackDate"]);
                    this.omodel.HChecker = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HChecker"]);
                    this.omodel.HCheckDate = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HCheckDate"]);
                    this.omodel.HMaker = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HMaker"]);
                    this.omodel.HMakeDate = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HMakeDate"]);
                    this.omodel.HUpDater = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HUpDater"]);
                    this.omodel.HUpDateDate = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HUpDateDate"]);
                    this.omodel.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HCloseMan"]);
                    this.omodel.HCloseDate = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HCloseDate"]);
                    this.omodel.HCloseType =ClsPub.isBool(ds1.Tables[0].Rows[0]["HCloseType"]);
                    this.omodel.HDeleteMan = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HDeleteMan"]);
                    this.omodel.HDeleteDate = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HDeleteDate"]);
                    // This is the value the relation methods compare against "工序计划单", so it has to
                    // be loaded here before either of them runs.
                    this.omodel.HMainSourceBillType = ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HMainSourceBillType"]);
                 
                }

                //显示分录
                DataSet ds2 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcessReportSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessReportSub");
                // The list is cleared only after the main row has been found. If the bill has no
                // entry rows, DetailColl ends up empty and the method still reports success.
                this.DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    // Each row gets a new ClsSc_ProcessReportSub, so the list holds one object per
                    // row in the query's HEntryID order.
                    ClsSc_ProcessReportSub oDetail = new ClsSc_ProcessReportSub();

                    oDetail.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HMaterNumber = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HMaterNumber"]);
                    oDetail.HProcID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcID"]);
                    oDetail.HProcNumber = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HProcNumber"]);
                    oDetail.HEmpID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEmpID"]);
                    oDetail.HEmpNumber = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HEmpNumber"]);
                    oDetail.HSourceID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceID"]);
                    oDetail.HRelBeginDate =	ClsPub.isDate(ds2.Tables[0].Rows[i]["HRelBeginDate"]);
                    oDetail.HRelEndDate	= ClsPub.isDate(ds2.Tables[0].Rows[i]["HRelEndDate"]);
                    oDetail.HTimes = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HTimes"]);
                    // Quantities such as HQty, HCheckQty and HPrice are read with isDoule, while
                    // most count, money and rate columns here are read with isSingle, so the model
                    // keeps these two precisions apart.
                    oDetail.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    oDetail.HCheckQty =	ClsPub.isDoule(ds2.Tables[0].Rows[i]["HCheckQty"]);
                    oDetail.HBadCount =	ClsPub.isSingle(ds2.Tables[0].Rows[i]["HBadCount"]);
                    oDetail.HWasterQty = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HWasterQty"]);
                    oDetail.HWasterQty2 =ClsPub.isSingle(ds2.Tables[0].Rows[i]["HWasterQty2"]);
                    oDetail.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HOutMoney =	ClsPub.isSingle(ds2.Tables[0].Rows[i]["HOutMoney"]);
                    oDetail.HOutPrice =	ClsPub.isSingle(ds2.Tables[0].Rows[i]["HOutPrice"]);
                    oDetail.HBadPrirce = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HBadPrirce"]);
                    oDetail.HBadMoney =	ClsPub.isSingle(ds2.Tables[0].Rows[i]["HBadMoney"]);
                    oDetail.HWasterPrice = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HWasterPrice"]);
                    oDetail.HWasterMoney = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HWasterMoney"]);
                    oDetail.HQualityRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HQualityRate"]);
                    oDetail.HSecUnitQty1 = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSecUnitQty1"]);
                    oDetail.HSecUnitRate1 = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate1"]);
                    oDetail.HSecUnitQty2 = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSecUnitQty2"]);
                    oDetail.HSecUnitRate2 = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate2"]);
                    oDetail.HUsingQty = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HUsingQty"]);
                    oDetail.HSelfBadCount =	ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSelfBadCount"]);
                    oDetail.HPreBadCount = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HPreBadCount"]);
                    oDetail.HPayMentQty = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HPayMentQty"]);
                    oDetail.HOtherDeduct = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HOtherDeduct"]);
                    oDetail.HRelPay = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HRelPay"]);
                    oDetail.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBatchNo"]);
                    oDetail.HOtherItem1 = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HOtherItem1"]);
                    oDetail.HOtherItem2 = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HOtherItem2"]);
                    oDetail.HOtherItem3 = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HOtherItem3"]);
                    oDetail.HOtherItem4 = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HOtherItem4"]);
                    oDetail.HOtherItem5 = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HOtherItem5"]);
                    oDetail.HPackType =	ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPackType"]);
                    oDetail.HCheckEmpID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HCheckEmpID"]);
                    // The HProcPlan, HICMO, HSeOrder and HSource groups are each copied as an
                    // inner ID, an entry ID where one exists, and a bill number.
                    oDetail.HProcPlanInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcPlanInterID"]);
                    oDetail.HProcPlanEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    oDetail.HProcPlanBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    oDetail.HICMOInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HICMOInterID"]);
                    oDetail.HICMOBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HICMOBillNo"]);
                    oDetail.HSeOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oDetail.HSeOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oDetail.HSeOrderBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HRemark = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HRemark"]);
                    oDetail.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillNo =	ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HSourceBillNo"]);
                    oDetail.HSourceBillType = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HSourceBillType"]);
                    oDetail.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);

                    this.DetailColl.Add(oDetail);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }

        /// <summary>
        /// 审核工序汇报单
        /// 为每条分录生成废品单单号
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public  bool CheckBill(long lngBillKey,ref string sReturn)
        {
            DataSet ds = new DataSet();
            string WasterBillNo="";

            // sReturn starts empty, so a false return for a bill with no entry rows comes back
            // with an empty message.
            sReturn = "";

            try
            {

                // The user name has its single quotes doubled before it goes into the update text,
                // so a name like O'Neil is stored as written. The update sets HChecker and
                // HCheckDate on the main row only after all codes have been generated.
                string UserName = ClsPub.CurUserName;
                string UpDateDate = ClsPub.GetServerDate(-1L);

                // Only the entry rows are read, and only their count decides how many codes are
                // created.
                ds = ((ClsSqlHelper)oCn).RunProcReturn("select * from Sc_ProcessReportSub where HInterID=" + lngBillKey.ToString(), "Sc_ProcessReportSub");
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                // For each entry row a new internal ID and a new bill code of type 3771 are
                // requested, and only the code is kept. Each code is followed by a comma, so two
                // rows that yield codes A and B give "A,B," with a trailing comma.
                for (int j = 0; j <= ds.Tables[0].Rows.Count - 1; j++)
                {
                    // Both calls pass the static ClsPub.sExeReturnInfo by reference as their
                    // message slot, so each call can overwrite what the previous one left there.
                    long inInterID = ClsPub.CreateBillID("3771", ref ClsPub.sExeReturnInfo);
                    string sBillNo = ClsPub.CreateBillCode("3771", ref ClsPub.sExeReturnInfo, true);
                    WasterBillNo = WasterBillNo + sBillNo + ",";
                }

                ((ClsSqlHelper)oCn).RunProc(" Update " + MvarItemKey + " set HChecker='" + (UserName ?? "").Replace("'", "''") + "',HCheckDate='" + UpDateDate + "' Where HInterID=" + lngBillKey.ToString());

                // On success sReturn carries the code list rather than a status message.
                sReturn = WasterBillNo;
                
                return true;
            }
            catch (Exception e)
            {
                // On failure the message is stored and the exception is rethrown, and any codes
                // already generated in the loop are not handed back.
                sReturn = e.Message;
                throw e;
      
            }

        }

       /// <summary>
       /// 忽略对下游的引用检查
       /// </summary>
       /// <param name="sReturn"></param>
       /// <param name="lngBillKey"></param>
      public override void DeleteRelation(ref string sReturn, long lngBillKey)
      {
         // Deleting skips the check of downstream references and leaves the upstream status
         // changes to stored procedures. When the loaded header's HMainSourceBillType is exactly
         // "工序计划单", the process-plan procedure runs; any other value sends the call to the ICMO
         // procedure. For that reason omodel must hold this bill's header before the call.
         try
         {
            //　删除时不需要检查下游
            //上游工单单据状态的变化很复杂，需要在存储过程中进行

            if (((DBUtility.ClsXt_BaseBillMain)this.omodel).HMainSourceBillType == "工序计划单")
            {
               ((ClsSqlHelper)oCn).RunProc("exec h_p_Sc_UpDateProcessPlanRelation_Del " + lngBillKey.ToString());
            }
            else
            {
               ((ClsSqlHelper)oCn).RunProc("exec h_p_Sc_UpDateICMOBillStatusRelation_Del " + lngBillKey.ToString());  
            }

         }
         catch (Exception e)
         {
            // sReturn is never set here, so errors reach the caller only as the rethrown
            // exception.
            throw e;
         }
      
      }

        /// <summary>
        /// 更新上游单据的关联
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
      public override void AddNewRelation(ref string sReturn, long lngBillKey)
      {
         // Mirrors DeleteRelation with the _Add procedures: the exact value "工序计划单" picks the
         // process-plan procedure, and anything else picks the ICMO one.
         try
         {
            if (((DBUtility.ClsXt_BaseBillMain)this.omodel).HMainSourceBillType == "工序计划单")
            {
               ((ClsSqlHelper)oCn).RunProc("exec h_p_Sc_UpDateProcessPlanRelation_Add " + lngBillKey.ToString());
            }
            else
            {
               ((ClsSqlHelper)oCn).RunProc("exec h_p_Sc_UpDateICMOBillStatusRelation_Add " + lngBillKey.ToString());
            }
         }
         catch (Exception e)
         {
            // As in DeleteRelation, failures surface only as the rethrown exception, and sReturn
            // is left unchanged.
            throw e;
         }

      
      }

	/// <summary>
	/// 检查当前报工单是否能被修改
	/// </summary>
	/// <param name="HMainID">报工单HINTERID</param>
	/// <param name="HSubID">同上</param>
	/// <param name="sReturn">提示信息</param>
	/// <returns>判断当前是否可以被修改</returns>
	public bool CheckStatus(long HMainID, long HSubID, ref string sReturn)
		{
			// The stored procedure receives HMainID and then HSubID, and only the first row of its
			// first table is examined.
			DataSet ds = new DataSet();
			ds = ((ClsSqlHelper)oCn).RunProcReturn("exec h_p_Sc_CheckProcessReportStatus " + HMainID.ToString() + "," + HSubID.ToString(), "h_p_Sc_CheckProcessReportStatus");
			// A null or empty result returns false with "未查询到记录！".
			if (ds == null || ds.Tables[0].Rows.Count == 0)
			{
				sReturn = "未查询到记录！";
				return false;
			}else if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) != 99)
			{
				// Any first-column value other than 99 means the report may not be changed, and
				// the second column supplies the message. For example, a returned code of 1 gives
				// false with that column's text in sReturn.
				sReturn = ClsPub.isStrNull(ds.Tables[0].Rows[0][1]);
				return false;
			}else
			{
				// Only code 99 returns true, with "正常".
				sReturn = "正常";
				return true;
			}
		}

    }
}

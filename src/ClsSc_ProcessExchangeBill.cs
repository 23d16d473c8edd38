/*
 * Loads one bill from the database into two public fields that callers read afterwards: the header
 * goes into omodel and the detail rows into DetailColl. Each load overwrites earlier state. Every
 * ShowBill variant reads the header row from Sc_ProcessExchangeBillMain by HInterID, then clears
 * DetailColl and refills it from a source that depends on the variant: the base
 * Sc_ProcessExchangeBillSub table in HprocNo order, the h_v_Sc_ProcessExchangeBillSub_split view
 * when bBack is true, or the h_v_Sc_ProcessExchangeBillSub_CF view. Other members find a header's
 * HInterID from its bill number, ask a stored procedure whether a bill may be deleted, raise the
 * print count inside a transaction, and turn a sequence number into a fixed-width code drawn from
 * a 34-character alphabet. All SQL runs through the inherited oCn connection, cast to
 * ClsSqlHelper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Model;
using Pub_Class;
using DBUtility;
using SQLHelper;
namespace DAL
{
    /// <summary>
    /// Bill class built on ClsXt_BaseBill. The header model and the detail list are public and
    /// long-lived, so whatever a caller reads from them reflects the most recent successful load.
    /// Fields that a given load does not assign keep the values left by an earlier call.
    /// </summary>
    public class ClsSc_ProcessExchangeBill : ClsXt_BaseBill
    {
        //单据主实体
        public ClsSc_ProcessExchangeBillMain omodel = new ClsSc_ProcessExchangeBillMain();
        //单据体集合
        public List<ClsSc_ProcessExchangeBillSub> DetailColl = new List<ClsSc_ProcessExchangeBillSub>();

        private static char[] lNCode = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

        /// <summary>
        /// Fills the inherited configuration fields: the main and first sub table keys, the report
        /// title, and BillType and HBillSubType, both set to the same code. Sub keys 2 to 4 are set
        /// to empty strings.
        /// </summary>
        public ClsSc_ProcessExchangeBill()
        {
            MvarItemKeySub = "Sc_ProcessExchangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcessExchangeBillMain";
            MvarReportTitle = "工序流转卡";
            BillType = "3772";
            HBillSubType = "3772";
        }

        /// <summary>
        /// The finalizer only drops the reference to the detail list; it releases no database
        /// resources.
        /// </summary>
        ~ClsSc_ProcessExchangeBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Finds the HInterID of a header row from its bill number. Only rows with a blank
        /// HDeleteMan are matched. On success only omodel.HInterID is written; every other header
        /// field and DetailColl stay as they were, so a caller that needs the full bill has to call
        /// ShowBill with that id. On failure sReturn carries the message and nothing in omodel
        /// changes.
        /// </summary>
        public bool GetIDByNo(string HLotNo, ref string sReturn)
        {
            // Each single quote in the bill number is doubled before it is placed in the quoted
            // literal, so a value such as AB'1 is sent as 'AB''1' and remains one string. If
            // several undeleted rows share the number, only the first returned row is used.
            DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcessExchangeBillMain Where HBillNo='" + HLotNo.ToString().Replace("'", "''") + "' and HDeleteMan=''  ", "Sc_ProcessExchangeBillMain");
            // An empty result is the only failure this method reports. Exceptions from the query
            // are not caught here and reach the caller.
            if (ods.Tables[0].Rows.Count == 0)
            {
                sReturn = "流转卡无效！";
                return false;
            }
            // The id is read from the first row of the first table.
            omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
            return true;
        }

        /// <summary>
        /// Builds codeNum consecutive four-character codes, beginning at the value lastNum - 1, and
        /// returns only the first one. The result therefore depends only on lastNum as long as
        /// codeNum is at least 1. If codeNum is 0 or less the list stays empty and codeList[0]
        /// throws. Example: lastNum = 36 becomes 35, and 35 = 1*34 + 1 gives "0011".
        /// </summary>
        public string GetCodeByNum(long lastNum, long codeNum)
        {
            // Because of this decrement, the value encoded is one less than the argument. lastNum
            // = 1 encodes 0, which is "0000". lastNum must be at least 1; otherwise i is negative,
            // the remainder below is negative, and the array index throws.
            lastNum--;
            List<string> codeList = new List<string>();
            // Num is the exclusive upper bound, so the loop produces exactly codeNum values,
            // starting at the decremented lastNum.
            long Num = lastNum + codeNum;
            int base36 = lNCode.Length;
            for (long i = lastNum; i < Num; i++)
            {
                // Every code starts as four '0' characters. Positions that the digit loop never
                // reaches stay '0', which gives left zero padding.
                char[] lnCodeArray = { '0', '0', '0', '0' };
                long x = i;
                // Fills the array from its rightmost position leftward, one base-34 digit per
                // position, least significant digit first.
                for (int j = lnCodeArray.Length - 1; j >= 0; j--)
                {
                    // The remainder is the current lowest digit and also the index into lNCode.
                    // For example, 35 % 34 = 1 selects '1'.
                    long key = x % base36;
                    //具体字符的赋值
                    lnCodeArray[j] = lNCode[key];
                    //再次计算十进制值，以确定下一位
                    x = (int)(x / base36);
                    // Stops as soon as nothing is left to encode, so the remaining left positions
                    // keep their '0' padding. A value of 34^4 = 1,336,336 or more fills all four
                    // positions before x reaches 0; the loop then ends with the higher digits
                    // unwritten, and only the lowest four digits appear in the code.
                    if (x == 0)
                    {
                        break;
                    }
                }
                // Each array becomes a new string, and the strings are collected in ascending
                // value order.
                codeList.Add(new string(lnCodeArray));
            }

            // Only the first generated code is returned; the rest of the list is discarded.
            return codeList[0];
        }

        /// <summary>
        /// Same base-34 encoding as GetCodeByNum, with two differences: there is no decrement, so
        /// lastNum itself is encoded, and the width is codeLength instead of four. Example: lastNum
        /// = 35 with codeLength 3 gives "011". With codeLength 0 the array is empty, the digit loop
        /// never runs, and an empty string is returned. codeNum must be at least 1 for codeList[0]
        /// to exist, and lastNum must not be negative for the index to stay in range.
        /// </summary>
        public string GetNewCodeByNum(long lastNum, long codeNum, long codeLength)
        {
            List<string> codeList = new List<string>();
            long Num = lastNum + codeNum;
            int base36 = lNCode.Length;
            for (long i = lastNum; i < Num; i++)
            {
                // A new array of codeLength '0' characters is created for every value, so leftover
                // digits from the previous value never carry over.
                char[] lnCodeArray = GetNewCodeArray(codeLength);
                long x = i;
                // Digits are written from the right as in GetCodeByNum. Digits beyond codeLength
                // positions are dropped; for example, 34^3 = 39,304 with width 3 keeps only its
                // lowest three digits.
                for (int j = lnCodeArray.Length - 1; j >= 0; j--)
                {
                    long key = x % base36;
                    //具体字符的赋值
                    lnCodeArray[j] = lNCode[key];
                    //再次计算十进制值，以确定下一位
                    x = (int)(x / base36);
                    // Leaving the loop early keeps the '0' padding on the left of short values.
                    if (x == 0)
                    {
                        break;
                    }
                }

                codeList.Add(new string(lnCodeArray));
            }

            // Only the code for lastNum is returned.
            return codeList[0];
        }

        /// <summary>
        /// Creates a char array of the requested length in which every element is '0'; it is the
        /// zero-padded starting buffer for GetNewCodeByNum. A negative length throws when the array
        /// is created.
        /// </summary>
        private char[] GetNewCodeArray(long codeLength)
        {
            char[] codeArray = new char[codeLength];

            // Every slot is set explicitly because a new char array starts filled with '\0', not
            // '0'.
            for (long i = 0; i < codeLength; i++)
            {
                codeArray[i] = '0';
            }
            return codeArray;
        }

        /// <summary>
        /// Inherited entry point for loading a bill. It fills omodel from the header row and
        /// DetailColl from the base detail table. It returns false, with DetailColl untouched, when
        /// no header matches. Any exception is reported in sReturn and then rethrown, so the caller
        /// gets an exception rather than false.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long converted to text, so the WHERE clause compares against a
                // numeric literal.
                DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcessExchangeBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessExchangeBillMain");
                // The not-found check happens before any field of omodel is written, so a missing
                // bill leaves the previous header intact.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and boolean columns go through the ClsPub converters. Text columns
                // use ToString().Trim(), which turns a DBNull into an empty string and removes
                // padding.
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate and the plan dates go through isDate, while the audit dates further down
                // (HMakeDate, HCheckDate and the others) are kept as trimmed strings.
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // HBillStatus is read as an int, while the year, period and check-flow ids use
                // isLong.
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // This overload does not read HPrevMainSourceInterID or the HMainSource fields.
                // After this call they keep whatever the three-argument overload last stored, so
                // code that needs them must load the bill through that overload.
                omodel.HWWOrderInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWWOrderInterID"]);
                omodel.HWWOrderEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWWOrderEntryID"]);
                omodel.HWWOrderBillNo = ods.Tables[0].Rows[0]["HWWOrderBillNo"].ToString().Trim();
                omodel.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ods.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HBatchNo = ods.Tables[0].Rows[0]["HBatchNo"].ToString().Trim();
                omodel.HMaterID2 = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID2"]);
                omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ods.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ods.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                // HPlanQty and HQty are read with the converter named isDoule, the same one used
                // for the relation quantities in the detail rows.
                omodel.HPlanQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HQty"]);
                omodel.HPlanBeginDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ods.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ods.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // HSupID in the header is read as a long, while the detail rows read their HSupID
                // with isInt.
                omodel.HSupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"]);
                omodel.HWorkShopID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWorkShopID"]);
                omodel.HWorkTypeNum = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HWorkTypeNum"]);
                omodel.HworkYypeName = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HworkYypeName"]);
                omodel.HMainMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainMaterID"]);
                omodel.HKeyMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HKeyMaterID"]);
                omodel.HOrderProcNO = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HOrderProcNO"]);
                omodel.HMateOutBatchNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMateOutBatchNo"]);
                // HBLFlag is the only boolean header field read here; like the other fields it
                // depends on the column being present in the result, and a missing column makes
                // the indexer throw.
                omodel.HBLFlag = ClsPub.isBool(ods.Tables[0].Rows[0]["HBLFlag"]);
                omodel.HEquipMentID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEquipMentID"]);
                omodel.HProjectNum = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HProjectNum"]);

                // Detail rows come back in HprocNo order, so DetailColl lists the steps in
                // process-number order.
                DataSet ods2 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcessExchangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HprocNo ", "Sc_ProcessExchangeBillSub");
                // The list is cleared only after the header has been found. Repeated loads replace
                // the rows instead of adding to them.
                DetailColl.Clear();
                for (int i = 0; i < ods2.Tables[0].Rows.Count; i++)
                {
                    // A new detail object is created for each row, so no detail entry is shared
                    // between loads.
                    ClsSc_ProcessExchangeBillSub sMod = new ClsSc_ProcessExchangeBillSub();
                    sMod.HInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HInterID"]);
                    sMod.HBillNo_bak = ods2.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    sMod.HEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HEntryID"]);
                    sMod.HSourceInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceInterID"]);
                    sMod.HSourceEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceEntryID"]);
                    sMod.HSourceBillType = ods2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    sMod.HSourceBillNo = ods2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    sMod.HRelationQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty"]);
                    sMod.HRelationMoney = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationMoney"]);
                    sMod.HRelationQty_In = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_In"]);
                    sMod.HRelationQty_Out = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_Out"]);
                    sMod.HRelationQty_WWOrder = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_WWOrder"]);
                    sMod.HRelationQty_Bad = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_Bad"]);
                    sMod.HCloseMan = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HCloseMan"]);
                    // HCloseType is read as a boolean, and HEntryCloseDate as a date.
                    sMod.HCloseType = ClsPub.isBool(ods2.Tables[0].Rows[i]["HCloseType"]);
                    sMod.HEntryCloseDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    sMod.HRemark = ods2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // HProcNo is the column used for sorting in the query above.
                    sMod.HProcNo = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcNo"]);
                    sMod.HProcID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcID"]);
                    sMod.HProcNumber = ods2.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    sMod.HWorkRemark = ods2.Tables[0].Rows[i]["HWorkRemark"].ToString().Trim();
                    sMod.HCenterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HCenterID"]);
                    sMod.HDeptID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HDeptID"]);
                    sMod.HDeptNumber = ods2.Tables[0].Rows[i]["HDeptNumber"].ToString().Trim();
                    sMod.HGroupID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HGroupID"]);
                    sMod.HGroupNumber = ods2.Tables[0].Rows[i]["HGroupNumber"].ToString().Trim();
                    sMod.HWorkerID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWorkerID"]);
                    sMod.HWorkerNumber = ods2.Tables[0].Rows[i]["HWorkerNumber"].ToString().Trim();
                    sMod.HSourceID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceID"]);
                    sMod.HQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HQty"]);
                    sMod.HTimeUnit = ods2.Tables[0].Rows[i]["HTimeUnit"].ToString().Trim();
                    // Work-time and day-count columns from here to HOutMoney are read as single
                    // precision through isSingle; quantities and relation totals use isDoule.
                    sMod.HPlanWorkTimes = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    sMod.HPlanBeginDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HPlanBeginDate"]);
                    sMod.HPlanEndDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HPlanEndDate"]);
                    sMod.HRelBeginDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HRelBeginDate"]);
                    sMod.HRelEndDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HRelEndDate"]);
                    sMod.HReadyTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HReadyTime"]);
                    sMod.HQueueTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HQueueTime"]);
                    sMod.HMoveTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HMoveTime"]);
                    sMod.HBeginDayQty = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HBeginDayQty"]);
                    sMod.HBeginFixQty = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HBeginFixQty"]);
                    sMod.HFixWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HFixWorkDays"]);
                    sMod.HTrunWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HTrunWorkDays"]);
                    sMod.HReadyTimes = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HReadyTimes"]);
                    sMod.HMyWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HMyWorkDays"]);
                    sMod.HOutPrice = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HOutPrice"]);
                    sMod.HOutMoney = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HOutMoney"]);
                    // HLastProc, HFstProc and HKeyProc are kept as trimmed text, not converted to
                    // booleans.
                    sMod.HLastProc = ods2.Tables[0].Rows[i]["HLastProc"].ToString().Trim();
                    sMod.HFstProc = ods2.Tables[0].Rows[i]["HFstProc"].ToString().Trim();
                    sMod.HKeyProc = ods2.Tables[0].Rows[i]["HKeyProc"].ToString().Trim();
                    sMod.HICMOInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HICMOInterID"]);
                    sMod.HICMOBillNo = ods2.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    sMod.HWWOrderInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWWOrderInterID"]);
                    sMod.HWWOrderEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    sMod.HWWOrderBillNo = ods2.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    // HReportQty is read straight from the table. HLeftQty is not assigned in this
                    // overload.
                    sMod.HReportQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HReportQty"]);
                    sMod.HPassRate = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HPassRate"]);
                    sMod.HSupID = ClsPub.isInt(ods2.Tables[0].Rows[i]["HSupID"]);
                    sMod.HSupFlag = ClsPub.isBool(ods2.Tables[0].Rows[i]["HSupFlag"]);
                    sMod.HKeyProc = ods2.Tables[0].Rows[i]["HKeyProc"].ToString().Trim();
                    sMod.HICMOEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HICMOEntryID"]);
                    // HBackProc is read as a boolean, and HOverRate and HMaxQty as doubles.
                    sMod.HBackProc = ClsPub.isBool(ods2.Tables[0].Rows[i]["HBackProc"]);
                    sMod.HOverRate = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HOverRate"]);
                    sMod.HMaxQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HMaxQty"]);
                    sMod.HTechnologyParameter = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HTechnologyParameter"]);
                    sMod.HPicNum = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HPicNum"]);
                    sMod.HProcCheckNote = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HProcCheckNote"]);
                    // Rows are added in query order, which is the HprocNo order.
                    DetailColl.Add(sMod);
                }
                // The success message is set only after every row has been mapped.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before rethrowing, so a caller that catches the exception
                // can still read sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Asks the stored procedure h_p_Mes_ProcExchDeleteCtrl whether the bill may be deleted.
        /// True means allowed. False means blocked or the check could not run, and in both cases
        /// sReturn explains why. Unlike the ShowBill methods, exceptions are caught and turned into
        /// false, so this method does not throw from its own code.
        /// </summary>
        public bool Fun_AllowDeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The procedure is called with the bill key as its only argument, and its first
                // result set is expected to contain HBack and HBackRemark columns.
                DataSet oDs = ((ClsSqlHelper)oCn).RunProcReturn("exec h_p_Mes_ProcExchDeleteCtrl " + lngBillKey.ToString(), "h_p_Mes_ProcExchDeleteCtrl");
                // A null DataSet or an empty first table both count as failure. The null test
                // comes first, so the Tables access is skipped when oDs is null.
                if ((oDs == null) || (oDs.Tables[0].Rows.Count == 0))
                {
                    sReturn = "判断关联数量失败,260行!  ";
                    return false;
                }
                // Any nonzero HBack blocks deletion, whatever its sign. The procedure's own
                // HBackRemark text becomes the message shown to the user.
                if (ClsPub.isLong(oDs.Tables[0].Rows[0]["HBack"]) != 0)
                {
                    sReturn = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBackRemark"]).ToString();
                    return false;
                }
                // Allowed only when the first row's HBack converts to 0.
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is appended to the fixed prefix, so the caller sees both.
                sReturn = "判断关联数量失败,272行," + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Loads a bill in the same way as the two-argument ShowBill, and also reads
        /// HPrevMainSourceInterID and the HMainSource fields. bBack selects the detail source. When
        /// it is true, rows come from the split view and HReportQty and HLeftQty are taken from
        /// that view's HReportQty2 and HLeftQty columns. When it is false, rows come from the base
        /// table in HprocNo order and HLeftQty is set to 0.
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn, Boolean bBack)
        {
            try
            {
                // The header query is identical to the one in the two-argument overload; only the
                // mapped fields differ.
                DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcessExchangeBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessExchangeBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HWWOrderInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWWOrderInterID"]);
                omodel.HWWOrderEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWWOrderEntryID"]);
                omodel.HWWOrderBillNo = ods.Tables[0].Rows[0]["HWWOrderBillNo"].ToString().Trim();
                omodel.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ods.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HBatchNo = ods.Tables[0].Rows[0]["HBatchNo"].ToString().Trim();
                omodel.HMaterID2 = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID2"]);
                omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ods.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ods.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                omodel.HPlanQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HQty"]);
                omodel.HPlanBeginDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ods.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ods.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"]);
                omodel.HWorkShopID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWorkShopID"]);
                omodel.HWorkTypeNum = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HWorkTypeNum"]);
                omodel.HworkYypeName = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HworkYypeName"]);
                omodel.HMainMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainMaterID"]);
                omodel.HKeyMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HKeyMaterID"]);
                // These six source fields are read only in this overload.
                omodel.HPrevMainSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HPrevMainSourceInterID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMainSourceBillNo"]);
                omodel.HMainSourceBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HOrderProcNO = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HOrderProcNO"]);
                omodel.HMateOutBatchNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMateOutBatchNo"]);
                omodel.HBLFlag = ClsPub.isBool(ods.Tables[0].Rows[0]["HBLFlag"]);
                omodel.HEquipMentID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEquipMentID"]);
                omodel.HProjectNum = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HProjectNum"]);

                DataSet ods2;

                // When bBack is true the split view supplies the rows. This query has no ORDER BY,
                // so the row order is whatever the view returns and not necessarily HprocNo order.
                if (bBack == true)
                {
                    ods2 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from h_v_Sc_ProcessExchangeBillSub_split Where  HInterID=" + lngBillKey.ToString(), "h_v_Sc_ProcessExchangeBillSub_split");
                }
                else
                {
                    // Without bBack the query is the same one used by the two-argument overload.
                    ods2 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcessExchangeBillSub Where HInterID=" + lngBillKey.ToString() + " order by HprocNo ", "Sc_ProcessExchangeBillSub");

                }

                // DetailColl is cleared after whichever detail query ran. If that query throws,
                // the old rows stay in place.
                DetailColl.Clear();
                for (int i = 0; i < ods2.Tables[0].Rows.Count; i++)
                {
                    ClsSc_ProcessExchangeBillSub sMod = new ClsSc_ProcessExchangeBillSub();
                    sMod.HInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HInterID"]);
                    sMod.HBillNo_bak = ods2.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    sMod.HEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HEntryID"]);
                    sMod.HSourceInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceInterID"]);
                    sMod.HSourceEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceEntryID"]);
                    sMod.HSourceBillType = ods2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    sMod.HSourceBillNo = ods2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    sMod.HRelationQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty"]);
                    sMod.HRelationMoney = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationMoney"]);
                    sMod.HRelationQty_In = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_In"]);
                    sMod.HRelationQty_Out = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_Out"]);
                    sMod.HRelationQty_WWOrder = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_WWOrder"]);
                    sMod.HRelationQty_Bad = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_Bad"]);
                    sMod.HCloseMan = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HCloseMan"]);
                    sMod.HCloseType = ClsPub.isBool(ods2.Tables[0].Rows[i]["HCloseType"]);
                    sMod.HEntryCloseDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    sMod.HRemark = ods2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    sMod.HProcNo = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcNo"]);
                    sMod.HProcID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcID"]);
                    // HBackProc is read here, earlier in the mapping than in the other loaders;
                    // the value is the same.
                    sMod.HBackProc = ClsPub.isBool(ods2.Tables[0].Rows[i]["HBackProc"]);
                    sMod.HProcNumber = ods2.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    sMod.HWorkRemark = ods2.Tables[0].Rows[i]["HWorkRemark"].ToString().Trim();
                    sMod.HCenterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HCenterID"]);
                    sMod.HDeptID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HDeptID"]);
                    sMod.HDeptNumber = ods2.Tables[0].Rows[i]["HDeptNumber"].ToString().Trim();
                    sMod.HGroupID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HGroupID"]);
                    sMod.HGroupNumber = ods2.Tables[0].Rows[i]["HGroupNumber"].ToString().Trim();
                    sMod.HWorkerID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWorkerID"]);
                    sMod.HWorkerNumber = ods2.Tables[0].Rows[i]["HWorkerNumber"].ToString().Trim();
                    sMod.HSourceID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceID"]);
                    sMod.HQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HQty"]);
                    sMod.HTimeUnit = ods2.Tables[0].Rows[i]["HTimeUnit"].ToString().Trim();
                    sMod.HPlanWorkTimes = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    sMod.HPlanBeginDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HPlanBeginDate"]);
                    sMod.HPlanEndDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HPlanEndDate"]);
                    sMod.HRelBeginDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HRelBeginDate"]);
                    sMod.HRelEndDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HRelEndDate"]);
                    sMod.HReadyTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HReadyTime"]);
                    sMod.HQueueTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HQueueTime"]);
                    sMod.HMoveTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HMoveTime"]);
                    sMod.HBeginDayQty = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HBeginDayQty"]);
                    sMod.HBeginFixQty = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HBeginFixQty"]);
                    sMod.HFixWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HFixWorkDays"]);
                    sMod.HTrunWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HTrunWorkDays"]);
                    sMod.HReadyTimes = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HReadyTimes"]);
                    sMod.HMyWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HMyWorkDays"]);
                    sMod.HOutPrice = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HOutPrice"]);
                    sMod.HOutMoney = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HOutMoney"]);
                    sMod.HLastProc = ods2.Tables[0].Rows[i]["HLastProc"].ToString().Trim();
                    sMod.HFstProc = ods2.Tables[0].Rows[i]["HFstProc"].ToString().Trim();
                    sMod.HKeyProc = ods2.Tables[0].Rows[i]["HKeyProc"].ToString().Trim();
                    sMod.HICMOInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HICMOInterID"]);
                    sMod.HICMOBillNo = ods2.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    sMod.HWWOrderInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWWOrderInterID"]);
                    sMod.HWWOrderEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    sMod.HWWOrderBillNo = ods2.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    sMod.HPassRate = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HPassRate"]);
                    sMod.HSupID = ClsPub.isInt(ods2.Tables[0].Rows[i]["HSupID"]);
                    sMod.HSupFlag = ClsPub.isBool(ods2.Tables[0].Rows[i]["HSupFlag"]);
                    sMod.HKeyProc = ods2.Tables[0].Rows[i]["HKeyProc"].ToString().Trim();
                    sMod.HICMOEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HICMOEntryID"]);

                    // HLeftQty defaults to 0, and HReportQty to the table column, for every row.
                    // The bBack branch below overwrites both.
                    sMod.HLeftQty = 0;
                    sMod.HReportQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HReportQty"]);

                    // With bBack, HReportQty2 replaces HReportQty and HLeftQty comes from the
                    // view. Those two columns therefore have to exist in the split view but are
                    // never read from the base table.
                    if (bBack == true)
                    {
                        sMod.HReportQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HReportQty2"]);
                        sMod.HLeftQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HLeftQty"]);
                    }

                    // From here on the mapping is the same for both detail sources.
                    sMod.HOverRate = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HOverRate"]);
                    sMod.HMaxQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HMaxQty"]);
                    sMod.HTechnologyParameter = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HTechnologyParameter"]);
                    sMod.HPicNum = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HPicNum"]);
                    sMod.HProcCheckNote = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HProcCheckNote"]);
                    DetailColl.Add(sMod);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // MvarItemKey holds "Sc_ProcessExchangeBillMain" from the constructor, so the
                // message begins with the table name.
                sReturn = MvarItemKey + "显示单据失败！" + ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Loads a bill whose detail rows come from the h_v_Sc_ProcessExchangeBillSub_CF view, with
        /// each row's HQty taken from that view's HCFQty. This loader writes fewer header fields:
        /// HMaterID2, HQty, HWorkTypeNum, HworkYypeName, HMainMaterID, HKeyMaterID, HProjectNum and
        /// the HMainSource fields are skipped, and so is the detail HReportQty. All of these keep
        /// whatever an earlier load left in them.
        /// </summary>
        public bool ShowBill_CF(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Same header query and the same not-found behaviour as the other loaders.
                DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcessExchangeBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessExchangeBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HWWOrderInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWWOrderInterID"]);
                omodel.HWWOrderEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWWOrderEntryID"]);
                omodel.HWWOrderBillNo = ods.Tables[0].Rows[0]["HWWOrderBillNo"].ToString().Trim();
                omodel.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ods.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HBatchNo = ods.Tables[0].Rows[0]["HBatchNo"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ods.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ods.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                omodel.HPlanQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HPlanBeginDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ods.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ods.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                // HSupID and HWorkShopID are read, but the work-type and project fields that
                // follow in the other loaders are not.
                omodel.HSupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSupID"]);
                omodel.HWorkShopID = ClsPub.isLong(ods.Tables[0].Rows[0]["HWorkShopID"]);
                omodel.HOrderProcNO = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HOrderProcNO"]);
                omodel.HMateOutBatchNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMateOutBatchNo"]);
                omodel.HBLFlag = ClsPub.isBool(ods.Tables[0].Rows[0]["HBLFlag"]);
                omodel.HEquipMentID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEquipMentID"]);

                // The view is queried by HInterID without an ORDER BY. The result table is named
                // after the base detail table, but every column is read from the view.
                DataSet ods2 = ((ClsSqlHelper)oCn).RunProcReturn("select * from h_v_Sc_ProcessExchangeBillSub_CF Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessExchangeBillSub");

                // Clearing happens only after the view query succeeds, as in the other loaders.
                DetailColl.Clear();
                for (int i = 0; i < ods2.Tables[0].Rows.Count; i++)
                {
                    ClsSc_ProcessExchangeBillSub sMod = new ClsSc_ProcessExchangeBillSub();
                    sMod.HInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HInterID"]);
                    sMod.HBillNo_bak = ods2.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    sMod.HEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HEntryID"]);
                    sMod.HSourceInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceInterID"]);
                    sMod.HSourceEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceEntryID"]);
                    sMod.HSourceBillType = ods2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    sMod.HSourceBillNo = ods2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    sMod.HRelationQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty"]);
                    sMod.HRelationMoney = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationMoney"]);
                    sMod.HRelationQty_In = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_In"]);
                    sMod.HRelationQty_Out = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_Out"]);
                    sMod.HRelationQty_WWOrder = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_WWOrder"]);
                    sMod.HRelationQty_Bad = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty_Bad"]);
                    sMod.HCloseMan = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HCloseMan"]);
                    sMod.HCloseType = ClsPub.isBool(ods2.Tables[0].Rows[i]["HCloseType"]);
                    sMod.HEntryCloseDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    sMod.HRemark = ods2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    sMod.HProcNo = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcNo"]);
                    sMod.HProcID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HProcID"]);
                    sMod.HProcNumber = ods2.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    sMod.HWorkRemark = ods2.Tables[0].Rows[i]["HWorkRemark"].ToString().Trim();
                    sMod.HCenterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HCenterID"]);
                    sMod.HDeptID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HDeptID"]);
                    sMod.HDeptNumber = ods2.Tables[0].Rows[i]["HDeptNumber"].ToString().Trim();
                    sMod.HGroupID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HGroupID"]);
                    sMod.HGroupNumber = ods2.Tables[0].Rows[i]["HGroupNumber"].ToString().Trim();
                    sMod.HWorkerID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWorkerID"]);
                    sMod.HWorkerNumber = ods2.Tables[0].Rows[i]["HWorkerNumber"].ToString().Trim();
                    sMod.HSourceID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceID"]);
                    // HQty takes the view's HCFQty column instead of HQty. Every other detail
                    // field uses the same column name as in the other loaders.
                    sMod.HQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HCFQty"]);
                    sMod.HTimeUnit = ods2.Tables[0].Rows[i]["HTimeUnit"].ToString().Trim();
                    sMod.HPlanWorkTimes = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    sMod.HPlanBeginDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HPlanBeginDate"]);
                    sMod.HPlanEndDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HPlanEndDate"]);
                    sMod.HRelBeginDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HRelBeginDate"]);
                    sMod.HRelEndDate = ClsPub.isDate(ods2.Tables[0].Rows[i]["HRelEndDate"]);
                    sMod.HReadyTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HReadyTime"]);
                    sMod.HQueueTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HQueueTime"]);
                    sMod.HMoveTime = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HMoveTime"]);
                    sMod.HBeginDayQty = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HBeginDayQty"]);
                    sMod.HBeginFixQty = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HBeginFixQty"]);
                    sMod.HFixWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HFixWorkDays"]);
                    sMod.HTrunWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HTrunWorkDays"]);
                    sMod.HReadyTimes = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HReadyTimes"]);
                    sMod.HMyWorkDays = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HMyWorkDays"]);
                    sMod.HOutPrice = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HOutPrice"]);
                    sMod.HOutMoney = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HOutMoney"]);
                    sMod.HLastProc = ods2.Tables[0].Rows[i]["HLastProc"].ToString().Trim();
                    sMod.HFstProc = ods2.Tables[0].Rows[i]["HFstProc"].ToString().Trim();
                    sMod.HICMOInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HICMOInterID"]);
                    sMod.HICMOBillNo = ods2.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    sMod.HWWOrderInterID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWWOrderInterID"]);
                    sMod.HWWOrderEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    sMod.HWWOrderBillNo = ods2.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    sMod.HPassRate = ClsPub.isSingle(ods2.Tables[0].Rows[i]["HPassRate"]);
                    sMod.HSupID = ClsPub.isInt(ods2.Tables[0].Rows[i]["HSupID"]);
                    sMod.HSupFlag = ClsPub.isBool(ods2.Tables[0].Rows[i]["HSupFlag"]);
                    // HKeyProc is read once here, next to HICMOEntryID.
                    sMod.HKeyProc = ods2.Tables[0].Rows[i]["HKeyProc"].ToString().Trim();
                    sMod.HICMOEntryID = ClsPub.isLong(ods2.Tables[0].Rows[i]["HICMOEntryID"]);
                    sMod.HBackProc = ClsPub.isBool(ods2.Tables[0].Rows[i]["HBackProc"]);
                    sMod.HOverRate = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HOverRate"]);
                    sMod.HMaxQty = ClsPub.isDoule(ods2.Tables[0].Rows[i]["HMaxQty"]);
                    sMod.HTechnologyParameter = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HTechnologyParameter"]);
                    sMod.HPicNum = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HPicNum"]);
                    sMod.HProcCheckNote = ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HProcCheckNote"]);
                    DetailColl.Add(sMod);
                }
                // Reached only when every row mapped without an exception.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Like the two-argument ShowBill, the raw exception text is stored before the
                // exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 设置单据打印时更新单据中打印次数
        /// </summary>
        /// <param name="sInterID"></param>
        /// <returns></returns>
        public bool Set_PrintQty(long sInterID)
        {
            // The increment runs inside an explicit transaction on oCn: BeginTran, then the
            // update, then Commit. Any exception rolls the transaction back and is rethrown.
            // isnull treats a missing count as 0, so a bill that has never been printed gets
            // HPrintQty = 1.
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("update Sc_ProcessExchangeBillMain set HPrintQty=isnull(HPrintQty,0)+1 where HInterID=" + sInterID.ToString(), ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).Commit();
                // Returns true whenever no exception occurred. The result does not report whether
                // a row with that HInterID exists.
                return true;
            }
            catch (Exception ex)
            {
                ((ClsSqlHelper)oCn).RollBack();
                // The exception is rethrown after the rollback, so callers see the failure rather
                // than a false result.
                throw ex;
            }
        }
    }
}

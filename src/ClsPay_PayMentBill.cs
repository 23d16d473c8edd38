/*
 * Reads one pay bill, meaning its header row and its detail lines ordered by HEntryID, into omodel
 * and DetailColl, and sets or clears the paid flag on a single detail line. The constructor gives
 * the base class the table names and bill type, then calls Sub_SetSelfEntry, which loads custom
 * column definitions from Gy_DuSubsidyItem into omodel.oSelf. ShowBill reads those same columns
 * from every detail row into each line's oSelfValue, so oSelf must already be filled when ShowBill
 * runs. PayFlagBill and AbandonPayFlag update the database row directly by bill key and entry key
 * and leave DetailColl untouched, so ShowBill must be called again to see their effect.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 工资单
    /// </summary>
    public class ClsPay_PayMentBill :ClsXt_BaseBill
    {
        //单据体数据集
        public ClsPay_PayMentBillMain omodel = new ClsPay_PayMentBillMain();
        /// <summary>
        /// Detail lines of the most recently shown bill. ShowBill clears and refills this list on
        /// each call, so lines from an earlier bill never mix with a later one.
        /// </summary>
        public List<ClsPay_PayMentBillSub> DetailColl = new List<ClsPay_PayMentBillSub>();
        /// <summary>
        /// Only the first Sub key names a real table here; the other three are set empty. Because
        /// the constructor ends by calling Sub_SetSelfEntry, creating an instance already runs a
        /// query through oCn.
        /// </summary>
        public ClsPay_PayMentBill()
        {
            //设置表头表体单据类型
            MvarItemKeySub = "Pay_PayMentBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_PayMentBillMain";
            MvarReportTitle = "工资单";
            BillType = "2202";
            HBillSubType ="2202";
            // Must come before any ShowBill call, since ShowBill loops over omodel.oSelf to pick
            // the custom columns out of each detail row.
            Sub_SetSelfEntry();
        }
        ~ClsPay_PayMentBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a not-found message when no header row has HInterID equal to
        /// lngBillKey. Otherwise it fills omodel from the header, rebuilds DetailColl, and returns
        /// true. Any exception from the queries or conversions is copied into sReturn and then
        /// rethrown, so a failure reaches the caller as an exception rather than as a false return.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //赋值单据头
                System.Data.DataSet ds = oCn.RunProcReturn("Select * from Pay_PayMentBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_PayMentBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read. If several header rows matched the key, every row after the
                // first would be ignored.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Dates and user names such as HBackDate are stored as trimmed text rather than
                // converted, so a database null arrives as an empty string, because
                // DBNull.ToString() returns "".
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HGroupName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HGroupName"]);
                omodel.HDeptName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeptName"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);

                //赋值单据体
                System.Data.DataSet ds1 = oCn.RunProcReturn("Select * from Pay_PayMentBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Pay_PayMentBillSub");
                // Cleared before the loop so that a bill with zero detail rows leaves DetailColl
                // empty instead of keeping the previous bill's lines.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    ClsPay_PayMentBillSub omodelRow = new ClsPay_PayMentBillSub();
                    omodelRow.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    omodelRow.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    omodelRow.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelRow.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelRow.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelRow.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelRow.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    omodelRow.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelRow.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    omodelRow.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    omodelRow.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelRow.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelRow.HEmpID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEmpID"]);
                    omodelRow.HEmpName = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HEmpName"]);
                    omodelRow.HEmpType = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HEmpType"]);
                    omodelRow.HPostID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPostID"]);
                    // Pay figures from HPiecePay through HRelPay are read with isSingle. The
                    // relation quantity and money above are read with isDoule.
                    omodelRow.HPiecePay = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HPiecePay"]);
                    omodelRow.HTimesPay = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HTimesPay"]);
                    omodelRow.HFixPay = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HFixPay"]);
                    omodelRow.HBasePay = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HBasePay"]);
                    omodelRow.HWorkTimes = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HWorkTimes"]);
                    omodelRow.HPayTotal = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HPayTotal"]);
                    omodelRow.HSubsidyTotal = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HSubsidyTotal"]);
                    omodelRow.HDeuctTotal = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HDeuctTotal"]);
                    omodelRow.HShoudPay = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HShoudPay"]);
                    omodelRow.HInsurance = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HInsurance"]);
                    omodelRow.HTaxBefore = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HTaxBefore"]);
                    omodelRow.HTax = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HTax"]);
                    omodelRow.HRelPay = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HRelPay"]);
                    omodelRow.HPayStatus = ClsPub.isBool(ds1.Tables[0].Rows[i]["HPayStatus"]);
                    omodelRow.HPayRemark = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HPayRemark"]);
                    omodelRow.HUnPayRemark = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HUnPayRemark"]);

                    //自定义数据
                    omodelRow.oSelfValue.Clear();
                    // Produces one value per definition in omodel.oSelf, in the HType, HSNO order
                    // set by Sub_SetSelfEntry. If a definition's HSQLColumnName is not a column of
                    // Pay_PayMentBillSub, the DataRow indexer throws, and ShowBill's catch passes
                    // that exception on.
                    foreach (ClsGy_SelfEntry omodelS in omodel.oSelf)
                    {
                        ClsGy_SelfEntryValue omodelV = new ClsGy_SelfEntryValue();
                        omodelV.HInterID = omodelRow.HInterID;
                        omodelV.HEntryID = omodelRow.HEntryID;
                        omodelV.HSQLColumnName = omodelS.HSQLColumnName;
                        omodelV.HCaption = omodelS.HCaption;
                        // The raw cell object is kept without conversion, so a null cell is stored
                        // as DBNull.Value.
                        omodelV.HValue = ds1.Tables[0].Rows[i][omodelS.HSQLColumnName];
                        omodelRow.oSelfValue.Add(omodelV);
                    }
                    DetailColl.Add(omodelRow);
                   
                }
                // Success message. It is set only after every detail row has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // sReturn is filled before the rethrow, so a caller that catches the exception can
                // still read the message.
                throw ex;
            }
        }
        /// <summary>
        /// 自定义
        /// </summary>
        public void Sub_SetSelfEntry()
        {
            // Cleared first so a repeated call replaces the definitions instead of appending a
            // second copy of each one.
            omodel.oSelf.Clear();
            try
            {
                // The sort by HType and then HSNO fixes the order of every line's oSelfValue list
                // built in ShowBill.
                System.Data.DataSet MyDs = oCn.RunProcReturn("Select HSNO,HType,HCaption,HSQLColumnName,HDataType,HLength from Gy_DuSubsidyItem  order by HType,HSNO "
                       , "Gy_DuSubsidyItem");
                for (int i = 0; i < MyDs.Tables[0].Rows.Count; i++)
                {
                    ClsGy_SelfEntry xRow = new ClsGy_SelfEntry();
                    xRow.HCaption = ClsPub.isStrNull(MyDs.Tables[0].Rows[i]["HCaption"]);
                    xRow.HDataType = ClsPub.isStrNull(MyDs.Tables[0].Rows[i]["HDataType"]);
                    // The display number is always set to 0 here, whatever the table holds.
                    xRow.HDisplayNo = 0;
                    xRow.HLength = ClsPub.isLong(MyDs.Tables[0].Rows[i]["HLength"]);
                    xRow.HSno = ClsPub.isLong(MyDs.Tables[0].Rows[i]["HSno"]);
                    xRow.HSQLColumnName = ClsPub.isStrNull(MyDs.Tables[0].Rows[i]["HSQLColumnName"]);
                    xRow.HType = ClsPub.isStrNull(MyDs.Tables[0].Rows[i]["HType"]);
                    omodel.oSelf.Add(xRow);
                }
            }
            catch (Exception ex)
            {
                // Failures are not turned into a return value. When this runs from the
                // constructor, the exception escapes object creation.
                throw ex;
            }
        }
 

        /// <summary>
        /// 付款确认
        /// </summary>
        public bool PayFlagBill(long lngBillKey,long lngSubKey,string HPayRemark,ref string sReturn)
        {
            // Marks one detail line as paid, storing HPayType '银行' and the given remark. The line
            // is chosen by HInterID = lngBillKey together with HEntryID = lngSubKey. Database
            // errors come back as false with the exception's message, unlike ShowBill, which
            // rethrows.
            try
            {
                // A null remark is stored as an empty string. Single quotes are doubled so the
                // remark stays inside the SQL literal; for example, a'b becomes a''b.
                oCn.RunProc(" Update Pay_PayMentBillSub set HPayStatus=1,HPayType='银行',HPayRemark='" + (HPayRemark ?? "").Replace("'", "''") + "' Where HInterID=" + lngBillKey.ToString() + "and HEntryID=" + lngSubKey.ToString());
                // On success sReturn is set to empty rather than to a message.
                sReturn = "";
                return true;
            }catch(Exception em)
            {
                sReturn=em.Message;
                return false;
            }
        }
        /// <summary>
        /// 取消付款标志
        /// </summary>
        public bool AbandonPayFlag(long lngBillKey, long lngSubKey, string sRemark, ref string sReturn)
        {
            // When the inherited isUse check returns true, nothing is updated and false is
            // returned. sReturn keeps whatever isUse wrote into it.
            if (this.isUse(lngBillKey, ref sReturn))
            {
                return false;
            }
            try
            {
                // Puts the line back to unpaid: HPayStatus becomes 0, HpayType becomes '现金', and
                // the reason goes into HUnPayRemark with its quotes doubled. There is no null
                // fallback here, so a null sRemark makes the ToString call throw inside the try,
                // and the method returns false with that exception's message.
                oCn.RunProc(" Update Pay_PayMentBillSub set HpayType='现金',HPayStatus=0 ,HUnPayRemark='"+sRemark.ToString().Replace("'", "''")+"' Where HInterID=" + lngBillKey.ToString() + "and HEntryID=" + lngSubKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception em)
            {
                // Failures become a false return with the message, the same as in PayFlagBill.
                sReturn = em.Message;
                return false;
            }
        }
    }
}

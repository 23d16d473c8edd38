/*
 * Reads and writes the sales-opportunity change bill, which has only a header row in
 * Crm_SellChanceChangeBillMain. The public omodel object is the single exchange point: callers
 * fill it before AddBill or ModifyBill, ShowBill fills it from the database, and CheckBill_UpDate
 * reads from it. Every statement is built as SQL text on the inherited connection oCn, with string
 * values passed through SqlText. AddBill and ModifyBill open a transaction and roll it back before
 * rethrowing. CheckBill_UpDate runs a status procedure and, for one status, creates a customer
 * file row from the header already loaded in omodel, so omodel must be loaded first.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Model;

namespace DAL
{
    /// <summary>
	///ClsCrm_SellChanceChangeBill 的摘要说明。
	/// </summary>
    public class ClsCrm_SellChanceChangeBill : DBUtility.ClsXt_BaseBill
    {
        //单据主表
        public ClsCrm_SellChanceChangeBillMain omodel = new ClsCrm_SellChanceChangeBillMain();
        //单据明细表
        public System.Collections.Generic.List<ClsCrm_SellChanceChangeBillSub> DetailColl = new System.Collections.Generic.List<ClsCrm_SellChanceChangeBillSub>();

        /// <summary>
        /// Points the inherited base class at the main and detail tables and leaves the three extra
        /// detail keys empty. BillType "4011" is the value AddBill stores in HBillType and passes
        /// to CreateBillID.
        /// </summary>
        public ClsCrm_SellChanceChangeBill()
        {
            MvarItemKeySub = "Crm_SellChanceChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_SellChanceChangeBillMain";
            MvarReportTitle = "销售机会变更";
            BillType = "4011";
        }
        ~ClsCrm_SellChanceChangeBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each apostrophe, and
        /// turns null into an empty string; for example it's becomes it''s. Numeric and date fields
        /// are concatenated without it.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据-在此修改单据所有内容
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The update changes the editable header columns of the row whose HInterID equals
                // lngBillKey. HUpDater comes from the current user and HUpDateDate from the server
                // clock. HBillNo, HMaker, HMakeDate, HInnerBillNo and the source links keep their
                // stored values. A key with no row updates nothing, and the method still returns
                // true.
                oCn.BeginTran();

                oCn.RunProc("UpDate Crm_SellChanceChangeBillMain set   " +
                                                                        "HDate = '" + omodel.HDate.ToShortDateString () + "'," +
 "HChanceName = '" + SqlText(omodel.HChanceName) + "'," +
 "HCusID = " + omodel.HCusID + "," +
 "HSellStatus = '" + SqlText(omodel.HSellStatus) + "'," +
 "HChangeNote = '" + SqlText(omodel.HChangeNote) + "'," +
 "HYear=" + omodel.HYear + "," +
 "HPeriod=" + omodel.HPeriod + "," +
 "HRemark='" + SqlText(omodel.HRemark) + "'," +
 "HUpDater='" + SqlText(Pub_Class.ClsPub.CurUserName) + "'," +
 "HCusName='" + SqlText(omodel.HCusName) + "'," +
 "HCusNumber='" + SqlText(omodel.HCusNumber) + "'," +
 "HUpDateDate=getdate() " +
                                                                         "where HInterID=" + lngBillKey);

                // Runs before Commit inside the same try block, so an exception from it reaches
                // the catch and rolls back the header update. Anything it writes to sReturn is
                // replaced by the success text on the next line.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // On failure the message is put in sReturn, the transaction is rolled back, and
                // the exception is rethrown. Callers therefore see an exception, not a false
                // return.
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }

        /// <summary>
        /// 增加单据-在此新增单据所有内容
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key is written back into omodel before the insert, so the caller can
                // read omodel.HInterID after a successful call.
                omodel.HInterID = Pub_Class.ClsPub.CreateBillID(BillType, ref Pub_Class.ClsPub.sExeReturnInfo);

                // A blank or whitespace-only maker is replaced by the current user name. HMaker
                // must not be null here, because Trim is called on it.
                if (omodel.HMaker.Trim() == "")
                {
                    omodel.HMaker = Pub_Class.ClsPub.CurUserName;
                }
                oCn.BeginTran();

                // Unlike ModifyBill, the insert also writes HBillNo, HInnerBillNo and the two
                // source IDs. Those columns are fixed from this point on, because ModifyBill never
                // changes them. HMakeDate comes from the server clock.
                oCn.RunProc("Insert Into Crm_SellChanceChangeBillMain   " +
                            "(HBillType,HInterID,HBillNo,HDate,HYear,HPeriod," +
                            "HMaker,HMakeDate,HChanceName,HCusID,HChangeNote,HSellStatus,HCusName,HCusNumber,HInnerBillNo,HRemark," +
                            "HSourceInterID,HSourceEntryID)  " +
                            "values('" + BillType + "'," + omodel.HInterID + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear + "," + omodel.HPeriod + ",   " +
                                "'" + SqlText(omodel.HMaker) + "',getdate(),'" + SqlText(omodel.HChanceName) + "'," + omodel.HCusID + ",'" + SqlText(omodel.HChangeNote) + "','" + SqlText(omodel.HSellStatus) + "','" + SqlText(omodel.HCusName) + "','" + SqlText(omodel.HCusNumber) + "','" + SqlText(omodel.HInnerBillNo) + "','" + SqlText(omodel.HRemark) + "','" +
                                omodel.HSourceInterID + "','" + omodel.HSourceEntryID + "') ");

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }


        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                System.Data.DataSet ods;

                // If no row has this key, the method returns false with a not-found message and
                // does not throw. In that case omodel keeps whatever values it held before.
                ods = oCn.RunProcReturn("Select * from Crm_SellChanceChangeBillMain Where HInterID=" + lngBillKey, "Crm_SellChanceChangeBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Typed fields go through the Pub_Class converters. The audit fields from HMaker
                // onward are copied as trimmed text, and because DBNull.ToString() yields an empty
                // string, an unset date such as HCheckDate shows up as blank.
                omodel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRemark"]);
                omodel.HChangeNote = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HChangeNote"]);
omodel.HCusID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
omodel.HChanceName = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HChanceName"]);
omodel.HSellStatus = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSellStatus"]);
omodel.HSourceInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HSourceInterID"]);
omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HSourceEntryID"]);
omodel.HCusName = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCusName"]);
omodel.HCusNumber = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCusNumber"]);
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

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                throw Err;
            }
        }

        /// <summary>
        /// Calls the status procedure with the bill key and escaped status, then returns. For one
        /// specific status it also adds a customer file row built from omodel. The procedure call
        /// and the insert are separate statements, and neither is wrapped in BeginTran.
        /// </summary>
        public bool CheckBill_UpDate(Int64 lngBillKey, string HStatus, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" exec h_p_Crm_SellChanceChangeBill_UPDATE " + lngBillKey + ",'" + SqlText(HStatus) + "'");

                System.Data.DataSet ods;
                // Only this exact deal-concluded status text leads to the customer insert. Any
                // other value returns true right after the procedure, and sReturn is left
                // unchanged.
                if (HStatus == "谈成结束")
                {
                    //取得新的last标识。
                    Int64 ID4021 = Pub_Class.ClsPub.CreateBillID("4021", ref Pub_Class.ClsPub.sExeReturnInfo);

                    //生成新的HBillNo。
                    string HBillNo = Pub_Class.ClsPub.CreateBillCode("4021",
                              ref Pub_Class.ClsPub.sExeReturnInfo, true);

                    // The customer file key and bill number are generated before the name check.
                    // They are generated even when the check below returns without inserting
                    // anything.
                    string HCusName = omodel.HCusName;
                    // Matches on the exact customer name. When exactly one customer file row
                    // already has the name, the method returns false and inserts nothing. With
                    // zero matches, or with more than one, the insert goes ahead.
                    ods = oCn.RunProcReturn("Select * from Crm_CustomerFileMain Where HCusName='" + SqlText(HCusName) + "'", "Crm_CustomerFileMain");
                    if (ods.Tables[0].Rows.Count == 1)
                    {
                        sReturn = "以生成！";
                        return false;

                    }


                    // In the new customer row, HNumber comes from HCusNumber, HName and HCusName
                    // both come from HCusName, and HCusID comes from the change bill. HRemark,
                    // HHelpCode and HShortName get a single space and HBillSubType gets '0'.
                    // HMakeDate is today's date as text, while HDate is the bill date in full
                    // ToString form.
                    oCn.RunProc("Insert Into Crm_CustomerFileMain   " +
                        "(HBillType,HInterID,HBillSubType,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HNumber,HName,HHelpCode,HShortName,HCusID,HCusName)  " +
                        "values('4021'," + ID4021 + ",'0','" + SqlText(HBillNo) + "','" + omodel.HDate.ToString() + "'," + omodel.HYear + "," + omodel.HPeriod + "," +
                            "' ','" + SqlText(Pub_Class.ClsPub.CurUserName) + "','" + System.DateTime.Today.ToString() + "','" + SqlText(omodel.HCusNumber) + "','" + SqlText(omodel.HCusName) + "' ,' ',' '," + omodel.HCusID + ",'" + SqlText(omodel.HCusName) + "') ");

                }

                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                throw Err;
            }
        }
    }
}

/*
 * Saves, updates and reads vehicle-use request bills against a main table by building SQL text
 * from the fields of omodel. AddBill obtains a new HInterID, then inserts one main row inside a
 * transaction. ModifyBill rewrites the main row for a given key and then calls the base class's
 * relation and detail deletions, all inside one transaction that rolls back if any step throws.
 * ShowBill reads the main row back into omodel. Text values pass through SqlText before being
 * placed inside quoted SQL literals, while numeric values are written unquoted.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using Model;


namespace DAL
{
    public class ClsOF_UseCarQuestBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Acts as the input for AddBill and ModifyBill and as the output of ShowBill; it holds a
        /// single bill's header only.
        /// </summary>
        public ClsOF_UseCarQuestBillMain omodel = new ClsOF_UseCarQuestBillMain();

        public List<ClsOF_UseCarQuestBillSub> DetailColl = new List<ClsOF_UseCarQuestBillSub>();

        public ClsOF_UseCarQuestBill()
            : base()
        {
            // Besides the table keys, this class also sets keys for the web-side main and detail
            // names.
            MvarItemKeyForWeb = "h_v_OF_UseCarQuestBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_OF_UseCarQuestBillSub_ForWeb";
            MvarItemKeySub = "OF_UseCarQuestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OF_UseCarQuestBillMain";
            MvarReportTitle = "用车申请单";
            BillType = "7806";
            HBillSubType = "7806";
        }

        ~ClsOF_UseCarQuestBill()
        {

            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string, so the literal is written as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns true after committing; on any failure it rolls back, puts the message in sReturn
        /// and rethrows.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The update and both deletion calls share this transaction, so they commit
                // together or, through the catch block, roll back together.
                oCn.BeginTran();
                // HUpDater is set to the current user and HUpDateDate to the server's getdate();
                // HMaker, HMakeDate, HBillType and HInterID are not in the SET list, so the
                // original creator and type stay unchanged.
                oCn.RunProc("UpDate OF_UseCarQuestBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDate='" + omodel.HDate.ToString() + "',HYear='" + omodel.HYear.ToString()
                    + "',HPeriod='" + omodel.HPeriod.ToString() + "',HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(ClsPub.CurUserName) + "',HUpDateDate=getdate(),"
                    + "HEmpID=" + omodel.HEmpID.ToString() + ",HDeptID	=" + omodel.HDeptID.ToString() 
                + ",HAddress='" + SqlText(omodel.HAddress)
                + "',HExplanation='" + SqlText(omodel.HExplanation)
                + "',HInnerBillNo='" + SqlText(omodel.HInnerBillNo) 
                + "',HCarID=" + omodel.HCarID.ToString()
                + ",HOutTime='" + SqlText(omodel.HOutTime) + "',HBackTime='" + SqlText(omodel.HBackTime) 
                + "',HUseTimes=" + omodel.HUseTimes.ToString() 
                + ",HOutMark=" + omodel.HOutMark.ToString() 
            + ",HBackMark=" + omodel.HBackMark.ToString()
            + ",HUseMark=" + omodel.HUseMark.ToString()
            
                  + " where HInterID=" + lngBillKey.ToString());


                // These calls run after the header update and before Commit; an exception from
                // either one rolls back the header update as well.
                DeleteRelation(ref sReturn, lngBillKey);
                DeleteBillSub(lngBillKey);

                // The success text is set before Commit, but if Commit throws, the catch block
                // overwrites it with the exception message.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }

        /// <summary>
        /// Inserts only the main row; returns true after commit, otherwise rolls back, records the
        /// message and rethrows.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new ID is requested before BeginTran and stored on omodel immediately, so
                // omodel.HInterID keeps the new value even if the insert below fails.
                this.omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // The column list and the values list each have 22 entries in the same order, so
                // adding or moving a column requires the same change in both; HMaker takes the
                // current user and HMakeDate the server time, while the type codes come from the
                // class fields rather than omodel.
                oCn.RunProc("Insert Into OF_UseCarQuestBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HEmpID,HDeptID,"
                    + "HAddress,HExplanation,HInnerBillNo,HCarID,HOutTime,HBackTime,HUseTimes,HOutMark,HBackMark,HUseMark) "
                    + " values('" + BillType + "','" + HBillSubType + "'," + this.omodel.HInterID.ToString()
                    + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString() + "', "
                    + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate()" + ","
                     + omodel.HEmpID.ToString() + "," + omodel.HDeptID.ToString()
                    + ",'" + SqlText(omodel.HAddress)
                    + "','" + SqlText(omodel.HExplanation)
                    + "','" + SqlText(omodel.HInnerBillNo)
                    + "'," + omodel.HCarID.ToString()
                    + ",'" + SqlText(omodel.HOutTime)
                    + "','" + SqlText(omodel.HBackTime)
                    + "'," + omodel.HUseTimes.ToString()
                    + "," + omodel.HOutMark.ToString()
                      + "," + omodel.HBackMark.ToString()
                      + "," + omodel.HUseMark.ToString()
                    
                    + ") ");


                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }


        /// <summary>
        /// Loads only the main row; DetailColl is not read or filled here.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {

                DataSet myDs;
                myDs = oCn.RunProcReturn("Select * from OF_UseCarQuestBillMain Where HInterID=" + lngBillKey.ToString(), "OF_UseCarQuestBillMain");
                // Returning false here leaves omodel holding whatever it held before the call.
                if (myDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric columns use the ClsPub converters, and text columns use
                // ToString().Trim(), which turns DBNull into "".
                omodel.HYear = ClsPub.isLong(myDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(myDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = (ClsPub.isLong(myDs.Tables[0].Rows[0]["HInterID"]));
                omodel.HDate = ClsPub.isDate(myDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = (myDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim());
                omodel.HBillStatus = (ClsPub.isInt(myDs.Tables[0].Rows[0]["HBillStatus"]));
                omodel.HCheckItemNowID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = (myDs.Tables[0].Rows[0]["HRemark"].ToString().Trim());
                omodel.HBackDate = (myDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim());
                omodel.HBacker = (myDs.Tables[0].Rows[0]["HBacker"].ToString().Trim());
                omodel.HCheckDate = (myDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim());
                omodel.HChecker = (myDs.Tables[0].Rows[0]["HChecker"].ToString().Trim());
                omodel.HMaker = (myDs.Tables[0].Rows[0]["HMaker"].ToString().Trim());
                omodel.HMakeDate = (myDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim());
                omodel.HUpDateDate = (myDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim());
                omodel.HUpDater = (myDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim());
                omodel.HCloseDate = (myDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim());
                omodel.HCloseMan = (myDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim());
                omodel.HCloseType = (ClsPub.isBool(myDs.Tables[0].Rows[0]["HCloseType"]));
                omodel.HDeleteDate = (myDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim());
                omodel.HDeleteMan = (myDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim());



                omodel.HEmpID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HAddress = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HAddress"]);
                omodel.HExplanation = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HCarID = ClsPub.isLong(myDs.Tables[0].Rows[0]["HCarID"]);
                // The out and back times are read as strings, matching how AddBill and ModifyBill
                // write them as quoted text.
                omodel.HOutTime = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HOutTime"]);
                omodel.HBackTime = ClsPub.isStrNull(myDs.Tables[0].Rows[0]["HBackTime"]);
                // The use count and the out, back and use marks are read as long, matching the
                // unquoted numeric form in which they are written.
                omodel.HUseTimes = ClsPub.isLong(myDs.Tables[0].Rows[0]["HUseTimes"]);
                omodel.HOutMark = ClsPub.isLong(myDs.Tables[0].Rows[0]["HOutMark"]);
                omodel.HBackMark = ClsPub.isLong(myDs.Tables[0].Rows[0]["HBackMark"]);
                omodel.HUseMark = ClsPub.isLong(myDs.Tables[0].Rows[0]["HUseMark"]);

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // The message is stored for the caller, and the exception is then rethrown.
                sReturn = er.Message;
                throw er;
            }
        }
    }
}

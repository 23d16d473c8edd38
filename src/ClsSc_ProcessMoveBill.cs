/*
 * Saves and loads the header row of a process move bill in Sc_ProcessMoveBillMain. AddBill inserts
 * the fields held in omodel under a new key, ModifyBill updates the row named by a given key, and
 * ShowBill reads one row back into omodel. Each SQL statement is built by joining strings: text
 * values go through SqlText and numbers through ToString. AddBill and ModifyBill run inside a
 * transaction on oCn and commit when they succeed. On any exception they put its message in
 * sReturn, roll back and rethrow, so they either return true or throw.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsSc_ProcessMoveBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill. AddBill and ModifyBill take every column value from it and
        /// ShowBill overwrites it from the database, so the caller must fill it before a save and
        /// read it after a load.
        /// </summary>
        public Model.ClsSc_ProcessMoveBillMain omodel = new Model.ClsSc_ProcessMoveBillMain();
        /// <summary>
        /// Detail rows kept beside omodel; ShowBill clears it on each load that finds the header
        /// row.
        /// </summary>
        public List<Model.ClsSc_ProcessMoveBillSub> DetailColl = new List<Model.ClsSc_ProcessMoveBillSub>();
        public ClsSc_ProcessMoveBill()
            : base()
        {
            // Table names for the base class. The main and sub keys match the tables this class
            // queries, and the three extra sub keys are left empty.
            MvarItemKeySub = "Sc_ProcessMoveBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcessMoveBillMain";
            MvarReportTitle = "工序移转单";
            // Bill type code, written as text into HBillType on insert and passed to CreateBillID
            // when AddBill makes a new key.
            BillType = "3770";
        }
        ~ClsSc_ProcessMoveBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Fits a string inside a single-quoted SQL literal. Null becomes an empty string and each
        /// quote is doubled, so A'B is written as 'A''B' and the literal still ends at the right
        /// quote.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// Overwrites the header row whose HInterID equals lngBillKey with omodel's values and
        /// stamps HUpDater with the current user and HUpDateDate with the server time. It then
        /// removes the bill's relation records and sub rows by the same key. HBillType,
        /// HBillSubType, HMaker and HMakeDate are not in the SET list, so they keep their values
        /// from the insert.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Begun before the update so that the catch block can roll back if the update or
                // either delete throws.
                oCn.BeginTran();

                //更新主表
                oCn.RunProc("UpDate Sc_ProcessMoveBillMain set   HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HInterID=" + omodel.HInterID.ToString() + ",HDate='" + omodel.HDate.ToShortDateString() + "',HBillNo='" + SqlText(omodel.HBillNo) + "',HBillStatus=" + omodel.HBillStatus.ToString() + ",HCheckItemNowID=" + omodel.HCheckItemNowID.ToString() + ",HCheckItemNextID=" + omodel.HCheckItemNextID.ToString() + ",HCheckFlowID=" + omodel.HCheckFlowID.ToString() + ",HICMOInterID=" + omodel.HICMOInterID.ToString() + ",HICMOBillNo='" + SqlText(omodel.HICMOBillNo) + "',HMaterID=" + omodel.HMaterID.ToString() + ",HUnitID=" + omodel.HUnitID.ToString() + ",HBatchNo='" + SqlText(omodel.HBatchNo) + "',HOutProcPlanBillNo='" + SqlText(omodel.HOutProcPlanBillNo) + "',HOutProcPlanInterID=" + omodel.HOutProcPlanInterID.ToString() + ",HOutProcPlanEntryID=" + omodel.HOutProcPlanEntryID.ToString() + ",HInProcPlanBillNo='" + SqlText(omodel.HInProcPlanBillNo) + "',HInProcPlanInterID=" + omodel.HInProcPlanInterID.ToString() + ",HInProcPlanEntryID=" + omodel.HInProcPlanEntryID.ToString() + ",HOutCenterID=" + omodel.HOutCenterID.ToString() + ",HInCenterID=" + omodel.HInCenterID.ToString() + ",HOutSourceID=" + omodel.HOutSourceID.ToString() + ",HInSourceID=" + omodel.HInSourceID.ToString() + ",HQty=" + omodel.HQty.ToString() + ",HOutEmpID=" + omodel.HOutEmpID.ToString() + ",HInEmpID=" + omodel.HInEmpID.ToString() + ",HSeOrderBillNo='" + SqlText(omodel.HSeOrderBillNo) + "',HSeOrderInterID=" + omodel.HSeOrderInterID.ToString() + ",HSeOrderEntryID=" + omodel.HSeOrderEntryID.ToString() + ",HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString());

                // Runs after the header update and uses the same key as its WHERE clause, then
                // DeleteBillSub follows with that key.
                DeleteRelation(ref sReturn, lngBillKey);
                DeleteBillSub(lngBillKey);

                // The update also writes omodel.HInterID into the key column. This line makes the
                // model name the row the WHERE clause addressed.
                omodel.HInterID = lngBillKey;

              

                // Set before Commit. If Commit throws, the catch block replaces this text with the
                // error message.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // On failure the caller gets the error text in sReturn and the exception itself,
                // and the transaction has already been rolled back.
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }
        }
        /// <summary>
        /// Inserts omodel as a new header row. HBillType comes from BillType, and HMaker and
        /// HMakeDate record the current user and the server time. ShowBill and ModifyBill later
        /// find the row by the HInterID set here.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key is stored in omodel before the insert, so after a successful add the
                // caller can pass omodel.HInterID to ShowBill or ModifyBill.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);

                //事务开始  ///////////////////////////////////////////////////////////////////////
                oCn.BeginTran();


                // Values follow the column list in the same order. Dates and text fields are
                // quoted, and numeric fields such as HQty and the IDs are written bare with
                // ToString.
                oCn.RunProc("Insert Into Sc_ProcessMoveBillMain " + 
                " (HYear,HPeriod,HBillType,HBillSubType,HInterID,HDate,HBillNo,HBillStatus" + 
                " ,HCheckItemNowID,HCheckItemNextID,HCheckFlowID,HICMOInterID,HICMOBillNo,HMaterID,HUnitID,HBatchNo,HOutProcPlanBillNo" + 
                " ,HOutProcPlanInterID,HOutProcPlanEntryID,HInProcPlanBillNo,HInProcPlanInterID,HInProcPlanEntryID,HOutCenterID,HInCenterID" + 
                " ,HOutSourceID,HInSourceID,HQty,HOutEmpID,HInEmpID,HSeOrderBillNo,HSeOrderInterID,HSeOrderEntryID,HRemark,HMaker,HMakeDate) " + 
                " values(" + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + BillType + "'" +
                ",'" + SqlText(omodel.HBillSubType) + "'," + omodel.HInterID.ToString() + ",'" + omodel.HDate.ToShortDateString() + "'" +

                ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillStatus.ToString() + "," + omodel.HCheckItemNowID.ToString() + "" +
                "," + omodel.HCheckItemNextID.ToString() + "," + omodel.HCheckFlowID.ToString() + "," + omodel.HICMOInterID.ToString() + ",'" + SqlText(omodel.HICMOBillNo) + "'" +
                "," + omodel.HMaterID.ToString() + "," + omodel.HUnitID.ToString() + ",'" + SqlText(omodel.HBatchNo) + "'" +
                ",'" + SqlText(omodel.HOutProcPlanBillNo) + "'," + omodel.HOutProcPlanInterID.ToString() + "," + omodel.HOutProcPlanEntryID.ToString() + ",'" + SqlText(omodel.HInProcPlanBillNo) + "'" +
                "," + omodel.HInProcPlanInterID.ToString() + "," + omodel.HInProcPlanEntryID.ToString() + "," + omodel.HOutCenterID.ToString() + "" +
                "," + omodel.HInCenterID.ToString() + "," + omodel.HOutSourceID.ToString() + "," + omodel.HInSourceID.ToString() + "" +
                "," + omodel.HQty.ToString() + "," + omodel.HOutEmpID.ToString() + "," + omodel.HInEmpID.ToString() + ",'" + SqlText(omodel.HSeOrderBillNo) + "'" +
                "," + omodel.HSeOrderInterID.ToString() + "," + omodel.HSeOrderEntryID.ToString() + ",'" + SqlText(omodel.HRemark) + "'" +
                //附加制单人字段
                ",'" + SqlText(ClsPub.CurUserName) + "',getdate()) ");

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Same failure path as ModifyBill: the message goes to sReturn, the transaction is
                // rolled back and the exception is rethrown.
                sReturn = err.Message;
                oCn.RollBack();
                throw err;
            }


        }
        /// <summary>
        /// Loads the header row whose HInterID equals lngBillKey into omodel. It returns false with
        /// a message when no row matches and true after loading. On any error it puts the text in
        /// sReturn and rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            DataSet oData;
            try
            {
                // The key is a long, so joining it into the text always gives a plain numeric
                // comparison. The result table is named after the main table.
                oData = oCn.RunProcReturn("Select * from Sc_ProcessMoveBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessMoveBillMain");

                // Returns before omodel is touched, so an unknown key leaves the previously loaded
                // bill's values in the model.
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //单据头....

                omodel.HYear = ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"]);
                // Only row 0 is read. Each column is converted to its field's type: isLong for
                // IDs, year and period, isStrNull for text, isInt for HBillStatus, isDate for
                // HDate and isDoule for HQty.
                omodel.HPeriod = ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = ClsPub.isInt(oData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HICMOInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HMaterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(oData.Tables[0].Rows[0]["HUnitID"]);
                omodel.HBatchNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HOutProcPlanBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HOutProcPlanBillNo"]);
                omodel.HOutProcPlanInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HOutProcPlanInterID"]);
                omodel.HOutProcPlanEntryID = ClsPub.isLong(oData.Tables[0].Rows[0]["HOutProcPlanEntryID"]);
                omodel.HInProcPlanBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HInProcPlanBillNo"]);
                omodel.HInProcPlanInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInProcPlanInterID"]);
                omodel.HInProcPlanEntryID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInProcPlanEntryID"]);
                omodel.HOutCenterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HOutCenterID"]);
                omodel.HInCenterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInCenterID"]);
                omodel.HOutSourceID = ClsPub.isLong(oData.Tables[0].Rows[0]["HOutSourceID"]);
                omodel.HInSourceID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInSourceID"]);
                omodel.HQty = ClsPub.isDoule(oData.Tables[0].Rows[0]["HQty"]);
                omodel.HOutEmpID = ClsPub.isLong(oData.Tables[0].Rows[0]["HOutEmpID"]);
                omodel.HInEmpID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInEmpID"]);
                omodel.HSeOrderBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HSeOrderBillNo"]);
                omodel.HSeOrderInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HSeOrderInterID"]);
                omodel.HSeOrderEntryID = ClsPub.isLong(oData.Tables[0].Rows[0]["HSeOrderEntryID"]);
                omodel.HRemark = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HRemark"]);
                // These audit columns are read as strings, dates included. Of the fields from here
                // to HDeleteDate, AddBill writes only HMaker and HMakeDate and ModifyBill writes
                // only HUpDater and HUpDateDate.
                omodel.HBacker = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDater = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HUpDater"]);
                omodel.HUpDateDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HUpDateDate"]);

                omodel.HCloseMan = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HCloseDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HCloseDate"]);
                // HCloseType is the one flag in the header, read as a bool.
                omodel.HCloseType = ClsPub.isBool(oData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteMan = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HDeleteMan"]);
                omodel.HDeleteDate = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HDeleteDate"]);


                //单据体....
              
                oData = oCn.RunProcReturn("Select * from Sc_ProcessMoveBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_ProcessMoveBillSub");
                // Drops entries left from an earlier bill. This runs only after the sub-row query
                // returns, so a failing query leaves the list unchanged.
                DetailColl.Clear();

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // There is no transaction here to roll back, so the error text is set and the
                // exception is rethrown.
                sReturn = err.Message;
                throw err;
            }


        }
    }
}

/*
 * Maintains one check-tool record (检具档案) in table Gy_CheckToolsFileMain through the bill framework
 * of ClsXt_BaseBill. AddBill inserts the header held in omodel, ModifyBill updates it by HInterID,
 * ShowBill reads a row back into omodel, and CheckBill stamps the checker and check date. The
 * shared omodel instance is the hand-off between a form and the database: callers fill it before
 * AddBill or ModifyBill and read it after ShowBill. Statements are built as SQL text, with most
 * string fields passed through SqlStr and numbers and dates spliced in as their ToString() text.
 * Only AddBill and ModifyBill open a transaction on oCn.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Model;
using Pub_Class;
using Pub_Control;
using DBUtility;
using SQLHelper;
namespace DAL
{
    /// <summary>
    /// Takes oCn, BillType, HBillSubType and the MvarItemKey settings from ClsXt_BaseBill; the
    /// constructor fills them in for this record type.
    /// </summary>
    public class ClsGy_CheckToolsFileMain : ClsXt_BaseBill
    {

        //---------单据表头----------

        public Model.ClsGy_CheckToolsFileMain omodel = new Model.ClsGy_CheckToolsFileMain();
        //-----单据字段---------

        public List<ClsGy_CheckToolsFileSub> DetailColl = new List<ClsGy_CheckToolsFileSub>();



        public ClsGy_CheckToolsFileMain()
        {
            MvarItemKeySub = "Gy_CheckToolsFileSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // MvarItemKey is the table name that CheckBill splices into its UPDATE, so it has to
            // match the Gy_CheckToolsFileMain name hard-coded in the other statements.
            MvarItemKey = "Gy_CheckToolsFileMain";
            MvarReportTitle = "检具档案";
            // AddBill passes BillType to ClsPub.CreateBillID to allocate HInterID, and also stores
            // it as HBillType; HBillSubType is stored alongside it.
            this.BillType = "4101";
            this.HBillSubType = "4101";

        }
        ~ClsGy_CheckToolsFileMain()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted SQL literal by doubling each apostrophe,
        /// so the quote does not end the literal; for example a'b becomes a''b. A null value
        /// becomes an empty string, so a null text field is saved as '' rather than NULL.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改检具档案
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // Overwrites the editable header columns of the row whose HInterID equals lngBillKey,
            // setting HUpDater to the current user and HUpDateDate to the server's getdate(). It
            // then calls DeleteRelation with the same key. HBillType, HBillSubType, HMaker and
            // HMakeDate are not in the SET list, so the creation stamps written by AddBill are
            // kept.
            try
            {
                // The transaction is opened before the UPDATE so that a failure in DeleteRelation
                // also undoes the header change through the RollBack in the catch.
                oCn.BeginTran();
                //表头
                oCn.RunProc("UpDate Gy_CheckToolsFileMain set   HBillNo='" + SqlStr(omodel.HBillNo) + "',"
                + "HDate='" + omodel.HDate.ToString() + "',HYear='" + omodel.HYear.ToString()
                + "',HPeriod='" + omodel.HPeriod.ToString() + "',HBillStatus='"
                + omodel.HBillStatus.ToString() + "',HRemark='" + SqlStr(omodel.HRemark)
                + "',HUpDater='" + ClsPub.CurUserName + "',HUpDateDate=getdate(),HCheckToolsNumber='" + SqlStr(omodel.HCheckToolsNumber)
                + "',HCheckToolsNo='" + SqlStr(omodel.HCheckToolsNo) + "',HName=" + "'" + SqlStr(omodel.HName)
                + "',HModel='" + SqlStr(omodel.HModel) + "',HModel2='" + SqlStr(omodel.HModel2) + "',HBarCode='"
                + SqlStr(omodel.HBarCode) + "',HSubjoin='" + SqlStr(omodel.HSubjoin) + "',HSubjoin2='"
                + SqlStr(omodel.HSubjoin2) + "',HSubjoin3='" + SqlStr(omodel.HSubjoin3) + "',HPICNo='"
                + SqlStr(omodel.HPICNo) + "',HMaterID=" + omodel.HMaterID.ToString() + ",HMaterNumber='"
                + SqlStr(omodel.HMaterNumber) + "',HCheckToolsType=" + omodel.HCheckToolsType.ToString()
                + ",HUnitID=" + omodel.HUnitID.ToString() + ",HSecUnitID=" + omodel.HSecUnitID.ToString()
                + ",HSecUnitRate=" + omodel.HSecUnitRate.ToString() + ",HInComDate='" + omodel.HInComDate.ToString()
                + "',HOutComDate='" + omodel.HOutComDate.ToString() + "',HOutComNo='" + SqlStr(omodel.HOutComNo)
                + "',HDeptID=" + omodel.HDeptID.ToString() + ",HBatchNo='" + SqlStr(omodel.HBatchNo)
                + "',HSupID=" + omodel.HSupID.ToString() + ",HSupNumber='" + SqlStr(omodel.HSupNumber)
                + "',HPrintQty=" + omodel.HPrintQty.ToString() + ",HCheckToolsStatus='" + SqlStr(omodel.HCheckToolsStatus)
                + "',HWhID=" + omodel.HWhID.ToString() + ",HVersion='" + SqlStr(omodel.HVersion)
                + "',HSPGroupID=" + omodel.HSPGroupID.ToString() + ",HSPID=" + omodel.HSPID.ToString()
                + ",HDesignLife=" + omodel.HDesignLife.ToString() + ",HUseLife=" + omodel.HUseLife.ToString()
                + ",HLeaveLife=" + omodel.HLeaveLife.ToString() + ",HProdQty=" + omodel.HProdQty.ToString()
                + ",HProdWeight=" + omodel.HProdWeight.ToString() + " where HInterID=" + lngBillKey.ToString());

                // Runs on the same oCn after the header update, so it belongs to the same
                // transaction. Any text it writes to sReturn is replaced by the success message on
                // the next line.
                this.DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";

                oCn.Commit();


                return true;


            }
            catch (Exception ex)
            {
                // On any failure the error text goes to sReturn, the open transaction is rolled
                // back and the exception is rethrown. Callers therefore receive both the message
                // and the exception, never a false return.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 新增检具档案
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {

            // Inserts a new header row from omodel, stamping HMaker with the current user and
            // HMakeDate with getdate(). omodel.HInterID is overwritten with a newly allocated ID,
            // replacing any value the caller set. HPrintQty, HUseLife, HLeaveLife, HProdQty and
            // HProdWeight are not in the column list; of the methods here, only ModifyBill writes
            // them.
            try
            {
                //表头
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                // HInterID was requested from ClsPub.CreateBillID before this transaction starts,
                // so that call falls outside the RollBack in the catch.
                oCn.BeginTran();
                // The column and value lists are positional. A new column must be added at the
                // same position in both lists, wrapped in quotes and SqlStr if it is text. Date
                // values such as HDate and HInComDate are spliced in as their ToString() text, so
                // the database must be able to parse that format.
                oCn.RunProc("Insert Into Gy_CheckToolsFileMain (HBillType,HBillSubType,HInterID,HBillNo,HBillStatus,HDate,HMaker,"
                        + "HMakeDate,HYear,HPeriod,HRemark,"
                                 + "HCheckToolsNumber,HCheckToolsNo,HName,HModel,HModel2,HBarCode,HSubjoin,HSubjoin2,HSubjoin3,HPICNo,HMaterID,HMaterNumber,HCheckToolsType,HUnitID,HSecUnitID,HSecUnitRate,HInComDate,HOutComDate,HOutComNo,HDeptID,HBatchNo,HSupID,HSupNumber,HCheckToolsStatus,"
                                 + "HWhID,HVersion,HSPGroupID,HSPID,HDesignLife)  "
                + "values('" + this.BillType + "','" + this.HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'," + omodel.HBillStatus.ToString() + ",'"
                + omodel.HDate.ToString() + "',"
                + "'" + ClsPub.CurUserName + "',getdate(),"
                + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "',"
                        + "'" + SqlStr(omodel.HCheckToolsNumber) + "','" + SqlStr(omodel.HCheckToolsNo) + "','" + SqlStr(omodel.HName) + "','" + SqlStr(omodel.HModel) + "','" + SqlStr(omodel.HModel2) + "','"
                        + SqlStr(omodel.HBarCode) + "','" + SqlStr(omodel.HSubjoin) + "','" + SqlStr(omodel.HSubjoin2) + "','" + SqlStr(omodel.HSubjoin3) + "','" + SqlStr(omodel.HPICNo) + "'," + omodel.HMaterID.ToString() + ",'"
                        + SqlStr(omodel.HMaterNumber) + "'," + omodel.HCheckToolsType.ToString() + "," + omodel.HUnitID.ToString() + "," + omodel.HSecUnitID.ToString() + "," + omodel.HSecUnitRate.ToString() + ",'"
                        + omodel.HInComDate.ToString() + "','" + omodel.HOutComDate.ToString() + "','" + SqlStr(omodel.HOutComNo) + "'," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HBatchNo) + "'," + omodel.HSupID.ToString() + ",'" + SqlStr(omodel.HSupNumber) + "','"
                        + SqlStr(omodel.HCheckToolsStatus) + "'," + omodel.HWhID.ToString() + ",'" + SqlStr(omodel.HVersion) + "'," + omodel.HSPGroupID.ToString() + "," + omodel.HSPID.ToString() + "," + omodel.HDesignLife.ToString() + ") ");



                sReturn = "新增单据成功！";

                oCn.Commit();


                return true;
            }
            catch (Exception ex)
            {
                // Same handling as ModifyBill: the message is kept, the insert is rolled back and
                // the exception is rethrown.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            // Loads the row whose HInterID equals lngBillKey into omodel and returns true. If no
            // row exists, it returns false with a not-found message and leaves omodel unchanged.
            // Values are assigned onto the existing omodel rather than a new instance, so model
            // properties not read here keep whatever they held before.
            try
            {


                DataSet ds;
                ds = oCn.RunProcReturn("Select * from Gy_CheckToolsFileMain Where HInterID=" + lngBillKey.ToString(), "Gy_CheckToolsFileMain");

                // Only Rows[0] is read below, so if several rows shared the key, the others would
                // be ignored.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                // HCheckItemNowID, HCheckItemNextID and HCheckFlowID are read here, but neither
                // AddBill nor ModifyBill writes them.
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // The audit date columns are kept as trimmed strings, not parsed dates. A NULL
                // column yields an empty string, because DBNull.ToString() returns "".
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                 omodel.HCheckToolsNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckToolsNumber"]);
                 omodel.HCheckToolsNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckToolsNo"]);
                 omodel.HName  = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HName"]);
                 omodel.HModel = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HModel"]);
                 omodel.HModel2 = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HModel2"]);
                 omodel.HBarCode = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode"]);
                 omodel.HSubjoin = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSubjoin"]);
                 omodel.HSubjoin2 = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSubjoin2"]);
                 omodel.HSubjoin3 = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSubjoin3"]);
                 omodel.HPICNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPICNo"]);
                 omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                 omodel.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaterNumber"]);
                 omodel.HCheckToolsType = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckToolsType"]);
                 omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                 omodel.HSecUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecUnitID"]);
                 omodel.HSecUnitRate = ClsPub.isSingle(ds.Tables[0].Rows[0]["HSecUnitRate"]);
                omodel.HInComDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HInComDate"]);
                omodel.HOutComDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HOutComDate"]);
                 omodel.HOutComNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOutComNo"]);
                 omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                 omodel.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBatchNo"]);
                 omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                 omodel.HSupNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSupNumber"]);
                 omodel.HCheckToolsStatus = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckToolsStatus"]);
                 omodel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWhID"]);
                 omodel.HVersion = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVersion"]);
                 omodel.HSPGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPGroupID"]);
                 omodel.HSPID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPID"]);
                 omodel.HDesignLife = ClsPub.isSingle(ds.Tables[0].Rows[0]["HDesignLife"]);
                 
                 omodel.HPrintQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HPrintQty"]);
                 omodel.HUseLife = ClsPub.isDoule(ds.Tables[0].Rows[0]["HUseLife"]);
                 omodel.HLeaveLife = ClsPub.isLong(ds.Tables[0].Rows[0]["HLeaveLife"]);
                 omodel.HProdQty = ClsPub.isSingle(ds.Tables[0].Rows[0]["HProdQty"]);
                 omodel.HProdWeight = ClsPub.isSingle(ds.Tables[0].Rows[0]["HProdWeight"]);
                // The life and quantity fields that ModifyBill writes are loaded above, so saving
                // after a show sends the stored values back.
                sReturn = "显示单据成功！";
                return true;


            }
            catch (Exception ex)
            {
                // No transaction is open here, so the catch only records the message before
                // rethrowing.
                sReturn = ex.Message;

                throw ex;
            }

        }


        /// <summary>
        /// 单据审核
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Marks the record as checked by writing the current user to HChecker and
            // ClsPub.GetServerDate(-1) to HCheckDate for the given HInterID. It runs a single
            // UPDATE without BeginTran. It neither reads nor changes HBillStatus, so whether the
            // record was already checked is not tested here. On success, sReturn is cleared to an
            // empty string rather than given a message.
            try
            {

                string sChecker;
                string sCheckDate;




                sChecker = ClsPub.CurUserName;
                sCheckDate = ClsPub.GetServerDate(-1);



                // The table name comes from MvarItemKey, set in the constructor. The date string
                // is inserted as-is inside quotes, while the user name goes through SqlStr.
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + SqlStr(sChecker) + "',HCheckDate='" + sCheckDate + "' Where HInterID=" + lngBillKey.ToString());



                sReturn = "";



                return true;

            }
            catch (Exception ex)
            {

                sReturn = ex.Message;
                throw ex;
            }

        }



    }
}

/*
 * Saves and loads change-record bills in Sc_ChangeNoteBillMain, using the oCn connection and
 * helpers of ClsXt_BaseBill. AddBill gets a new HInterID for bill type 3615 and inserts omodel as
 * a main row. ModifyBill updates the row for a given key and calls DeleteRelation inside the same
 * transaction. ShowBill reads a row back into omodel. Each method reports its result text through
 * sReturn; on an exception it puts the message there, rolls back any open transaction and
 * rethrows. Only the main table is handled here, and DetailColl is neither filled nor saved by
 * these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 变更记录
    /// </summary>
    public class ClsSc_ChangeNoteBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Only the first sub-table name is set; the other three are blanked. BillType 3615 is
        /// passed to CreateBillID and also stored in HBillType.
        /// </summary>
        public ClsSc_ChangeNoteBill()
        {
            MvarItemKeySub = "Sc_ChangeNoteBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_ChangeNoteBillMain";
            this.MvarReportTitle = "变更记录单";
            BillType = "3615";
        }
        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSc_ChangeNoteBill()
        {
            DetailColl = null;
        }
        public Model.ClsSc_ChangeNoteBillMain omodel = new Model.ClsSc_ChangeNoteBillMain();
        public List<Model.ClsSc_ChangeNoteBillSub> DetailColl = new List<Model.ClsSc_ChangeNoteBillSub>();

        /// <summary>
        /// Turns null into '' and doubles each single quote, as in the other data classes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return (sValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Updates the main row whose HInterID is lngBillKey from omodel. It stamps HUpDater with
        /// the current user and HUpDateDate with getdate(), and leaves HMaker and HMakeDate as they
        /// were. HDate is written through ToString(), so its text follows the current culture.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("UpDate Sc_ChangeNoteBillMain set" +
                                  " HBillNo='" + SqlText(omodel.HBillNo) + "'" +
                                  ",HDate='" + omodel.HDate.ToString() + "'" +
                                  ",HYear=" + omodel.HYear.ToString() + "" +
                                  ",HPeriod=" + omodel.HPeriod.ToString() + "" +
                                  ",HRemark='" + SqlText(omodel.HRemark) + "'" +
                                  ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'" +
                                   ",HUpDateDate=getdate()" +
                                  ",HChangeNote='" + SqlText(omodel.HChangeNote) + "'" +
                                  ",HChangeTools='" + SqlText(omodel.HChangeTools) + "'" +
                                  ",HFlagNo='" + SqlText(omodel.HFlagNo) + "'" +
                                    ",HChangeTime='" + SqlText(omodel.HChangeTime) + "'" +
                                ",HChangeMan='" + SqlText(omodel.HChangeMan) + "'" +
 
                                        
                                   
                                   " where HInterID=" + lngBillKey.ToString());
                // Runs before Commit, so an exception from it also rolls back the update. sReturn
                // is set to the success text only after it returns.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }

        }
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new ID is created before the transaction begins and kept in omodel.HInterID,
                // so after a successful call the caller can read the new key from there.
                this.omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // HBillType and HBillSubType come from this object rather than from omodel. The
                // maker is the current user and HMakeDate is the server's getdate().
                oCn.RunProc("Insert Into Sc_ChangeNoteBillMain " +
                                  "(HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate" +
                                  ",HChangeNote" +
                                  ",HChangeTools" +
                                  ",HFlagNo" +
                                  ",HChangeTime" +
                                  ",HChangeMan" +
 
                                   ")"
                                  + "values('" + this.BillType + "','" + this.HBillSubType + "'," + omodel.HInterID.ToString() + ",'"
                                  + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString() + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'"
                                  + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate(),'"
                                    + SqlText(omodel.HChangeNote) + "','"
                                  + SqlText(omodel.HChangeTools) + "','"
                                  + SqlText(omodel.HFlagNo) + "','"
                                  + SqlText(omodel.HChangeTime) + "','"
                                  + SqlText(omodel.HChangeMan) + "'"
 
                                  + ") ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Loads only the main row. If the row is missing, it returns false with sReturn set to the
        /// not-found text and leaves omodel as it was.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from Sc_ChangeNoteBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ChangeNoteBillMain");
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, date and flag columns go through ClsPub converters. Audit fields such
                // as HCheckDate or HDeleteMan are kept as trimmed text.
                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() turns a DBNull value into an empty string.
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // The change-specific columns are read with isStrNull, matching the way AddBill
                // and ModifyBill write them as text.
                omodel.HChangeNote = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HChangeNote"]);
                omodel.HChangeTools = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HChangeTools"]);
                omodel.HFlagNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HFlagNo"]);
                omodel.HChangeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HChangeTime"]);
                omodel.HChangeMan = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HChangeMan"]);
      

                sReturn = "显示单据成功！";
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

/*
 * Stores a completion-work bill as one header row in Sc_MESEndWorkBillMain and reads its detail
 * rows from Sc_MESEndWorkBillSub, using the base bill class's oCn connection. The public omodel
 * header and DetailColl list are shared state. A caller fills them before AddBill or ModifyBill,
 * and ShowBill refills them from the database for a given HInterID. AddBill and ModifyBill each
 * run in one transaction that rolls back on any exception, while CheckBill and ShowBill send their
 * statements without one. Each public method reports a message through sReturn; on failure it sets
 * sReturn to the exception text and rethrows.
 */
using DBUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// oCn, BillType, HBillSubType, the MvarItemKey fields and the DeleteRelation and DeleteBillSub
    /// helpers used below come from ClsXt_BaseBill, since none of them is declared in this class.
    /// </summary>
    public class ClsSc_MESEndWorkBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// AddBill and ModifyBill read the header values from this model, and ShowBill overwrites
        /// them. ModifyBill and ShowBill also set its HInterID.
        /// </summary>
        public Model.ClsSc_MESEndWorkBillMain omodel = new Model.ClsSc_MESEndWorkBillMain();
        /// <summary>
        /// ShowBill clears this list and then adds one entry for each row of Sc_MESEndWorkBillSub,
        /// in HEntryID order.
        /// </summary>
        public List<Model.ClsSc_MESEndWorkBillSub> DetailColl = new List<Model.ClsSc_MESEndWorkBillSub>();
        public ClsSc_MESEndWorkBill()
        {
            // MvarItemKeySub names the detail table, and the other three sub keys are left empty.
            MvarItemKeySub = "Sc_MESEndWorkBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // This must match the header table name, because CheckBill builds its UPDATE from
            // MvarItemKey instead of a literal table name.
            MvarItemKey = "Sc_MESEndWorkBillMain";
            MvarReportTitle = "完工单";
            // AddBill stores this code as both HBillType and HBillSubType, and it passes BillType
            // to CreateBillID to get the new HInterID.
            BillType = "3788";
            HBillSubType = "3788";
        }
        /// <summary>
        /// Releases the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSc_MESEndWorkBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Prepares a string to sit inside single quotes in SQL text by doubling each quote, so
        /// it's becomes it''s. A null value becomes an empty string, so a null field is stored as
        /// '' and not as NULL.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// Stamps the header row with key lngBillKey as checked, writing the current user name and
        /// the value returned by GetServerDate(-1) into HChecker and HCheckDate.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUser = Pub_Class.ClsPub.CurUserName;
                string sDate = Pub_Class.ClsPub.GetServerDate(-1);
                oCn.RunProc(" Update " + this.MvarItemKey + " set HChecker='" + SqlText(sUser) + "',HCheckDate='" + SqlText(sDate) + "' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                // sReturn is filled before the rethrow, so callers get the message and must still
                // catch the exception.
                throw er;
            }
        }
        /// <summary>
        /// Rewrites the header row with key lngBillKey from omodel, then removes its relation and
        /// detail data. All of this runs in one transaction, so a failure in either delete also
        /// undoes the header update.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                
                // HMaker and HMakeDate are not in the SET list, so the original creator and
                // creation time stay unchanged. HUpDater and HUpDateDate record the current user
                // and the database time. String fields go through SqlText, while numbers and dates
                // are written with ToString.
                oCn.RunProc("UpDate Sc_MESEndWorkBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDate='" + omodel.HDate.ToString() + "',HYear='" + omodel.HYear.ToString() + "',HPeriod='" + omodel.HPeriod.ToString() + "',HBillStatus='" + omodel.HBillStatus.ToString() + "',HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(Pub_Class.ClsPub.CurUserName) + "',HUpDateDate=getdate()," +
                    "HPrintQty=" + omodel.HPrintQty.ToString() + ",HICMOInterID=" + omodel.HICMOInterID.ToString() + ",HICMOBillNo='" + SqlText(omodel.HICMOBillNo) + "',HProcPlanInterID=" + omodel.HProcPlanInterID.ToString() + ",HProcPlanEntryID=" + omodel.HProcPlanEntryID.ToString() + ",HProcPlanBillNo='" + SqlText(omodel.HProcPlanBillNo) + "',HProcExchInterID=" + omodel.HProcExchInterID.ToString() + ",HProcExchEntryID=" + omodel.HProcExchEntryID.ToString() + ",HProcExchBillNo='" + SqlText(omodel.HProcExchBillNo) + "',HMaterID=" + omodel.HMaterID.ToString() + ",HProcID=" + omodel.HProcID.ToString() + ",HICMOQty=" + omodel.HICMOQty.ToString() + ",HPlanQty=" + omodel.HPlanQty.ToString() + ",HEndWorkTime='" + omodel.HEndWorkTime.ToString() + "',HSourceID=" + omodel.HSourceID.ToString() + ",HGroupID=" + omodel.HGroupID.ToString() + ",HDeptID=" + omodel.HDeptID.ToString() + ",HEmpID=" + omodel.HEmpID.ToString() + ",HQty=" + omodel.HQty.ToString() + ",HBadCount=" + omodel.HBadCount.ToString() + ",HWasterQty=" + omodel.HWasterQty.ToString() + ",HWasterQty2=" + omodel.HWasterQty2.ToString() + ",HSelfBadCount=" + omodel.HSelfBadCount.ToString() + ",HPieceQty=" + omodel.HPieceQty.ToString() + ",HReportType='" + SqlText(omodel.HReportType) + "',HBarCode='" + SqlText(omodel.HBarCode) + "',HAddr='" + SqlText(omodel.HAddr) + "',HBarCodeMaker='" + SqlText(omodel.HBarCodeMaker) + "',HBarCodeMakeDate='" + omodel.HBarCodeMakeDate.ToString() + "' where HInterID=" + lngBillKey.ToString());
                // Both deletes use lngBillKey directly, not omodel.HInterID, which is only
                // assigned after them.
                this.DeleteRelation(ref sReturn, lngBillKey);
                this.DeleteBillSub(lngBillKey);
                // After this line omodel carries the saved row's key, whatever key it held before
                // the call.
                omodel.HInterID = lngBillKey;
                foreach (Model.ClsSc_MESEndWorkBillSub osub in DetailColl)
                {
                     
                }
                sReturn = "修改单据成功！";
                // Commit is reached only when every statement has succeeded. Any exception skips
                // it and goes to RollBack.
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
        /// Inserts omodel as a new header row under a newly generated HInterID, inside a
        /// transaction that rolls back on any exception.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is generated before BeginTran and stored in omodel, so omodel.HInterID
                // keeps the new value even when the insert fails and is rolled back.
                // ClsPub.sExeReturnInfo is passed to CreateBillID by reference.
                omodel.HInterID = Pub_Class.ClsPub.CreateBillID(this.BillType, ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // HDate, HMakeDate, HEndWorkTime and HBarCodeMakeDate are all set to the server's
                // getdate(). Whatever omodel holds for those dates is not written on insert.
                // HPrintQty is not in the column list either.
                oCn.RunProc("Insert Into Sc_MESEndWorkBillMain " +
                    " (HBillType,HBillSubType,HInterID,HBillNo,HBillStatus,HDate,HMaker,HMakeDate,HYear,HPeriod,HRemark,HICMOInterID,HICMOBillNo,HProcPlanInterID,HProcPlanEntryID,HProcPlanBillNo,HProcExchInterID,HProcExchEntryID,HProcExchBillNo,HMaterID,HProcID,HICMOQty,HPlanQty,HEndWorkTime,HSourceID,HGroupID,HDeptID,HEmpID,HReportType,HBarCode,HAddr,HBarCodeMaker,HBarCodeMakeDate,HQty,HBadCount,HWasterQty,HWasterQty2,HSelfBadCount,HPieceQty) "+
                    " values('" + this.BillType + "','" + this.HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + omodel.HBillStatus.ToString() + ",getdate(),'" + SqlText(Pub_Class.ClsPub.CurUserName) + "',getdate()," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "'," + omodel.HICMOInterID.ToString() + ",'" + SqlText(omodel.HICMOBillNo) + "'," + omodel.HProcPlanInterID.ToString() + "," + omodel.HProcPlanEntryID.ToString() + ",'" + SqlText(omodel.HProcPlanBillNo) + "'," + omodel.HProcExchInterID.ToString() + "," + omodel.HProcExchEntryID.ToString() + ",'" + SqlText(omodel.HProcExchBillNo) + "'," + omodel.HMaterID.ToString() + "," + omodel.HProcID.ToString() + "," + omodel.HICMOQty.ToString() + "," + omodel.HPlanQty.ToString() + ",getdate()," + omodel.HSourceID.ToString() + "," + omodel.HGroupID.ToString() + "," + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + ",'" + SqlText(omodel.HReportType) + "','" + SqlText(omodel.HBarCode) + "','" + SqlText(omodel.HAddr) + "','" + SqlText(omodel.HBarCodeMaker) + "',getdate()," + omodel.HQty.ToString() + "," + omodel.HBadCount.ToString() + "," + omodel.HWasterQty.ToString() + "," + omodel.HWasterQty2.ToString() + "," + omodel.HSelfBadCount.ToString() + "," + omodel.HPieceQty.ToString() + ") ");
                foreach (Model.ClsSc_MESEndWorkBillSub osub in DetailColl)
                {
                    
                }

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
        /// Loads the header row with key lngBillKey into omodel and rebuilds DetailColl from the
        /// detail table. When no header row exists, it returns false with a message and leaves
        /// omodel and DetailColl as they were.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dt1 = oCn.RunProcReturn("Select * from Sc_MESEndWorkBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MESEndWorkBillMain");
                if (dt1.Tables[0].Rows.Count <= 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = dt1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = Pub_Class.ClsPub.isDate(dt1.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HPeriod"]);
                // The check-flow fields are read here, although neither AddBill nor ModifyBill
                // writes them.
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dt1.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(dt1.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HBillSubType"]);
                // The maker, updater, backer, checker, closer and deleter columns and their dates
                // are kept as trimmed strings through ToString, so a DBNull column becomes an
                // empty string.
                omodel.HMaker = dt1.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dt1.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dt1.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dt1.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dt1.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dt1.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dt1.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dt1.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dt1.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dt1.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dt1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dt1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HICMOInterID =Pub_Class.ClsPub.isLong( dt1.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HProcPlanInterID =Pub_Class.ClsPub.isLong( dt1.Tables[0].Rows[0]["HProcPlanInterID"]);
                omodel.HProcPlanEntryID =Pub_Class.ClsPub.isLong( dt1.Tables[0].Rows[0]["HProcPlanEntryID"]);
                omodel.HProcPlanBillNo = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HProcPlanBillNo"]);
                omodel.HProcExchInterID =Pub_Class.ClsPub.isLong( dt1.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchEntryID =Pub_Class.ClsPub.isLong( dt1.Tables[0].Rows[0]["HProcExchEntryID"]);
                omodel.HProcExchBillNo = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HProcExchBillNo"]);
                omodel.HMaterID =Pub_Class.ClsPub.isLong( dt1.Tables[0].Rows[0]["HMaterID"]);
                omodel.HProcID = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HProcID"]);
                omodel.HICMOQty =Pub_Class.ClsPub.isLong( dt1.Tables[0].Rows[0]["HICMOQty"]);
                omodel.HPlanQty = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HEndWorkTime = Pub_Class.ClsPub.isDate(dt1.Tables[0].Rows[0]["HEndWorkTime"]);
                omodel.HSourceID = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HSourceID"]);
                omodel.HGroupID =Pub_Class.ClsPub.isLong( dt1.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HEmpID"]);
                omodel.HQty = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HQty"]);
                omodel.HBadCount = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HBadCount"]);
                omodel.HWasterQty = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HWasterQty"]);
                omodel.HWasterQty2 = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HWasterQty2"]);
                omodel.HSelfBadCount = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HSelfBadCount"]);
                omodel.HPieceQty = Pub_Class.ClsPub.isLong(dt1.Tables[0].Rows[0]["HPieceQty"]);
                omodel.HReportType = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HReportType"]);
                omodel.HBarCode = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HBarCode"]);
                omodel.HAddr = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HAddr"]);
                omodel.HBarCodeMaker = Pub_Class.ClsPub.isStrNull(dt1.Tables[0].Rows[0]["HBarCodeMaker"]);
                omodel.HBarCodeMakeDate = Pub_Class.ClsPub.isDate(dt1.Tables[0].Rows[0]["HBarCodeMakeDate"]);
                // Detail rows are fetched by the same HInterID and ordered by HEntryID, so
                // DetailColl keeps entry order.
                DataSet dt = oCn.RunProcReturn("Select * from Sc_MESEndWorkBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "Sc_MESEndWorkBillSub");
                // The list is cleared only after the header has been found. Repeated calls
                // therefore do not append to an earlier bill's entries, and a missing bill leaves
                // the previous list in place.
                this.DetailColl.Clear();
                for (int n = 0; n < dt.Tables[0].Rows.Count; n++)
                {
                    // One new entry is added for each detail row, so DetailColl.Count equals the
                    // number of detail rows returned.
                    Model.ClsSc_MESEndWorkBillSub osub = new Model.ClsSc_MESEndWorkBillSub();
                     
                    DetailColl.Add(osub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw er;
            }
        }
    }
}

/*
 * Data access for a supplier enable/disable request bill, working only with the header row in
 * Cg_SupStatusChangeBillMain through the shared omodel field. AddBill generates an ID and bill
 * number and inserts omodel, ModifyBill updates the header by key, and ShowBill reads a header
 * back into omodel. Writes run inside an oCn transaction that is committed on success and rolled
 * back on any exception. Text values are escaped with SqlText before being concatenated into SQL,
 * and failures put the message in sReturn and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Pub_Class;
using DBUtility;
using System.Data.SqlClient;
using Model;
namespace DAL
{
    /// <summary>
    /// 供应商启用禁用申请单
    /// </summary>
    public class ClsCg_SupStatusChangeBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Source of the values written by AddBill and ModifyBill. AddBill also stores the
        /// generated HInterID and HBillNo back into it, and ShowBill overwrites it in place.
        /// </summary>
        public Model.ClsCg_SupStatusChangeBillMain omodel = new Model.ClsCg_SupStatusChangeBillMain();
        public List<Model.ClsCg_SupStatusChangeBillSub> DetailColl = new List<Model.ClsCg_SupStatusChangeBillSub>();
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsCg_SupStatusChangeBill()
            : base()
        {
            // Detail and header table names for the base class; the extra detail slots are left
            // empty.
            this.MvarItemKeySub = "Cg_SupStatusChangeBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Cg_SupStatusChangeBillMain";
            MvarReportTitle = "客户信用额度申请单";
            // BillType is passed to the ID and number generators in AddBill and is written to the
            // HBillType column of new rows.
            this.BillType = "1112";

        }
        #endregion
         #region 析构函数
        ~ClsCg_SupStatusChangeBill()
        {
            DetailColl = null;
        }
        #endregion
        #region 修改单据
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey">单据ID</param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header update and DeleteRelation share this transaction, so if either one
                // throws, the catch rolls both back.
                oCn.BeginTran();
                // The row is chosen by lngBillKey, not by omodel.HInterID. HDate is written with
                // DateTime.ToString(), which includes the time and follows the current culture,
                // whereas AddBill writes ToShortDateString().
                oCn.RunProc("UpDate Cg_SupStatusChangeBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDeptID=" + omodel.HDeptID.ToString() + ",HEmpID=" + omodel.HEmpID.ToString() + ",HSupID=" + omodel.HSupID.ToString() + ",HDate='" + omodel.HDate.ToString() + "',HChangeStatus='" + SqlText(omodel.HChangeStatus) + "',HReason='" + SqlText(omodel.HReason) + "',HFinanceCheck='" + SqlText(omodel.HFinanceCheck) + "',HFinanceCheckStatus='" + SqlText(omodel.HFinanceCheckStatus) + "',HGeneralManager='" + SqlText(omodel.HGeneralManager) + "',HGeneralManagerStatus='" + SqlText(omodel.HGeneralManagerStatus) + "',HUpDater='" + SqlText(omodel.HUpDater) + "',HUpDateDate='" + SqlText(omodel.HUpDateDate) + "' where HInterID=" + lngBillKey.ToString() + "");
                // Runs with the same key after the update. Any message it puts in sReturn is
                // overwritten by the success text below.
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
        #endregion

        #region 新增单据
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // Both generators take BillType and report through the shared
                // ClsPub.sExeReturnInfo rather than sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                omodel.HBillNo = ClsPub.CreateBillCode(BillType, ref ClsPub.sExeReturnInfo, true);
                // If the generated number already exists, a new one is generated once and used
                // without a second check.
                if (IsExistBillNo(ref ClsPub.sExeReturnInfo, omodel.HBillNo, ClsPub.Enum_BillStatus.raw, omodel.HInterID))
                {
                    omodel.HBillNo = ClsPub.CreateBillCode(BillType, ref ClsPub.sExeReturnInfo, true);
                }
                // The ID gets the same single regeneration when it already exists.
                if (IsExistMainID(ref ClsPub.sExeReturnInfo, omodel.HInterID, ClsPub.Enum_BillStatus.raw))
                {
                    omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                }

                oCn.BeginTran();
                // Only the header is inserted. HMaker is the escaped current user name and
                // HMakeDate comes from the database's getdate(). HDate is written with
                // ToShortDateString(), so its time part is dropped.
                oCn.RunProc("Insert Into Cg_SupStatusChangeBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HEmpID,HDeptID,HSupID,HReason,HFinanceCheck,HFinanceCheckStatus,HGeneralManager,HGeneralManagerStatus,HChangeStatus)  values('" + BillType.ToString() + "'," + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "','" + this.omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate()," + omodel.HEmpID.ToString() + "," + omodel.HDeptID.ToString() + "," + omodel.HSupID.ToString() + ",'" + SqlText(omodel.HReason) + "','" + SqlText(omodel.HFinanceCheck) + "','" + SqlText(omodel.HFinanceCheckStatus) + "','" + SqlText(omodel.HGeneralManager) + "','" + SqlText(omodel.HGeneralManagerStatus) + "','" + SqlText(omodel.HChangeStatus) + "') ");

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
        #endregion

        #region 显示单据
        /// <summary>
        /// Loads the header whose HInterID equals lngBillKey into omodel. If no row exists it
        /// returns false and leaves omodel unchanged; detail lines are not read.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oRds;
                oRds = oCn.RunProcReturn("Select * from Cg_SupStatusChangeBillMain Where HInterID=" + lngBillKey.ToString() + "", "Cg_SupStatusChangeBillMain");
                if (oRds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // IDs, year, period and date go through the ClsPub converters. Text columns use
                // ToString().Trim(), so a NULL column becomes an empty string.
                omodel.HInterID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oRds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oRds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oRds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oRds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HEmpID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSupID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HSupID"]);
                omodel.HDeptID = ClsPub.isLong(oRds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HChangeStatus = oRds.Tables[0].Rows[0]["HChangeStatus"].ToString().Trim();

                omodel.HReason = oRds.Tables[0].Rows[0]["HReason"].ToString().Trim();
                omodel.HFinanceCheck = oRds.Tables[0].Rows[0]["HFinanceCheck"].ToString().Trim();
                omodel.HFinanceCheckStatus = oRds.Tables[0].Rows[0]["HFinanceCheckStatus"].ToString().Trim();
                omodel.HGeneralManager = oRds.Tables[0].Rows[0]["HGeneralManager"].ToString().Trim();
                omodel.HGeneralManagerStatus = oRds.Tables[0].Rows[0]["HGeneralManagerStatus"].ToString().Trim();

                omodel.HMaker = oRds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oRds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oRds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oRds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oRds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oRds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oRds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oRds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oRds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oRds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();

               

                omodel.HDeleteDate = oRds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oRds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
               
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Same quote doubling used for every text value above: a'b becomes a''b, and null becomes
        /// an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

    }
}

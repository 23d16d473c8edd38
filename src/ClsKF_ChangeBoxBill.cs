/*
 * Adds, updates and loads a box-change bill. The SQL written here reads and writes only the header
 * table KF_ChangeBoxBillMain. AddBill takes a new internal ID, then opens a transaction and
 * inserts omodel. ModifyBill updates the row for a given ID from omodel and then calls the
 * inherited DeleteRelation in the same transaction. ShowBill copies the row back into omodel. Text
 * values pass through SqlText before they are placed inside quoted SQL literals, and the inherited
 * connection oCn carries the transactions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;
namespace DAL
{
    public class ClsKF_ChangeBoxBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model: AddBill and ModifyBill write from it, and ShowBill fills it.
        /// </summary>
        public ClsKF_ChangeBoxBillMain omodel = new Model.ClsKF_ChangeBoxBillMain();
        public List<ClsKF_ChangeBoxBillSub> DetailColl = new List<Model.ClsKF_ChangeBoxBillSub>();

        public ClsKF_ChangeBoxBill()
        {
            MvarItemKeySub = "KF_ChangeBoxBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "KF_ChangeBoxBillMain";
            MvarReportTitle = "倒箱单";
            // BillType is written into the HBillType column and is also passed to
            // ClsPub.CreateBillID when a new ID is taken.
            BillType = "1240";
        }
        ~ClsKF_ChangeBoxBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal; for example,
        /// O'Neil becomes O''Neil and the literal ends where intended. A null input returns null,
        /// and string concatenation writes a null as nothing, which gives ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        //修改单据
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header update and DeleteRelation share one transaction, so a failure in
                // either step rolls back both. In the UPDATE, the numeric IDs and HPlanQty are
                // written unquoted through ToString. HDate uses the full ToString form, and
                // HUpDateDate comes from the server's getdate().
                oCn.BeginTran();
                //修改表头
                oCn.RunProc("UpDate KF_ChangeBoxBillMain set " +
                    "   HBillNo='" + SqlText(omodel.HBillNo) + "'" +
                "  ,HDate='" + omodel.HDate.ToString() + "'" +
                "  ,HYear='" + omodel.HYear.ToString() + "'" +
                "  ,HPeriod='" + omodel.HPeriod.ToString() + "'" +
                "  ,HRemark='" + SqlText(omodel.HRemark) + "'" +
                "  ,HUpDater='" + SqlText(ClsPub.CurUserName) + "'" +
                "  ,HUpDateDate=getdate()" +
                    "  ,HEmpID=" + omodel.HEmpID.ToString() +
                    "  ,HDeptID=" + omodel.HDeptID.ToString() +
                    "  ,HMaterID=" + omodel.HMaterID.ToString() +
                    "  ,HAuxPropID=" + omodel.HAuxPropID.ToString() +
                    "  ,HUnitID=" + omodel.HUnitID.ToString() +
                    "  ,HBatchNo='" + SqlText(omodel.HBatchNo) + "'" +
                    "  ,HPlanQty=" + omodel.HPlanQty.ToString() +
                    " where HInterID=" + lngBillKey.ToString());

                // Runs inside the open transaction, after the header update and with the same bill
                // key. Any text it leaves in sReturn is replaced by the success message on the
                // next line.
                DeleteRelation(ref sReturn,lngBillKey);

                sReturn = "修改单据成功！";
                // The commit comes only after both steps have completed without an exception.
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The method rolls back and then rethrows, so the caller gets the exception while
                // sReturn holds its message.
                oCn.RollBack();
                throw ex;
            }
        }

        //增加一张单据
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is requested before BeginTran, so that call is outside the transaction a
                // rollback undoes. omodel.HInterID keeps the new value even if the insert fails.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);

                oCn.BeginTran();

                // HDate is written as a short date string, and the numeric fields are unquoted.
                // HMaker is the current user name, and the server supplies HMakeDate through
                // getdate().
                oCn.RunProc("Insert Into KF_ChangeBoxBillMain " +
                "  (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod" +
                "  ,HMaker,HMakeDate,HRemark" +
                "  ,HEmpID,HDeptID,HMaterID,HAuxPropID,HUnitID,HBatchNo,HPlanQty) " +
                " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'" +
                "," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() +
                ",'" + SqlText(ClsPub.CurUserName) + "',getdate(),'" + SqlText(omodel.HRemark) + "'" +
                "," + omodel.HEmpID.ToString() + "" +
                "," + omodel.HDeptID.ToString() + "" +
                "," + omodel.HMaterID.ToString() + "" +
                "," + omodel.HAuxPropID.ToString() + "" +
                "," + omodel.HUnitID.ToString() + "" +
                ",'" + SqlText(omodel.HBatchNo) + "'" +
                "," + omodel.HPlanQty.ToString() + "" +
                ") ");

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

        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods;
                // lngBillKey is a long, so only a number is joined into the WHERE clause.
                ods = oCn.RunProcReturn("Select * from KF_ChangeBoxBillMain Where HInterID=" + lngBillKey.ToString(), "KF_ChangeBoxBillMain");
                // When the row is missing, the method returns false and leaves omodel unchanged.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //显示表头
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // These fields are specific to the box-change header. HBatchNo goes through
                // isStrNull, while the text fields above use ToString and Trim.
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                omodel.HAuxPropID = ClsPub.isLong(ods.Tables[0].Rows[0]["HAuxPropID"]);
                omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"]);
                omodel.HBatchNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HPlanQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPlanQty"]);


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // No transaction was opened here, so the method sets the message and rethrows
                // without a rollback.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}

/*
 * Data layer for bill type 2002. It inserts a new header row, rewrites an existing header and
 * removes its detail rows, and reads a bill's header and details back into omodel and DetailColl.
 * Callers fill omodel before AddBill or ModifyBill. Both methods build SQL text from the model's
 * fields, pass text values through SqlText, and run inside a transaction on the inherited oCn
 * connection that commits on success and rolls back on any exception. ShowBill reads the header
 * row and the HEntryID-ordered detail rows with the ClsPub converters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace DAL
{
    /// <summary>
    /// 其它应收单数据层
    /// </summary>
    public class ClsYS_ReceiveOtherBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header model: AddBill and ModifyBill read it, and ShowBill writes it.
        /// </summary>
        public Model.ClsYS_ReceiveOtherBillMain omodel = new Model.ClsYS_ReceiveOtherBillMain();
        /// <summary>
        /// Detail lines that ShowBill rebuilds in HEntryID order; neither AddBill nor ModifyBill
        /// reads this list.
        /// </summary>
        public List<Model.ClsYS_ReceiveOtherBillSub> DetailColl = new List<Model.ClsYS_ReceiveOtherBillSub>();

        public ClsYS_ReceiveOtherBill()
        {
            // A single detail table, which ShowBill queries by name; the three extra sub-table
            // slots stay empty.
            MvarItemKeySub = "YS_ReceiveOtherBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "YS_ReceiveOtherBillMain";
            MvarReportTitle = "其他应收单";

            // BillType is the code passed to CreateBillID, and AddBill writes BillType and
            // HBillSubType into the header row.
            BillType = "2002";

            HBillSubType = "2002";
        }

        /// <summary>
        /// The finalizer only drops the list reference.
        /// </summary>
        ~ClsYS_ReceiveOtherBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Makes a string fit inside a single-quoted SQL literal by doubling every quote, so it's
        /// becomes it''s, and turns null into an empty string. Only string fields go through it;
        /// numbers and dates are written with ToString.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {

            // The steps run in a fixed order inside one transaction: header update,
            // DeleteRelation, then removal of the detail rows. A failure at any step rolls back
            // all of them.
            try
            {
                oCn.BeginTran();
                #region  修改单据头信息

                // The update stamps HUpDater with the current user and HUpDateDate with the server
                // clock. HAccDate keeps only its date part through ToShortDateString, and numeric
                // values use their default ToString text.
                oCn.RunProc("UpDate YS_ReceiveOtherBillMain set " +
                    "   HBillNo='" + SqlText(omodel.HBillNo) +
                    "',HDate='" + omodel.HDate.ToString() +
                    "',HYear='" + omodel.HYear.ToString() +
                    "',HPeriod='" + omodel.HPeriod.ToString() +
                    "',HRemark='" + SqlText(omodel.HRemark) +
                    "',HUpDater='" + SqlText(Pub_Class.ClsPub.CurUserName) +
                    "',HUpDateDate=getdate()" +
                    ",HAccDate='" + omodel.HAccDate.ToShortDateString() +
                    "',HCusID=" + omodel.HCusID.ToString() +
                    ",HCurID=" + omodel.HCurID.ToString() +
                    ",HExRate=" + omodel.HExRate.ToString() +
                    ",HDeptID=" + omodel.HDeptID.ToString() +
                    ",HEmpID=" + omodel.HEmpID.ToString() +
                    ",HSumMoney=" + omodel.HSumMoney.ToString() +

                    ",HExplanation='" + SqlText(omodel.HExplanation) +
                    "',HInnerBillNo='" + SqlText(omodel.HInnerBillNo) +

                    "' where HInterID=" + lngBillKey.ToString());

                #endregion

                #region   删除对应单据
                // Any message DeleteRelation writes to sReturn is replaced by the success text set
                // below.
                DeleteRelation(ref sReturn, lngBillKey);
                #endregion

                #region  修改单据体

                // Removes every detail row for the key through the base class, inside the same
                // transaction.
                base.DeleteBillSub(lngBillKey);

                // Points the model at the bill just modified, so code that reads omodel afterwards
                // sees the right key.
                omodel.HInterID = lngBillKey;

                #endregion

                sReturn = "修改单据成功！";
                // sReturn is set before Commit. If Commit throws, the catch replaces that message
                // with the error text.
                oCn.Commit();
                return true;
            }
            catch (Exception vError)
            {
                sReturn = vError.Message;
                // RollBack runs before the rethrow, so none of the three steps stays applied after
                // a failure.
                oCn.RollBack();
                throw vError;
            }
        }

        /// <summary>
        /// 增加一张新单据
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                #region  获取新单据内码
                // The new key is fetched from CreateBillID for BillType before BeginTran, so this
                // call is outside the transaction and a later rollback does not undo it.
                omodel.HInterID = Pub_Class.ClsPub.CreateBillID(BillType, ref Pub_Class.ClsPub.sExeReturnInfo);
                #endregion

                oCn.BeginTran();

                #region  插入单据头
                // Only the header row is inserted. HBillType and HBillSubType come from the
                // constructor codes rather than from omodel, and HMaker and HMakeDate are the
                // current user and the server clock.
                oCn.RunProc("Insert Into YS_ReceiveOtherBillMain " +
                    "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate" +
                    ",HAccDate,HCusID,HCurID,HExRate,HDeptID,HEmpID,HSumMoney,HExplanation,HInnerBillNo)" +
                    "  values('" + BillType + "','" + HBillSubType + "'," +
                    omodel.HInterID.ToString() + ",'" +
                    SqlText(omodel.HBillNo) + "','" +
                    omodel.HDate.ToString() + "', " +
                    omodel.HYear.ToString() + "," +
                    omodel.HPeriod.ToString() + ",'" +
                    SqlText(omodel.HRemark) + "','" +
                    SqlText(Pub_Class.ClsPub.CurUserName) + "',getdate()" +
                    ",'" + omodel.HAccDate.ToShortDateString() + "'," +
                    omodel.HCusID.ToString() + "," +
                    omodel.HCurID.ToString() + "," +
                    omodel.HExRate.ToString() + ", " +
                    omodel.HDeptID.ToString() + "," +
                    omodel.HEmpID.ToString() + "," +
                    omodel.HSumMoney.ToString() + ",'" +
                    SqlText(omodel.HExplanation) + "','" +
                    SqlText(omodel.HInnerBillNo) + "') ");
                #endregion

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception vError)
            {
                sReturn = vError.Message;
                oCn.RollBack();
                throw vError;
            }
        }

        /// <summary>
        /// Follows the same read path as the receipt bill's ShowBill, with fewer header columns and
        /// only the common detail columns. It returns false when the header is missing, and
        /// otherwise copies any error into sReturn and rethrows it.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet rsMain = oCn.RunProcReturn("Select * from YS_ReceiveOtherBillMain Where HInterID=" + lngBillKey.ToString(), "YS_ReceiveOtherBillMain");

                // Returning here leaves omodel and DetailColl as an earlier call left them.
                if (rsMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                #region  基本信息

                omodel.HYear = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(rsMain.Tables[0].Rows[0]["HDate"]);
                // Text columns use ToString().Trim(), so a DBNull value becomes an empty string.
                omodel.HBillNo = rsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(rsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = rsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = rsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = rsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = rsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = rsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = rsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = rsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = rsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = rsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = rsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = rsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(rsMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = rsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = rsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                #endregion

                #region  专用信息
                // HAccDate is read as a date here, which suits the ToShortDateString call that
                // AddBill and ModifyBill make when writing it.
                omodel.HAccDate = Pub_Class.ClsPub.isDate(rsMain.Tables[0].Rows[0]["HAccDate"]);
                omodel.HCusID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCusID"]);
                omodel.HCurID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HCurID"]);
                // The exchange rate goes through isSingle and the sum through isDoule, each
                // matching the type of the model property it sets.
                omodel.HExRate = Pub_Class.ClsPub.isSingle(rsMain.Tables[0].Rows[0]["HExRate"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(rsMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSumMoney = Pub_Class.ClsPub.isDoule(rsMain.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(rsMain.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion

                #region   明细信息

                // Sorting by HEntryID fixes the list order. No detail rows is not an error and
                // leaves the list empty.
                DataSet rsDetail = oCn.RunProcReturn("Select * from YS_ReceiveOtherBillSub Where HInterID=" + lngBillKey.ToString() + " order by HEntryID ", "YS_ReceiveOtherBillSub");

                // Clearing first stops lines from an earlier bill from staying in the list.
                DetailColl.Clear();
                for (int i = 0; i < rsDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsYS_ReceiveOtherBillSub omodelSub = new Model.ClsYS_ReceiveOtherBillSub();

                    omodelSub.HInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(rsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = rsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = rsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = Pub_Class.ClsPub.isDoule(rsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = Pub_Class.ClsPub.isStrNull(rsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = Pub_Class.ClsPub.isBool(rsDetail.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = Pub_Class.ClsPub.isDate(rsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = rsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Lines are appended in query order, one new model per row.
                    DetailColl.Add(omodelSub);

                }

                #endregion

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception vError)
            {
                // The error text reaches sReturn before the exception is rethrown to the caller.
                sReturn = vError.Message;
                throw vError;
            }
        }
    }
}

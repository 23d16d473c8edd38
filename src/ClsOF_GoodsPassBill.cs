/*
 * Saves and loads a bill held in the OF_GoodsPassBillMain table. Each SQL statement is built as a
 * string from the fields of omodel and run through the inherited oCn connection. AddBill draws a
 * new bill ID and then inserts one main row inside a transaction. ModifyBill rewrites the main row
 * for a given ID and, in the same transaction, calls the inherited DeleteRelation and
 * DeleteBillSub for that ID. ShowBill reads the main row back into omodel, so callers fill omodel
 * before adding or modifying and read it after showing; every method reports through sReturn and
 * rethrows any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using Model;

namespace DAL
{
    /// <summary>
    /// The base bill class supplies oCn, the table and type keys, and the relation and detail
    /// delete helpers; the constructor decides which tables and bill type those inherited members
    /// work on.
    /// </summary>
    public class ClsOF_GoodsPassBill : DBUtility.ClsXt_BaseBill
    {
         //单据主表类
        public ClsOF_GoodsPassBillMain omodel = new ClsOF_GoodsPassBillMain();
        /// <summary>
        /// Detail rows of the bill; none of the methods here read or fill it.
        /// </summary>
        public List<ClsOF_GoodsPassBillSub> DetailColl = new List<ClsOF_GoodsPassBillSub>();

        /// <summary>
        /// Points the inherited keys at the main and detail tables, leaves the second to fourth
        /// detail keys empty, and sets the title plus a bill type and sub-type that AddBill writes
        /// into each new row and passes to CreateBillID.
        /// </summary>
        public ClsOF_GoodsPassBill()
        {
            MvarItemKeySub = "OF_GoodsPassBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OF_GoodsPassBillMain";
            MvarReportTitle = "物品放行单";
            BillType = "7803";
            HBillSubType = "7803";
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsOF_GoodsPassBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each quote, so O'Neil
        /// becomes O''Neil and the quote cannot end the literal early; null becomes an empty
        /// string, so the column receives '' rather than the text null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Overwrites the editable columns of the main row whose HInterID equals lngBillKey with
        /// omodel's values, stamps the current user and server time as updater, then removes the
        /// bill's relation records and detail rows; if any step throws, the rollback undoes the
        /// main-row update.
        /// </summary>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The transaction opens before the update so the single commit below covers the
                // update and both delete calls.
                oCn.BeginTran();

                #region 更新单据主表
                // HMaker and HMakeDate are not in the SET list, so the original maker and creation
                // time are kept; text fields pass through SqlText while numbers and dates are
                // concatenated as they format.
                oCn.RunProc("UpDate OF_GoodsPassBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDate='" + omodel.HDate + "',HYear='" + omodel.HYear + "',HPeriod='" + omodel.HPeriod
                            + "',HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(ClsPub.CurUserName) + "',HUpDateDate=getdate(),HEmpID=" + omodel.HEmpID + ",HDeptID=" + omodel.HDeptID + ",HMaterName='"
                            + SqlText(omodel.HMaterName) + "',HMaterModel='" + SqlText(omodel.HMaterModel) + "',HQty =" + omodel.HQty + ",HVolume =" + omodel.HVolume + ",HWeight =" + omodel.HWeight + ",HOutComDate ='" + omodel.HOutComDate
                            + "',HMainSourceBillType='" + SqlText(omodel.HMainSourceBillType) + "',HMainSourceInterID=" + omodel.HMainSourceInterID + ",HMainSourceEntryID=" + omodel.HMainSourceEntryID + ",HMainSourceBillNo='" + SqlText(omodel.HMainSourceBillNo)
                            + "',HReason='" + SqlText(omodel.HReason) + "' where HInterID=" + lngBillKey.ToString());
                #endregion

                #region 删除单据的关系表

                // DeleteRelation receives sReturn by reference, but sReturn is replaced with the
                // success text once both deletes finish.
                DeleteRelation(ref sReturn, lngBillKey);
                #endregion

                #region 删除单据明细表
                DeleteBillSub(lngBillKey);
                #endregion

                sReturn = "修改单据成功！";

                oCn.Commit();

                return true;

            }
            catch (Exception ex)
            {
                // On failure sReturn holds the exception message and the transaction is rolled
                // back, yet the exception still propagates, so callers must catch it even though
                // the method returns bool.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one new main row from omodel; HBillType and HBillSubType are taken from this
        /// class rather than from omodel, and the maker fields are the current user and the server
        /// time.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                #region 获取单据内码
                // The ID is drawn before the transaction opens and stored in omodel.HInterID, so
                // after a successful call the caller reads the new bill's key from omodel; this
                // call's message goes to ClsPub.sExeReturnInfo, not to sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                #endregion

                oCn.BeginTran();

                #region 插入单据主表

                // The column list and the value list must stay in the same order; HWeight and
                // HOutComDate follow the source-bill columns in both lists. Status, check and
                // close columns are not written here.
                oCn.RunProc("Insert Into OF_GoodsPassBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HEmpID,"
                            + "HDeptID,HMaterName,HMaterModel,HQty,HVolume,HMainSourceBillType,HMainSourceInterID,HMainSourceEntryID,HMainSourceBillNo,HWeight,HOutComDate,HReason)  values('"
                            + BillType + "','" + HBillSubType + "'," + omodel.HInterID + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate + "', " + omodel.HYear + "," + omodel.HPeriod + ",'" + SqlText(omodel.HRemark) + "','"
                            + SqlText(ClsPub.CurUserName) + "',getdate()," + omodel.HEmpID + "," + omodel.HDeptID + ",'" + SqlText(omodel.HMaterName) + "','" + SqlText(omodel.HMaterModel) + "'," + omodel.HQty + "," + omodel.HVolume + ",'"
                            + SqlText(omodel.HMainSourceBillType) + "'," + omodel.HMainSourceInterID + "," + omodel.HMainSourceEntryID + ",'" + SqlText(omodel.HMainSourceBillNo) + "'," + omodel.HWeight + ",'" + omodel.HOutComDate + "','"
                            + SqlText(omodel.HReason) + "') ");
                #endregion

                sReturn = "新增单据成功！";

                oCn.Commit();

                return true;

            }
            catch (Exception ex)
            {
                // Same failure handling as ModifyBill: store the message, roll back, rethrow.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Reads only the main row for lngBillKey into omodel. An unknown key returns false with a
        /// not-found message and leaves omodel unchanged. Detail rows are not read, so DetailColl
        /// keeps whatever it held.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                #region 显示主表资料
                DataSet ds = oCn.RunProcReturn("Select * from OF_GoodsPassBillMain Where HInterID=" + lngBillKey.ToString(), "OF_GoodsPassBillMain");
                if (ds.Tables[0].Rows.Count == 0) //没有找到单据
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //初始化值
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Text columns read with ToString().Trim() become an empty string for a database
                // null, because DBNull.ToString returns an empty string; the other columns go
                // through the ClsPub converters.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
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
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMaterName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaterName"]);
                omodel.HMaterModel = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaterModel"]);
                omodel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                omodel.HVolume = ClsPub.isDoule(ds.Tables[0].Rows[0]["HVolume"]);
                omodel.HWeight = ClsPub.isDoule(ds.Tables[0].Rows[0]["HWeight"]);
                omodel.HOutComDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HOutComDate"]);
                omodel.HReason = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReason"]);
                omodel.HMainSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMainSourceBillNo"]);
                #endregion

               
               

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // No transaction is open in this method, so a failure only sets the message and
                // rethrows.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
